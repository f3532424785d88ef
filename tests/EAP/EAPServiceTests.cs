/*
 * Tests the EAP service end to end under xUnit. Each test gets a new EAPService that the
 * constructor has already logged in as admin. The PLM data, work and EAP folders come from
 * environment variables that point below one temporary folder, which the whole class shares.
 * Helpers build the common setups (a root folder, a part linked under a product, a local file),
 * and the tests then drive logins, the folder and product trees, drawing check-out and check-in,
 * part links, folder deletion and template files. All of them share process-wide environment
 * variables and the singleton engine's session.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.Service;
using SYDATO.A5.EAP.Service.Implement;
using Xunit;

namespace SYDATO.Tests.EAP
{
    /// <summary>
    /// DisableParallelization stops xUnit from running this collection alongside any other, which
    /// matters because environment variables are process-wide.
    /// </summary>
    [CollectionDefinition("EAPService", DisableParallelization = true)]
    public class EAPServiceCollection { }

    /// <summary>One data folder for the class: 019 keeps its entities by class and id for the whole process.</summary>
    public class EAPServiceData : IDisposable
    {
        /// <summary>
        /// The "N" GUID format is 32 hex digits with no hyphens, so each run gets a folder of its
        /// own under the system temp path.
        /// </summary>
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "eapservice-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// This runs once, after every test in the class, because the type is a class fixture. The
        /// recursive delete removes the data, work, eap and local subfolders together.
        /// </summary>
        public void Dispose() { Directory.Delete(Folder, true); }
    }

    /// <summary>The older line's jobs through EAPService and 019's entities, on the PLM server stand-in.</summary>
    [Collection("EAPService")]
    public partial class EAPServiceTests : IClassFixture<EAPServiceData>, IDisposable
    {
        /// <summary>
        /// xUnit builds a new test-class instance for each test, so each test gets a fresh service,
        /// while the folder comes from the shared fixture.
        /// </summary>
        private readonly IEAPService service = new EAPService();
        private readonly string folder;

        public EAPServiceTests(EAPServiceData data)
        {
            folder = data.Folder;
            // These variables are set again on every construction, before the login, and all three
            // point below the shared class folder.
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", Path.Combine(folder, "work"));
            Environment.SetEnvironmentVariable("EAPPath", Path.Combine(folder, "eap"));
            // If the admin login fails, every test fails while it is being constructed.
            Assert.True(Login("admin", "admin"));
        }

        public void Dispose()
        {
            service.Logout();
            // Only EAPPath is reset here; the data and work variables stay set until the next
            // constructor overwrites them.
            Environment.SetEnvironmentVariable("EAPPath", null);
        }

        private bool Login(string user, string password)
        {
            // Login takes the user and password by ref, so locals are passed in. The address is
            // loopback and the last argument is 0.
            return service.Login(ref user, ref password, "127.0.0.1", 0);
        }

        private string WriteFile(string name, string content)
        {
            // Each call gets a new GUID subfolder, so two files with the same name never overwrite
            // each other; the full path of the written file is returned.
            string dir = Path.Combine(folder, "local", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), content);
            return Path.Combine(dir, name);
        }

        private IEAPFolderEntity NewRootFolder(string name)
        {
            IEAPFolderEntity created = service.NewFolder(1006);
            created.Name = name;
            // CreateRootFolder must hand back the very instance it was given.
            Assert.Same(created, service.CreateRootFolder(created));
            return created;
        }

        private IEAPPartEntity NewPartUnder(IEAPProductEntity product, string name)
        {
            // The identity number is the name plus "-01", so "支架" gives "支架-01".
            IEAPPartEntity part = service.NewPart(name + "-01");
            part.Name = name;
            Assert.True(part.Insert());
            IEAPEntityBase link = service.NewPrd2Part();
            // The link is passed by ref, so SaveLinkToObject may replace it; the returned
            // reference is not used afterwards.
            Assert.True(product.SaveLinkToObject(part, ref link));
            return part;
        }

        [Fact]
        public void LoginRefusesAWrongPasswordAndLogoutEndsTheSession()
        {
            // The constructor already logged in as admin, so this first logout succeeds. The
            // failed login that follows must leave HasLogin false.
            Assert.True(service.Logout());
            Assert.False(Login("designer", "wrong"));
            Assert.False(service.HasLogin);
            Assert.True(Login("designer", "design"));
            Assert.Equal("designer", service.CurSysUser.UserName);
            Assert.Equal("designer", service.LastLoginUser);
            Assert.True(service.Logout());
            Assert.False(service.HasLogin);
        }

        [Fact]
        public void FoldersProductsAndPartsAreMadeUnderTheirParentsAndListedFromTheRoots()
        {
            IEAPFolderEntity top = NewRootFolder("图纸");
            IEAPFolderEntity sub = service.NewFolder(1006);
            sub.Name = "零件图";
            sub.Is3DFolder = false;
            Assert.True(sub.InsertToParent(top));
            // There is exactly one root folder, and the new top folder appears among its children.
            IEAPFolderEntity listed = service.GetAllRootFolders().Single().Children.Single(f => f.Name == "图纸");
            Assert.Equal(new[] { "零件图" }, listed.Children.Select(f => f.Name));

            // The product tree's roots are linked to the ProductClassification root by the library, as the server's data is.
            var store = EAPLibEngine.Instance.CurSession.ObjectStore;
            var classification = (IGalvazoObject)store.NewObject("ProductClassification");
            IEAPProductFolderEntity library = service.NewProductFolder();
            library.Name = "产品库";
            Assert.True(library.Insert());
            // The link is made on store objects retrieved by ClassID and ObjectID, not on the
            // service entities themselves.
            classification.LinkToRoleBObject(1060, (IGalvazoObject)store.RetrieveObject(library.ClassID, library.ObjectID), null);
            IEAPProductEntity product = service.NewProduct("ZJ");
            product.Name = "支架产品";
            Assert.True(product.Insert());
            Assert.True(library.LinkProduct(product));
            classification.LinkToRoleBObject(1061, (IGalvazoObject)store.RetrieveObject(product.ClassID, product.ObjectID), null);
            NewPartUnder(product, "支架");

            IEAPProductFolderEntity rootFolder = service.GetAllRootProductFolders().Single(f => f.Name == "产品库");
            Assert.Equal("支架产品", rootFolder.RelatedProducts.Single().Name);
            IEAPProductEntity rootProduct = service.GetAllRootProducts().Single(p => p.Name == "支架产品");
            Assert.Equal("ZJ", rootProduct.IdentityNo);
            // The null is cast so that the IEAPPrd2PartEntity overload is chosen; it gives every
            // root part of the product.
            Assert.Equal("支架", rootProduct.RelatedRootParts((IEAPPrd2PartEntity)null).Single().RefPart.Name);
        }

        [Fact]
        public void DrawingAttachedToAFolderIsCheckedOutCheckedInAndCancelledWithItsLocalRecord()
        {
            IEAPFolderEntity drawings = NewRootFolder("出图");
            IEAPDrawingEntity drawing = drawings.AttachFile(DrawingType.CAD, WriteFile("DZ-02.dwg", "v1"), false);
            Assert.Equal(drawing.ObjectID, drawings.GetAllMaterDrawing().Single().ObjectID);

            // CheckOut returns the path of the local copy, which still holds the stored "v1".
            string path = drawing.CheckOut();
            Assert.Equal("v1", File.ReadAllText(path));
            Assert.Equal(StateExtEnum.CheckOut, drawing.CheckInOutState);
            // The check-out is kept in a static dictionary keyed by local path. The record holds
            // the document id, the user and the same entity instance.
            EAPLocalCheckOutItem record = EAP3DSLDCommonController.AllLocalCheckOutItems[path];
            Assert.Equal(drawing.ObjectID, record.DocID);
            Assert.Equal("admin", record.UserName);
            Assert.Same(drawing, record.CheckOutEntity);
            Assert.Equal(drawing.ObjectID, service.GetDrawingByCheckOutPath(path).ObjectID);
            var item = new EAPLocalCheckOutItem(drawing);
            item.FilePath = folder;
            // FileFullPath joins FilePath and the drawing name with no separator added, hence
            // plain string concatenation here.
            Assert.Equal(folder + drawing.Name, item.FileFullPath);

            File.WriteAllText(path, "v2");
            // Checking in the edited copy moves IteratorNo to "2" and removes the path from the
            // local check-out dictionary.
            Assert.True(drawing.CheckIn());
            Assert.Equal("2", drawing.IteratorNo);
            Assert.Equal(StateExtEnum.CheckIn, drawing.CheckInOutState);
            Assert.Empty(EAP3DSLDCommonController.AllLocalCheckOutItems);

            drawing.CheckOut();
            // Undoing a check-out leaves the iteration at "2" and also clears the local record.
            Assert.True(drawing.UnDoCheckOut());
            Assert.Equal(StateExtEnum.CheckIn, drawing.CheckInOutState);
            Assert.Equal("2", drawing.IteratorNo);
            Assert.Empty(EAP3DSLDCommonController.AllLocalCheckOutItems);

            // After Release and Refresh, State reads 2, and any further CheckOut throws.
            Assert.True(drawing.Release());
            drawing.Refresh();
            Assert.Equal(2, drawing.State);
            Assert.ThrowsAny<Exception>(() => drawing.CheckOut());
        }

        [Fact]
        public void DrawingAttachedToAPartAndAFolderIsFoundThroughItsLinks()
        {
            IEAPProductEntity product = service.NewProduct("JX");
            product.Name = "机箱";
            Assert.True(product.Insert());
            IEAPPartEntity part = NewPartUnder(product, "底板");
            IEAPDrawingEntity drawing = part.AttachFile(DrawingType.dt_Drawing, WriteFile("DB-01.dwg", "d"), false, false);
            // For a part, GetAllMaterDrawing yields link wrappers, so the drawing is reached
            // through Entity, unlike the folder version.
            Assert.Equal(drawing.ObjectID, part.GetAllMaterDrawing().Single().Entity.ObjectID);
            IEAPFolderEntity shared = NewRootFolder("共享");
            // ReferenceToMe adds a folder link marked as a reference; the drawing then has exactly
            // one part link and one folder link.
            Assert.True(shared.ReferenceToMe(drawing));

            var toPart = (IEAPPart2DrawingEntity)service.RetrieveDrawingLink(part.ClassID, part.ObjectID, drawing.ClassID, drawing.ObjectID);
            Assert.Equal(part.ObjectID, toPart.Part.ObjectID);
            var links = service.RetrieveAllLinksOfObject(drawing.ClassID, drawing.ObjectID);
            IEAPFolder2DrawingEntity toFolder = links.OfType<IEAPFolder2DrawingEntity>().Single();
            Assert.Equal(shared.ObjectID, toFolder.Folder.ObjectID);
            Assert.True(toFolder.Reference);
            Assert.Single(links.OfType<IEAPPart2DrawingEntity>());
        }

        [Fact]
        public void ChildPartsAreListedByTheQualificationOfTheirLinks()
        {
            IEAPPartEntity top = service.NewPart("ZZ-01");
            top.Name = "总装";
            Assert.True(top.Insert());
            foreach (int qualification in new[] { 1, 2 })
            {
                // Qualifications 1 and 2 give the identity numbers "ZZ-02" and "ZZ-03".
                IEAPPartEntity sub = service.NewPart("ZZ-0" + (qualification + 1));
                sub.Name = "部件" + qualification;
                Assert.True(sub.Insert());
                IEAPPart2PartEntity link = service.NewPart2Part();
                link.QulificationID = qualification;
                IEAPEntityBase saved = link;
                Assert.True(top.SaveLinkToObject(sub, ref saved));
            }
            IEAPPart2PartEntity condition = service.NewPart2Part();
            condition.QulificationID = 2;
            // A condition with QulificationID 2 keeps only the second link, while a null condition
            // returns both children.
            Assert.Equal("部件2", top.GetChildren(condition).Single().RefSubPart.Name);
            Assert.Equal(2, top.GetChildren(null).Length);
        }

        [Fact]
        public void FolderIsDeletedWithAllItsSubfolders()
        {
            IEAPFolderEntity top = NewRootFolder("旧图");
            foreach (string name in new[] { "甲", "乙" })
            {
                IEAPFolderEntity sub = service.NewFolder(1006);
                sub.Name = name;
                Assert.True(sub.InsertToParent(top));
            }
            // Each delete asks for confirmation: answer Yes.
            EventHandler yes = delegate
            {
                // The handler runs whenever the UI thread goes idle. It looks for a visible form
                // whose type is named MessageBoxForm and clicks its button whose text contains
                // "Yes", repeating for each confirmation.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name == "MessageBoxForm");
                if (box != null) box.Controls.OfType<Button>().First(b => b.Text.Contains("Yes")).PerformClick();
            };
            Application.Idle += yes;
            try { Assert.True(top.DeleteCurFolder(true)); }
            finally { Application.Idle -= yes; }
            Assert.DoesNotContain(service.GetAllRootFolders().Single().Children, f => f.Name == "旧图");
            // Once deleted, the folder can no longer be retrieved from the session's object store.
            Assert.Null(EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveObject(top.ClassID, top.ObjectID));
        }

        [Fact]
        public void TemplateFilesAreAddedListedAndRemoved()
        {
            string template = WriteFile("A3.dwg", "t");
            Assert.True(service.AddTemplateFile(template));
            // Only file names are compared, not the full paths the service returns.
            Assert.Equal(new[] { "A3.dwg" }, service.GetTemplateFiles().Select(Path.GetFileName));
            // Removal takes the same local path that AddTemplateFile was given.
            service.RemoveTemplateFile(template);
            Assert.Empty(service.GetTemplateFiles());
        }
    }
}
