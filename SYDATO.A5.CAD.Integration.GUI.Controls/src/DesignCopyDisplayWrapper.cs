/*
 * Shows the design copy grid and runs the copy. PopulateDataWhenLoad turns each master passed in
 * the view arguments into a config row. The user edits new names and delete flags in the grid
 * cells. RunDesignCopy then calls ValidataCopySetting, which first runs CalcFileName to write each
 * row's final "new_name". It then checks those names for legality and for case-insensitive
 * duplicates across the whole tree. Same-named files that are open in the CAD engine must be
 * closed before DesignCopyUtility receives the rows. ClearNewNameColumns resets the editable
 * values ("newname", "delete", "borrow") that this validation reads.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Interface.Interface;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.TreeView;
using SYDATO.A5.EAP.ClientAPI.PersistentOperations;
using SYDATO.A5.CAD.Integration.GUI.Core.CommandService;
using SYDATO.A5.EAP.CommonLibrary.ExceptionModel;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.LocalFileInfo;
using SYDATO.A5.CAD.Integration.GUI.Core.Extension;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.PlatformInterface;
using SYDATO.A5.EAP.CommonLibrary.Configer;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.Options;
using SYDATO.A5.CAD.Integration.Common.ExtensionMetaData;
using SYDATO.A5.UI.CustomDialog;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Opens the design copy view for the item key "DesignCopy" only.
    /// </summary>
    public class DesignCopyDisplayBinding : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(ArrayList items)
        {
            return items[0].Equals("DesignCopy");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            return new DesignCopyDisplayWrapper();
        }
    }

    /// <summary>
    /// 设计拷贝
    /// </summary>
    public class DesignCopyDisplayWrapper : AbstractViewContent
    {
        /// <summary>
        /// Serves both as the view's control and as the holder of the rows being edited. It is set
        /// to null in Dispose, so any later call on this view throws.
        /// </summary>
        private MetaDataGrid grid;


        public override string Category
        {
            get
            {
                return "DesignCopy";
            }
        }

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return this.grid;
            }
        }

        public DesignCopyDisplayWrapper()
        {
            grid = new MetaDataGrid();
            grid.GetIconKey = GetIconKey;
            grid.GetIcon = GetIcon;
            // The menu is built once here and attached to the whole grid, instead of being
            // supplied per row through a callback.
            grid.ContextMenuStrip = GetMainContextMenu();
            grid.GetDataValue = GetDataValue;
            grid.InitializeColumns(ListViewColumnMetaDataEx.CreateDesignCopyColumns());
            // Clicking a cell enters edit mode so new names can be typed directly.
            grid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            grid.GetBlankContextMenu = GetBlankContextMenu;
            TitleName =
            ApplicationService.Instance.GetString("DesignCopy");
        }

        /// <summary>
        /// Non-config rows get an empty key; a config row with a null Master throws.
        /// </summary>
        private string GetIconKey(IDisplayObject data)
        {
            IGalvazoMaster master;
            if (data is DesignCopyConfigItem)
            {
                master = (data as DesignCopyConfigItem).Master;
            }
            else
            {
                return string.Empty;
            }
            // The master's file type doubles as the icon key, which GetIcon passes on as a file
            // extension.
            return master.FileType;
        }

        private System.Drawing.Icon GetIcon(IDisplayObject row, string iconKey)
        {
            IntPtr iconPtr;
            return FileUtility.Instance.IconFromFileExtension(iconKey,
 Controls.IconSize.Small, out iconPtr);
        }

        private object GetDataValue(IDisplayObject data, string name)
        {
            object value = null;
            IGalvazoMaster master;
            if (data is DesignCopyConfigItem)
            {
                master = (data as DesignCopyConfigItem).Master;
            }
            else
            {
                // Rows that are not config items show a blank cell in every column.
                return null;
            }
            switch (name)
            {
                case "filename":
                    value = master.ShortName;
                    break;
                case "delete":
                    value = false;
                    break;
                case "filetype":
                    value = FileUtility.Instance.GetDisplayFileType(master.FileType);
                    break;
                // The copy-mode column shows the same fixed label for every row; it is not read
                // from the row.
                case "拷贝方式":
                    value = "复制";
                    break;
                case "this":
                    // The "this" column yields the master itself, not the config row, so code
                    // reading it gets the persistent object.
                    value = master;
                    break;
                default:
                    // Any other column, including ones the row may store itself, displays as an
                    // empty string here rather than null.
                    value = string.Empty;
                    break;
            }
            return value;
        }

        public override void Dispose()
        {
            // No workbench events are subscribed by this class, so disposing the grid is the only
            // cleanup.
            grid.Dispose();
            grid = null;
        }

        public override string ContentContextMenu
        {
            get
            {
                return "/CM/Workbench/Contents/DesignCopy/ContextMenu";
            }
        }

        public override void InitializeUIAfterCreated()
        {
        }

        public override void PopulateDataWhenLoad()
        {
            // Arguments[1] is expected to hold the List of masters to copy; with one or no
            // argument the grid stays empty.
            if (Arguments.Count > 1)
            {
                List<IDisplayObject> data = new List<IDisplayObject>();
                // If Arguments[1] is not a List of masters, the as-cast gives null and the foreach
                // below throws.
                List<IGalvazoMaster> args = Arguments[1] as List<IGalvazoMaster>;
                foreach (var arg in args)
                {
                    // One origin config row is created per master, in argument order;
                    // ExpandAll(true) then opens every nested level so child rows are visible at
                    // once.
                    data.Add(DesignCopyUtility.Instance.CreateOriginConfig(arg));
                }
                grid.SetObjects(data);
                grid.Rows.ExpandAll(true);
            }
        }

        /// <summary>
        /// 计算新文件名（补全扩展名）
        /// </summary>
        private void CalcFileName(IEnumerable<IDisplayObject> files)
        {
            foreach (IDisplayObject data in files)
            {
                // Deleted rows and their whole subtree are skipped, so their children get no new
                // name.
                if (!(bool)data.GetValue("delete"))
                {
                    string v = string.Empty;
                    // The grid can leave an untouched cell as null, DBNull or an empty string; all
                    // three fall back to the original file name.
                    if (data.GetValue("newname") == null ||
                        data.GetValue("newname") == DBNull.Value ||
                        string.IsNullOrEmpty((string)data.GetValue("newname")))
                    {
                        v = (data.GetValue("filename")).ToString();
                    }
                    else
                    {
                        v = (data.GetValue("newname")).ToString();
                    }
                    // The suffix test ignores case. For example, newname "Bracket.DWG" with
                    // filetype "dwg" is kept as is, while an empty newname with filename "bracket"
                    // becomes "bracket.dwg".
                    if (v.EndsWith(string.Format(".{0}", (data.GetValue("filetype")).ToString()), StringComparison.OrdinalIgnoreCase))
                    {
                        data.SetValue("new_name", v);
                    }
                    else
                    {
                        data.SetValue("new_name", string.Format("{0}.{1}", v, (data.GetValue("filetype")).ToString()));
                    }
                    // Children are named only under a row that is not deleted, matching how
                    // ValidataCopySetting walks the tree.
                    CalcFileName(data.GetChildObjects());
                }
            }
        }

        /// <summary>
        /// Checks the computed names across the whole tree. The top-level call (no arguments)
        /// computes names first; recursive calls share nameList so duplicates are found across
        /// levels.
        /// </summary>
        public bool ValidataCopySetting(
             IEnumerable<IDisplayObject> setting = null,
            List<string> nameList = null)
        {
            // Marks the top-level call; only that call computes names, reports an empty selection
            // and checks open files.
            bool done = false;
            if (nameList == null)
            {
                nameList = new List<string>();
            }
            if (setting == null)
            {
                // With no rows in the grid, validation fails without showing any message.
                setting = grid.DisplayDatas;
                if (setting == null)
                    return false;

                CalcFileName(setting);
                done = true;
            }

            foreach (IDisplayObject data in setting)
            {
                if (!(bool)data.GetValue("delete"))
                {
                    // Reads the value CalcFileName wrote during the top-level call; calling the
                    // recursive form directly, without that step, would check stale or missing
                    // names.
                    string name = (string)data.GetValue("new_name");
                    if (!FileUtility.Instance.IsValidFileName(name))
                    {
                        ExMessage.Error(string.Format("文件名{0}不合法,请重新输入！", name));
                        return false;
                    }
                    // Duplicates are compared ignoring case, since file names on Windows are not
                    // case-sensitive.
                    if (nameList.Count(n => n.Equals(name, StringComparison.CurrentCultureIgnoreCase)) > 0)
                    {
                        ExMessage.Error(string.Format("文件名{0}重复!", name));
                        return false;
                    }
                    // The parent's name is recorded before its children are checked, so a child
                    // with the same name as its parent counts as a duplicate.
                    nameList.Add(name);
                    if (!ValidataCopySetting(data.GetChildObjects(), nameList))
                    {
                        return false;
                    }
                }
            }
            //提示
            if (done)
            {
                // An empty list here means every top-level row was marked deleted.
                if (nameList.Count == 0)
                {
                    ExMessage.Information("根据您的拷贝配置，您没有选择任何文件，无法完成拷贝操作！");
                    return false;
                }
            }
            if (!done)
                return true;
            //是否已经打开相同名称的文件
            ICxCADFile[] openedFiles =
                EAPEntry.Instance.RetrieveEngine == null ?
                new ICxCADFile[] { } :
                EAPEntry.Instance.RetrieveEngine.OpendFiles;
            // Every name is checked against files open in the CAD engine; the copy can continue
            // only if each one is closed.
            foreach (string name in nameList)
            {
                ICxCADFile file;
                // Each checked name is looked up among the engine's open files; on a match, the
                // out parameter receives that file so it can be closed.
                if (Extension.SameNameFileOpend(
                    EAPEntry.Instance.RetrieveEngine, "", name, out file))
                {
                    DialogResult userChoose;
                    cTaskDialog.ForceEmulationMode = true;
                    userChoose = cTaskDialog.ShowTaskDialogBox(
                                                "提示",
                                                string.Format("同名文件[{0}]已经打开", name),
                                                "同名文件打开，无法进行继续设计拷贝操作。请选择相应的操作",
                                                "",
                                                "",
                                                "",
                                                "",
                                                string.Format("关闭{0}，并继续|取消操作", name),
                                                eTaskDialogButtons.OKCancel,
                                                eSysIcons.Question,
                                                eSysIcons.Question);
                    // Index of the chosen command button: 0 is "close and continue", 1 is
                    // "cancel".
                    int result = cTaskDialog.CommandButtonResult;
                    // Command button index 1 is the "cancel operation" choice, so it aborts like
                    // the Cancel button.
                    if (userChoose == DialogResult.Cancel || result == 1)
                        return false;

                    // Files are closed one by one as the loop goes. If the user cancels on a later
                    // name, files already closed stay closed.
                    file.Close(true);
                }
            }
            return true;
        }

        public void ClearNewNameColumns()
        {
            ClearNewName(grid.DisplayDatas);
            // Rebinding makes the grid show the reset values, which were written straight into the
            // row objects.
            grid.DataBind();
        }

        /// <summary>
        /// Resets each row and its children to the default: no new name, not deleted, not borrowed.
        /// </summary>
        private void ClearNewName(IEnumerable<IDisplayObject> rows)
        {
            foreach (IDisplayObject data in rows)
            {
                // An empty newname makes CalcFileName fall back to the original file name on the
                // next run.
                data.SetValue("newname", string.Empty);
                data.SetValue("delete", false);
                data.SetValue("borrow", false);
                ClearNewName(data.GetChildObjects());
            }
        }

        public void ReplaceFileName()
        {
            ExMessage.Information("TODO");
        }

        public void RunDesignCopy()
        {
            if (grid.Rows.Count > 0)
            {
                // Selecting the first row before copying makes the grid leave edit mode.
                grid.Rows[0].Selected = true;
            }
            // The new names are computed and checked before anything is copied.
            if (!ValidataCopySetting()) return;
            // Receives every row, deleted ones included; it relies on the "new_name" and "delete"
            // values that validation left on each row.
            DesignCopyUtility.Instance.DesignCopy(grid.DisplayDatas);
        }
    }


}
