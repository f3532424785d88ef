/*
 * Runs host scripts that check in a drawing viewed from a folder and move products and parts
 * through their lifecycle. Results are read back through Stored and All.
 */
using System.IO;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Xunit;

namespace SYDATO.Tests.Shell
{
    /// <summary>The check-in of a viewed drawing of a folder, and the lifecycle from a product's or part's node.</summary>
    public partial class ShellTests
    {
        [Fact]
        public void CheckInOfAViewedFolderDrawingMakesTheNextIterationOfItsOneMaster()
        {
            // The drawing is opened from the document tree and edited. Its check-in must still
            // land on the one existing master of DZ-02.exb.
            host.Run(Login, Admin, "CX_SYDATO_DOCUMENTTREE", "select 文档树/图纸/DZ-02.exb", "menu 打开", "answer Cancel",
                "file title 材料名称=Q235", "CX_SYDATO_CHECKIN", "answer OK", "quit");

            string stored = Path.Combine(host.Folder, "stored.exb");
            // Expecting exactly "DZ-02.exb:2" proves there is one master with that file name and
            // that the check-in made iteration 2. The downloaded file then shows the edit reached
            // the store.
            Assert.Equal("DZ-02.exb:2", Stored(s =>
            {
                var masters = All(s, "2DDrawing").OfType<IGalvazoMaster>().Where(m => m.FileName == "DZ-02.exb").ToArray();
                s.DocumentManager.DownloadIterationFile(masters[0].CurrentIterator, stored, false);
                return string.Join(";", masters.Select(m => m.FileName + ":" + m.CurrentIterator.IteratorNo));
            }));
            Assert.Contains("Q235", File.ReadAllText(stored));
        }

        [Fact]
        public void ProductIsReleasedReleasedAnewAndMadeObsoleteFromItsNode()
        {
            // The product is released, released anew, released again and made obsolete. The final
            // state is read from the single stored Product.
            host.Run(Login, Admin, "CX_SYDATO_TREE", "select 产品树/产品库/支架产品", "menu 发布", "menu 新版发布", "menu 发布", "menu 报废", "answer Cancel", "quit");

            Assert.Equal(GalvazoLifecycleState.Obsolete, Stored(s => s.LifecycleControl.GetLifecycleState(All(s, "Product").Single())));
        }

        [Fact]
        public void LifecycleMenuOffersObsoleteAndNewReleaseOnlyWhenReleased()
        {
            // 报废 before any release is refused as disabled. After 发布 it takes effect, and 新版发布 is
            // then disabled because the part is obsolete.
            string output = host.Run(Login, Admin, "CX_SYDATO_TREE", "select " + Part, "menu 报废", "menu 发布", "menu 报废", "menu 新版发布", "answer Cancel", "quit");

            Assert.Contains("> menu 报废\nmenu item 报废 is disabled\n", output);
            Assert.Contains("> menu 新版发布\nmenu item 新版发布 is disabled\n", output);
            Assert.Equal(GalvazoLifecycleState.Obsolete, Stored(s => s.LifecycleControl.GetLifecycleState(All(s, "Part").Single())));
        }
    }
}
