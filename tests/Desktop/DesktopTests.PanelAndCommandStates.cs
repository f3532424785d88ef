/*
 * Checks the desktop panel after logout and login, the command states after a check-out and the
 * favourites each user keeps on the home tab; every test runs a script through Run and searches
 * its output, often only after the last marker so an earlier listing cannot match.
 */
using System.Linq;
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
            // Searching only after the last dock makes the node count only if it appears once the
            // panel is docked again after the new login.
            Assert.Contains("node [ZJ] 支架产品/[ZJ-01]支架", output.Substring(output.LastIndexOf("panel docked DesktopControl")));
        }

        [Fact]
        public void DrawingCheckedOutFromTheTreeGetsTheCheckOutCommands()
        {
            string output = Run("click 文档树", "select " + FolderDrawing, "menu 文件出库", "menu", "quit");

            Assert.Contains("CX_SYDATO_CHECKIN enabled\nCX_SYDATO_CHECKOUT disabled\nCX_SYDATO_CANCELCHECKOUT enabled\n", output);
        }

        [Fact]
        public void FavouritesStayWithTheirUserWhenAnotherUserLogsIn()
        {
            string[] admin = { "click 文档树", "select " + FolderDrawing, "menu 收藏" };
            string[] designer = { "CX_SYDATO_LOGOUT", "CX_SYDATO_LOGIN", "answer OK designer;design", "click ", "click 产品结构", "select " + Drawing, "menu 收藏" };
            string[] again = { "CX_SYDATO_LOGOUT", "CX_SYDATO_LOGIN", "answer OK admin;admin", "click ", "look", "quit" };
            // The home tab shown after each favourite, or only before them: either way each user keeps their own.
            foreach (var home in new[] { new[] { "click " }, new string[0] })
            {
                // With home holding the 'click ' step, Except leaves nothing at the start and the
                // home tab is clicked after each favourite; with home empty the script opens on
                // that tab once and never returns to it.
                string output = Run(new[] { "click " }.Except(home).Concat(admin).Concat(home).Concat(designer).Concat(home).Concat(again).ToArray());
                Assert.Contains("> look\nnode 我的共享\nnode 我的共享/DZ-02.exb    1\nnode 历史打开资料\nnode 检出\n> quit", output.Substring(output.LastIndexOf("> look")));
            }
        }

        [Fact]
        public void FavouriteDrawingOpensFromTheHomeTabAndItsCheckOutShowsItsIteration()
        {
            string output = Run("click ", "click 文档树", "select " + FolderDrawing, "menu 收藏", "click ", "select 我的共享/DZ-02.exb    1", "menu 打开图档",
                "click 文档树", "select " + FolderDrawing, "menu 文件出库", "click ", "select 检出/DZ-02.exb    1/x", "look", "quit");

            Assert.Contains("clicked 打开图档", output);
            Assert.Contains("node 检出/DZ-02.exb    1/<b>1</b>", output);
        }
    }
}
