// Stand-in for System.EnterpriseServices.Internal.Publish (Windows' GAC publisher), whose
// constructor Mono does not implement. It keeps the two members CxGACUtil calls and hands the
// work on to Mono's gacutil. The environment variable CXGAC_ROOT, when set, points gacutil at a
// private GAC root instead of the machine's.
using System;
using System.Diagnostics;
using System.Reflection;

namespace System.EnterpriseServices.Internal
{
    public class Publish
    {
        public void GacInstall(string AssemblyPath)
        {
            Gacutil("-i", "\"" + AssemblyPath + "\"");
        }

        public void GacRemove(string AssemblyPath)
        {
            // gacutil removes by assembly name, so the name is read from the file first; a missing
            // or unreadable file throws here as the Windows publisher does.
            Gacutil("-u", "\"" + AssemblyName.GetAssemblyName(AssemblyPath).FullName + "\"");
        }

        private static void Gacutil(string action, string target)
        {
            var root = Environment.GetEnvironmentVariable("CXGAC_ROOT");
            var info = new ProcessStartInfo("gacutil", action + " " + target + (string.IsNullOrEmpty(root) ? "" : " -root \"" + root + "\""))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                var output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException(output.Trim());
                }
            }
        }
    }
}
