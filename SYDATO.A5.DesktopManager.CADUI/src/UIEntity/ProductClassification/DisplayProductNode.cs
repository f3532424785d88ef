/*
 * Tree node that shows one product entity in the classification tree. The label is "[IdentityNo]
 * Name", and the icons come from the product's state and from the desktop configuration. While the
 * node is in a tree collection it listens for configuration updates and redraws when the category
 * node type changes. Its children are the product's folders, root parts and drawings, fetched only
 * when the current user may view the product and each turned into a node by CreateNode. After a
 * forced refresh, part and drawing nodes are moved to the end. It also caches a path of object
 * keys from the tree root.
 */
using System;
using System.Drawing;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.LanguageHelper;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.ProductClassification
{
    /// <summary>
    /// 产品类节点
    /// </summary>
    internal class DisplayProductNode : TreeNodeBase
    {
        /// <summary>
        /// Defaults to false. The field is only read back by AllowChildren; nothing in this class
        /// uses it to decide which children load.
        /// </summary>
        private bool mAllowChildren = false;

        #region 构造函数

        public DisplayProductNode(IEAPProductEntity _PrdEntity)
            : base(_PrdEntity)
        {
            // Forces an expander before any children are loaded, so the user can expand a product
            // whose children are fetched lazily.
            Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Always;
        }
        #endregion

        #region 类UI定制信息

        #region 重载是否允许拖拽属性
        public override bool CanDragDrop
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region 加载/移除监听事件
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            // The configuration object keeps a reference to this node while it is subscribed, so
            // this must stay paired with the unsubscribe in OnRemovedFromCollection.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new Common.Interface.ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // A new delegate instance still unsubscribes, because delegate equality compares the
            // target and the method.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new Common.Interface.ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// Only ChangeCategorysTreeNodeType triggers a redraw; every other configuration event is
        /// ignored.
        /// </summary>
        private void Configuration_OnConfigurationUpdateEvent(Common.Interface.EnumConfigurationEventTypes e)
        {
            //产品类节点图标发生变化
            if (e == Common.Interface.EnumConfigurationEventTypes.ChangeCategorysTreeNodeType)
            {
                this.Refresh();
            }
        }
        #endregion

        #region 重载图标信息
        public IEAPProductEntity Entity
        {
            get
            {
                // The "as" cast yields null when the underlying entity is not an
                // IEAPProductEntity.
                return base.Entity as IEAPProductEntity;
            }
        }
        #endregion
        /// <summary>
        /// 刷新节点显示
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            // Example: IdentityNo "P01" and Name "Frame" give "[P01] Frame".
            return "[" + Entity.IdentityNo + "] " + Entity.Name;
        }

        public override Image LoadClassIcon()
        {
            // Sets the localized class tooltip text as a side effect before returning the shared
            // product icon.
            this.ClassInfo = LangHelper.GetString("GlobalProduct");
            return GlobalController.CurDesktopController.Configuration.ProductClassIcon;
        }

        public override Image LoadStateIcon()
        {
            // State 3 maps to the approve icon, 2 to release and 1 to design. Any other value
            // leaves StateInfo untouched and uses the base icon.
            int lvState = this.Entity.State;
            if (lvState == 3)//归档
            {
                this.StateInfo = LangHelper.GetString("UIArchieveProduct");
                return GlobalController.CurDesktopController.Configuration.ProductApproveStateIcon;
            }
            else if (lvState == 2)//发布
            {
                this.StateInfo = LangHelper.GetString("UIReleaseProduct");
                return GlobalController.CurDesktopController.Configuration.ProductReleaseStateIcon;
            }
            else if (lvState == 1) //编辑
            {
                this.StateInfo = LangHelper.GetString("UIDesignProduct");
                return GlobalController.CurDesktopController.Configuration.ProductDesignStateIcon;
            }
            else
            {
                return base.LoadStateIcon();
            }
        }


        #endregion


        #region 右键菜单定制
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            // Caption, enable and menu are left as passed in, so every menu item is visible with
            // its default settings. ClickMenuItem below does nothing.
            visible = true;
        }

        public override void ClickMenuItem(string name)
        {
        }
        #endregion

        #region 展开子节点定制
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Read from the configuration on every access, so a configuration change takes
                // effect without rebuilding the node.
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }

        public bool AllowChildren
        {
            get
            {
                return this.mAllowChildren;
            }
            set
            {
                // Passing false hides the expander, but passing true does not restore it to
                // Always.
                if (!value)
                {
                    this.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
                }
                this.mAllowChildren = value;
            }
        }

        #endregion


        #region 节点值
        /// <summary>
        /// 生成所有子对象集合
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> Children
        {
            get
            {
                // Passed as null to RelatedRootParts.
                IEAPPrd2PartEntity INode2Parent = null;
                System.Collections.Generic.Dictionary<string, object> lvChildren = new System.Collections.Generic.Dictionary<string, object>();

                //添加文件夹
                if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
                {
                    IEAPFolderEntity[] lvFolderArray = Entity.RelatedFolders();
                    foreach (IEAPFolderEntity lvFolder in lvFolderArray)
                    {
                        // Keys from folders, root parts and drawings share one dictionary.
                        // Dictionary.Add throws ArgumentException if two objects have the same
                        // ObjectKey.
                        lvChildren.Add(lvFolder.ObjectKey, lvFolder);
                    }
                    //添加根部件
                    IEAPPrd2PartEntity[] lvRootPartArray = Entity.RelatedRootParts(INode2Parent);

                    foreach (IEAPPrd2PartEntity lvRootPart in lvRootPartArray)
                    {
                        lvChildren.Add(lvRootPart.ObjectKey, lvRootPart);
                    }
                    // 视图
                    IEAPDrawingEntity[] lvMasterDrawArray = Entity.RelatedDrawings();
                    foreach (IEAPDrawingEntity lvDrawing in lvMasterDrawArray)
                    {
                        lvChildren.Add(lvDrawing.ObjectKey, lvDrawing);
                    }
                }
                return lvChildren;
            }
        }
        /// <summary>
        /// 子对象生成节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            // The first matching type wins, checked as folder, then drawing, then product-to-part
            // link. Any other object yields null.
            if (value is IEAPFolderEntity)
            {
                return new FolderNode(value as IEAPFolderEntity);
            }
            else if (value is IEAPDrawingEntity)
            {
                return new MasterDrawNode(value as IEAPDrawingEntity);
            }
            else if (value is IEAPPrd2PartEntity)
            {
                return new RootPartNode(value as IEAPPrd2PartEntity);
            }
            else
            { return null; }
        }

        /// <summary>
        /// Moves PartNode and MasterDrawNode children to the end of Nodes, parts before drawings,
        /// keeping each group's relative order. Other children such as folders stay in front.
        /// </summary>
        private void ReLoadProductChildrenNodes()
        {
            System.Collections.Generic.List<TreeNodeBase> lvSortedRootPartsChildList = new System.Collections.Generic.List<TreeNodeBase>();
            System.Collections.Generic.List<TreeNodeBase> lvSortedMasterDrawingChildList = new System.Collections.Generic.List<TreeNodeBase>();

            // Matches are collected into lists first, so Nodes is not changed while it is being
            // enumerated.
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode lvChildTreeNode in Nodes)
            {
                if (lvChildTreeNode is PartNode)
                {
                    lvSortedRootPartsChildList.Add(lvChildTreeNode as TreeNodeBase);
                    continue;
                }
                if (lvChildTreeNode is MasterDrawNode)
                {
                    lvSortedMasterDrawingChildList.Add(lvChildTreeNode as TreeNodeBase);
                    continue;
                }
            }

            //先删除
            foreach (TreeNodeBase lvChildTreeNode in lvSortedRootPartsChildList)
            {
                this.Nodes.Remove(lvChildTreeNode);
            }
            foreach (TreeNodeBase lvChildTreeNode in lvSortedMasterDrawingChildList)
            {
                this.Nodes.Remove(lvChildTreeNode);
            }

            //按照根部件/视图顺序重新添加
            foreach (TreeNodeBase lvChildTreeNode in lvSortedRootPartsChildList)
            {
                this.Nodes.Add(lvChildTreeNode);
            }

            foreach (TreeNodeBase lvChildTreeNode in lvSortedMasterDrawingChildList)
            {
                this.Nodes.Add(lvChildTreeNode);
            }
        }

        public override void ForceRefresh()
        {
            base.ForceRefresh();

            // Runs after the base refresh so the reordering applies to the freshly rebuilt
            // children.
            this.ReLoadProductChildrenNodes();
        }

        /// <summary>
        /// An empty string means "not computed yet"; once filled, the value is never recomputed
        /// even if the node moves.
        /// </summary>
        private string mTreeNodeFullPath = "";
        /// <summary>
        /// 获取计算机树中该节点的完整路径（不包括节点自身）
        /// </summary>
        public string TreeNodeFullPath
        {
            get
            {
                if (mTreeNodeFullPath == "")
                {
                    this.GetTreeNodeFullPath(this, ref mTreeNodeFullPath);
                    // Replace removes every occurrence of this node's key. Example: root K1,
                    // parent K2, self K3 builds "K1@@K2@@K3", which becomes "K1@@K2@@".
                    mTreeNodeFullPath = mTreeNodeFullPath.Replace(Entity.ObjectKey, "");
                }
                return mTreeNodeFullPath;
            }
        }

        private void GetTreeNodeFullPath(TreeNodeBase _CurTreeNode, ref string _FullPath)
        {
            // Recurses up to the root first, then appends "@@" and the key on the way back down.
            // If a parent exists but is not a TreeNodeBase, neither branch runs, so no key is
            // added at that level.
            if (_CurTreeNode.Parent != null && _CurTreeNode.Parent is TreeNodeBase)
            {
                GetTreeNodeFullPath(_CurTreeNode.Parent as TreeNodeBase, ref _FullPath);
                _FullPath = _FullPath + "@@" + _CurTreeNode.Entity.ObjectKey;
            }
            else if (_CurTreeNode.Parent == null)
            {
                _FullPath = _CurTreeNode.Entity.ObjectKey;
            }
        }
        #endregion
    }
}
