/*
 * Shows full-text search hits as a desktop tab and lets the user open or locate a hit. Assigning
 * CurDesktopController subscribes the control to that controller's desktop events. A StartSearch
 * event queries the EAP service for the current scope and leaves the first result table in the
 * global controller's SearchResult. A later FinishSearch event rebuilds the list from that table,
 * one item per row, with the row in Tag. Selecting an item checks its drawing again and drops it
 * if gone, and the context menu opens or locates the drawing from the row's ids. Most reads go
 * through GlobalController.CurDesktopController, while SearchCanceld, CurDesktopControl and the
 * locate fields are written through this control's own CurDesktopController, so both must be set
 * before search events arrive.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.UltraWinListView;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.Integration.Common;
using System.Timers;
using System.Runtime.InteropServices;
using SYDATO.A5.DesktopManager.CADUI.Global;
using IconSize = SYDATO.A5.CAD.Integration.GUI.Controls.Controls.IconSize;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// These values must match DesktopControlType and DesktopApplicationType below.
    /// </summary>
    [DesktopControl(EnumDesktopControlType.FileListTabPageControl, EnumDesktopApplicationType.GlobalEAP)]
    public class DesktopSearchResult : UserControl, IDesktopControl
    {
        /// <summary>
        /// Backing field for CurDesktopController. It stays null until the property is set, and
        /// until then no desktop events reach this control.
        /// </summary>
        private IDesktopController mCurDesktopController = null;

        /// <summary>
        /// InitializeComponent must run first because it creates ResultListView and DocumentMenu,
        /// which the next lines configure.
        /// </summary>
        public DesktopSearchResult()
        {
            InitializeComponent();

            // The custom creation and draw filters are attached after the designer setup, so they
            // apply to every item FinishSearch adds later.
            this.ResultListView.CreationFilter = new ListViewItemCreationFilter(this.ResultListView);
            this.ResultListView.DrawFilter = new ListViewItemDrawFilter();

            this.DocumentMenu.Renderer = new Office2007Renderer();
        }

        #region Members

        /// <summary>
        /// Backs Inited. It is false until InitUIData runs for the first time.
        /// </summary>
        bool bl = false;

        /// <summary>
        /// Native call that frees an icon handle. FinishSearch uses it on the handle returned by
        /// IconFromFileExtension after the image has been copied into a bitmap.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        #endregion

        #region Properties

        /// <summary>
        /// InitUIData reads and sets this flag, and the public setter lets a caller clear it so
        /// that InitUIData runs again.
        /// </summary>
        public bool Inited
        {
            get
            {
                return bl;
            }
            set
            {
                bl = value;
            }
        }

        public EnumDesktopControlType DesktopControlType
        {
            get
            {
                return EnumDesktopControlType.FileListTabPageControl;
            }
        }

        public EnumDesktopApplicationType DesktopApplicationType
        {
            get
            {
                return EnumDesktopApplicationType.GlobalEAP;
            }
        }

        public short LoadingSort
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Resolved through LangHelper on every read, so the tab text follows whatever language is
        /// active at that moment.
        /// </summary>
        public string TabPageText
        {
            get
            {
                return LangHelper.GetString("UISearchResults");
            }
        }

        public string TabPageToolTipText
        {
            get
            {
                return LangHelper.GetString("UINotice4");
            }
        }

        /// <summary>
        /// The getter returns the stored controller, which StartSearch, FinishSearch and the
        /// context menu write shared state through.
        /// </summary>
        public IDesktopController CurDesktopController
        {
            set
            {
                mCurDesktopController = value;

                if (null != value)
                {
                    mCurDesktopController.OnDesktopEvents -= new DesktopEventHandler(OnCurDesktopControllerDesktopEvents);
                    // Removing before adding keeps exactly one handler when the same controller is
                    // assigned again. Otherwise each search event would run twice.
                    mCurDesktopController.OnDesktopEvents += new DesktopEventHandler(OnCurDesktopControllerDesktopEvents);
                }
            }
            get
            {
                return mCurDesktopController;
            }
        }

        #endregion

        #region Implementation of IDesktopControl

        /// <summary>
        /// The Inited flag makes repeated calls do nothing.
        /// </summary>
        public void InitUIData()
        {
            // Inited is set before the handler is attached, so any nested call during setup sees
            // the control as already initialized.
            if (!Inited)
            {
                Inited = true;

                // Removing first keeps a single handler even if Inited is reset to false and this
                // runs again.
                this.ResultListView.ItemSelectionChanged -= new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(ResultListView_ItemSelectionChanged);
                this.ResultListView.ItemSelectionChanged += new Infragistics.Win.UltraWinListView.ItemSelectionChangedEventHandler(ResultListView_ItemSelectionChanged);
            }
            
        }

        void ResultListView_ItemSelectionChanged(object sender, Infragistics.Win.UltraWinListView.ItemSelectionChangedEventArgs e)
        {
            // Acts only when logged in and the first selected item is still in the list and
            // carries the DataRow that FinishSearch put in Tag.
            if (GlobalController.CurDesktopController.EAPService.HasLogin && e.SelectedItems != null && e.SelectedItems.Count > 0 
                && e.SelectedItems[0] != null && this.ResultListView.Items.Contains(e.SelectedItems[0]) && e.SelectedItems[0].Tag != null && e.SelectedItems[0].Tag is DataRow)
            {
                DataRow dr = e.SelectedItems[0].Tag as DataRow;
                // docClassId and docId are parsed from their text forms, so a non-numeric value
                // throws here.
                IEAPDrawingEntity drawingEntity = GlobalController.CurDesktopController.IntegrationFacade.EAPService.GetDrawing(short.Parse(dr["docClassId"].ToString()), int.Parse(dr["docId"].ToString()));
                // When the drawing still exists, the item stays in the list and nothing else
                // happens.
                if (null != drawingEntity && drawingEntity.Exists())
                {

                }
                else
                {
                    // A drawing that GetDrawing no longer returns, or that reports it does not
                    // exist, is removed from the list when it is selected. Stale hits are only
                    // pruned this way, one at a time.
                    this.ResultListView.Items.Remove(e.SelectedItems[0]);
                }
            }
        }

        /// <summary>
        /// Only the search events are handled; the folder events are accepted and ignored.
        /// </summary>
        void OnCurDesktopControllerDesktopEvents(EnumDesktopEventTypes e)
        {
            switch (e)
            {
                case EnumDesktopEventTypes.StartChangeFolder:
                    {

                    }
                    break;
                case EnumDesktopEventTypes.StartSearch:
                    {
                        StartSearch();
                    }
                    break;
                case EnumDesktopEventTypes.FinishSearch:
                    {
                        FinishSearch();
                    }
                    break;
                case EnumDesktopEventTypes.FinishChangeFolder:
                    {

                    }
                    break;
                // Any other event type, such as the LocateFolder event that this control raises
                // itself from the context menu, is ignored here.
                default:
                    break;
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Runs the full-text search for the current scope and stores its first table in
        /// SearchResult for FinishSearch.
        /// </summary>
        public void StartSearch()
        {
            // The try covers the whole search, so any exception from the service calls ends in the
            // error box below.
            try
            {
                // Progress is split across both phases: this method reports 25 and 50, and
                // FinishSearch reports 75 and 100.
                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.SetProgressMeter(
                    "开始搜索条件为'" + GlobalController.CurDesktopController.SearchText + "'的文件", 25);

                // The flag is written before any service call, so it is already set even when the
                // search then throws.
                CurDesktopController.SearchCanceld = true;

                DataSet ds = null;

                // A Product or CurrentFolder scope with nothing selected, or any other scope,
                // leaves ds null. That is then treated like an empty result.
                switch (GlobalController.CurDesktopController.SearchScope)
                {
                    // The database scope passes only the search text. The other two scopes also
                    // pass the ClassID and ObjectID of the selected entity.
                    case SearchScopeEnum.DataBase:
                        {
                            ds = GlobalController.CurDesktopController.EAPService.FullTextSearchInDB(GlobalController.CurDesktopController.SearchText);
                        }
                        break;
                    case SearchScopeEnum.Product:
                        {
                            if (null != GlobalController.CurDesktopController.CurSelectProductEntity)
                            {
                                ds = GlobalController.CurDesktopController.EAPService.FullTextSearchInProduct(GlobalController.CurDesktopController.CurSelectProductEntity.ClassID, GlobalController.CurDesktopController.CurSelectProductEntity.ObjectID, GlobalController.CurDesktopController.SearchText);
                            }
                        }
                        break;
                    case SearchScopeEnum.CurrentFolder:
                        {
                            if (null != GlobalController.CurDesktopController.CurFolderEntity)
                            {
                                ds = GlobalController.CurDesktopController.EAPService.FullTextSearchInFolder(GlobalController.CurDesktopController.CurFolderEntity.ClassID, GlobalController.CurDesktopController.CurFolderEntity.ObjectID, GlobalController.CurDesktopController.SearchText);
                            }
                        }
                        break;
                    default:
                        break;
                }
                
                // 50 is reported only when no exception occurred. After a failure the meter was
                // last set to 25 by this method.
                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.SetProgressMeter(
                    "全文搜索完成", 50);

                // For example, a DataSet with zero tables, or a null one, clears SearchResult just
                // as a failed search does.
                if (null != ds && ds.Tables.Count > 0)
                {
                    // Only the first table of the result set is shown.
                    GlobalController.CurDesktopController.SearchResult = ds.Tables[0];
                }
                else
                {
                    GlobalController.CurDesktopController.SearchResult = null;
                }
            }
            catch (Exception)
            {
                // Clearing the result on failure makes FinishSearch report no results instead of
                // showing the previous search.
                GlobalController.CurDesktopController.SearchResult = null;
                // The box is modal, so StartSearch returns only after the user dismisses it.
                System.Windows.Forms.MessageBox.Show(LangHelper.GetString("UISearchError"),LangHelper.GetString("GlobalEAP"),MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Makes this tab the current desktop control and rebuilds the list from SearchResult.
        /// </summary>
        public void FinishSearch()
        {
            // This control becomes the controller's current desktop control before the list is
            // rebuilt, whether or not there are results.
            CurDesktopController.CurDesktopControl = this;
            // The list is cleared even when there is no result, so hits from an earlier search
            // never remain.
            this.ResultListView.Items.Clear();
            if (null != GlobalController.CurDesktopController.SearchResult)
            {
                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.SetProgressMeter(LangHelper.GetString("UILoadResults"), 75);

                DataTable dt = GlobalController.CurDesktopController.SearchResult;

                // All four columns must be present. If any is missing, the list stays empty but
                // progress still reports the search as finished.
                if (dt.Columns.Contains("docName") && dt.Columns.Contains("pathEX")
                    && dt.Columns.Contains("docCreator") && dt.Columns.Contains("DocCreateTime"))
                {
                    // Because dt and SearchResult are the same table here, index i addresses the
                    // same row in both.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        DataRow dr = GlobalController.CurDesktopController.SearchResult.Rows[i];
                        // docName becomes the item's main text. The three remaining columns fill
                        // the sub-items.
                        string name = dr["docName"].ToString();
                        // The order must follow SubItemColumns as added in InitializeComponent:
                        // path, creator, then time.
                        UltraListViewSubItem[] subItems = {
                      new UltraListViewSubItem( dr["pathEX"].ToString(), null),
                      new UltraListViewSubItem( dr["docCreator"].ToString(), null),
                      new UltraListViewSubItem( dr["DocCreateTime"].ToString(), null)
                  };

                        UltraListViewItem item = new UltraListViewItem(name, subItems);
                        // The DataRow is kept on the item because the selection handler and the
                        // context menu read docClassId, docId and path from it.
                        item.Tag = dr;

                        // The out parameter receives the native handle behind the returned icon.
                        // It stays zero when no handle was created.
                        IntPtr hIcon = System.IntPtr.Zero;

                        // The icon is looked up from docType. If no icon is found, the item has no
                        // image.
                        Icon icon = FileSystemSupport.IconFromFileExtension(dr["docType"].ToString(), IconSize.Large, out hIcon);
                        if (null != icon)
                        {
                            // ToBitmap produces a separate bitmap, so the Icon can be disposed at
                            // once. The native handle is then freed on its own.
                            item.Appearance.Image = icon.ToBitmap();
                            icon.Dispose();
                        }
                        if (System.IntPtr.Zero != hIcon)
                        {
                            DestroyIcon(hIcon);
                        }

                        // Items are added in row order, so the list shows the hits in the order
                        // the service returned them.
                        this.ResultListView.Items.Add(item);
                    }
                }


                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.SetProgressMeter(LangHelper.GetString("UISearchFinish"), 100);
            }
            else
            {
                // The no-results message covers every case that leaves SearchResult null: no
                // matching scope, no selected entity, an empty DataSet, or a failed search.
                GlobalController.CurDesktopController.IntegrationFacade.CADInterface.SetProgressMeter(LangHelper.GetString("UINoResults"), 100);
            }
        }

        #endregion

        #region Events

        private void OnDocumentMenuOpening(object sender, CancelEventArgs e)
        {
            // The target is the active item, not the selection, which matches what
            // OnDocumentMenuItemClicked reads.
            UltraListViewItem listItem = this.ResultListView.ActiveItem;
            if (null == listItem)
            {
                // The menu does not open unless an item is active, so the click handler never runs
                // without a target.
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each menu action looks up the drawing again from the active item's row, so actions
        /// follow the drawing's current state on the server.
        /// </summary>
        private void OnDocumentMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            UltraListViewItem listItem = this.ResultListView.ActiveItem;
            if (null != listItem)
            {
                // Tag holds the DataRow that FinishSearch stored, and the docClassId and docId
                // parsed from it identify the drawing.
                DataRow dr = listItem.Tag as DataRow;

                IEAPDrawingEntity drw = GlobalController.CurDesktopController.IntegrationFacade.EAPService.GetDrawing(short.Parse(dr["docClassId"].ToString()), int.Parse(dr["docId"].ToString()));
                // If GetDrawing returns null, no menu item does anything for this entry.
                if (null != drw)
                {
                    String itemString = e.ClickedItem.Name;
                    // Dispatch goes by the designer Name of the clicked item, so renaming a menu
                    // item in the designer silently stops its action.
                    switch (itemString)
                    {
                        case "mnuOpenFile":
                            {
                                // Opening is left entirely to the integration facade, which
                                // receives the drawing entity.
                                GlobalController.CurDesktopController.IntegrationFacade.OpenFile(drw);
                            }
                            break;
                        case "mnuLocateFile":
                            {
                                // Any exception here is swallowed, including one from a missing
                                // path column or from LocateFolder handlers, so the menu click
                                // then has no visible effect.
                                try
                                {
                                    string path = dr["path"].ToString().Trim();
                                    path = path.Replace(",", "|");
                                    path = path.Replace("@", "@@");

                                    // With the replacements above, a stored path "A@B,C" becomes
                                    // "A@@B|C". Locating proceeds only if both "@@" and "|" occur
                                    // after the first character, so a path starting with either
                                    // marker is not located.
                                    if (path != "" && path.IndexOf("@@") >= 1 && path.IndexOf("|") >= 1)
                                    {
                                        // The drawing and path are set before LocateFolder is
                                        // raised, so handlers of that event read the new values.
                                        CurDesktopController.CurDrawingEntity = drw;
                                        CurDesktopController.CurDrawingFavoritePath = path;
                                        CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.LocateFolder);
                                    }
                                }
                                catch
                                { }
                            }
                            break;
                        // This case is empty. Both this item and mnuCopyFileLink, which has no
                        // case and falls to default, are hidden in InitializeComponent.
                        case "mnuLocateFileInEDM":
                            {

                            }
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container that owns DocumentMenu, so that menu is released when Dispose runs with
        /// disposing true.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Shows one item per search hit. Its items are cleared and refilled only by FinishSearch
        /// and pruned by the selection handler.
        /// </summary>
        private Infragistics.Win.UltraWinListView.UltraListView ResultListView;
        private System.Windows.Forms.ContextMenuStrip DocumentMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenFile;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateFile;
        private System.Windows.Forms.ToolStripMenuItem mnuLocateFileInEDM;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuCopyFileLink;

        /// <summary>
        /// Only the components container is disposed here. The list view is a child control, so
        /// base.Dispose handles it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets up the tile view, which shows path, creator and time as sub-items. The path column
        /// is hidden in details view and first in tiles. The column order added here is the order
        /// FinishSearch relies on for its sub-item array. Three menu entries start hidden, leaving
        /// open and locate visible.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn1 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("图纸所属路径");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn2 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("创建人");
            Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn ultraListViewSubItemColumn3 = new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn("修改时间");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktopSearchResult));
            this.ResultListView = new Infragistics.Win.UltraWinListView.UltraListView();
            this.DocumentMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLocateFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuCopyFileLink = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuLocateFileInEDM = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.ResultListView)).BeginInit();
            this.DocumentMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // ResultListView
            // 
            this.ResultListView.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.ResultListView.ContextMenuStrip = this.DocumentMenu;
            this.ResultListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultListView.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            appearance1.FontData.SizeInPoints = 10F;
            this.ResultListView.ItemSettings.Appearance = appearance1;
            this.ResultListView.ItemSettings.HideSelection = false;
            this.ResultListView.ItemSettings.HotTracking = true;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            appearance2.BackGradientStyle = ((Infragistics.Win.GradientStyle)(35));
            appearance2.ForeColor = System.Drawing.Color.Black;
            this.ResultListView.ItemSettings.HotTrackingAppearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            appearance3.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(242)))), ((int)(((byte)(255)))));
            appearance3.BackGradientStyle = ((Infragistics.Win.GradientStyle)(35));
            appearance3.ForeColor = System.Drawing.Color.Black;
            this.ResultListView.ItemSettings.SelectedAppearance = appearance3;
            this.ResultListView.ItemSettings.SelectionType = Infragistics.Win.UltraWinListView.SelectionType.Single;
            this.ResultListView.Location = new System.Drawing.Point(0, 0);
            this.ResultListView.MainColumn.Text = "图纸源文件";
            this.ResultListView.MainColumn.VisiblePositionInDetailsView = 1;
            this.ResultListView.MainColumn.Width = 100;
            this.ResultListView.Name = "ResultListView";
            this.ResultListView.ScrollBarLook.ViewStyle = ((Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle)(3));
            this.ResultListView.Size = new System.Drawing.Size(268, 505);
            ultraListViewSubItemColumn1.Key = "图纸所属路径";
            ultraListViewSubItemColumn1.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
            ultraListViewSubItemColumn1.VisiblePositionInTilesView = 1;
            ultraListViewSubItemColumn2.Key = "创建人";
            ultraListViewSubItemColumn2.Text = "创建人";
            ultraListViewSubItemColumn2.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.True;
            ultraListViewSubItemColumn2.VisiblePositionInTilesView = 3;
            ultraListViewSubItemColumn2.Width = 160;
            ultraListViewSubItemColumn3.Key = "修改时间";
            ultraListViewSubItemColumn3.Text = "修改时间";
            ultraListViewSubItemColumn3.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.True;
            ultraListViewSubItemColumn3.VisiblePositionInTilesView = 2;
            ultraListViewSubItemColumn3.Width = 160;
            this.ResultListView.SubItemColumns.AddRange(new Infragistics.Win.UltraWinListView.UltraListViewSubItemColumn[] {
            ultraListViewSubItemColumn1,
            ultraListViewSubItemColumn2,
            ultraListViewSubItemColumn3});
            this.ResultListView.TabIndex = 0;
            this.ResultListView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Tiles;
            this.ResultListView.ViewSettingsList.MultiColumn = false;
            this.ResultListView.ViewSettingsTiles.ImageSize = new System.Drawing.Size(32, 32);
            this.ResultListView.ViewSettingsTiles.ItemSize = new System.Drawing.Size(0, 48);
            this.ResultListView.ViewSettingsTiles.Spacing = new System.Drawing.Size(2, 2);
            appearance4.FontData.BoldAsString = "False";
            appearance4.FontData.SizeInPoints = 8F;
            this.ResultListView.ViewSettingsTiles.SubItemAppearance = appearance4;
            this.ResultListView.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            // 
            // DocumentMenu
            // 
            this.DocumentMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuOpenFile,
            this.mnuLocateFile,
            this.toolStripSeparator1,
            this.mnuCopyFileLink,
            this.mnuLocateFileInEDM});
            this.DocumentMenu.Name = "DocumentMenu";
            this.DocumentMenu.Size = new System.Drawing.Size(191, 120);
            this.DocumentMenu.Opening += new System.ComponentModel.CancelEventHandler(this.OnDocumentMenuOpening);
            this.DocumentMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.OnDocumentMenuItemClicked);
            // 
            // mnuOpenFile
            // 
            this.mnuOpenFile.Image = ((System.Drawing.Image)(resources.GetObject("mnuOpenFile.Image")));
            this.mnuOpenFile.Name = "mnuOpenFile";
            this.mnuOpenFile.Size = new System.Drawing.Size(190, 22);
            this.mnuOpenFile.Text = "打开文件";
            // 
            // mnuLocateFile
            // 
            this.mnuLocateFile.Name = "mnuLocateFile";
            this.mnuLocateFile.Size = new System.Drawing.Size(190, 22);
            this.mnuLocateFile.Text = "文件定位";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(187, 6);
            this.toolStripSeparator1.Visible = false;
            // 
            // mnuCopyFileLink
            // 
            this.mnuCopyFileLink.Name = "mnuCopyFileLink";
            this.mnuCopyFileLink.Size = new System.Drawing.Size(190, 22);
            this.mnuCopyFileLink.Text = "复制链接(&K)";
            this.mnuCopyFileLink.Visible = false;
            // 
            // mnuLocateFileInEDM
            // 
            this.mnuLocateFileInEDM.Name = "mnuLocateFileInEDM";
            this.mnuLocateFileInEDM.Size = new System.Drawing.Size(190, 22);
            this.mnuLocateFileInEDM.Text = "在图文档中定位此文件";
            this.mnuLocateFileInEDM.Visible = false;
            // 
            // DesktopSearchResult
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ResultListView);
            this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Name = "DesktopSearchResult";
            this.Size = new System.Drawing.Size(268, 505);
            ((System.ComponentModel.ISupportInitialize)(this.ResultListView)).EndInit();
            this.DocumentMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
