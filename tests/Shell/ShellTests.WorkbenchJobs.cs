/*
 * Drives the PLM panel's workbench jobs through host scripts, then checks the printed dialogs,
 * tabs and rows and the data left in the PLM store. Stored logs in as admin through the engine in
 * this process, runs a read and logs off in a finally block. All lists the stored objects of one
 * class. Some tests seed links or products through Stored before starting the host, so the host
 * finds them when it starts.
 */
using System;
using System.IO;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Xunit;

namespace SYDATO.Tests.Shell
{
    /// <summary>
    /// The rest of the PLM panel's surface as the shell's add-in tree joins it to the workbench:
    /// the context menus of tree nodes and lists, the object editor, the views and pads they open,
    /// the options, the lost-connection view and the self-tests. Results are read back from the
    /// PLM stand-in's data.
    /// </summary>
    public partial class ShellTests
    {
        /// <summary>Reads the stored data through a session of its own.</summary>
        private static T Stored<T>(Func<IGalvazoSession, T> read)
        {
            // This uses the same admin login as the host's Admin answer. A failed login fails the
            // test before the read runs.
            var session = EAPLibEngine.Instance.CurSession;
            string user = "admin", password = "admin";
            Assert.True(session.UserLogin(ref user, ref password, "localhost", 0));
            try { return read(session); }
            finally { session.UserLogoff(); }
        }

        private static IGalvazoObject[] All(IGalvazoSession session, string className)
        {
            // OfType drops any entries that aren't IGalvazoObject, so callers get typed objects
            // only.
            return session.ObjectStore.GetAllObjectsByClassName(className).OfType<IGalvazoObject>().ToArray();
        }

        [Fact]
        public void ObjectEditorRefusesAnEmptyMandatoryFieldAndSavesTheEditedAttributes()
        {
            // Saving with an empty name is refused with a dialog. After OK the editing goes on,
            // and the second save, with both fields set, is what the store keeps.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu 编辑", "type Name=", "menu 保存", "answer OK",
                "type Name=支架A", "type Code=ZJ-01A", "menu 保存", "look", "answer Cancel", "quit");

            Assert.Contains("dialog [CAXA协同管理] name of Part must not be empty.", output);
            Assert.Contains("tabs: [查看属性 支架A]", output);
            // One expected entry, with no ';', proves there is still exactly one Part and that it
            // carries both edits.
            Assert.Equal("支架A|ZJ-01A", Stored(s => string.Join(";", All(s, "Part").Select(p => p.GetValueAsString("name") + "|" + p.GetValueAsString("code")))));
        }

        [Fact]
        public void PartIsReleasedReleasedAnewAndMadeObsoleteFromItsNode()
        {
            // Follows the same lifecycle path as the product test, started from the part's node.
            host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu 发布", "menu 新版发布", "menu 发布", "menu 报废", "answer Cancel", "quit");

            Assert.Equal(GalvazoLifecycleState.Obsolete, Stored(s => s.LifecycleControl.GetLifecycleState(All(s, "Part").Single())));
        }

        [Fact]
        public void PartIsCopiedAndMovedBetweenProductsAndAProductDeleted()
        {
            // Seeds a second product under the single ProductFolder before the host starts, to
            // serve as the paste target.
            Stored(s =>
            {
                var product = (IGalvazoObject)s.ObjectStore.NewObject("Product");
                product.SetValue("name", "底座产品");
                Assert.True(product.Insert());
                product.LinkToRoleAObject(All(s, "ProductFolder").Single(), null);
                return product;
            });
            // Copy and paste, then cut and paste, each put the part under 底座产品. Then 支架产品 is
            // deleted after the confirmation.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu 复制", "select 产品树/产品库/底座产品", "menu 粘贴",
                "select " + Part, "menu 剪切", "select 产品树/产品库/底座产品", "menu 粘贴",
                "select 产品树/产品库/支架产品", "menu 删除", "answer OK", "look", "answer Cancel", "quit");

            Assert.Contains("dialog [CAXA协同管理] 确定要删除所选对象吗？", output);
            // The deleted node leaves the tree at once.
            Assert.DoesNotContain("node 产品树/产品库/支架产品", output.Substring(output.LastIndexOf("> look")));
            // The copy and the moved link both stand under the product left.
            Assert.Equal("底座产品:支架,支架", Stored(s => string.Join(";", All(s, "Product").Select(p => p.GetValueAsString("name") + ":"
                + string.Join(",", p.RetrieveAllLinks().Where(l => l.RoleBObject.ClassName == "Part").Select(l => l.RoleBObject.GetValueAsString("name")))))));
        }

        [Fact]
        public void LocalFileIsImportedIntoAFolderWhoseDrawingsAreCheckedOutAndInTogether()
        {
            // The import adds ZJ-01.exb to 图纸. The folder is then checked out and checked back in
            // as a whole.
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸", "menu 导入本地文件", "select ZJ-01.exb", "press Open",
                "select 文档树/图纸", "menu 文件夹检出", "select 文档树/图纸", "menu 文件夹检入", "answer Cancel", "quit");

            // The folder checkout places files under a subfolder named after the document folder.
            Assert.True(File.Exists(host.CheckedOut(Path.Combine("图纸", "DZ-02.exb"))));
            // Each entry is a file name and its iteration, with '+' while still checked out,
            // sorted by name. No '+' is expected, so the folder check-in left nothing checked out.
            // One ZJ-01 master stays at 1 while the other reaches 2.
            var iterations = Stored(s => All(s, "2DDrawing").OfType<IGalvazoMaster>().Select(m => m.FileName + ":" + m.CurrentIterator.IteratorNo + (m.IsCheckOut ? "+" : "")).OrderBy(n => n).ToArray());
            Assert.Equal(new[] { "DZ-02.exb:2", "ZJ-01.exb:1", "ZJ-01.exb:2" }, iterations);
        }

        [Fact]
        public void DocumentsOfAProductStructureAndOfAFolderAreExportedToTheFolderChosen()
        {
            // The export's folder dialog starts at the host's current folder, where the seeded drawings were written.
            File.Delete(Path.Combine(host.Folder, "ZJ-01.exb"));
            File.Delete(Path.Combine(host.Folder, "DZ-02.exb"));
            // "press 2DDrawing" and "press Drawing" pick the classes to export in each dialog. OK
            // on the folder dialog keeps its starting folder.
            host.Run(Login, Admin, "CX_SYDATO_TREE", "select 产品树/产品库/支架产品", "menu 导出文档", "press 2DDrawing", "answer OK",
                "click 窗口/文档树", "select 文档树/图纸", "menu 导出文档", "press Drawing", "answer OK", "answer Cancel", "quit");

            Assert.True(File.Exists(Path.Combine(host.Folder, "ZJ-01.exb")));
            Assert.True(File.Exists(Path.Combine(host.Folder, "DZ-02.exb")));
        }

        [Fact]
        public void RelationsViewFileLinksAndDesignCopyOpenFromTheNodesAndPrintIsRecorded()
        {
            Stored(s =>
            {
                var drawings = All(s, "2DDrawing").Cast<IGalvazoMaster>().ToArray();
                // Links DZ-02 to ZJ-01 so that the 关联文件 view of ZJ-01 has DZ-02 to list.
                return drawings.Single(m => m.FileName == "DZ-02.exb").LinkToRoleAObject(drawings.Single(m => m.FileName == "ZJ-01.exb"), null);
            });
            // Printing leaves a copy under data/print. The design copy, renamed ZJ-02, writes its
            // file to the admin work folder and adds a master.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu 关联/DrawingInPart", "look",
                "select " + Part + "/ZJ-01.exb", "menu 关联文件", "look", "menu 打印", "menu 设计复制", "select ZJ-01", "type 新名称=ZJ-02", "menu 设计复制", "answer OK",
                "answer Cancel", "quit");

            Assert.Contains("tabs: [Part2Drawing]", output);
            Assert.Contains("row ZJ-01.exb", output);
            Assert.Contains("tabs: [关联文件]", output);
            Assert.Contains("row DZ-02.exb", output);
            Assert.True(File.Exists(Path.Combine(host.Folder, "data", "print", "ZJ-01.exb")));
            Assert.True(File.Exists(Path.Combine(host.WorkDirectory, "admin", "ZJ-02.exb")));
            Assert.Contains("ZJ-02.exb", Stored(s => All(s, "2DDrawing").OfType<IGalvazoMaster>().Select(m => m.FileName).ToArray()));
        }

        [Fact]
        public void RevisionsPadFollowsTheDrawingSelectedInTheSearchResults()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸", "menu 文件夹检出", "select 文档树/图纸", "menu 文件夹检入",
                "click 窗口/查询", "press 查询", "select ZJ-01.exb", "menu 版本", "look", "select DZ-02.exb", "look", "answer Cancel", "quit");

            string[] looks = output.Split(new[] { "> look" }, StringSplitOptions.None);
            // Only the first look, up to the next select, is checked: ZJ-01.exb shows no iteration
            // 2. DZ-02.exb, checked in again with its folder, does show one.
            Assert.DoesNotContain("| 2 |", looks[1].Split(new[] { "> select" }, StringSplitOptions.None)[0]);
            Assert.Contains("| 2 |", looks[2]);
        }

        [Fact]
        public void SearchWithAConditionListsOnlyTheMatchingDrawings()
        {
            // The condition on Name with the value DZ keeps DZ-02.exb and leaves out ZJ-01.exb.
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "click 窗口/查询", "select Name", "type 属性值=DZ", "press 查询", "look",
                "answer Cancel", "quit");

            Assert.Contains("row DZ-02.exb", output);
            Assert.DoesNotContain("row ZJ-01.exb", output);
        }

        [Fact]
        public void LostConnectionViewOpensWhenTheSessionHasNoServerAndReconnects()
        {
            // After 重新登录 is answered, the reopened tree shows the lost-connection view. After
            // reconnecting with admin, the 重新连接 menu item is disabled.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "click 系统/重新登录", "answer OK", "answer Cancel",
                "CX_SYDATO_TREE", "look", "press 重新连接", "answer OK admin;admin", "click 系统/重新连接", "answer Cancel", "quit");

            Assert.Contains("tabs: [与服务器失去联系]", output);
            Assert.Contains("menu item 重新连接 is disabled", output);
        }

        [Fact]
        public void VaultServerIsSavedAndReadBack()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "click 窗口/选项", "tab 服务器", "type 地址：=127.0.0.1", "type 端口：=9000",
                "press 保存", "answer OK", "answer Cancel", "CX_SYDATO_TREE", "click 窗口/选项", "tab 服务器", "look", "answer Cancel", "quit");

            Assert.Contains("保存成功!", output);
            // The server is written to Vault.xml under the EAP folder's Config, the same folder
            // ShellSession passes to the host as --plm.
            Assert.Contains("<SERVER_VAULT ip=\"127.0.0.1\" port=\"9000\" />", File.ReadAllText(Path.Combine(host.Folder, "eap", "Config", "Syscfg", "Commcfg", "Vault.xml")));
            Assert.Contains("text 9000", output);
        }

        [Fact]
        public void CancelledImportEndsQuietlyTheSessionClosesTheDrawingAndAnOpenedOneIsListedInTheRecentAndTempFolders()
        {
            // Cancelling the CurrentFile import must print no 操作异常. The session view then closes
            // Drawing1, and ZJ-01.exb, opened from the part, is looked for in the desktop's recent
            // and temp lists.
            string output = host.Run("new", Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu CurrentFile:Drawing1", "answer Cancel",
                "click 窗口/会话", "select Drawing1", "menu 关闭",
                "select " + Part + "/ZJ-01.exb", "menu 打开", "click 窗口/桌面", "select 桌面/最近打开的文件", "look",
                "select 桌面/工作目录/临时目录", "look", "answer Cancel", "quit");

            Assert.DoesNotContain("操作异常", output);
            Assert.Contains("closed Drawing1", output);
            // Exactly two item lines are expected: one from the recent-files look and one from the
            // temp-folder look.
            Assert.Equal(2, output.Split('\n').Count(l => l.StartsWith("item ZJ-01.exb")));
        }

        [Fact]
        public void SelfTestsOpenAndSaveTheConfiguredDrawingAndLogTheResults()
        {
            // TestConfig.xml is copied into the host's working folder. PartOne.exb is saved there
            // first, so the self-tests have a drawing to open.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestConfig.xml"), Path.Combine(host.Folder, "TestConfig.xml"));
            string output = host.Run("new", "file saveas " + Path.Combine(host.Folder, "PartOne.exb"), "close", Login, Admin, "CX_SYDATO_TREE",
                "click 测试/打开", "answer OK", "answer OK", "answer OK", "click 测试/全部测试", "answer Cancel", "quit");

            Assert.Contains("dialog [CAXA协同管理] OpenFile True", output);
            string log = File.ReadAllText(Path.Combine(host.Folder, "Log.txt"));
            Assert.Contains("OpenFile: 成功", log);
            Assert.Contains("SaveAs: 成功", log);
            // The SaveAs self-test writes beside its source, with "SaveAs" appended to the file
            // name.
            Assert.True(File.Exists(Path.Combine(host.Folder, "PartOneSaveAs.exb")));
        }
    }
}
