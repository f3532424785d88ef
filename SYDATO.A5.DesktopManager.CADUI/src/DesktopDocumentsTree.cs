/*
 * Builds the document tree page of the CAD desktop: a tree whose top level holds the root folders
 * returned by the controller's EAPService, with one context menu per node type. The tree is filled
 * lazily by InitUIData, either when it is called directly or when the controller raises a locate
 * event before the page was filled. Inited stops a second build and is reset on failure, so the
 * next event tries again. The controller must be assigned through CurDesktopController before
 * InitUIData or any event runs, since both read it. After filling, saved expanded states are put
 * back on root folders, matched by their text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI
{
    /// <summary>
    /// 文档树页：根文件夹和根图纸
    /// </summary>
    [DesktopControlAttribute(EnumDesktopControlType.DocumentsTree, EnumDesktopApplicationType.Cad)]
    public class DesktopDocumentsTree : UserControl, IDesktopControl
    {
        /// <summary>
        /// One tree instance serves the whole life of the control; InitUIData clears and refills
        /// its nodes instead of replacing it.
        /// </summary>
        private readonly EAPObjectTree mDocumentObjectTree = new EAPObjectTree();
        private IDesktopController mCurDesktopController;

        public DesktopDocumentsTree()
        {
            mDocumentObjectTree.Name = "DocumentObjectTree";
            mDocumentObjectTree.Dock = DockStyle.Fill;
            this.Controls.Add(mDocumentObjectTree);
            // Publishes this instance through a static slot, so GlobalController holds whichever
            // document tree page was constructed last.
            GlobalController.DocumentsTreeTab = this;
            // Each menu method builds a new strip per call, so the MasterDrawMenu registered here
            // is a separate instance from the one the product structure page registers.
            mDocumentObjectTree.RegisterContextMenu<FolderNode>(DesktopTreeMenus.FolderMenu());
            mDocumentObjectTree.RegisterContextMenu<MasterDrawNode>(DesktopTreeMenus.MasterDrawMenu());
            mDocumentObjectTree.RegisterContextMenu<NewMasterDrawNode>(DesktopTreeMenus.NewMasterDrawMenu());
            mDocumentObjectTree.RegisterContextMenu<VersionDrawNode>(DesktopTreeMenus.HistoryDrawingMenu());
        }

        /// <summary>
        /// 文档树
        /// </summary>
        public EAPObjectTree DocumentObjectTree
        {
            get { return mDocumentObjectTree; }
        }

        public bool Inited { get; set; }

        public EnumDesktopControlType DesktopControlType
        {
            get { return EnumDesktopControlType.DocumentsTree; }
        }

        public EnumDesktopApplicationType DesktopApplicationType
        {
            get { return EnumDesktopApplicationType.Cad; }
        }

        public short LoadingSort
        {
            get { return 3; }
        }

        public string TabPageText
        {
            get { return LangHelper.GetString("DMDocumentTree"); }
        }

        public string TabPageToolTipText
        {
            get { return LangHelper.GetString("DMDocumentTree"); }
        }

        public IDesktopController CurDesktopController
        {
            get { return mCurDesktopController; }
            set
            {
                mCurDesktopController = value;
                if (null != value)
                {
                    // Removing before adding keeps exactly one subscription when the same
                    // controller is assigned again, because delegates over the same method and
                    // target compare equal.
                    value.OnDesktopEvents -= new DesktopEventHandler(OnDesktopEvents);
                    value.OnDesktopEvents += new DesktopEventHandler(OnDesktopEvents);
                }
            }
        }

        /// <summary>
        /// 根文件夹（根图纸列在其下），恢复上次的展开状态
        /// </summary>
        public void InitUIData()
        {
            if (this.Inited)
            {
                return;
            }
            try
            {
                // Clearing first means a retry after a failed build starts from an empty tree
                // instead of adding the root folders a second time.
                mDocumentObjectTree.Nodes.Clear();
                mDocumentObjectTree.BeginUpdate();
                IEAPFolderEntity[] folders = mCurDesktopController.EAPService.GetAllRootFolders();
                if (null != folders)
                {
                    foreach (IEAPFolderEntity folder in folders)
                    {
                        mDocumentObjectTree.AddRootNode(new FolderNode(folder));
                    }
                }
                List<MyExpandedNode> states = GlobalController.MyDocumentTreeRootNodes;
                // States are reapplied only when the configuration asks for saved expansion. A
                // folder with no state of the same text stays collapsed, and when two states share
                // a text, only the first one is used.
                if (mCurDesktopController.Configuration.AutoSaveExpandedBusinessTree && null != states)
                {
                    foreach (UltraTreeNode node in mDocumentObjectTree.Nodes)
                    {
                        FolderNode folderNode = node as FolderNode;
                        if (null == folderNode)
                        {
                            continue;
                        }
                        foreach (MyExpandedNode state in states)
                        {
                            if (state.ExpandedNodeText == folderNode.Text)
                            {
                                folderNode.SetExpandedNode(state);
                                break;
                            }
                        }
                    }
                }
                mDocumentObjectTree.EndUpdate();
                this.Inited = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex);
                // Leaving Inited false lets the next locate event call InitUIData again.
                this.Inited = false;
            }
        }

        private void OnDesktopEvents(EnumDesktopEventTypes e)
        {
            // Only the general locate and the document locate concern this page; LocateToProduct
            // is left to the product structure page.
            if (e != EnumDesktopEventTypes.LocateToDocument && e != EnumDesktopEventTypes.LocateTo)
            {
                return;
            }
            if (!this.Inited)
            {
                InitUIData();
            }
            // The page becomes the current desktop control only when a node on the drawing's
            // favourite path is found; otherwise CurDesktopControl is left as it was.
            if (DesktopTreeMenus.Locate(mDocumentObjectTree, mCurDesktopController.CurDrawingFavoritePath))
            {
                mCurDesktopController.CurDesktopControl = this;
            }
        }
    }
}
