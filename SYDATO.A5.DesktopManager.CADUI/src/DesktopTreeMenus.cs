/*
 * Declares the right-click menus of both desktop trees as flat string lists and turns them into
 * ContextMenuStrip instances with Build. Locate finds a tree node from an object-key path. Every
 * menu method builds a new strip on each call, so two trees registering the same menu get separate
 * instances with the same item names. Both tree pages use Locate to bring up the node for the
 * current drawing's favourite path and switch pages only when it succeeds.
 */
using System;
using System.Windows.Forms;
using SYDATO.A5.EAP.ObjectTree;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 产品结构树和文档树的右键菜单：菜单项的名称是节点 GetMenuState/ClickMenuItem 所判断的名称
    /// </summary>
    internal static class DesktopTreeMenus
    {
        /// <summary>
        /// 由 "名称|文字" 组成的菜单，"-名称" 为分隔条，"名称|文字|子项名称|文字|..." 的子项以 ">" 开始、"&lt;" 结束
        /// </summary>
        internal static ContextMenuStrip Build(string name, params string[] items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Name = name;
            menu.Renderer = new Office2007Renderer();
            ToolStripItemCollection target = menu.Items;
            // last is the most recent ordinary item; ">" makes its drop-down the target, so a ">"
            // must follow such an item. Nesting goes one level deep only, because "<" always
            // returns to the top-level list.
            ToolStripMenuItem last = null;
            foreach (string item in items)
            {
                if (item == ">")
                {
                    target = last.DropDownItems;
                }
                else if (item == "<")
                {
                    target = menu.Items;
                }
                else if (item.StartsWith("-"))
                {
                    // Separators get a Name too, taken from the text after the dash.
                    target.Add(new ToolStripSeparator { Name = item.Substring(1) });
                }
                else
                {
                    // Each ordinary item needs a '|': parts[0] is the Name that node code matches
                    // and parts[1] the shown text. Anything after a further '|' is ignored.
                    string[] parts = item.Split('|');
                    last = new ToolStripMenuItem(parts[1]) { Name = parts[0] };
                    target.Add(last);
                }
            }
            return menu;
        }

        internal static ContextMenuStrip ProductMenu()
        {
            // Submenu trace: "mnuAddFileAsRChild" becomes a top-level item. ">" makes its
            // drop-down the target, so the next two items go beneath it, and "<" puts "mnuAddPart"
            // back at the top level.
            return Build("ProductMenu",
                "mnuViewProduct|查看属性", "mnuRefreshProduct|刷新", "mnuSelectProduct|切换产品", "-toolStripSeparator30",
                "mnuNewProductFile|新建文件", "mnuNewProductFileFromTemplate|从模板新建",
                "mnuAddFileAsRChild|添加文件", ">", "mnuChooseCurrentFileAsRChild|当前文件", "mnuChooseExistFileAsRChild|已有文件", "<",
                "mnuAddPart|添加零件", "menuNewProdFolder|新建文件夹", "mnuPaste|粘贴", "-toolStripSeparator31",
                "mnuImportDrawings|导入图纸", "mnuImportCAPPDocuments|导入工艺文件", "mnuImport3DDocuments|导入三维图纸",
                "mnuExportProductDrawings|导出图纸", "mnuExportProductCAPPDDocuments|导出工艺文件", "mnuExportProduct3DDocuments|导出三维图纸");
        }

        internal static ContextMenuStrip PartMenu()
        {
            // Holds two submenus in sequence; each ">" ... "<" pair attaches its items to the item
            // just before the ">".
            return Build("PartMenu",
                "mnuViewPart|查看属性", "mnuRefreshPart|刷新", "-toolStripSeparator3",
                "mnuAddNewPart|添加子零件", "mnuNewFile|新建文件", "mnuNewFileFromTemplate|从模板新建",
                "mnuAddFile|添加文件", ">", "mnuChooseCurrentFile|当前文件", "mnuChooseExistFile|已有文件", "<",
                "mnuAddFileAsChild|添加为子件", ">", "mnuChooseCurrentFileAsChild|当前文件", "mnuChooseExistFileAsChild|已有文件", "<",
                "-toolStripSeparator1", "mnuCutPart|剪切", "mnuCopyPart|复制", "mnuReferrencePart|引用", "mnuPastePart|粘贴", "mnuDeletePart|删除",
                "-toolStripSeparator2", "mnuCheckInAllOfPart|批量入库", "mnuPrintDrawingsOfPart|打印图纸", "mnuPrintCXPFileOfPart|打印工艺文件");
        }

        /// <summary>
        /// 产品结构树中的文件夹
        /// </summary>
        internal static ContextMenuStrip ProductFolderMenu()
        {
            // Compared with FolderMenu, this menu uses different names for its export and details
            // items (mnuExport2DDrawings0, mnuExport3DDrawings0, mnuDetails) and reuses PartMenu's
            // mnuChooseCurrentFile and mnuChooseExistFile names as top-level items.
            return Build("ProductFolderMenu",
                "mnuNewFile|新建文件", "mnuNewFileFromTemplate|从模板新建", "mnuChooseCurrentFile|保存当前文件到此处", "mnuChooseExistFile|添加已有文件",
                "-toolStripSeparator19", "mnuNewSubFolder|新建文件夹", "mnuRenameFolder|重命名", "mnuDelFolder|删除",
                "-toolStripSeparator20", "mnuCutFolder|剪切", "mnuCopyFolder|复制", "mnuPasteFolder|粘贴",
                "-toolStripSeparator21", "mnuExport2DDrawings0|导出二维图纸", "mnuExport3DDrawings0|导出三维图纸", "mnuPrintDrawings|打印图纸",
                "-toolStripSeparator12", "mnuDetails|查看属性", "mnuRefreshFolder|刷新");
        }

        /// <summary>
        /// 文档树中的文件夹
        /// </summary>
        internal static ContextMenuStrip FolderMenu()
        {
            // Starts with a submenu, so "mnuNewDrawing" appears only as a parent whose drop-down
            // holds the two new-file items.
            return Build("FolderMenu",
                "mnuNewDrawing|新建", ">", "mnuNewFileInFolder|新建文件", "mnuNewFileFromTemplateInFolder|从模板新建", "<",
                "mnuChooseCurrentFileInFolder|保存当前文件到此处", "mnuChooseExistFileInFolder|添加已有文件",
                "-toolStripSeparator19", "mnuNewSubFolder|新建文件夹", "mnuNew3DFolder|新建三维文件夹", "mnuRenameFolder|重命名", "mnuDelFolder|删除",
                "-toolStripSeparator20", "mnuCutFolder|剪切", "mnuCopyFolder|复制", "mnuPasteFolder|粘贴",
                "-toolStripSeparator21", "mnuCheckInAll|批量入库", "mnuImportLocalFolders|导入本地文件夹",
                "mnuExport2DDrawings|导出二维图纸", "mnuExport3DDrawings|导出三维图纸", "mnuExportCAPPDocuments|导出工艺文件",
                "mnuPrintDrawings|打印图纸", "mnuPrintCXPFile|打印工艺文件",
                "-toolStripSeparator12", "mnuFolderDetails|查看属性", "mnuRefreshFolder|刷新");
        }

        internal static ContextMenuStrip MasterDrawMenu()
        {
            return Build("MasterDrawMenu",
                "mnuOpenFile|打开文件", "mnuSaveDrawFile|保存图纸", "mnuCloseDrawFile|关闭图纸", "-toolStripSeparator9",
                "mnuCheckOut|文件出库", "mnuCheckIn|文件入库", "mnuUndoCheckOut|取消出库", "-toolStripSeparator10",
                "mnuCopyFile|复制", "mnuCutFile|剪切", "mnuReferrenceFile|引用", "mnuDelFile|删除", "-toolStripSeparator11",
                "mnuFavorite|收藏", "mnuFavoriteOthers|收藏到...", "mnuPrintDrawing|图纸打印", "mnuView|查看属性", "mnuRefreshDrawing|刷新");
        }

        internal static ContextMenuStrip NewMasterDrawMenu()
        {
            return Build("NewMasterDrawMenu", "mnuOpenNewFile|打开文件", "mnuSaveNewFile|保存到服务器");
        }

        internal static ContextMenuStrip HistoryDrawingMenu()
        {
            return Build("HistoryDrawingMenu", "mnuViewFile|打开文件");
        }

        /// <summary>
        /// 按路径（对象标识以 "@@" 连接）定位节点
        /// </summary>
        internal static bool Locate(EAPObjectTree tree, string path)
        {
            // A null or empty path returns false without touching the tree, so the calling page
            // does not become current.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            // The path is handed to the tree with "@@" as separator, and each segment key is
            // tested against a node's entity ObjectKey. Nodes that are not TreeNodeBase, or that
            // have no entity, never match.
            return tree.LocateNode(path, "@@", delegate (Infragistics.Win.UltraWinTree.UltraTreeNode node, string key)
            {
                TreeNodeBase treeNode = node as TreeNodeBase;
                return null != treeNode && null != treeNode.Entity && treeNode.Entity.ObjectKey == key;
            });
        }
    }
}
