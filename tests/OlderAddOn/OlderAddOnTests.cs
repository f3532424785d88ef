/*
 * Drives the older add-on through EBHostSession with scripts of host commands, then checks the
 * printed text and the XML of saved drawings. Run strips carriage returns so the expected strings
 * can end lines with a plain "\n". Drawing loads a saved file so its elements and attributes can
 * be read. Each test takes its own folder from NewPlmFolder, so drawings written by one test never
 * meet another's.
 */
using System.IO;
using System.Linq;
using System.Xml;
using SYDATO.Tests.AddOn;
using Xunit;

namespace SYDATO.Tests.OlderAddOn
{
    /// <summary>
    /// The older add-on (003's CADInterface and CADFileBase, 002's commands) in the EB host stand-in,
    /// driven with the calls the 2D facade makes ("cad ...", "file ...").
    /// </summary>
    public class OlderAddOnTests
    {
        private static string Run(string plm, params string[] commands)
        {
            // The asserts end lines with "\n" only, so carriage returns are dropped to match
            // whatever line ends the host writes.
            return EBHostSession.RunAddOn(EBHostSession.OlderAddOn, plm, commands).Replace("\r", "");
        }

        private static XmlElement Drawing(string file)
        {
            var x = new XmlDocument();
            x.Load(file);
            return x.DocumentElement;
        }

        [Fact]
        public void DrawingsMadeOpenedActivatedAndClosedAreSeenThroughCADInterface()
        {
            string plm = EBHostSession.NewPlmFolder();
            string a = Path.Combine(plm, "a.exb");
            // The order matters. a.exb is saved and closed, then reopened, so the open event
            // reports its path. Drawing2 is activated and closed, which leaves only a for "cad
            // files" to list. The next close drops a too, so the last lookup, made after two new
            // drawings, must report it as not open.
            string output = Run(plm, "cad events", "new", "file saveas " + a, "close", "new", "open " + a,
                "cad current", "activate Drawing2", "cad current", "cad file " + a, "close", "cad files",
                "close", "new", "new", "cad file " + a, "quit");

            Assert.Contains("event OnCreateNewFile Drawing1 (new) new", output);
            Assert.Contains("event OnOpenExistFile a " + a, output);
            Assert.Contains("current file: a " + a + "\n", output);
            Assert.Contains("current file: Drawing2 (new) new\n", output);
            Assert.Contains("file by name: a " + a + "\n", output);
            Assert.Contains("> cad files\nfile a " + a + "\n>", output);
            // A closed drawing is found by its path while new ones (no path yet) are open.
            Assert.Contains("file by name: a " + a + " not open\n", output);
        }

        [Fact]
        public void TitleBlockFrameAndBomRowsAreReadAndWritten()
        {
            string plm = EBHostSession.NewPlmFolder();
            string file = Path.Combine(plm, "t.exb");
            // Fields are given as Tag=Value pairs joined by ';'. Row addressing starts at zero:
            // "bom update 1" changes the second row, ZJ-02, from 1 to 4, and "bom find" reports
            // ZJ-02 as row 1.
            string output = Run(plm, "new", "file title 图纸名称=支架;设计人员=张三", "file frame 图幅=A2",
                "file bom add 代号=ZJ-01;名称=支架;数量=2", "file bom add 代号=ZJ-02;名称=底座;数量=1",
                "file bom update 1 数量=4", "file bom find 代号=ZJ-02", "file saveas " + file, "quit");

            // The title read-back lists 图纸编号 and 材料名称 with empty values even though only two
            // fields were set. The frame likewise shows 比例=1:1 although only 图幅 was given.
            Assert.Contains("title: 图纸名称=支架; 图纸编号=; 材料名称=; 设计人员=张三;", output);
            Assert.Contains("frame: 图幅=A2; 比例=1:1", output);
            Assert.Contains("bom row: 1", output);
            // Each saved row is reduced to the texts of its first four Cells joined by '|'. Any
            // later columns therefore don't affect the comparison. The first Cell numbers rows
            // from one.
            var rows = Drawing(file).SelectNodes("Bom/Row").Cast<XmlNode>()
                .Select(r => string.Join("|", r.SelectNodes("Cell").Cast<XmlNode>().Take(4).Select(c => c.InnerText))).ToArray();
            Assert.Equal(new[] { "1|ZJ-01|支架|2", "2|ZJ-02|底座|4" }, rows);
        }

        [Fact]
        public void SaveKeepsTheOpenedVersionAndSaveAsTakesTheType()
        {
            string plm = EBHostSession.NewPlmFolder();
            string old = Path.Combine(plm, "old.exb"), dxf = Path.Combine(plm, "n.dxf");
            // A hand-written drawing with version 9 gives the host an older file to open.
            File.WriteAllText(old, "<EBDrawing version=\"9\"><Title/><Frame/></EBDrawing>");
            // The first save comes before any edit and reports False. After "edit", the save
            // writes the file with the version it was opened with (type 9). The trailing " 1" on
            // saveas picks a save type, and the file named .dxf is then read as XML with version
            // 131.
            string output = Run(plm, "open " + old, "file save", "edit", "file save", "new", "file saveas " + dxf + " 1", "quit");

            Assert.Contains("save: False\n", output);
            Assert.Contains("saved " + old + " as type 9\nsave: True", output);
            Assert.Equal("131", Drawing(dxf).GetAttribute("version"));
        }

        [Fact]
        public void CommandStatesFollowTheUserForADrawingInAFolderUnderTheRoot()
        {
            string plm = EBHostSession.NewPlmFolder();
            // A folder directly under the root (e.g. /tmp): the folder's parent has no parent.
            string file = Path.Combine(Path.GetPathRoot(plm), plm.Split(Path.DirectorySeparatorChar)[1], Path.GetFileName(plm) + ".exb");
            try
            {
                string output = Run(plm, "new", "file saveas " + file, "cad user admin", "quit");

                Assert.Contains("command CX_SYDATO_LOGOUT enabled\n", output);
                Assert.Contains("user: admin\n", output);
            }
            finally { File.Delete(file); }
        }

        [Fact]
        public void CommandKeysReachTheCommandEvents()
        {
            // Each bare command key is sent as a host command. The output names the command class
            // that ran and whether it was enabled, followed by the event it raised, which is
            // raised even for a disabled command.
            string output = Run(EBHostSession.NewPlmFolder(), "cad events", "CX_SYDATO_LOGIN", "CX_SYDATO_CHECKIN", "CX_SYDATO_SAVEAS", "quit");

            Assert.Contains("CX_SYDATO_LOGIN CX_SYDATO_LOGOUT CX_SYDATO_CHECKIN CX_SYDATO_CHECKOUT", output);
            Assert.Contains("command CX_SYDATO_LOGIN enabled", output);
            Assert.Contains("command CX_SYDATO_CHECKIN disabled", output);
            Assert.Contains("run CX_SYDATO_LOGIN (LoginCommand, enabled)\nevent OnLogin", output);
            Assert.Contains("run CX_SYDATO_CHECKIN (CheckInCommand, disabled)\nevent OnCheckIn", output);
            Assert.Contains("run CX_SYDATO_SAVEAS (SaveAsCommand, disabled)\nevent OnSaveAs", output);
        }
    }
}
