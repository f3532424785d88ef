/*
 * Shows one favorite folder in the desktop tree and keeps the node in step with its data object
 * through the folder's delete, rename, subfolder-added and drawing-added events and through
 * configuration updates. The Children property hands subfolders and still-existing drawings to the
 * base node, and CreateNode turns each into a folder or drawing node. A node built with no folder
 * is a placeholder for a new subfolder: when its text edit ends it asks the parent node's folder
 * for a subfolder and removes itself, and a node for a new subfolder is then added by the parent's
 * OnAddedSubFolder handler. GetExpandedNode and SetExpandedNode capture and restore expansion and
 * selection by matching node text.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using Infragistics.Win;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    internal class MyFavoriteFolderNode : TreeNodeBase
    {

        #region 字段和构造器
        /// <summary>
        /// 与该树节点关联的数据对象
        /// </summary>
        private SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.FavoriteFolder mRefFavoriteFolder = null;

        /// <summary>
        /// 与该树节点关联的数据对象的已增加到该节点的子文件夹
        /// </summary>
        private List<FavoriteFolder> mAddedFolders = new List<FavoriteFolder>();

        /// <summary>
        /// 构造器
        /// </summary>
        public MyFavoriteFolderNode(CacheDataEntity.FavoriteFolder _RefFavoriteFolder)
        {
            // The setter wires the key, text and event handlers before Refresh runs.
            this.RefFavoriteFolder = _RefFavoriteFolder;
            this.Refresh();
        }
        #endregion

        #region 公共属性
        
        /// <summary>
        /// Folder nodes can never be dragged or dropped.
        /// </summary>
        public override bool CanDragDrop 
        {
            get 
            {
                return false;
            }
        }

        /// <summary>
        /// 与该树节点关联的数据对象
        /// </summary>
        internal SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.FavoriteFolder RefFavoriteFolder
        {
            get { return mRefFavoriteFolder; }
            private set 
            { 
                mRefFavoriteFolder = value;

                // The setter is private and used only by the constructor, so these handlers are
                // attached once per node.
                if (mRefFavoriteFolder != null)
                {
                    base.ObjectKey = mRefFavoriteFolder.FolderName;
                    this.Text = mRefFavoriteFolder.FolderName;
                    GlobalController.CurDesktopController.OnDesktopEvents += new DesktopEventHandler(CurDesktopController_OnDesktopEvents);
                    mRefFavoriteFolder.OnFolderDelete += new EventHandler(mRefFavoriteFolder_OnFolderDelete);
                    mRefFavoriteFolder.OnAddedSubFolder += new EventHandler(mRefFavoriteFolder_OnAddedSubFolder);
                    mRefFavoriteFolder.OnAfterFolderModify += new EventHandler(mRefFavoriteFolder_OnAfterFolderModify);
                    mRefFavoriteFolder.OnAddedFavoriteDrawing += new EventHandler(mRefFavoriteFolder_OnAddedFavoriteDrawing);
                    GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
                    // An empty folder gets no expand arrow; adding a subfolder or drawing sets it
                    // back to Always.
                    if (mRefFavoriteFolder.Children.Count == 0 && mRefFavoriteFolder.RefDrawingMasters.Count == 0)
                    {
                        this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
                    }
                }
                else
                {
                    // A placeholder gets a fresh GUID as key so it cannot clash with sibling keys,
                    // which are folder names.
                    Guid _GUID = Guid.NewGuid();
                    base.ObjectKey = _GUID.ToString();
                    this.Text = "NewFolder";
                }

            }
        }

        private void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            // Icon and menu setting changes reload the node; a change to the expand setting only
            // re-evaluates whether it may expand.
            if (e == EnumConfigurationEventTypes.MenuAndIconSetting)
            {
                this.Refresh();
            }
            else
            {
                if (e == EnumConfigurationEventTypes.TreeNodeExpandChanged)
                {
                    this.NodeAllowToExpand();
                }
            }
        }

        private void mRefFavoriteFolder_OnAfterFolderModify(object sender, EventArgs e)
        {
            this.Text = mRefFavoriteFolder.FolderName;
        }

        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible)
            {
                PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity,false);
            }
        }

        public override void OnAfterNodeTextEdit()
        {

            try
            {
                // Checks siblings for another folder node with the same text. On a clash a bound
                // node reverts to its current folder name, and a placeholder is removed without
                // creating any folder. Example: siblings "A" and "B", renaming "B" to "A" restores
                // "B".
                foreach (UltraTreeNode _Node in this.Parent.Nodes)
                {
                    if (_Node is MyFavoriteFolderNode && _Node != this && this.Text == _Node.Text)
                    {
                        if (mRefFavoriteFolder != null)
                        {
                            this.Text = mRefFavoriteFolder.FolderName;
                        }
                        else
                        {
                            this.Remove();
                            return;
                        }
                        break;
                    }
                }


                // A bound node stores the new name in its folder and key; a placeholder creates
                // the subfolder through the parent's folder and removes itself.
                if (mRefFavoriteFolder != null)
                {
                    mRefFavoriteFolder.FolderName = this.Text;
                    base.ObjectKey = mRefFavoriteFolder.FolderName;
                }
                else
                {
                    // If the parent is not a folder node the cast yields null and the exception
                    // lands in the catch below.
                    mRefFavoriteFolder = (this.Parent as MyFavoriteFolderNode).RefFavoriteFolder.AddSubFolder(this.Text);
                    this.Remove();
                }
            }
            catch
            {
                // Any failure during the edit leaves the node visibly marked with red "Error!"
                // text.
                this.Text = "Error!";
                this.ForeColor = Color.Red;
            }
        }     
        
        private void mRefFavoriteFolder_OnFolderDelete(object sender, EventArgs e)
        {
            this.Remove();
        }

        /// <summary>
        /// Subscribed in the setter, but the handler takes no action for any desktop event.
        /// </summary>
        private void CurDesktopController_OnDesktopEvents(EnumDesktopEventTypes e)
        {
        }
        #endregion
        #region TreeNodeBase 成员

        public override string LoadDisplayText()
        {
            if(mRefFavoriteFolder != null)
            {
                return mRefFavoriteFolder.FolderName;
            }
            else
            {
                return this.Text;
            }
        }

        public override System.Drawing.Image LoadClassIcon()
        {
            // The root favorite folder is recognised by its name equalling the localized "UIMySC"
            // string and gets the root icon.
            if (mRefFavoriteFolder != null && mRefFavoriteFolder.FolderName == LangHelper.GetString("UIMySC"))
            {
                return GlobalController.CurDesktopController.Configuration.RootFavoriteFolderIcon;
            }
            else
            {
                return GlobalController.CurDesktopController.Configuration.FavoriteFolderIcon;
            }
        }

        public override bool IsAllowToExpandTag
        {
            get
            {
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }

        /// <summary>
        /// Builds one dictionary keyed by folder name and drawing key; Dictionary.Add throws if a
        /// subfolder name equals a drawing key. Each listed folder is recorded in mAddedFolders so
        /// OnAddedSubFolder will not add a second node for it.
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get 
            {
                Dictionary<string, object> _Children = new Dictionary<string, object>();
                foreach (FavoriteFolder _FFolder in mRefFavoriteFolder.Children)
                {
                    if (!mAddedFolders.Contains(_FFolder))
                    {
                        mAddedFolders.Add(_FFolder);
                    }
                    _Children.Add(_FFolder.FolderName, _FFolder);
                }

                foreach (MyDrawMaster _Child in mRefFavoriteFolder.RefDrawingMasters)
                {
                    IEAPDrawingEntity _DrawingMaster = _Child.GetDrawingEntity();
                    // Drawings whose entity is null or no longer exists are left out of the tree.
                    if (_DrawingMaster == null || !_DrawingMaster.Exists())
                        continue;
                    _Children.Add(_Child.DrawMasterKey, _Child);
                }
                return _Children;
            }
        }

        /// <summary>
        /// Values that are neither FavoriteFolder nor MyDrawMaster give null.
        /// </summary>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase _Result = null;
            if (value != null)
            {
                if (value is FavoriteFolder)
                {
                    _Result = new MyFavoriteFolderNode((FavoriteFolder)value);
                }
                else if (value is MyDrawMaster)
                {
                    _Result = new MyDrawMasterNode((MyDrawMaster)value);
                }
            }
                return _Result;
        }

        private void mRefFavoriteFolder_OnAddedSubFolder(object sender, EventArgs e)
        {
            // The event sender is taken to be the new subfolder.
            FavoriteFolder _FFolder = (FavoriteFolder)sender;

            if (!mAddedFolders.Contains(_FFolder))
            {
                mAddedFolders.Add(_FFolder);
                MyFavoriteFolderNode _FNode = new MyFavoriteFolderNode(_FFolder);
                // Before the children are loaded the node is only tracked; the later load picks
                // the folder up through Children.
                if (this.IsLoaded)
                {
                    this.Nodes.Add(_FNode);
                }
                this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
                // Moves drawing nodes after the newly appended folder node.
                this.ReLoadChildrenNodes();
            }

        }
        #endregion

        /// <summary>
        /// Sets caption, enable and visible for each context menu item by name; names not listed
        /// are shown and enabled.
        /// </summary>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            switch (name)
            {
                case "mnuView":
                    {
                        visible = true;
                        // View is enabled only when the current user is authorized for the
                        // entity's BaseBehavior View method.
                        if(GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuExpandOrCollaps":
                    {
                        visible = true;
                        if (mRefFavoriteFolder.Children.Count > 0)
                       {
                           enable = true;
                       }
                       else
                       {
                           enable = false;
                       }
                        break;
                    }
                case "mnuAddSubFolder":
                    {
                        visible = true;
                        enable = true;
                        break;
                    }
                case "mnuModifyName":
                    {
                        // The root folder cannot be renamed or deleted, so both items are hidden
                        // for it.
                        if (mRefFavoriteFolder.FolderName != LangHelper.GetString("UIMySC"))
                        {
                            visible = true;
                            enable = true;
                        }
                        else
                        {
                            visible = false;
                            enable = false;
                        }
                        break;
                    }
                case "mnuDeleteFolder":
                    {
                        if (mRefFavoriteFolder.FolderName != LangHelper.GetString("UIMySC"))
                        {
                            visible = true;
                            enable = false;
                            // Deletion is offered only for a folder with no subfolders and no
                            // drawings.
                            if (mRefFavoriteFolder.Children.Count == 0
                                && mRefFavoriteFolder.RefDrawingMasters.Count == 0)
                            {
                                enable = true;
                            }
                        }
                        else
                        {
                            visible = false;
                            enable = false;
                        }
                        break;
                    }
                case "mnuRemoveDraw":
                    {
                        visible = true;
                        enable = false;
                         if (mRefFavoriteFolder.RefDrawingMasters.Count > 0)
                         {
                             enable = true;
                         }
                        break;
                    }
                case "toolStripSeparator5":
                    {
                        enable = true;
                        if (mRefFavoriteFolder.FolderName != LangHelper.GetString("UIMySC"))
                        {
                            visible = true;
                        }
                        else
                        {
                            visible = false;
                        }
                        break;
                    }
                default:
                    {
                        visible = true;
                        enable = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Despite the name, this only expands, recursing through all descendant folder nodes; it
        /// never collapses.
        /// </summary>
        private void ExpandOrCollaps(MyFavoriteFolderNode _FolderNode)
        {
            _FolderNode.Expanded = true;
            foreach (TreeNodeBase tempNode in _FolderNode.Nodes)
            {
                if (tempNode is MyFavoriteFolderNode)
                {
                    this.ExpandOrCollaps((MyFavoriteFolderNode)tempNode);
                }
            }
        }

        public override void ClickMenuItem(string name)
        {
            MyFavoriteFolderNode newFolder;
            switch (name)
            {
                case "mnuView": //查看附属数据
                    {
                        PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity, false);
                        break;
                    }
                case "mnuExpandOrCollaps":
                    {
                        this.ExpandOrCollaps(this);
                        break;
                    }
                case "mnuAddSubFolder": //子收藏夹
                    {
                        this.Expanded = true;
                        // A null folder makes a placeholder whose naming is finished in
                        // OnAfterNodeTextEdit once edit mode ends.
                        newFolder = new MyFavoriteFolderNode(null);
                        this.Nodes.Add(newFolder);
                        ReLoadChildrenNodes();
                        this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Default;
                        newFolder.BeginEdit();
                        break;
                    }
                case "mnuModifyName": //重命名
                    {
                        this.BeginEdit();
                        break;
                    }
                case "mnuDeleteFolder":  //删除收藏夹
                    {
                        // The node itself is removed by the OnFolderDelete handler.
                        mRefFavoriteFolder.DeleteFolder();
                        break;
                    }
                case "mnuRemoveDraw": //删除所有收藏图纸
                    {
                        mRefFavoriteFolder.DeleteAllDrawing();
                        break;
                    }
                case "mnuRefreshFavoriteFolder": //刷新
                    {
                        this.ForceRefresh();
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// 刷新子节点，排到图纸树节点的前面
        /// </summary>
        private void ReLoadChildrenNodes()
        {
            // Reorders children so folder nodes come before drawing nodes, e.g. [D1, F1, D2, F2]
            // becomes [F1, F2, D1, D2]. Drawing nodes are collected first, then removed, then
            // appended, because the collection cannot be changed while it is enumerated.
            List<TreeNodeBase> _TreeNodes = new List<TreeNodeBase>();

            foreach (UltraTreeNode _Node in this.Nodes)
            {
                if (_Node is MyDrawMasterNode)
                {
                    _TreeNodes.Add(_Node as TreeNodeBase);
                }

            }
            foreach (TreeNodeBase _Node in _TreeNodes)
            {
                this.Nodes.Remove(_Node);
            }

            foreach (TreeNodeBase _Node in _TreeNodes)
            {
                this.Nodes.Add(_Node);
            }
        }

        public override void ForceRefresh()
        {
            base.ForceRefresh();

            ReLoadChildrenNodes();
        }

        /// <summary>
        /// The drawing node is inserted only when the children are loaded, but the folder is
        /// expanded and shows its arrow either way.
        /// </summary>
        internal void AddFavoriteDraw(CacheDataEntity.MyDrawMaster _MyDrawMaster)
        {
            MyDrawMasterNode _DrawMasterNode = new MyDrawMasterNode(_MyDrawMaster);

            if (this.IsLoaded)
            {
                this.Nodes.Add(_DrawMasterNode);
                _DrawMasterNode.NodeAllowToExpand();
            }
            this.Expanded = true;
            this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
        }

        private void mRefFavoriteFolder_OnAddedFavoriteDrawing(object sender, EventArgs e)
        {
            MyDrawMaster _Draw = (MyDrawMaster)sender;
            this.AddFavoriteDraw(_Draw);
        }

        /// <summary>
        /// Records text, selection and expansion; children are recorded only when expanded, and
        /// hidden children are skipped.
        /// </summary>
        internal MyExpandedNode GetExpandedNode()
        {
            MyExpandedNode _Result = new MyExpandedNode();
            _Result.ExpandedNodeText = this.Text;
            _Result.ExpandedChildrenNode = new List<CacheDataEntity.MyExpandedNode>();
            _Result.IsSelectedNode = this.Selected;
            if (this.Expanded)
            {
                _Result.IsExpandedNode = this.Expanded;
                foreach (UltraTreeNode _Node in this.Nodes)
                {
                    if (!_Node.Visible)
                        continue;
                    if (_Node is MyFavoriteFolderNode)
                    {
                        _Result.ExpandedChildrenNode.Add((_Node as MyFavoriteFolderNode).GetExpandedNode());
                    }
                    else if (_Node is MyDrawMasterNode)
                    {
                        _Result.ExpandedChildrenNode.Add((_Node as MyDrawMasterNode).GetExpandedNode());
                    }
                }
            }
            return _Result;
            
        }

        /// <summary>
        /// Children are matched to cached entries by display text, so a renamed node loses its
        /// saved state.
        /// </summary>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            if (_ExpandedNode.IsSelectedNode)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                // Also makes this node the tree control's active node.
                this.Control.ActiveNode = this;
            }
            if (_ExpandedNode.IsExpandedNode)
            {
                this.Expanded = _ExpandedNode.IsExpandedNode;
                Dictionary<string, CacheDataEntity.MyExpandedNode> _NodeDic = new Dictionary<string,CacheDataEntity.MyExpandedNode>();
                foreach (CacheDataEntity.MyExpandedNode tempExpandedNode in _ExpandedNode.ExpandedChildrenNode)
                {
                    // Cached entries with duplicate text keep only the first; Add throws on the
                    // later ones and those are ignored.
                    try
                    {
                        _NodeDic.Add(tempExpandedNode.ExpandedNodeText, tempExpandedNode);
                    }
                    catch
                    { 
                    }
                }

                 foreach (UltraTreeNode _Node in this.Nodes)
                 {
                     // Sibling nodes sharing one text all receive the same cached entry.
                     if (_NodeDic.ContainsKey(_Node.Text))
                     {
                         CacheDataEntity.MyExpandedNode _CacheNode = _NodeDic[_Node.Text];
                         if (_Node is MyFavoriteFolderNode)
                         {
                             (_Node as MyFavoriteFolderNode).SetExpandedNode(_CacheNode);
                         }
                         else if (_Node is MyDrawMasterNode)
                         {
                             (_Node as MyDrawMasterNode).SetExpandedNode(_CacheNode);
                         }
                     }
                 }
            }
        }
    }
}
