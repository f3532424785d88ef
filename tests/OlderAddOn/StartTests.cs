/*
 * Runs the older add-on in a host process through ShellSession against a PLM store that the
 * constructor seeds, then checks the host's printed output and the stored masters. Before logging
 * in through the engine, the constructor points PLMDataFolder and EAPWorkDirectory at the
 * session's folders, the same folders ShellSession hands to the host process. OnServer wraps each
 * server-side read or write in an admin login and logoff. The Shell collection keeps these tests
 * from running in parallel with the other tests of that collection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.Tests.AddOn;
using SYDATO.Tests.Shell;
using Xunit;

namespace SYDATO.Tests.OlderAddOn
{
    /// <summary>
    /// The older add-on's jobs as its start joins them: the host loads the module, whose start makes
    /// the 2D facade over the EAP service; each command posts its message to the load-manager
    /// window, which runs the facade's work.
    /// </summary>
    [Collection("Shell")]
    public class StartTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own ShellSession and
        /// temporary folder, which Dispose removes.
        /// </summary>
        private readonly ShellSession host = new ShellSession { AddOn = EBHostSession.OlderAddOn };
        private const string Login = "CX_SYDATO_LOGIN";
        /// <summary>
        /// Answers the login dialog with OK, followed by the user and the password separated by
        /// ';'.
        /// </summary>
        private const string Admin = "answer OK admin;admin";
        /// <summary>
        /// The object id of the seeded part, which the drop commands send after "@:1019|".
        /// </summary>
        private int part;
        /// <summary>
        /// The masters created by the constructor, keyed by drawing code, so tests can fetch their
        /// stored state again by class and object id.
        /// </summary>
        private readonly Dictionary<string, IGalvazoMaster> seeded = new Dictionary<string, IGalvazoMaster>();

        private string CheckedOut(string code) { return Path.Combine(host.Folder, "co", code + ".exb"); }

        /// <summary>Part 支架 (ZJ-01); drawings DZ-02 and DZ-03 in folder 图纸, each checked out by admin to the folder "co".</summary>
        public StartTests()
        {
            // These are set in this process so that the engine OnServer uses reads and writes the
            // same data and work folders the host process is given.
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(host.Folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", host.WorkDirectory);
            OnServer(session =>
            {
                var folder = session.ObjectStore.NewObject("Folder");
                folder.SetValue("name", "图纸");
                Assert.True(folder.Insert());
                var support = session.ObjectStore.NewObject("Part");
                support.SetValue("name", "支架");
                support.SetValue("code", "ZJ-01");
                Assert.True(support.Insert());
                part = ((IGalvazoObject)support).ObjectId;
                foreach (string code in new[] { "DZ-02", "DZ-03" })
                {
                    string file = Path.Combine(host.Folder, code + ".exb");
                    // Each seed drawing carries three title fields and an A3 frame, with 图纸编号 set
                    // to its own code.
                    File.WriteAllText(file, "<EBDrawing version='16'><Title><Att Tag='图纸名称' Value='底座'/><Att Tag='图纸编号' Value='" + code
                        + "'/><Att Tag='材料名称' Value=''/></Title><Frame><Att Tag='图幅' Value='A3'/></Frame></EBDrawing>");
                    IGalvazoMaster master = session.DocumentManager.AutoAttachFile((IGalvazoObject)folder, file);
                    // The drawing is checked out to the co folder, so the host later opens the
                    // checked-out copy at CheckedOut(code).
                    Assert.True(master.CheckOut(Path.GetDirectoryName(CheckedOut(code)), false, default(EnumTransactionMode)));
                    seeded[code] = master;
                }
            });
        }

        private static void OnServer(Action<IGalvazoSession> work)
        {
            var session = EAPLibEngine.Instance.CurSession;
            string user = "admin", password = "admin";
            // The login must succeed before the work runs. The finally block logs off even when an
            // assert inside the work throws, so the session isn't left logged in.
            Assert.True(session.UserLogin(ref user, ref password, "localhost", 0));
            try { work(session); }
            finally { session.UserLogoff(); }
        }

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void LoadShowsTheCommandStatesLoginTakesTheDialogAndLogoutWaitsForTheDrawingToClose()
        {
            // The wrong password leaves the login dialog open, so the Admin answer that follows is
            // the one taken. The first logout, made with a new drawing open, shows a dialog. After
            // the close, logout goes through, and the last menu shows login enabled again.
            string output = host.Run("menu", Login, "answer OK admin;wrong", Admin, "menu", "new", "CX_SYDATO_LOGOUT", "answer OK",
                "close", "CX_SYDATO_LOGOUT", "menu", "quit");

            Assert.Contains("> menu\nCX_SYDATO_LOGIN enabled\nCX_SYDATO_LOGOUT disabled\n", output);
            Assert.Contains("dialog [Login] stays", output);
            Assert.Contains("> menu\nCX_SYDATO_LOGIN disabled\nCX_SYDATO_LOGOUT enabled\n", output);
            Assert.Contains("dialog [EAP] 退出", output);
            // Only the last menu listing is checked here, because the first listing shows the same
            // states.
            Assert.StartsWith("> menu\nCX_SYDATO_LOGIN enabled\nCX_SYDATO_LOGOUT disabled\n", output.Substring(output.LastIndexOf("> menu")));
        }

        [Fact]
        public void CheckedOutDrawingIsSavedAndCheckedInOrItsCheckOutCancelled()
        {
            // DZ-02 is edited, saved and checked in. DZ-03 is opened and its checkout cancelled.
            // After that, docs prints nothing.
            string output = host.Run(Login, Admin, "open " + CheckedOut("DZ-02"), "file title 材料名称=Q235", "CX_SYDATO_SAVE", "CX_SYDATO_CHECKIN",
                "open " + CheckedOut("DZ-03"), "CX_SYDATO_CANCELCHECKOUT", "answer OK", "docs", "quit");

            Assert.Contains("> docs\n> quit", output);
            OnServer(session =>
            {
                // Each master is read again by class and object id, so its state comes from the
                // store and not from the objects kept at seeding.
                Func<string, IGalvazoMaster> stored = code => (IGalvazoMaster)session.ObjectStore.RetrieveObject(seeded[code].ClassId, seeded[code].ObjectId);
                Assert.False(stored("DZ-02").IsCheckOut);
                // The check-in makes iteration 2, while the cancelled checkout leaves DZ-03 at 1.
                Assert.Equal("2", stored("DZ-02").CurrentIterator.IteratorNo);
                Assert.False(stored("DZ-03").IsCheckOut);
                Assert.Equal("1", stored("DZ-03").CurrentIterator.IteratorNo);
            });
        }

        [Fact]
        public void OptionAndHelpReachTheFacade()
        {
            // The facade's trace (Debug) shows what it did; Mono writes it out when asked to.
            Environment.SetEnvironmentVariable("MONO_TRACE_LISTENER", "Console.Out");
            string output;
            // The finally block clears the variable, so later host runs in this process don't pick
            // up the trace setting.
            try { output = host.Run(Login, Admin, "CX_SYDATO_OPTION", "answer Cancel", "CX_SYDATO_HELP", "quit"); }
            finally { Environment.SetEnvironmentVariable("MONO_TRACE_LISTENER", null); }

            // The option event shows the desktop panel's options while the CAD program is disabled.
            Assert.Contains("> CX_SYDATO_OPTION\n", output);
            // The checks that follow look only at output printed after the option command.
            string option = output.Substring(output.IndexOf("> CX_SYDATO_OPTION"));
            Assert.Contains("CADInterface:  EnableApplication False\n", option);
            Assert.Contains("dialog [选项]", option);
            // The re-enable is looked for only after the dialog, which shows the program is
            // disabled while the dialog is up.
            Assert.Contains("CADInterface:  EnableApplication True\n", option.Substring(option.IndexOf("dialog [选项]")));
            Assert.Contains("Help::RaiseError", output.Substring(output.IndexOf("> CX_SYDATO_HELP")));
        }

        [Fact]
        public void PartDroppedOnTheDrawingFillsTheTitleBlockOfItsDrawingOrAddsABomRow()
        {
            // The first drawing has a title set, and after OK the drop fills its 图纸编号 with the
            // part's code, ZJ-01. The second, fresh drawing gets a BOM row instead.
            string output = host.Run(Login, Admin, "new", "file title 图纸名称=支架", "drop @:1019|" + part, "answer OK", "show",
                "new", "drop @:1019|" + part, "show", "quit");

            Assert.Contains("title: 图纸名称=支架; 图纸编号=ZJ-01;", output);
            Assert.Contains("BOM row inserted", output);
        }

        [Fact]
        public void PartDroppedTwiceOnAnotherDrawingFillsOneBomRowAndUpdatesIt()
        {
            // The first drop adds a row, and "bom update 0" changes its 代号 to ZJ-00. The second
            // drop of the same part writes that one row back to ZJ-01 instead of adding another,
            // and 数量 stays empty.
            string output = host.Run(Login, Admin, "new", "drop @:1019|" + part, "file bom update 0 代号=ZJ-00", "drop @:1019|" + part, "show", "quit");

            Assert.Contains("bom: 序号 | 代号 | 名称 | 数量 | 材料 | 备注\n  1 | ZJ-01 | 支架 |  |  | \n> quit", output.Replace("\r", ""));
        }
    }
}
