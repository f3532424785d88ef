/*
 * Exercises server requests through the logged-in EAP service: printing drawings, importing a
 * local folder tree, lot input of drawings into a product, storing and fetching the user's home
 * page file, and a check-out made under another login. The tests build their data with the class's
 * service and its helpers such as NewRootFolder, NewPartUnder and WriteFile. Raw turns an entity
 * into its object-store object, so the tests can call the session's document manager directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Xunit;

namespace SYDATO.Tests.EAP
{
    /// <summary>The server requests of printing, folder import, a product's lot input, the labelled vault file and other users.</summary>
    public partial class EAPServiceTests
    {
        /// <summary>
        /// Fetches the object-store object for an entity by its ClassID and ObjectID. The document
        /// manager calls below take an IGalvazoObject rather than the entity interfaces.
        /// </summary>
        private static IGalvazoObject Raw(IEAPEntityBase entity)
        {
            return (IGalvazoObject)EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveObject(entity.ClassID, entity.ObjectID);
        }

        [Fact]
        public void PrintedDrawingsLeaveTheirLatestFilesWithThePrinter()
        {
            IEAPDrawingEntity drawing = NewRootFolder("打印").AttachFile(DrawingType.CAD, WriteFile("DY-01.dwg", "d"), false);
            IEAPProductEntity product = service.NewProduct("DY");
            product.Name = "打印产品";
            Assert.True(product.Insert());
            IEAPPartEntity part = NewPartUnder(product, "底盘");
            part.AttachFile(DrawingType.dt_Drawing, WriteFile("DP-01.dwg", "p"), false, false);

            // The drawing is printed on its own, and the part's drawings are printed through the
            // part. Each leaves its latest file in data/print.
            drawing.Print();
            part.PrintDrawings(1, "drawing");
            // The file names are sorted, so the comparison does not depend on the order the
            // directory lists them in.
            Assert.Equal(new[] { "DP-01.dwg", "DY-01.dwg" }, Directory.GetFiles(Path.Combine(folder, "data", "print")).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void LocalFolderIsImportedWithItsSubfoldersAndFiles()
        {
            IEAPFolderEntity target = NewRootFolder("导入");
            string local = Path.GetDirectoryName(WriteFile("DR-01.exb", "a"));
            // WriteFile's folder holds DR-01.exb and a subfolder 零件 with DR-02.dwg. The import
            // must turn that subfolder into a child folder holding its own file.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(local, "零件")).FullName, "DR-02.dwg"), "b");

            EAPLibEngine.Instance.CurSession.DocumentManager.InputFolder(Raw(target), local, EnumTransactionMode.ATOMIC);
            Assert.Equal("DR-01.exb", target.GetAllMaterDrawing().Single().Name);
            IEAPFolderEntity sub = target.Children.Single();
            Assert.Equal("零件", sub.Name);
            Assert.Equal("DR-02.dwg", sub.GetAllMaterDrawing().Single().Name);
        }

        [Fact]
        public void ProductDrawingsBecomePartsTitledByTheirTitleBlocksAndFailedFilesComeBack()
        {
            string map = Path.Combine(folder, "eap", "Config", "SysCfg", "CommAppCfg", "propnamemap.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(map));
            // The map ties the title-block attribute 图纸名称 to the name property. A part made from
            // LJ-01.exb therefore takes the name 轮轴.
            File.WriteAllText(map, "<MAPS><MAP name='图纸名称' moniker='name'/></MAPS>");
            IEAPProductEntity product = service.NewProduct("LJ");
            product.Name = "轮架";
            Assert.True(product.Insert());
            var files = new List<string> { WriteFile("LJ-01.exb", "<EBDrawing><Title><Att Tag='图纸名称' Value='轮轴'/></Title></EBDrawing>"), WriteFile("LJ-02.exb", "no drawing") };

            // The files list is passed by ref and comes back with only the files that failed.
            // LJ-02.exb holds no drawing XML, so it is the one left.
            EAPLibEngine.Instance.CurSession.DocumentManager.LotInputFile(Raw(product), "drawing", 1, EnumTransactionMode.RequireNew, ref files);
            Assert.Equal("LJ-02.exb", Path.GetFileName(files.Single()));
            // The null argument is cast to pick the overload. Single asserts that exactly one root
            // part was made, from LJ-01.exb.
            IEAPPartEntity part = product.RelatedRootParts((IEAPPrd2PartEntity)null).Single().RefPart;
            Assert.Equal("轮轴", part.Name);
            Assert.Equal("LJ-01.exb", ((IEAPDrawingEntity)part.GetAllMaterDrawing().Single().Entity).Name);
        }

        [Fact]
        public void HomePageCopyIsPutInTheVaultWithItsLabelsAndFetchedBack()
        {
            Assert.True(service.CurSysUser.SetDesktopFirstPageData(WriteFile("FirstPage.data", "page")));
            // The file is fetched into a separate back folder under the same name, so matching
            // content proves a round trip through the vault.
            service.CurSysUser.GetDesktopFirstPageData(Path.Combine(folder, "back"), "FirstPage.data");
            Assert.Equal("page", File.ReadAllText(Path.Combine(folder, "back", "FirstPage.data")));
        }

        [Fact]
        public void DrawingCheckedOutByAnotherUserNamesThatUser()
        {
            IEAPDrawingEntity drawing = NewRootFolder("检出").AttachFile(DrawingType.CAD, WriteFile("JC-01.dwg", "c"), false);
            // The lock is taken under a second login, then admin logs in again to see another
            // user's lock.
            service.Logout();
            Assert.True(Login("designer", "design"));
            drawing.CheckOut();
            service.Logout();
            Assert.True(Login("admin", "admin"));

            // Refresh rereads the drawing so that CurrentLockUser reflects the check-out made in
            // the other session.
            drawing.Refresh();
            Assert.Equal("designer", drawing.CurrentLockUser.UserName);
            Assert.False(drawing.IsCheckoutByCurrentUser);
        }
    }
}
