using System.IO;
using System.Xml;
using Xunit;

namespace SYDATO.Tests.AddOn
{
    /// <summary>The add-on's jobs, run through AddonModule and its commands in the EB host stand-in.</summary>
    public class AddOnTests
    {
        private static XmlElement Drawing(string file)
        {
            var x = new XmlDocument();
            x.Load(file);
            return x.DocumentElement;
        }

        [Fact]
        public void LoadInsertsTheMenuAndSetsTheCommandStates()
        {
            // A script of only quit shows what loading the add-on prints by itself: the menu and
            // the starting state of the commands.
            string output = EBHostSession.Run(EBHostSession.NewPlmFolder(), "quit");

            Assert.Contains("menu inserted from", output);
            Assert.Contains("CX_SYDATO_LOGIN CX_SYDATO_SAVE CX_SYDATO_CHECKIN CX_SYDATO_TREE CX_SYDATO_DOCUMENTTREE", output);
            Assert.Contains("command CX_SYDATO_LOGIN enabled", output);
            Assert.Contains("command CX_SYDATO_CHECKIN disabled", output);
            Assert.Contains("add-on loaded", output);
        }

        [Fact]
        public void SaveAndSaveAsKeepTheChosenOrOpenedType()
        {
            string plm = EBHostSession.NewPlmFolder();
            string old = Path.Combine(plm, "old.exb"), dxf = Path.Combine(plm, "new.dxf");
            string checkedOut = Path.Combine(plm, "checkout~~", "co.exb");
            // Each step takes another save path: old.exb, saved as the 2013 type and then reopened
            // and saved, keeps version 12; a new drawing saved with no path is named part1 by the
            // answer and lands in checkout~~/Temp with version 16; the DXF type gives 130.
            string output = EBHostSession.Run(plm,
                "new", "file saveas " + old + " 电子图板2013文件 (*.exb)", "close",
                "open " + old, "edit", "file save",
                "new", "file save", "answer OK part1", "file saveas " + dxf + " AutoCAD 2007 DXF(*.dxf)",
                "file saveas " + checkedOut + " 电子图板2015文件 (*.exb)", "edit", "CX_SYDATO_SAVE", "quit");

            Assert.Equal("12", Drawing(old).GetAttribute("version"));
            Assert.Equal("16", Drawing(Path.Combine(plm, "checkout~~", "Temp", "part1.exb")).GetAttribute("version"));
            Assert.Equal("130", Drawing(dxf).GetAttribute("version"));
            // The command reports itself disabled, yet the next line must be its save; dropping \r
            // lets the expected \n match either line ending.
            Assert.Contains("run CX_SYDATO_SAVE (SaveCommand, disabled)\nsaved " + checkedOut + " as type 15", output.Replace("\r", ""));
        }

        [Fact]
        public void AutoSaveSavesAChangedDrawing()
        {
            // NewPlmFolder writes this config to AddOn/Config/AutoSave.xml; the edit after the
            // save-as leaves the drawing changed, so the auto-save dialog comes up during the wait
            // and the Yes answer saves it.
            string plm = EBHostSession.NewPlmFolder("<AutoSave><Config Enable=\"true\" SaveInterval=\"1\" NotifyInterval=\"0\" /></AutoSave>");
            string file = Path.Combine(plm, "a.exb");
            string output = EBHostSession.Run(plm, "new", "file saveas " + file, "edit", "wait 65", "answer Yes", "quit");

            Assert.Contains("dialog [自动保存]", output);
            Assert.Contains("saved " + file + " as type 15", output);
            Assert.Equal("15", Drawing(file).GetAttribute("version"));
        }

        [Fact]
        public void RetrieveEngineListsOpensAndCreatesDrawings()
        {
            string plm = EBHostSession.NewPlmFolder();
            string file = Path.Combine(plm, "a.exb");
            // engine active runs before any drawing exists, hence active file: none; the second
            // new drawing is listed as Drawing2 and the one engine create makes as Drawing3.
            string output = EBHostSession.Run(plm,
                "engine active", "new", "file saveas " + file, "close", "new",
                "engine open " + file, "engine opened " + file, "engine active", "engine files",
                "engine create parent1", "engine files", "quit");

            Assert.Contains("active file: none", output);
            Assert.Contains("opened " + file + " (version 16)", output);
            Assert.Contains("opened: True", output);
            Assert.Contains("active file: a " + file, output);
            Assert.Contains("file Drawing2 (new) new", output);
            Assert.Contains("new drawing Drawing3", output);
            Assert.Contains("error: NullReferenceException", output);
        }

        [Fact]
        public void TitleBlockAndFrameAreReadAndUpdated()
        {
            string plm = EBHostSession.NewPlmFolder();
            string file = Path.Combine(plm, "t.exb");
            string output = EBHostSession.Run(plm,
                "new", "file title 图纸名称=支架;图纸编号=ZJ-01", "file frame 图幅=A2", "file saveas " + file, "quit");

            Assert.Contains("title: 图纸名称|支架; 图纸编号|ZJ-01;", output);
            Assert.Contains("frame: 图幅=A2; 比例=1:1", output);
            var drawing = Drawing(file);
            Assert.Equal("ZJ-01", drawing.SelectSingleNode("Title/Att[@Tag='图纸编号']/@Value").Value);
            Assert.Equal("A2", drawing.SelectSingleNode("Frame/Att[@Tag='图幅']/@Value").Value);
        }

        [Fact]
        public void BomRowsAreAddedUpdatedAndDeleted()
        {
            string plm = EBHostSession.NewPlmFolder();
            string file = Path.Combine(plm, "b.exb");
            // Row indexes are zero-based: find prints 1 for the second row, update 1 sets its 数量
            // to 6 and delete 0 removes the GB-1 row, leaving one row whose first cell is still 2.
            string output = EBHostSession.Run(plm,
                "new", "file bom add 代号=GB-1;名称=螺栓;数量=4", "file bom add 代号=GB-2;名称=螺母;数量=4",
                "file bom find 名称=螺母", "file bom update 1 数量=6", "file bom delete 0", "file saveas " + file, "quit");

            Assert.Contains("bom row: 1", output);
            var rows = Drawing(file).SelectNodes("Bom/Row");
            Assert.Equal(1, rows.Count);
            var cells = rows[0].SelectNodes("Cell");
            Assert.Equal(new[] { "2", "GB-2", "螺母", "6" }, new[] { cells[0].InnerText, cells[1].InnerText, cells[2].InnerText, cells[3].InnerText });
        }

        [Fact]
        public void CheckInBeforeLoginReachesTheEngine()
        {
            // With a drawing open but nobody logged in, check-in must still reach the engine and
            // show the not-logged-in message; the Cancel answers dismiss its prompts.
            string output = EBHostSession.Run(EBHostSession.NewPlmFolder(),
                "new", "CX_SYDATO_CHECKIN", "answer Cancel", "answer Cancel", "quit");

            Assert.Contains("您尚未登录CAXA系统管理", output);
            Assert.Contains("CX_SYDATO_CHECKIN ended", output);
        }

        [Fact]
        public void CheckInWithNoDrawingOpenReachesTheEngine()
        {
            string output = EBHostSession.Run(EBHostSession.NewPlmFolder(), "CX_SYDATO_CHECKIN", "answer Cancel", "quit");

            Assert.DoesNotContain("CX_SYDATO_CHECKIN failed", output);
            Assert.Contains("您尚未登录CAXA系统管理", output);
        }
    }
}
