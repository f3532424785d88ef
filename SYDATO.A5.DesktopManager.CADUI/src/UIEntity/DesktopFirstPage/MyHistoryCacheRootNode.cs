/*
 * Shows the history root of the desktop tree, holding one child per cached favorite product plus
 * one common folder child, and adds product nodes as CAD drawings are opened. The tree framework
 * must read Children and then call CreateNode for each entry, because Children resets
 * ProductNodesOfDesktop with empty slots that only CreateNode fills with real nodes. CAD open-file
 * events are passed to the UI thread through Control.Invoke, and DoCADEvent then adds a node only
 * when the current drawing's product has no node yet. The CAD event handler is registered when the
 * node joins a collection and unregistered when it leaves one. GetExpandedNode and SetExpandedNode
 * save and restore selection and expansion, matching children by their text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;

using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    /// <summary>
    /// 缓存历史文件到树节点根节点类
    /// </summary>
    internal class MyHistoryCacheRootNode : TreeNodeBase, ICADInterfaceEvent
    {
        /// <summary>
        /// Matches DoCADEvent so OnOpenExistFile can hand it to Control.Invoke with the file as its
        /// only argument.
        /// </summary>
        public delegate void ThreadDelegate(ICADFile _LocalCADFile);

        /// <summary>
        /// 节点缓存信息类型
        /// </summary>
        private DesktopFirstPageData mFisrtPageDataCache = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public MyHistoryCacheRootNode(DesktopFirstPageData _FisrtPageDataCache)
        {
            mFisrtPageDataCache = _FisrtPageDataCache;

            // The key is the same localized caption that LoadDisplayText returns.
            ObjectKey = LangHelper.GetString("UIHistoryOpen");
        }

        /// <summary>
        /// 得到该结点是否可拖拽
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                // Always false, so this root node can never be dragged.
                System.Boolean bResult = false;

                return bResult;
            }
        }

        /// <summary>
        /// 缓存树节点当前要显示的标题
        /// </summary>
        /// <returns>树节点当前要要显示的缓存历史文件所在根目录名称</returns>
        public override string LoadDisplayText()
        {
            String strResult = LangHelper.GetString("UIHistoryOpen");

            return strResult;
        }

        /// <summary>
        /// 缓存树节点当前要显示的图标
        /// </summary>
        /// <returns>树节点当前要显示的缓存历史文件所在根目录图标</returns>
        public override System.Drawing.Image LoadClassIcon()
        {
            // Read from the configuration on each call, so a changed configuration icon shows on
            // the next load.
            System.Drawing.Image iResult = GlobalController.CurDesktopController.Configuration.RootHistoryCacheIcon;

            return iResult;
        }

        /// <summary>
        /// 缓存历史文件所在图号树构成节点
        /// </summary>
        internal Dictionary<String, MyProductNode> ProductNodesOfDesktop
        {
            // Keyed by product entity ObjectKey. It is null until Children or DoCADEvent creates
            // it, and between Children and CreateNode its values are null placeholders.
            get;
            private set;
        }

        /// <summary>
        /// 从检出图中添加的文件构造的节点
        /// </summary>
        internal MyCommonFolderNode CommonNodeOfCheckOut
        {
            // Set by CreateNode for the folder entry. DoCADEvent uses it to keep the folder as the
            // last child.
            get;
            private set;
        }

        /// <summary>
        /// 本节点是否显示历史文件列表
        /// </summary>
        public override System.Boolean IsAllowToExpandTag
        {
            get
            {
                // The expand flag comes from the configuration, not from this node's own state.
                System.Boolean bResult = GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;

                return bResult;
            }
        }

        /// <summary>
        /// 本节点下的子节点
        /// </summary>
        public override Dictionary<String, Object> Children
        {
            get
            {
                Dictionary<String, Object> oResult = new Dictionary<string, object>();

                // Rebuilt on every read, so entries from an earlier build are dropped, and
                // CreateNode has to fill them in again.
                this.ProductNodesOfDesktop = new Dictionary<string, MyProductNode>();

                foreach (MyProduct iProduct in this.mFisrtPageDataCache.FavoriteProducts)
                {
                    // Duplicate keys keep only the first product. For example, two favorites with
                    // key "A" yield one child and one slot.
                    if (!this.ProductNodesOfDesktop.ContainsKey(iProduct.GetProductEntity().ObjectKey))
                    {
                        // Null reserves the slot, and CreateNode puts the real node into it.
                        this.ProductNodesOfDesktop.Add(iProduct.GetProductEntity().ObjectKey, null);
                        oResult.Add(iProduct.GetProductEntity().ObjectKey, iProduct);
                    }
                }

                // The folder is added after every product. Dictionary.Add throws if a product key
                // equals the folder name.
                oResult.Add(this.mFisrtPageDataCache.FavoriteRootFolder.CommoanFolderName, this.mFisrtPageDataCache.FavoriteRootFolder);

                return oResult;
            }
        }

        /// <summary>
        /// 生成节点委托
        /// </summary>
        /// <param name="key">当前节点名称</param>
        /// <param name="value">当前节点对应的缓存类型</param>
        /// <returns>当前节点</returns>
        public override SYDATO.A5.EAP.ObjectTree.TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase oResult = null;
            // A null value, or any type other than MyProduct or MyCommoanFolder, returns null.
            if (value != null)
            {
                if (value is MyProduct)
                {
                    oResult = new MyProductNode(value as MyProduct);

                    // Only a slot already reserved by Children is filled in, so a product created
                    // outside that build is not indexed here.
                    if (this.ProductNodesOfDesktop.ContainsKey((value as MyProduct).GetProductEntity().ObjectKey))
                    {
                        this.ProductNodesOfDesktop[(value as MyProduct).GetProductEntity().ObjectKey] = oResult as MyProductNode;
                    }

                    (oResult as MyProductNode).OnProductFavoriteDelete += new EventHandler(_RootProductNode_OnProductFavoriteDelete);
                }
                else if (value is MyCommoanFolder)
                {
                    oResult = new MyCommonFolderNode(value as MyCommoanFolder);

                    // If more than one folder is created, the last one becomes the checkout folder
                    // reference.
                    this.CommonNodeOfCheckOut = oResult as MyCommonFolderNode;
                }
            }

            return oResult;
        }
        /// <summary>
        /// 菜单状态委托
        /// </summary>
        /// <param name="name">菜单名称</param>
        /// <param name="caption">菜单标题</param>
        /// <param name="enable">菜单激活便</param>
        /// <param name="visible">菜单可见标记</param>
        /// <param name="menu">托管的菜单项</param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            // Remove-link stays enabled but hidden, refresh is shown and enabled, and every other
            // menu name is hidden and disabled.
            switch (name)
            {
                case "mnuRemoveDesktopLink":
                    {
                        visible = false;
                        enable = true;

                        break;
                    }
                case "mnuRefreshHistory":
                    {
                        visible = true;
                        enable = true;

                        break;
                    }
                default:
                    {
                        visible = false;
                        enable = false;

                        break;
                    }
            }
        }
        /// <summary>
        /// 菜单调用委托
        /// </summary>
        /// <param name="name">被点击的菜单名称</param>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuRemoveDesktopLink":
                    {
                        // Only a Yes answer clears the cached history. The dialog text and title
                        // come from the language resources.
                        if (MessageBox.Show(LangHelper.GetString("UIDelHistoryAll"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            this.mFisrtPageDataCache.RemoveAllHistoryCaches();
                        }
                        break;
                    }
                case "mnuRefreshHistory":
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
        /// 触发CAD文件事件具体执行函数
        /// </summary>
        /// <param name="_LocalCADFile">CAD文件</param>
        private void DoCADEvent(ICADFile _LocalCADFile)
        {
            // Runs on the UI thread through OnOpenExistFile. Each check that follows returns
            // silently when its condition is not met.
            IEAPDrawingEntity oCurrentDrawingEntity = GlobalController.CurDesktopController.IntegrationFacade.GetDrawingByFilePath(_LocalCADFile.FilePath);

            if (oCurrentDrawingEntity == null)
            {
                return;
            }

            // This is a reference comparison: the opened file must resolve to the very entity the
            // controller holds as its current drawing.
            if (GlobalController.CurDesktopController.CurDrawingEntity != oCurrentDrawingEntity)
            {
                return;
            }

            if (GlobalController.CurDesktopController.ProductOfCurDrawing == null)
            {
                return;
            }

            // A product that already has a node is not added again. Before the first read of
            // Children the index is empty.
            if (this.ProductNodesOfDesktop == null)
            {
                this.ProductNodesOfDesktop = new Dictionary<string, MyProductNode>();
            }

            // A product whose key is already indexed gets no second node.
            if (this.ProductNodesOfDesktop.ContainsKey(GlobalController.CurDesktopController.ProductOfCurDrawing.ObjectKey))
            {
                return;
            }

            System.String strFavPath = "";
            System.String strFavPathExt = "";

            strFavPath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
            strFavPathExt = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;

            // Both favorite paths must be non-empty. A null path is not equal to "" and so passes
            // this check.
            if (strFavPath == "" || strFavPathExt == "")
            {
                return;
            }

            // A null result from the cache means no node is added.
            var iProduct = this.mFisrtPageDataCache.AddFavoriteProduct(GlobalController.CurDesktopController.ProductOfCurDrawing.ClassID, GlobalController.CurDesktopController.ProductOfCurDrawing.ObjectID);

            if (null != iProduct)
            {
                MyProductNode iProductNode = new MyProductNode(iProduct);

                // The folder is removed before the product is added, so it stays last. For
                // example, [P1, Folder] becomes [P1], then [P1, P2], then [P1, P2, Folder].
                if (this.CommonNodeOfCheckOut != null)
                {
                    if (this.Nodes.Contains(this.CommonNodeOfCheckOut))
                    {
                        this.Nodes.Remove(this.CommonNodeOfCheckOut);
                    }
                }

                this.Nodes.Add(iProductNode);
                // Indexing the new node makes a later event for the same key stop at the
                // containment check above.
                this.ProductNodesOfDesktop.Add(iProduct.GetProductEntity().ObjectKey, iProductNode);

                if (this.CommonNodeOfCheckOut != null)
                {
                    if (!this.Nodes.Contains(this.CommonNodeOfCheckOut))
                    {
                        this.Nodes.Add(this.CommonNodeOfCheckOut);
                    }
                }

                // Subscribing here as well as in CreateNode means that deleting a runtime-added
                // node also clears its index entry.
                iProductNode.OnProductFavoriteDelete += new EventHandler(_RootProductNode_OnProductFavoriteDelete);

                // The event is forwarded so the new product node can handle the opened file
                // itself.
                iProductNode.DoCADEvent(_LocalCADFile);
            }
        }

        /// <summary>
        /// 产品节点中的历史缓存文件已删除时，清理指向该节点的内部相关索引信息
        /// </summary>
        /// <param name="sender">触发事件的对象</param>
        /// <param name="e">事件类型参数</param>
        private void _RootProductNode_OnProductFavoriteDelete(object sender, EventArgs e)
        {
            // Only MyProductNode senders are handled. A node whose key is not indexed stays in the
            // tree.
            if (sender != null)
            {
                if (sender is MyProductNode)
                {
                    MyProductNode iProductNode = sender as MyProductNode;

                    if (this.ProductNodesOfDesktop.ContainsKey(iProductNode.Entity.ObjectKey))
                    {
                        this.ProductNodesOfDesktop.Remove(iProductNode.Entity.ObjectKey);

                        iProductNode.Remove();
                    }
                }
            }
        }

        /// <summary>
        /// 节点加入
        /// </summary>
        /// <param name="primaryCollection">节点所加入的集合</param>
        protected override void OnAddedToCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
            // The CAD handler added here is removed in OnRemovedFromCollection, so events arrive
            // only while the node belongs to a collection.
            base.OnAddedToCollection(primaryCollection);

            //==================
            // 注册CAD事件
            //==================
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.AddEventHandler(this);

            // Expands the folder and the product nodes that already exist when the node is
            // attached.
            if (this.CommonNodeOfCheckOut != null)
            {
                this.CommonNodeOfCheckOut.Expanded = true;
            }

            if (this.ProductNodesOfDesktop != null)
            {
                foreach (KeyValuePair<System.String, MyProductNode> iKey in this.ProductNodesOfDesktop)
                {
                    iKey.Value.Expanded = true;
                }
            }

        }

        /// <summary>
        /// 节点删除
        /// </summary>
        /// <param name="primaryCollection">节点所移出的集合</param>
        protected override void OnRemovedFromCollection(KeyedSubObjectsCollectionBase primaryCollection)
        {
            //======================
            // 注销CAD事件
            //======================
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.RemoveEventHandler(this);

            // Unregistering comes before the base call, so no CAD event reaches a node that is
            // being removed.
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// Captures text, selection and expansion. Children are recorded only while this node is
        /// expanded, and then only visible product or folder nodes.
        /// </summary>
        internal MyExpandedNode GetExpandedNode()
        {
            MyExpandedNode oResult = new MyExpandedNode();
            oResult.ExpandedNodeText = this.Text;
            oResult.ExpandedChildrenNode = new List<MyExpandedNode>();
            oResult.IsSelectedNode = this.Selected;

            if (this.Expanded)
            {
                // IsExpandedNode stays at its default when the node is collapsed, so a collapsed
                // node records no children.
                oResult.IsExpandedNode = this.Expanded;

                foreach (UltraTreeNode iTempNode in this.Nodes)
                {
                    if (iTempNode.Visible)
                    {
                        if (iTempNode is MyProductNode)
                        {
                            oResult.ExpandedChildrenNode.Add((iTempNode as MyProductNode).GetExpandedNode());
                        }
                        else if (iTempNode is MyCommonFolderNode)
                        {
                            oResult.ExpandedChildrenNode.Add((iTempNode as MyCommonFolderNode).GetExpandedNode());
                        }
                    }
                }
            }

            return oResult;
        }

        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            // Selection is only applied, never cleared. The node must be attached to a tree,
            // because Control is used to set the active node.
            if (_ExpandedNode.IsSelectedNode)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }

            if (_ExpandedNode.IsExpandedNode)
            {
                this.Expanded = _ExpandedNode.IsExpandedNode;
                Dictionary<String, MyExpandedNode> oOpenedNodes = new Dictionary<string, MyExpandedNode>();

                // Duplicate child texts are dropped by the empty catch, so the first wins. For
                // example, two "A" entries restore only the first one's state.
                foreach (MyExpandedNode iExpandedNode in _ExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        oOpenedNodes.Add(iExpandedNode.ExpandedNodeText, iExpandedNode);
                    }
                    catch
                    {
                    }
                }

                // Children that have no matching text keep their current state.
                foreach (UltraTreeNode iNode in this.Nodes)
                {
                    if (oOpenedNodes.ContainsKey(iNode.Text))
                    {
                        MyExpandedNode iExpandedNode = oOpenedNodes[iNode.Text];
                        if (iNode is MyProductNode)
                        {
                            (iNode as MyProductNode).SetExpandedNode(iExpandedNode);
                        }
                        else if (iNode is MyCommonFolderNode)
                        {
                            (iNode as MyCommonFolderNode).SetExpandedNode(iExpandedNode);
                        }
                    }
                }
            }
        }

        #region ICADInterfaceEvent 成员

        /// <summary>
        /// Creating, activating and saving documents are ignored by this node, and only opening an
        /// existing file is handled.
        /// </summary>
        void ICADInterfaceEvent.OnCreateNewFile(ICADFile file)
        {
        }

        void ICADInterfaceEvent.OnDocumentActive(ICADFile file)
        {
        }

        void ICADInterfaceEvent.OnDocumentSaved(ICADFile file)
        {
        }

        void ICADInterfaceEvent.OnOpenExistFile(ICADFile file)
        {
            // Without a tree control the event is dropped. Invoke blocks the raising thread until
            // DoCADEvent finishes on the UI thread.
            if (this.Control != null)
            {
                ThreadDelegate oDelegate = new ThreadDelegate(DoCADEvent);
                this.Control.Invoke(oDelegate, new object[] { file });
            }
        }

        #endregion ICADInterfaceEvent 成员
    }
}
