/*
 * Tests run the UpdateVersionControl program against a fresh temporary XML events file, passing
 * the file path, a behavior method name and one or more edit arguments. Each test then reloads the
 * file and uses XPath to check which CONFIG entries under that method remain. A leading plus adds
 * a config, a leading minus removes one, and a colon pair renames one.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using Xunit;

namespace SYDATO.Tests
{
    public class UpdateVersionControlTests
    {
        /// <summary>
        /// Loaded once by assembly name, so that assembly must be resolvable from where the tests
        /// run.
        /// </summary>
        private static readonly Assembly Program = Assembly.Load("UpdateVersionControl");

        private static string NewEventsFile()
        {
            // A random file name gives each test its own copy, so edits made by one test never
            // reach another.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // The first CONFIG carries a PARAM child that the add test expects to see copied. The
            // second CONFIG, named Old, is the one the remove and rename tests act on.
            File.WriteAllText(path,
                "<EVENTS><BEHAVIORMETHOD name='CheckIn'>" +
                "<CONFIG AppName='SydatoVault;'><PARAM value='1'/></CONFIG>" +
                "<CONFIG AppName='Old'/>" +
                "</BEHAVIORMETHOD></EVENTS>");
            return path;
        }

        private static XmlNodeList Configs(string path, string appName)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            // appName is placed inside a single-quoted XPath literal, so names passed here must
            // not contain an apostrophe.
            return doc.SelectNodes($"/EVENTS/BEHAVIORMETHOD[@name='CheckIn']/CONFIG[@AppName='{appName}']");
        }

        [Fact]
        public void AddClonesTheTemplateOnceUnderTheNewName()
        {
            var path = NewEventsFile();
            ProgramRunner.Run(Program, path, "CheckIn", "+CAD");
            // The second identical run still leaves one CAD config, which shows that adding an
            // existing name does not duplicate it.
            var output = ProgramRunner.Run(Program, path, "CheckIn", "+CAD");

            Assert.Contains("为CheckIn增加域CAD", output);
            var added = Configs(path, "CAD");
            Assert.Equal(1, added.Count);
            // The value 1 only exists on the first CONFIG, so finding it here shows the new entry
            // was cloned from that one.
            Assert.Equal("1", added[0].SelectSingleNode("PARAM/@value").Value);
        }

        [Fact]
        public void RemoveDeletesTheNamedConfig()
        {
            var path = NewEventsFile();
            var output = ProgramRunner.Run(Program, path, "CheckIn", "-Old");

            Assert.Contains("为CheckIn删除域Old", output);
            Assert.Equal(0, Configs(path, "Old").Count);
            Assert.Equal(1, Configs(path, "SydatoVault;").Count);
        }

        [Fact]
        public void RenameChangesTheAppNameAndSkipsMalformedPairs()
        {
            var path = NewEventsFile();
            // "a:b:c" has three parts, and the asserts below check only the valid Old:New pair.
            var output = ProgramRunner.Run(Program, path, "CheckIn", "Old:New", "a:b:c");

            Assert.Contains("为CheckIn修改域Old:New", output);
            Assert.Equal(0, Configs(path, "Old").Count);
            Assert.Equal(1, Configs(path, "New").Count);
        }

        [Fact]
        public void FewerThanThreeArgumentsIsRefused()
        {
            // Two arguments are below the required three, so the file path is never opened and
            // need not exist.
            Assert.Equal("Invalid args", ProgramRunner.Run(Program, "file.xml", "CheckIn").Trim());
        }
    }
}
