/*
 * Runs the CxGACUtil program through ProgramRunner with an assembly path and an optional uninstall
 * switch. Each test checks the console text and whether the assembly file shows up under the
 * folder named by CXGAC_ROOT. Each test instance gets its own random folder, set in the
 * constructor and cleared in Dispose, so one test's installs are not seen by another.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace SYDATO.Tests.Tools
{
    public class CxGACUtilTests : IDisposable
    {
        private static readonly Assembly Program = Assembly.Load("CxGACUtil");
        // A strong-named assembly that ships beside the tests.
        private static readonly string Signed = typeof(Xunit.Abstractions.ITest).Assembly.Location;
        private readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public CxGACUtilTests()
        {
            Environment.SetEnvironmentVariable("CXGAC_ROOT", root);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("CXGAC_ROOT", null);
        }

        private bool InGac()
        {
            // A missing folder counts as not installed. Otherwise, a file with the signed
            // assembly's name at any depth under root counts as installed.
            return Directory.Exists(root) && Directory.GetFiles(root, Path.GetFileName(Signed), SearchOption.AllDirectories).Length > 0;
        }

        [Fact]
        public void InstallRegistersTheAssembly()
        {
            var output = ProgramRunner.Run(Program, Signed);

            Assert.Contains("到GAC成功", output);
            Assert.True(InGac());
        }

        [Fact]
        public void UninstallRemovesTheAssembly()
        {
            ProgramRunner.Run(Program, Signed);
            var output = ProgramRunner.Run(Program, Signed, "/U");

            Assert.Contains("从GAC中注销", output);
            Assert.Contains("成功", output);
            Assert.False(InGac());
        }

        [Fact]
        public void FailuresAreReportedPerBranch()
        {
            // CxGACUtil's own assembly serves as the unsigned one, so the install branch must
            // fail.
            var unsigned = Assembly.Load("CxGACUtil").Location;
            Assert.Contains("注册到GAC中失败", ProgramRunner.Run(Program, unsigned));
            // A path under root that does not exist, given with the lower-case switch, must take
            // the uninstall-not-found branch.
            Assert.Contains("注销失败：未找到指定程序集", ProgramRunner.Run(Program, Path.Combine(root, "none.dll"), "/u"));
        }
    }
}
