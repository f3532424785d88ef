using Xunit;

namespace SYDATO.Tests.Desktop
{
    public partial class DesktopTests
    {
        [Fact]
        public void LoginAfterALogoutDocksThePanelAgain()
        {
            string output = Run("CX_SYDATO_LOGOUT", "CX_SYDATO_LOGIN", "answer OK admin;admin", "click 产品结构", "look", "quit");

            Assert.Contains("panel emptied", output);
            Assert.Contains("node [ZJ] 支架产品/[ZJ-01]支架", output.Substring(output.LastIndexOf("panel docked DesktopControl")));
        }

        [Fact]
        public void DrawingCheckedOutFromTheTreeGetsTheCheckOutCommands()
        {
            string output = Run("click 文档树", "select " + FolderDrawing, "menu 文件出库", "menu", "quit");

            Assert.Contains("CX_SYDATO_CHECKIN enabled\nCX_SYDATO_CHECKOUT disabled\nCX_SYDATO_CANCELCHECKOUT enabled\n", output);
        }
    }
}
