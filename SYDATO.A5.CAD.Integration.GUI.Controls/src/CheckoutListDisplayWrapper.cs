/*
 * Shows the session's checked-out files in a MetaDataGrid view and keeps a shared EntityContainer
 * pointed at the master of the selected row. CheckoutListDisplayBinding answers for the
 * "CheckoutList" item key and creates a new wrapper each time. The wrapper feeds the grid through
 * delegates for icons, cell values and context menus. It rebuilds the row list when the workbench
 * activates this view and when the selected master's properties change. Each rebuild clears the
 * selection, so the tool menus are refreshed after both selection changes and reloads.
 */
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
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

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public class CheckoutListDisplayBinding : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName)
        {
            // File names are never handled; this view opens only through the item path.
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(ArrayList items)
        {
            // Only the first item is inspected: a list whose first element is the string
            // "CheckoutList" selects this view.
            return items[0].Equals("CheckoutList");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            // Every call builds a fresh wrapper, with its own grid and its own workbench
            // subscription.
            return new CheckoutListDisplayWrapper();
        }
    }
    /// <summary>
    /// 检出文件列表
    /// </summary>
    public class CheckoutListDisplayWrapper : AbstractViewContent, IHasEntityContainer
    {
        private MetaDataGrid grid;
        public bool EnableMultipleFiles
        {
            get
            {
                // True only when exactly one row is selected; no selection or several selected
                // rows give false.
                if (grid.Selected.Rows.Count == 1)
                {
                    return true;
                }
                return false;
            }
        }
        public override string Category
        {
            get
            {
                return "CheckoutList";
            }
        }

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return this.grid;
            }
        }

        public CheckoutListDisplayWrapper()
        {
            TitleName = ApplicationService.Instance.GetString("CheckOutList");
            grid = new MetaDataGrid();
            // The grid pulls icons, cell values and menus through these callbacks instead of
            // reading rows itself. GetItemContextMenu serves clicks on rows and
            // GetBlankContextMenu serves clicks on empty space.
            grid.GetIcon = GetIcon;
            grid.GetIconKey = GetIconKey;
            grid.GetDataValue = GetDataValue;
            grid.GetItemContextMenu = GetMainContextMenu;
            grid.GetBlankContextMenu = GetBlankContextMenu;
            grid.InitializeColumns(ListViewColumnMetaDataEx.CreateChecktedOutFileColumsn());
            grid.SelectedObjectChanged += new EventHandler(grid_SelectedObjectChanged);
            grid.KeyDown += new KeyEventHandler(grid_KeyDown);
            // Selection is published through this container as the row's master, not as the
            // MetaData row itself. A change to that master's properties reloads the whole list.
            EntityContainer = new EntityContainer();
            EntityContainer.SelectedObjectPropertiesChanged += new EventHandler(FileMaster_SelectedObjectPropertiesChanged);
            // Removed in Dispose: a closed list (注销 closes the views) must not reload.
            WorkbenchSingleton.Workbench.ActiveViewContentChanged += new EventHandler(WorkbenchActiveViewContentChanged);
        }
        /// <summary>
        /// 视图激活时刷新数据。
        /// </summary>
        private void WorkbenchActiveViewContentChanged(object sender, EventArgs e)
        {
            // The list is rebuilt whenever this view becomes active, so it shows the current
            // checkout state.
            if (WorkbenchSingleton.Workbench.ActiveViewContent == this)
            {
                PopulateDataWhenLoad();
            }
        }

        private void grid_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete is marked handled so the grid takes no action on it; all other keys pass
            // through unchanged.
            if (e.KeyCode == Keys.Delete)
                e.Handled = true;
        }

        void FileMaster_SelectedObjectPropertiesChanged(object sender, EventArgs e)
        {
            ReloadCheckedOutFiles();
        }

        void grid_SelectedObjectChanged(object sender, EventArgs e)
        {
            // The type test also rules out null; a row that is not MetaData clears the container's
            // selection.
            if (grid.SelectedObject != null && grid.SelectedObject is MetaData)
            {
                EntityContainer.SelectedObject = (grid.SelectedObject as MetaData).GetMaster();
            }
            else
            {
                EntityContainer.SelectedObject = null;
            }
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
        }

        private ContextMenuStrip GetSelectedDataContextMenu(IDisplayObject data)
        {
            return GetMainContextMenu();
        }

        private string GetIconKey(IDisplayObject data)
        {
            // Example: docname "bracket.dwg" gives "dwg" and "a.b.prt" gives "prt". A name with no
            // dot, or whose only dot is its first character such as ".dwg", is returned whole
            // because pos must be above 0.
            string key = (string)data.GetValue("docname");
            int pos = key.LastIndexOf('.');
            if (pos > 0)
            {
                return key.Substring(pos + 1);
            }
            return key;
        }

        private System.Drawing.Icon GetIcon(IDisplayObject row, string iconKey)
        {
            IntPtr iconPtr;
            // The key from GetIconKey is treated as a file extension when the small system icon is
            // looked up.
            return FileUtility.Instance.IconFromFileExtension(iconKey,
 Controls.IconSize.Small, out iconPtr);
        }

        private object GetDataValue(IDisplayObject data, string name)
        {
            object value = null;
            switch (name)
            {
                case "type":
                    // The type column is derived from the docname extension rather than read from
                    // the row.
                    value = Extension.GetFileTypeEx(GetIconKey(data));
                    break;
                case "docname":
                    value = data.GetValue("docname");
                    break;
                case "revision":
                    // Reads the current iteration number from the row's master. This relies on the
                    // row being MetaData, as every row loaded by PopulateDataWhenLoad is.
                    value = (data as MetaData).GetMaster().CurrentIterator.IteratorNo;
                    break;
                case "changed":
                    // The changed column is a constant false for every row.
                    value = false;
                    break;
                case "this":
                    value = data;
                    break;
                default:
                    value = data.GetValue(name);
                    break;
            }
            return value;
        }

        public override void Dispose()
        {
            // A new delegate with the same target and method still removes the existing
            // subscription.
            WorkbenchSingleton.Workbench.ActiveViewContentChanged -= new EventHandler(WorkbenchActiveViewContentChanged);
            grid.Dispose();
            // After this, Control returns null.
            grid = null;
        }

        public override string ContentContextMenu
        {
            get
            {
                return "/CM/Workbench/Contents/CheckoutList/ContextMenu";
            }
        }

        public override void InitializeUIAfterCreated()
        {
        }

        public override void PopulateDataWhenLoad()
        {
            // Refreshkey is stamped with the current tick count at the start of each rebuild.
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            List<IDisplayObject> files = new List<IDisplayObject>();
            MetaData md = EAPEntry.Instance.CurrentSession.DocumentManager.CheckedOutFiles;
            if (md != null)
            {
                // Skips entries that are not MetaData, have no master, or whose master no longer
                // exists. An exception from one entry drops only that entry, and the loop goes on
                // to the next.
                foreach (object v in (object[])md.Values)
                {
                    try
                    {
                        MetaData lfInfo = v as MetaData;
                        if (lfInfo == null)
                            continue;
                        IGalvazoMaster master = lfInfo.GetMaster();
                        if (master == null || !master.Exists())
                            continue;
                        files.Add(lfInfo);
                    }
                    catch
                    {
                    }
                }
            }
            // The grid's rows are replaced by the filtered list in one call; a null
            // CheckedOutFiles gives an empty list.
            grid.SetObjects(files);
            // Selection is cleared because the rows were rebuilt, so the container keeps no master
            // from the previous list.
            EntityContainer.SelectedObject = null;
            grid.Rows.ExpandAll(false);
        }

        private IGalvazoMaster SelectedDrawing
        {
            get
            {
                object selected = grid.SelectedObject;
                return null;
            }
        }

        public EntityContainer EntityContainer { get; private set; }

        public void ReloadCheckedOutFiles()
        {
            // Rebuilding clears the selection, so the tool menus are updated afterwards to match
            // it.
            this.PopulateDataWhenLoad();
            (WorkbenchSingleton.Workbench as DefaultWorkbench).UpdateToolMenus();
        }
    }
}
