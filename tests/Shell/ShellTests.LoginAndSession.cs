/*
 * Host scripts cover logging out with a drawing open, a login prompted by an engine call, and the
 * session view shown a second time.
 */
using System;
using Xunit;

namespace SYDATO.Tests.Shell
{
    /// <summary>Login states across the workbench's 注销 and the engine's own login prompt, and views shown again.</summary>
    public partial class ShellTests
    {
        [Fact]
        public void LogoutFromTheWorkbenchWithADrawingOpenShowsNoError()
        {
            // The drawing opened from the part's node is fetched to the temp folder. Logging out
            // from the workbench then ends the tree view without the no-user error.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part + "/ZJ-01.exb", "menu 打开", "click 系统/注销", "answer OK", "quit");

            Assert.Contains("opened " + host.TempFile("ZJ-01.exb"), output);
            Assert.Contains("CX_SYDATO_TREE ended", output);
            Assert.DoesNotContain("No user is logged on.", output);
        }

        [Fact]
        public void LoginAskedForByAnEngineCallBeforeLoginLogsTheAddOnIn()
        {
            // Opening the tree before any login brings up the engine's prompt. After OK, the login
            // dialog takes the Admin answer, and the menu then shows the add-on logged in.
            string output = host.Run("CX_SYDATO_TREE", "answer OK", Admin, "menu", "quit");

            Assert.Contains("您尚未登录CAXA系统管理", output);
            Assert.Contains("> menu\nCX_SYDATO_LOGIN disabled\nCX_SYDATO_LOGOUT enabled", output.Replace("\r", ""));
        }

        [Fact]
        public void SessionViewShownAgainAndAfterItsCloseListsTheDrawingsOpenNow()
        {
            string output = host.Run("new", "new", Login, Admin, "CX_SYDATO_SESSION", "answer Cancel", "close",
                "CX_SYDATO_SESSION", "look", "select Drawing1", "menu 关闭", "look", "answer Cancel", "quit");

            // Splitting on "> look" puts each look's output in looks[1] and looks[2]. looks[1]
            // also holds the output of selecting and closing Drawing1, and Drawing2 was closed
            // before the view reopened.
            string[] looks = output.Split(new[] { "> look" }, StringSplitOptions.None);
            Assert.Contains("item Drawing1", looks[1]);
            Assert.DoesNotContain("item Drawing2", looks[1]);
            Assert.Contains("closed Drawing1", looks[1]);
            Assert.DoesNotContain("item ", looks[2]);
        }
    }
}
