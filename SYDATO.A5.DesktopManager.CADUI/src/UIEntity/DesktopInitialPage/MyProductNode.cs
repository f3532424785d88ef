/*
 * Shows one favorite product as a tree node whose children are the product's favorite drawing
 * masters that still exist. Children builds the key/data pairs, and CreateNode turns each pair
 * into a MyDrawMasterNode and records it in mChildrenTmp; drawing delete events clear those
 * records. While the node sits in a tree collection it listens to desktop, configuration and CAD
 * events. When CAD opens a file, the work runs on the tree control's thread, and if the opened
 * drawing is the current drawing of this product it is added as a favorite child. GetExpandedNode
 * and SetExpandedNode save and restore selection and expansion, matching nodes by text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage
{
    /// <summary>
    /// 产品类节点代理
    /// </summary>
    internal class MyProductNode : TreeNodeBase, ICADInterfaceEvent
    {
        /// <summary>
        /// Favorite record behind this node. Its product entity is passed to the base constructor.
        /// </summary>
        MyProduct mFavoriteProduct;
        //Object Model
        private List<TreeNodeBase> mChildren = null;
        /// <summary>
        /// Child nodes made so far, keyed by the key given to CreateNode or, when added from a CAD
        /// event, by the drawing entity's ObjectKey. DoCADEvent checks it so that the same drawing
        /// is not added twice.
        /// </summary>
        private Dictionary<string, TreeNodeBase> mChildrenTmp = new Dictionary<string, TreeNodeBase>();

        /// <summary>
        /// Raised with this node as sender when the backing favorite reports its deletion.
        /// </summary>
        internal event EventHandler OnProductFavoriteDelete;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="product"></param>
        public MyProductNode(MyProduct product) : base(product.GetProductEntity())
        {
            mFavoriteProduct = product;
        }

        private void mFavoriteProduct_OnFavoriteDelete(object sender, EventArgs e)
        {
            if (OnProductFavoriteDelete != null)
            {
                OnProductFavoriteDelete(this,null);
            }
        }

        #region public override bool CanDragDrop        是否允许拖放

        /// <summary>
        /// 是否允许拖放
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                bool _Result = false;
           
                return _Result;
            }
        }

        #endregion

        /// <summary>
        /// Unsubscribes from desktop events before the base removal. Removing a handler that is not
        /// attached does nothing, so this also works after OnRemovedFromCollection has already
        /// unsubscribed.
        /// </summary>
        public override void Remove()
        {
            GlobalController.CurDesktopController.OnDesktopEvents -= new DesktopEventHandler(CurDesktopController_OnDesktopEvents);
            base.Remove();
        }


        /// <summary>
        /// 获取模板数据实体
        /// </summary>
        public MyProduct RawFavoriteProduct
        {
            get
            {
                return mFavoriteProduct;
            }
        }
        /// <summary>
        /// OnConfigurationUpdateEvent
        /// </summary>
        /// <param name="_EnumConfigurationEventTypes"></param>
        private void OnConfigurationUpdateEvent(EnumConfigurationEventTypes _EnumConfigurationEventTypes)
        {
            // Only two configuration events matter: a rebuild refreshes the node, and an
            // expand-permission change reapplies expansion. All other event types are ignored.
            if (_EnumConfigurationEventTypes == EnumConfigurationEventTypes.NodeReBuildAllow)
            {
                this.Refresh();
            }
            else if (_EnumConfigurationEventTypes == EnumConfigurationEventTypes.NodeIsAllowToExpand)
            {
                this.NodeAllowToExpand();
            }
        }


        public override void DeleteAfter()
        {
            // The favorite record is deleted before the base deletion logic runs.
            mFavoriteProduct.DeleteProductFavorite();
            base.DeleteAfter();
        }

        #region Implementation

        /// <summary>
        /// 获取Entity
        /// </summary>
        public IEAPProductEntity Entity
        {
            get
            {
                return base.Entity as IEAPProductEntity;
            }
        }


        public override string LoadDisplayText()
        {
            // For example, IdentityNo "P-100" and Name "Shaft" give "P-100 [Shaft]". Entity is the
            // base entity cast with as, so it is null for a non-product entity.
            return Entity.IdentityNo + " [" + Entity.Name + "]";
        }

 

        /// <summary>
        /// 获取图标
        /// </summary>
        /// <returns></returns>
        public override System.Drawing.Image LoadClassIcon()
        {
            // Sets ClassInfo to the localized class description as a side effect of loading the
            // icon.
            ClassInfo =LangHelper.GetString("UIParentProduct"); 
            return GlobalController.CurDesktopController.Configuration.ProductClassIcon;
        }

        /// <summary>
        /// 获取状态图标
        /// </summary>
        /// <returns></returns>
        public override System.Drawing.Image LoadStateIcon()
        {
            System.Drawing.Image _Result = null;
            // State 2 picks the release icon and text, and state 1 the design icon and text. Any
            // other value falls back to the base icon and leaves StateInfo unchanged.
            int _EntityState = this.Entity.State;
            if (_EntityState == 2)
            {
                StateInfo = LangHelper.GetString("UIReleaseProduct");
                _Result = GlobalController.CurDesktopController.Configuration.ProductReleaseStateIcon;
            }
            else if (_EntityState == 1)
            {
                StateInfo = LangHelper.GetString("UIDesignProduct");
                _Result = GlobalController.CurDesktopController.Configuration.ProductDesignStateIcon;
            }
            else
            {
                _Result = base.LoadStateIcon();
            }
            return _Result;
        }

        /// <summary>
        /// 判断是否允许自动加载子节点
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {

                // Read from global configuration on every get, so all product nodes follow one
                // setting.
                bool _Result = GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;

                return _Result;
            }
        }

  
        
        /// <summary>
        /// 获取所有子节点键/数据对
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                // Rebuilt on every get. A drawing master whose drawing entity is null or no longer
                // exists is flagged IsValid = false and left out. Each delete handler is removed
                // before it is added, so repeated gets leave one subscription per master.
                // Dictionary.Add throws if two masters share a DrawMasterKey.
                Dictionary<string, object> _Result = new Dictionary<string, object>();
                if (mFavoriteProduct != null && mFavoriteProduct.RefDrawingMasters != null)
                {
                    foreach (MyDrawMaster _DrawingMaster in mFavoriteProduct.RefDrawingMasters)
                    {
                        IEAPDrawingEntity _DrawingEntity = _DrawingMaster.GetDrawingEntity();
                        if (_DrawingEntity != null && _DrawingEntity.Exists())
                        {
                            _DrawingMaster.OnFavoriteDelete -= new EventHandler(this.FavoriteDrawing_OnFavoriteDelete);
                            _DrawingMaster.OnFavoriteDelete += new EventHandler(this.FavoriteDrawing_OnFavoriteDelete);
                            _Result.Add(_DrawingMaster.DrawMasterKey, _DrawingMaster);
                        }
                        else
                        {
                            _DrawingMaster.IsValid = false;
                        }
                    }

                }
                return _Result;
            }
        }

        /// <summary>
        /// 根据指定关键字与数据建立Tree节点
        /// </summary>
        /// <param name="key">关键字</param>
        /// <param name="value">数据</param>
        /// <returns></returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase _Result;
            // Only drawing masters become child nodes; any other value gives null. The first node
            // built for a key is kept in mChildrenTmp. Later nodes for the same key are still
            // returned but are not recorded.
            if (value is MyDrawMaster)
            {
                //返回新构造节点
                TreeNodeBase _NewNode = new MyDrawMasterNode(value as MyDrawMaster);

                if (!mChildrenTmp.ContainsKey(key))
                {
                    mChildrenTmp.Add(key, _NewNode);
                }
                _Result = _NewNode;
            }
            else
            {
                _Result = null;
            }
            
            return _Result;
        }

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            // Both known menus are shown enabled with localized captions. Any other menu is shown
            // enabled with its caption unchanged.
            switch (name)
            {
                case "mnuRemoveDesktopLink":               //删除
                    caption = LangHelper.GetString("UIDelProductHistory");
                    visible = true;
                    enable = true;
                    break;
                case "mnuRefreshHistory":          //刷新
                    visible = true;
                    enable = true;
                    caption = LangHelper.GetString("UIRefreshHistoryDoc");
                    break;
                default:
                    visible = true;
                    enable = true;
                    break;
            }

        }

        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuRemoveDesktopLink":               //删除
                    // Only a Yes answer deletes the favorite record; this method does not remove
                    // the node from the tree itself.
                    if (System.Windows.Forms.MessageBox.Show(LangHelper.GetString("UIDelHistoryProductComfirm"), LangHelper.GetString("GlobalEAP"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.mFavoriteProduct.DeleteProductFavorite();


                    }
                    break;
                case "mnuRefreshHistory":          //刷新
                    this.ForceRefresh();
                    break;
                default:
                    break;
            }
        }

        #endregion


        private void FavoriteDrawing_OnFavoriteDelete(object sender, EventArgs e)
        {
            // Forgets the child recorded under the deleted drawing's ObjectKey, so a later CAD
            // open of that drawing can add it again.
            if (sender != null && sender is MyDrawMaster && mChildrenTmp != null)
            {
                if (mChildrenTmp.ContainsKey((sender as MyDrawMaster).GetDrawingEntity().ObjectKey))
                {
                    mChildrenTmp.Remove((sender as MyDrawMaster).GetDrawingEntity().ObjectKey);
                }

            }



        }

        internal void CurDesktopController_OnDesktopEvents(EnumDesktopEventTypes _EventType)
        {
            if (_EventType == EnumDesktopEventTypes.EventProductDesignNumChanged)
            {
            }
        }

        /// <summary>
        /// Its signature matches DoCADEvent so the method can be passed to Control.Invoke.
        /// </summary>
        public delegate void ThreadDelegate(ICADFile _LocalCADFile);

        /// <summary>
        /// Runs on the tree control's thread. A file that maps to no drawing entity is ignored.
        /// Evaluating Children rebuilds the child dictionary and rehooks its delete handlers before
        /// the lookup.
        /// </summary>
        internal void DoCADEvent(ICADFile _LocalCADFile)
        {

            IEAPDrawingEntity _DrawingEntity = GlobalController.CurDesktopController.IntegrationFacade.GetDrawingByFilePath(_LocalCADFile.FilePath);
            if (_DrawingEntity == null)
            {
                return;
            }
            if (Children != null && mChildrenTmp.ContainsKey(_DrawingEntity.ObjectKey))
            {
                MyDrawMasterNode _DrawingMasterNod = (MyDrawMasterNode)mChildrenTmp[_DrawingEntity.ObjectKey];
                if (_DrawingMasterNod.RefDrawingMaster.FullPathTag == GlobalController.CurDesktopController.CurDrawingFavoritePath)
                {

                }
            }
            else
            {
                // A drawing not yet recorded here is added only when it is the controller's
                // current drawing and its product is this node's entity. An empty current favorite
                // path adds nothing.
                if (GlobalController.CurDesktopController.CurDrawingEntity == _DrawingEntity && GlobalController.CurDesktopController.ProductOfCurDrawing == this.Entity)
                {
                    string _CurDrawingFavoritePath = "";
                    string _CurDrawingFavoritePathExt = "";
                    _CurDrawingFavoritePath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                    _CurDrawingFavoritePathExt = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;
                    if (_CurDrawingFavoritePath == "")
                    {
                        return;
                    }
                    short _ClassID = _DrawingEntity.ClassID;
                    int _ObjectID = _DrawingEntity.ObjectID;
                    string _FilePath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                    string _FilePathExt = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;

                    // The node is expanded before the new child goes in. The child node is created
                    // and recorded only if AddFavoriteDrawing returned non-null and no node exists
                    // yet for the ObjectKey. The delete handler is removed and then added so it is
                    // attached once.
                    MyDrawMaster _DrawingMaster = this.mFavoriteProduct.AddFavoriteDrawing(_ClassID, _ObjectID, _FilePath,
                                                              _FilePathExt);
                    this.Expanded = true;
                    if (_DrawingMaster != null && !mChildrenTmp.ContainsKey(_DrawingEntity.ObjectKey))
                    {
                        MyDrawMasterNode _DrawingMasterNode = new MyDrawMasterNode(_DrawingMaster);
                        this.Nodes.Add(_DrawingMasterNode);
                        mChildrenTmp.Add(_DrawingEntity.ObjectKey, _DrawingMasterNode);
                        _DrawingMaster.OnFavoriteDelete -= new EventHandler(this.FavoriteDrawing_OnFavoriteDelete);     //处理重复双加事件
                        _DrawingMaster.OnFavoriteDelete += new EventHandler(this.FavoriteDrawing_OnFavoriteDelete);
                    }
                }

            }



        }
        ///<summary>
        ///添加附加事件处理函数
        ///</summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // Subscriptions start only once the node is in a tree collection, and
            // OnRemovedFromCollection undoes each one. Only the product delete handler is removed
            // before it is added. The other handlers are added on every call, so additions and
            // removals must stay paired or a handler runs more than once.
            base.OnAddedToCollection(primaryCollection);

            mFavoriteProduct.OnFavoriteDelete -= new EventHandler(mFavoriteProduct_OnFavoriteDelete);     //处理重复双加事件
            mFavoriteProduct.OnFavoriteDelete += new EventHandler(mFavoriteProduct_OnFavoriteDelete);
            GlobalController.CurDesktopController.OnDesktopEvents += new DesktopEventHandler(CurDesktopController_OnDesktopEvents);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(OnConfigurationUpdateEvent);
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.AddEventHandler(this);
        }

        /// <summary>
        /// 移除事件处理
        /// </summary>
        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // Undoes every subscription made in OnAddedToCollection before the base handling runs.
            GlobalController.CurDesktopController.IntegrationFacade.CADInterface.RemoveEventHandler(this);
            mFavoriteProduct.OnFavoriteDelete -= new EventHandler(mFavoriteProduct_OnFavoriteDelete);
            GlobalController.CurDesktopController.OnDesktopEvents -= new DesktopEventHandler(CurDesktopController_OnDesktopEvents);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(OnConfigurationUpdateEvent);

            base.OnRemovedFromCollection(primaryCollection);


        }
        /// <summary>
        /// 获取展开节点
        /// </summary>
        /// <returns></returns>
        internal MyExpandedNode GetExpandedNode()
        {
            // Captures text, selection and expansion. Children are recorded only while the node is
            // expanded, and only visible MyDrawMasterNode children. When the node is collapsed,
            // IsExpandedNode keeps its default.
            MyExpandedNode _Result = new MyExpandedNode();
            _Result.ExpandedNodeText = this.Text;
            _Result.ExpandedChildrenNode = new List<MyExpandedNode>();
            _Result.IsSelectedNode = this.Selected;
            if (this.Expanded == true)
            {
                _Result.IsExpandedNode = this.Expanded;
                foreach (UltraTreeNode nd in Nodes)
                {
                    if (nd.Visible == true)
                    {
                        if (nd is MyDrawMasterNode)
                        {
                            _Result.ExpandedChildrenNode.Add((nd as MyDrawMasterNode).GetExpandedNode());
                        }
                        
                    }
                }
                
            }


            return _Result;
        }
        /// <summary>
        /// 设置展开节点
        /// </summary>
        /// <param name="_ExpandedNode"></param>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            #region 区域
            // A stored selection selects this node and makes it the control's active node. A
            // stored false leaves the current selection alone.
            if(_ExpandedNode.IsSelectedNode == true)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
            #endregion
            if (_ExpandedNode.IsExpandedNode == true)
            {
                this.Expanded = _ExpandedNode.IsExpandedNode;
                // Children are matched by display text. A duplicate text makes Dictionary.Add
                // throw, and the exception is swallowed, so the first stored entry for that text
                // wins. For example, two entries both reading "D-1 [Plate]" restore the first
                // entry's state to every node showing that text.
                Dictionary<string, MyExpandedNode> _ExpandedChildrenNodeMap = new Dictionary<string, MyExpandedNode>();

                foreach (MyExpandedNode _Node in _ExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        _ExpandedChildrenNodeMap.Add(_Node.ExpandedNodeText, _Node);
                    }
                    catch
                    {
                    }

                }

                foreach (UltraTreeNode nd in Nodes)
                {
                    if (_ExpandedChildrenNodeMap.ContainsKey(nd.Text) == true)
                    {
                        MyExpandedNode _Node = _ExpandedChildrenNodeMap[nd.Text];
                        // Only drawing master nodes restore their own state; other matched nodes
                        // are skipped.
                        if (nd is MyDrawMasterNode)
                        {
                            (nd as MyDrawMasterNode).SetExpandedNode(_Node);
                        }
                    }
                }
                

            }
        }

        #region ICADInterfaceEvent 成员

        /// <summary>
        /// New files, document activation and saves need no action from this node.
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

            // Control.Invoke runs DoCADEvent on the control's thread and waits for it to finish. A
            // node not attached to a control ignores the event.
            if (this.Control != null)
            {
                this.Control.Invoke(new ThreadDelegate(DoCADEvent), file);
            }
        }

        #endregion
    }
}
