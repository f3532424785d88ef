/*
 * Drives the desktop host through scripted command lines and checks the printed trees after
 * deleting, cutting and pasting a folder into a newly labelled folder, refusing an empty-named
 * part, and locating search results. Each test passes its commands to Run, which adds the login
 * lines and returns the output. The text between "> look" and "> quit" lists every node of the
 * open tree, so an assertion on that whole span fixes the complete visible tree.
 */
using Xunit;

namespace SYDATO.Tests.Desktop
{
    /// <summary>The desktop trees' delete, folder paste, new part and 文件定位 of a search result, in the product shown or another.</summary>
    public partial class DesktopTests
    {
        [Fact]
        public void DeletedDrawingAndPartLeaveTheOpenTree()
        {
            string output = Run("click 产品结构", "select " + Drawing, "menu 删除", "answer Yes",
                "select [ZJ] 支架产品/[ZJ-01]支架", "menu 删除", "answer Yes", "look", "quit");

            // Only the product node is left between look and quit, so both the drawing and the
            // part that held it are gone.
            Assert.Contains("> look\nnode [ZJ] 支架产品\n> quit", output);
        }

        [Fact]
        public void CutFolderIsPastedIntoANewFolderNamedByItsLabel()
        {
            // The label command's text names the new folder, which makes 公共文档/机加图册 the paste
            // target used below.
            string output = Run("click 文档树", "select 公共文档", "menu 新建文件夹", "label 机加图册",
                "select 公共文档/图纸", "menu 剪切", "select 公共文档/机加图册", "menu 粘贴",
                "select 公共文档/机加图册/图纸/x", "look", "quit");

            Assert.DoesNotContain("error:", output);
            Assert.Contains("node 公共文档/机加图册/图纸/DZ-02.exb    1", output);
            // A cut moves the folder, so its old path must not appear anywhere in the output.
            Assert.DoesNotContain("node 公共文档/图纸", output);
        }

        [Fact]
        public void NewPartWithAnEmptyNameIsRefusedAndNotStored()
        {
            string output = Run("click 产品结构", "select [ZJ] 支架产品", "menu 添加零件", "answer OK", "answer OK", "quit");
            Assert.Contains("dialog [CAXA协同管理] name of Part must not be empty.", output);
            Assert.DoesNotContain("error:", output);

            // The second run uses the same run folder, so it shows what the first run stored: the
            // product still has only its original part.
            string stored = Run("click 产品结构", "select [ZJ] 支架产品/x", "look", "quit");
            Assert.Contains("> look\nnode [ZJ] 支架产品\nnode [ZJ] 支架产品/[ZJ-01]支架\n> quit", stored);
        }

        [Fact]
        public void LocatingASearchResultSelectsItsDrawingInTheDocumentTree()
        {
            string output = Run("type cmbSearch=DZ", "press Enter", "click 搜索结果", "select DZ-02.exb", "menu 文件定位", "look", "quit");

            Assert.Contains("> look\nnode 公共文档\nnode 公共文档/图纸\nnode 公共文档/图纸/DZ-02.exb    1\n> quit", output);
        }

        [Fact]
        public void LocatingASearchResultOfAnotherProductShowsThatProduct()
        {
            // The search starts while 产品结构 shows the ZJ product, so locating the DB result has to
            // switch the tree to product DB and expand it down to the drawing.
            string output = Run("click 产品结构", "type cmbSearch=DB", "press Enter", "click 搜索结果", "select DB-01.exb", "menu 文件定位", "look", "quit");

            Assert.Contains("> look\nnode [DB] 底板产品\nnode [DB] 底板产品/[DB-01]底板\nnode [DB] 底板产品/[DB-01]底板/DB-01.exb    1\n> quit", output);
        }
    }
}
