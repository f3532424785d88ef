/*
 * Tests of the EAP library's session: login, object store, documents, folders, lifecycle and
 * queries. xUnit builds a new instance of this class for each test, so each test points the data
 * and work folder variables at a fresh temp folder. Dispose logs off and deletes that folder. The
 * session is one shared instance taken from EAPLibEngine, so the logoff in Dispose is what lets
 * the next test begin logged off. The helpers log on, insert parts, write files into the temp
 * folder, create drawing masters from them, and run raw SQL to count rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension;
using Xunit;

namespace SYDATO.Tests.EAP
{
    /// <summary>The EAP library over the PLM server stand-in; each test gets its own data folder.</summary>
    public class EAPLibraryTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each instance gets its own folder
        /// name.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "eap-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Field initializers run before the constructor body, so the session is fetched before the
        /// two environment variables are set; they only reach what the library reads after
        /// construction.
        /// </summary>
        private readonly IGalvazoSession session = EAPLibEngine.Instance.CurSession;
        /// <summary>
        /// A short alias for the transaction mode argument that the check-out, check-in and
        /// lifecycle calls take.
        /// </summary>
        private const EnumTransactionMode None = EnumTransactionMode.None;

        public EAPLibraryTests()
        {
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", Path.Combine(folder, "work"));
        }

        public void Dispose()
        {
            // UserLogoff returns false when nobody is logged on (see the first test), so tests
            // that never log in still reach the delete.
            session.UserLogoff();
            Directory.Delete(folder, true);
        }

        private bool Login(string user = "admin", string password = "admin")
        {
            // UserLogin takes user and password by ref, so the parameters are passed as local
            // copies; the admin/admin defaults are the account most tests use.
            return session.UserLogin(ref user, ref password, "localhost", 0);
        }

        private IGalvazoObjectBase NewPart(string name, string code)
        {
            // Name and code are set before Insert, because a Part without a name makes Insert
            // throw (see MandatoryAttributeAndFailedOperationStoreNothing).
            var part = session.ObjectStore.NewObject("Part");
            part.SetValue("name", name);
            part.SetValue("code", code);
            Assert.True(part.Insert());
            return part;
        }

        private string WriteFile(string name, string content)
        {
            // The temp folder may not exist yet, so it is created first; writing the same name
            // again overwrites the file.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), content);
            return Path.Combine(folder, name);
        }

        private IGalvazoMaster NewDrawing(string name, string content)
        {
            // The file's content becomes the master's first iteration; checking it out gives that
            // content back.
            return session.DocumentManager.CreateMaster("Drawing", WriteFile(name, content));
        }

        private int Count(string sql)
        {
            // The SQL goes through EAPEntry's session rather than the ObjectStore. Query() must
            // succeed, so a delete statement can also be run this way, with its count ignored.
            var query = EAPEntry.Instance.CurrentSession.SQLQuery.NewQuery(sql);
            Assert.True(query.Query());
            return query.Count;
        }

        [Fact]
        public void LoginChecksThePasswordAndLogoffEndsTheSession()
        {
            Assert.False(Login("admin", "wrong"));
            Assert.False(session.UserLoggedOn);
            Assert.True(Login());
            Assert.Equal("admin", session.CurUser.UserName);
            Assert.True(session.UserLogoff());
            Assert.False(session.UserLoggedOn);
            // A second logoff reports false rather than ending anything again.
            Assert.False(session.UserLogoff());
        }

        [Fact]
        public void LoginDialogStaysOpenOnAWrongPasswordAndLogsOnWithTheRightOne()
        {
            var attempts = new System.Collections.Generic.List<string>();
            // Declared null first so the handler can name itself when it unhooks.
            EventHandler typeIn = null;
            typeIn = delegate
            {
                // Idle fires repeatedly while UserLoginWithUI shows the dialog, so the handler
                // waits until a visible LoginDialog exists.
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "LoginDialog");
                if (dialog == null) return;
                var boxes = dialog.Controls.OfType<TextBox>().ToList();
                boxes[0].Text = "admin";
                // The first box is treated as the user name and the second as the password; the
                // first attempt types "wrong" and the second "admin".
                boxes[1].Text = attempts.Count == 0 ? "wrong" : "admin";
                attempts.Add(boxes[1].Text);
                // Unhooking after the second attempt, before the click, keeps the handler from
                // filling the dialog a third time once the login succeeds.
                if (attempts.Count == 2) Application.Idle -= typeIn;
                dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
            };
            Application.Idle += typeIn;
            Assert.True(session.UserLoginWithUI(null));
            Assert.Equal(new[] { "wrong", "admin" }, attempts);
            Assert.Equal("admin", session.CurUser.UserName);
        }

        [Fact]
        public void InsertedObjectIsFoundAgainByAWhereClause()
        {
            Login();
            var shaft = NewPart("Shaft", "P-100");
            shaft.SetValue("material", "Steel");
            shaft.Update();
            NewPart("Gear", "Q-200");
            // Logging off and on again makes the query run in a new login rather than the one that
            // inserted the parts.
            session.UserLogoff();
            Login();
            var query = session.ObjectStore.NewQuery("select * from Part where code like 'P-%' and name = 'Shaft'");
            Assert.True(query.Run());
            var found = query.QueryResult.GetAllObjectBases().Single();
            Assert.Equal(shaft.ObjectId, found.ObjectId);
            Assert.Equal("Steel", found.GetValueAsString("material"));
        }

        [Fact]
        public void MasterIsCheckedOutCheckedInAndCancelledWithItsFilesInTheVault()
        {
            Login();
            var master = NewDrawing("shaft.dwg", "v1");
            string dir = Path.Combine(folder, "out");
            Assert.True(master.CheckOut(dir, false, None));
            string local = session.DocumentManager.GetLocalPathOfCheckOutDocument(master);
            Assert.Equal("v1", File.ReadAllText(local));
            File.WriteAllText(local, "v2");
            // Checking in the edited file makes iteration 2, the one whose content is "v2".
            Assert.True(master.CheckIn(None));
            Assert.False(master.IsCheckOut);
            Assert.Equal("2", master.CurrentIterator.IteratorNo);
            Assert.Equal(master.ObjectId, master.CurrentRevision.Master.ObjectId);
            var latest = session.DocumentManager.GetLastestFileOfMaster(master);
            // GetCRC gives a ulong, while the stored CRC is read as a signed int and cast through
            // uint. For example, a stored -1 becomes 4294967295, so values above int.MaxValue
            // compare equal.
            Assert.Equal(session.DocumentManager.GetCRC(local), (ulong)(uint)Convert.ToInt32(latest.GetValue("CRC")));

            master.CheckOut(dir, false, None);
            File.WriteAllText(local, "v3");
            // Cancelling discards the "v3" edit: no third iteration is made.
            Assert.True(master.CancelCheckOut(None));
            Assert.False(master.IsCheckOut);
            Assert.Equal(2, master.Iterators.Count);
            string copy = Path.Combine(folder, "first.dwg");
            session.DocumentManager.DownloadIterationFile(master.Iterators.Single(i => i.IteratorNo == "1"), copy, false);
            Assert.Equal("v1", File.ReadAllText(copy));
            // Reattaching writes the latest file ("v2") back over the local "v3".
            session.DocumentManager.ReattachMasterLastestFile(master, latest, local);
            Assert.Equal("v2", File.ReadAllText(local));
        }

        [Fact]
        public void LookupValueIsAddedOnceThroughRawSql()
        {
            Login();
            var material = session.MetaInfo.GetLookUpClassByName("Material");
            // AddValue is found on the runtime type by reflection and is not called through the
            // interface. Adding "Copper" twice must leave one row.
            var addValue = material.GetType().GetMethod("AddValue");
            addValue.Invoke(material, new object[] { "Copper" });
            addValue.Invoke(material, new object[] { "Copper" });
            Assert.Equal(1, Count("select * from Material where Lookup = 'Copper'"));
            // Three rows in all means the material table of a fresh data folder holds two values
            // before Copper.
            Assert.Equal(3, Count("select * from Material"));
        }

        [Fact]
        public void DocumentFiledInAFolderIsFoundThroughTheFolderAndItsCheckOutFile()
        {
            Login();
            // This local shadows the folder field; WriteFile still writes into the field's temp
            // folder.
            var folder = session.ObjectStore.NewObject("Folder");
            folder.SetValue("name", "Shafts");
            folder.Insert();
            string file = WriteFile("shaft.dwg", "s");
            var master = session.DocumentManager.InputFile((IGalvazoObject)folder, "Drawing", file, true, None);
            Assert.Equal(master.ObjectId, ((IGalvazoObject)folder).RetrieveRelationsByRoleName("FolderWithDocuments", null).Single().ObjectId);
            Assert.Equal(master.ObjectId, session.DocumentManager.GetDocumentByCheckOutFile(file).ObjectId);
            // The input file stays checked out at its own path, keyed by that path.
            Assert.Equal(file, session.DocumentManager.CheckedOutFiles.Keys.Single());
        }

        [Fact]
        public void FolderIsCheckedOutComparedAndCheckedInAsAWhole()
        {
            Login();
            var store = session.ObjectStore;
            var top = (IGalvazoObject)store.NewObject("Folder");
            top.SetValue("name", "Top");
            top.Insert();
            var sub = (IGalvazoObject)store.NewObject("Folder");
            sub.SetValue("name", "Sub");
            sub.Insert();
            // The tree is Top, with Sub and a.dwg under it, and b.dwg under Sub; the check-out
            // mirrors it as directories under root.
            sub.LinkToRoleAObject(top, null);
            NewDrawing("a.dwg", "a").LinkToRoleAObject(top, null);
            NewDrawing("b.dwg", "b").LinkToRoleAObject(sub, null);
            var manager = session.DocumentManager;
            string root = Path.Combine(folder, "local");
            manager.SetFoldLocalPath(top, root);

            Assert.True(manager.FolderCheckout(top));
            File.WriteAllText(Path.Combine(root, "Sub", "b.dwg"), "b2");
            File.WriteAllText(Path.Combine(root, "new.dwg"), "n");
            // added starts null and is assigned by FolderHandleSpecialFiles; the new file is
            // reported as added and the edited one as modified.
            IEnumerable<string> added = null;
            var modified = new List<string>();
            manager.FolderHandleSpecialFiles(top, ref added, ref modified);
            Assert.Equal(new[] { Path.Combine(root, "new.dwg") }, added);
            Assert.Equal(new[] { Path.Combine(root, "Sub", "b.dwg") }, modified);
            var checkedIn = new List<string>();
            manager.FolderCheckIn(top, ref checkedIn);
            Assert.Equal(2, checkedIn.Count);
            Assert.Empty(manager.GetCheckedOutMasters());
            // Deleting the local copy and fetching the latest files brings back "b2", which shows
            // the check-in stored the edit.
            File.Delete(Path.Combine(root, "Sub", "b.dwg"));
            manager.FolderGetLastestFiles(top);
            Assert.Equal("b2", File.ReadAllText(Path.Combine(root, "Sub", "b.dwg")));
        }

        [Fact]
        public void FileInputToANewPartMakesTheSubPartWithItsDocument()
        {
            Login();
            var assembly = (IGalvazoObject)NewPart("Gearbox", "G-1");
            IGalvazoMaster document;
            IGalvazoObject part;
            session.DocumentManager.InputFileToNewPart(assembly, "Drawing", WriteFile("shaft.dwg", "s"), true, None, out document, out part);
            // The new part is named after the file without its extension: "shaft.dwg" gives
            // "shaft".
            Assert.Equal("shaft", part.GetValueAsString("name"));
            Assert.Equal(part.ObjectId, assembly.RetrieveRelationsByRoleName("ParentAssemblyPart", null).Single().ObjectId);
            Assert.Equal(document.ObjectId, part.RetrieveRelationsByRoleName("PartWithDrawings", null).Single().ObjectId);
            Assert.True(document.IsCheckOut);
        }

        [Fact]
        public void AutoAttachedFileGetsTheMostDerivedClassOfItsExtension()
        {
            Login();
            Assert.Equal("2DDrawing", session.DocumentManager.AutoAttachFile(null, WriteFile("a.exb", "a")).ClassName);
            Assert.Equal("Drawing", session.DocumentManager.AutoAttachFile(null, WriteFile("b.dwg", "b")).ClassName);
            // An extension with no matching document class throws rather than returning null.
            Assert.Throws<GalvazoException>(() => session.DocumentManager.AutoAttachFile(null, WriteFile("c.txt", "c")));
        }

        [Fact]
        public void TemplateFilesAreKeptPerTypeUntilRemoved()
        {
            Login();
            string template = WriteFile("A3.dwg", "t");
            // Templates are kept per extension and flag; another extension ("exb") sees none.
            Assert.True(session.DocumentManager.AddTemplateFile("dwg", true, template));
            Assert.Equal("A3.dwg", Path.GetFileName(session.DocumentManager.GetTemplateFile("dwg", true).Single()));
            Assert.Empty(session.DocumentManager.GetTemplateFile("exb", true));
            session.DocumentManager.RemoveTemplateFile("dwg", true, template);
            Assert.Empty(session.DocumentManager.GetTemplateFile("dwg", true));
        }

        [Fact]
        public void EncryptOptionComesFromTheServerPerAddOn()
        {
            Login();
            bool encrypt = false;
            // GetEncryptOption returns the extension list and sets the flag through ref: one
            // add-on gets a list containing "exb" and true, the other an empty string and false.
            Assert.Contains("exb", session.GetEncryptOption(EnumAddOnApplication.CAXADRAFT, "designer", ref encrypt));
            Assert.True(encrypt);
            Assert.Equal(string.Empty, session.GetEncryptOption(EnumAddOnApplication.IRONCAD, "designer", ref encrypt));
            Assert.False(encrypt);
        }

        [Fact]
        public void LicenceIsRefused()
        {
            Login();
            string message = null;
            Assert.False(session.GetLicense(ref message));
            Assert.False(string.IsNullOrEmpty(message));
        }

        [Fact]
        public void CheckOutBelongsToOneUser()
        {
            Login();
            // Only the id is kept; each user retrieves the master afresh, so the second user reads
            // the check-out state from the server.
            int id = NewDrawing("gear.dwg", "g1").ObjectId;
            ((IGalvazoMaster)session.ObjectStore.RetrieveObject("Drawing", id)).CheckOut(Path.Combine(folder, "a"), false, None);
            session.UserLogoff();
            Login("designer", "design");
            var master = (IGalvazoMaster)session.ObjectStore.RetrieveObject("Drawing", id);
            Assert.True(master.IsCheckOut);
            // Check-out, check-in and cancel all throw for a user other than the one who checked
            // out.
            Assert.Throws<GalvazoException>(() => master.CheckOut(Path.Combine(folder, "b"), false, None));
            Assert.Throws<GalvazoException>(() => master.CheckIn(None));
            Assert.Throws<GalvazoException>(() => master.CancelCheckOut(None));
        }

        [Fact]
        public void ReleasedMasterIsClosedUntilANewRelease()
        {
            Login();
            var master = NewDrawing("plate.dwg", "p1");
            session.LifecycleControl.Release(master, None);
            Assert.Equal(2, master.GetLifecycleState());
            // A released master refuses check-out until NewRelease, which reopens it with revision
            // "B".
            Assert.Throws<GalvazoException>(() => master.CheckOut(Path.Combine(folder, "out"), false, None));
            session.LifecycleControl.NewRelease(master, None);
            Assert.Equal(GalvazoLifecycleState.UnderWorking, master.LifecycleState);
            Assert.Equal("B", master.CurrentRevision.RevisionNo);
            Assert.True(master.CheckOut(Path.Combine(folder, "out"), false, None));
        }

        [Fact]
        public void QueriesJoinGroupsAndSortAndRefuseUnknownProperties()
        {
            Login();
            NewPart("Axle", "A-1");
            NewPart("Bolt", "B-1");
            NewPart("Cam", "C-1");
            // Axle and Cam pass the code test and Bolt does not. "Axle" has no lowercase "a", so
            // its match shows like compares case-insensitively.
            var query = session.ObjectStore.NewQuery("select * from Part where (code = 'A-1' or code = 'C-1') and name like '%a%'");
            query.QueryCondition.PropertyBySort = session.MetaInfo.GetClassByName("Part").GetAttribute("name");
            query.QueryCondition.SortPropertyByDescend = true;
            Assert.True(query.Run());
            // Sorting by name descending gives Cam before Axle. Asking for up to 5 returns the two
            // that match, which GottenCount counts.
            Assert.Equal(new[] { "Cam", "Axle" }, query.QueryResult.GetNextObjectBases(5).Select(o => o.GetValueAsString("name")));
            Assert.Equal(2, query.QueryResult.GottenCount);
            Assert.Throws<GalvazoException>(() => session.ObjectStore.NewQuery("select * from Part where colour = 'red'").Run());
        }

        [Fact]
        public void LinksJoinOnlyTheirClassesAndGoWithTheirObjects()
        {
            Login();
            var assembly = (IGalvazoObject)NewPart("Gearbox", "G-1");
            var gear = (IGalvazoObject)NewPart("Gear", "G-2");
            var drawing = NewDrawing("gearbox.dwg", "d");
            short part2Part = session.MetaInfo.GetClassByName("Part2Part").ClassId;
            // The assembly takes role A and the gear role B, so each end sees the other under its
            // own role name.
            assembly.LinkToRoleBObject(part2Part, gear, null);
            Assert.Equal(gear.ObjectId, assembly.RetrieveRelationsByRoleName("ParentAssemblyPart", null).Single().ObjectId);
            Assert.Equal(assembly.ObjectId, gear.RetrieveRelationsByRoleName("SubAssemblyPart", null).Single().ObjectId);
            // Part2Part joins only parts, so linking a drawing throws.
            Assert.Throws<GalvazoException>(() => assembly.LinkToRoleBObject(part2Part, drawing, null));
            gear.Delete();
            // Deleting the gear removes the link from the assembly as well.
            Assert.Empty(assembly.RetrieveAllLinks());
        }

        [Fact]
        public void MandatoryAttributeAndFailedOperationStoreNothing()
        {
            Login();
            var nameless = session.ObjectStore.NewObject("Part");
            Assert.Throws<GalvazoException>(() => nameless.Insert());
            session.ObjectStore.StartOperation();
            int id = NewPart("Temporary", "T-1").ObjectId;
            // FailOperation undoes the insert made since StartOperation, so the id no longer
            // retrieves anything.
            session.ObjectStore.FailOperation();
            Assert.Null(session.ObjectStore.RetrieveObject("Part", id));
        }

        [Fact]
        public void LookupValueAddedAfterADeletedOneGetsAFreeId()
        {
            Login();
            // Deleting the row with Obj_id 1 leaves a gap in the ids before Copper is added.
            Count("delete from Material where Obj_id = 1");
            var material = session.MetaInfo.GetLookUpClassByName("Material");
            material.GetType().GetMethod("AddValue").Invoke(material, new object[] { "Copper" });
            Assert.Equal(1, Count("select * from Material where Lookup = 'Copper'"));
        }

        [Fact]
        public void LookupSetByIdShowsItsName()
        {
            Login();
            var part = session.ObjectStore.NewObject("Part");
            // A lookup attribute can be set by its id; 2 reads back as "Aluminium".
            part.SetValue("material", 2);
            Assert.Equal("Aluminium", part.GetValueAsString("material"));
        }

        [Fact]
        public void UnsetNumberIsReadAsItsDeclaredType()
        {
            Login();
            // The unboxing cast needs a boxed double; a boxed int or null here would throw
            // instead.
            Assert.Equal(0d, (double)session.ObjectStore.NewObject("Part").GetValue("weight"));
        }

        [Fact]
        public void LinkEndSetAgainIsReadAgain()
        {
            Login();
            var link = session.ObjectStore.NewOneLevelLink("Part2Part", (IGalvazoObject)NewPart("Gearbox", "G-1"), (IGalvazoObject)NewPart("Gear", "G-2"), null);
            Assert.Equal("Gearbox", link.RoleAObject.GetValueAsString("name"));
            var shaft = (IGalvazoObject)NewPart("Shaft", "G-3");
            // Reassigning the role A end must change both the object and the id read back from the
            // link.
            link.RoleAObject = shaft;
            Assert.Equal(shaft.ObjectId, link.RoleAObject.ObjectId);
            Assert.Equal(shaft.ObjectId, link.RoleAObjectID);
        }
    }
}
