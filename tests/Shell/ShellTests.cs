using System;
using System.IO;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Xunit;

namespace SYDATO.Tests.Shell
{
    /// <summary>Seeding sets the PLM data folder for this process, so these tests run apart from the others.</summary>
    [CollectionDefinition("Shell", DisableParallelization = true)]
    public class ShellCollection { }

    /// <summary>
    /// The integration shell's jobs, each run from the CAD host stand-in as a user types them: the
    /// add-on's command goes through the engine into the shell, whose workbench the user works in.
    /// The PLM data holds a product folder > product > part with drawing ZJ-01.exb, and a document
    /// folder with drawing DZ-02.exb.
    /// </summary>
    [Collection("Shell")]
    public class ShellTests : IDisposable
    {
        private readonly ShellSession host = new ShellSession();
        private const string Part = "产品树/产品库/支架产品/支架";
        private const string Login = "CX_SYDATO_LOGIN";
        private const string Admin = "answer OK admin;admin";

        public ShellTests()
        {
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(host.Folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", host.WorkDirectory);
            var session = EAPLibEngine.Instance.CurSession;
            string user = "admin", password = "admin";
            Assert.True(session.UserLogin(ref user, ref password, "localhost", 0));
            try
            {
                var folder = New("ProductFolder", "产品库");
                var product = New("Product", "支架产品");
                product.LinkToRoleAObject(folder, null);
                var part = New("Part", "支架");
                part.SetValue("code", "ZJ-01");
                part.Update();
                part.LinkToRoleAObject(product, null);
                session.DocumentManager.AutoAttachFile(part, Drawing("ZJ-01", "支架"));
                session.DocumentManager.AutoAttachFile(New("Folder", "图纸"), Drawing("DZ-02", "底座"));
            }
            finally
            {
                session.UserLogoff();
            }
        }

        private static IGalvazoObject New(string className, string name)
        {
            var obj = EAPLibEngine.Instance.CurSession.ObjectStore.NewObject(className);
            obj.SetValue("name", name);
            Assert.True(obj.Insert());
            return (IGalvazoObject)obj;
        }

        private string Drawing(string code, string name)
        {
            string file = Path.Combine(host.Folder, code + ".exb");
            File.WriteAllText(file, "<EBDrawing version='16'><Title><Att Tag='图纸名称' Value='" + name + "'/><Att Tag='图纸编号' Value='" + code
                + "'/><Att Tag='材料名称' Value=''/></Title><Frame><Att Tag='图幅' Value='A3'/></Frame></EBDrawing>");
            return file;
        }

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void LoginShowsTheDialogOpensTheSessionAndLogoutLetsAnotherUserLogIn()
        {
            string output = host.Run(Login, "answer OK admin;wrong", Admin, "CX_SYDATO_TREE", "click 系统/注销", "answer OK", "menu",
                Login, "answer OK designer;design", "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 检出", "answer Cancel", "quit");

            Assert.Contains("dialog [Login] stays", output);
            Assert.Contains("dialog [CAXA协同管理] 确定要注销本次登录吗？", output);
            Assert.Contains("> menu\nCX_SYDATO_LOGIN enabled\nCX_SYDATO_LOGOUT disabled", output.Replace("\r", ""));
            Assert.Single(CheckedOutBy("designer"));
        }

        /// <summary>The documents the user has checked out, as the PLM data holds them.</summary>
        private static IGalvazoMaster[] CheckedOutBy(string user)
        {
            var session = EAPLibEngine.Instance.CurSession;
            string name = "admin", password = "admin";
            Assert.True(session.UserLogin(ref name, ref password, "localhost", 0));
            try { return session.DocumentManager.GetCheckOutedFiles(user).ToArray(); }
            finally { session.UserLogoff(); }
        }

        [Fact]
        public void ViewedDrawingIsCheckedOutFromTheHostMenuIntoTheCheckoutList()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸/DZ-02.exb", "menu 打开", "answer Cancel",
                "CX_SYDATO_CHECKOUT", "CX_SYDATO_CHECKOUTLIST", "look", "answer Cancel", "quit");

            Assert.Contains("run CX_SYDATO_CHECKOUT (CheckOutCommand, enabled)", output);
            Assert.Contains("DZ-02.exb | EXB 文件 | 1 | ", output);
            Assert.Single(CheckedOutBy("admin"));
        }

        [Fact]
        public void CheckInOfAViewedDrawingAsksAboutItsState()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 打开", "answer Cancel",
                "CX_SYDATO_CHECKIN", "answer Cancel", "quit");

            Assert.Contains("文件ZJ-01为非出库状态，继续入库将更新库中数据并关闭该文件", output);
        }

        [Fact]
        public void ProductTreeAndDocumentTreeShowTheStoredObjects()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "look", "answer Cancel",
                "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸/DZ-02.exb", "look", "answer Cancel", "quit");

            Assert.Contains("node " + Part + "/ZJ-01.exb", output);
            Assert.Contains("[文档树]", output);
            Assert.Contains("node 文档树/图纸/DZ-02.exb", output);
        }

        [Fact]
        public void DrawingsOpenFromTheTreeTheSearchResultsTheDesktopAndTheCheckoutList()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 打开", "menu 检出",
                "click 窗口/查询", "press 查询", "select DZ-02.exb", "menu 打开", "menu 检出",
                "click 窗口/桌面", "select 桌面/工作目录/出库目录", "select ZJ-01.exb", "menu 打开",
                "click 窗口/检出列表", "select DZ-02.exb", "menu 打开", "answer Cancel", "quit");

            Assert.Contains("opened " + host.TempFile("ZJ-01.exb"), output);
            Assert.Contains("opened " + host.TempFile("DZ-02.exb"), output);
            Assert.Contains("opened " + host.CheckedOut("ZJ-01.exb"), output);
            Assert.Contains("opened " + host.CheckedOut("DZ-02.exb"), output);
        }

        [Fact]
        public void CheckedOutDrawingIsSavedAndCheckedInFromTheHost()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 检出", "menu 打开", "answer Cancel",
                "file title 材料名称=Q235", "CX_SYDATO_SAVE", "CX_SYDATO_CHECKIN", "close",
                "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 打开", "answer Cancel", "show", "quit");

            Assert.Contains("opened " + host.CheckedOut("ZJ-01.exb"), output);
            Assert.Contains("CX_SYDATO_CHECKIN ended", output);
            Assert.Contains("opened " + host.TempFile("ZJ-01.exb"), output);
            Assert.Contains("title: 图纸名称=支架; 图纸编号=ZJ-01; 材料名称=Q235", output);
        }

        [Fact]
        public void CancelledCheckOutLeavesTheStoredDrawing()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸/DZ-02.exb", "menu 检出",
                "click 窗口/检出列表", "look", "select DZ-02.exb", "menu 取消检出",
                "select 文档树/图纸/DZ-02.exb", "menu 打开", "answer Cancel", "quit");

            Assert.Contains(host.CheckedOut("DZ-02.exb"), output.Split('\n').Single(l => l.StartsWith("row ")));
            Assert.Contains("opened " + host.TempFile("DZ-02.exb"), output);
        }

        [Fact]
        public void WorkbenchViewsHelpAndAboutOpenFromItsMenu()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "click 窗口/桌面", "look", "click 窗口/检出列表", "click 窗口/会话", "click 窗口/选项",
                "click 窗口/查询", "look", "click 帮助/关于", "answer OK", "click 帮助/帮助", "answer Cancel", "quit");

            Assert.Contains("node 桌面/工作目录", output);
            Assert.Contains("tabs: [查询]", output);
            Assert.Contains("Desktop | CheckOutList | Session | [Options]", output);
            Assert.Contains("dialog [New SYDATO EB AddOn]", output);
        }

        [Fact]
        public void NewDrawingIsSavedThenCheckedInUnderThePartChosenInTheTree()
        {
            string output = host.Run(Login, Admin, "new", "CX_SYDATO_CHECKIN", "answer OK DP-03", "select " + Part, "menu CurrentFile:DP-03",
                "menu 刷新", "select " + Part + "/DP-03.exb", "answer Cancel", "quit");

            Assert.Contains("dialog [保存新图纸]", output);
            Assert.Contains("selected " + Part + "/DP-03.exb", output);
        }

        [Fact]
        public void PartDraggedFromTheTreeFillsTheTitleBlockOfEachDrawingItIsDroppedOn()
        {
            string output = host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸/DZ-02.exb", "menu 打开",
                "click 窗口/产品树", "select " + Part, "drop", "answer Cancel", "show",
                "new", "CX_SYDATO_TREE", "select " + Part, "drop", "answer Cancel", "show", "quit");

            Assert.Contains("title: 图纸名称=支架; 图纸编号=ZJ-01;", output);
            Assert.Contains("Drawing1 (new) version 16 (changed)\ntitle: 图纸名称=支架; 图纸编号=ZJ-01;", output.Replace("\r", ""));
        }
    }
}
