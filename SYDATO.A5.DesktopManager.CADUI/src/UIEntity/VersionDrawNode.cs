/*
 * Shows one historical iteration of a drawing as a leaf node, with a downloaded thumbnail as its
 * icon and rich text giving the iteration number, creator, creation date and description. While it
 * sits in a node collection, it listens for configuration updates and shows or hides itself by the
 * show-history setting, adjusting its parent's expansion indicator. Opening, by menu or by
 * double-click, first copies the parent's drawing entity, the root product and the parent's
 * favorite paths into the desktop controller. It then passes this iteration to the integration
 * facade. Each Refresh assigns a new thumbnail path, so the next icon load downloads the preview
 * again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.CADUI.Global;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.CADUI.Properties;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using System.IO;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// 历史图纸节点
    /// </summary>
    internal class VersionDrawNode:TreeNodeBase
    {
        /// <summary>
        /// 图纸缩略图存储路径
        /// </summary>
        private string mThumbnailFilePath = string.Empty;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="drawing">本地化实体</param>
        public VersionDrawNode(IEAPDrawingIteratorEntity drawing):base(drawing)
        {
            //添加图标后的节点边框
            this.HasIconBorder = true;
            //默认关闭展开按钮
            this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            //设置节点边框
            this.Override.BorderStyleNode = Infragistics.Win.UIElementBorderStyle.None;
            //设置qq风格
            this.Override.Multiline = Infragistics.Win.DefaultableBoolean.True;
            //设置节点高度
            this.Override.ItemHeight = 70;
        }

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            // The handler is added each time the node joins a collection and removed when it
            // leaves one, so a node added again gets each update once.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += OnConfigurationUpdateEvent;
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // Unsubscribing before the base removal keeps the configuration event from holding a
            // reference to a node that has left the tree.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= OnConfigurationUpdateEvent;
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// 是否支持拖拽操作
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                // Drag and drop is allowed only when the CAD interface reports application type 2.
                if (2 == GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationType)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 当前节点是否应该隐藏
        /// </summary>
        public override bool IsHided
        {
            get
            {
                // Reading IsHided also sets Visible, so any caller that queries it applies the
                // show-history setting to the node.
                if (GlobalController.CurDesktopController.Configuration.IsShowDrawingHistory)
                {
                    this.Visible = true;
                    return false;
                }
                else
                {
                    this.Visible = false;
                    return true;
                }
            }
        }

        /// <summary>
        /// 易用性更新
        /// </summary>
        /// <param name="e"></param>
        private void OnConfigurationUpdateEvent(Common.Interface.EnumConfigurationEventTypes e)
        {
            //如果与本节点相关的易用性发生了变化，则刷新显示
            if (e == Common.Interface.EnumConfigurationEventTypes.EnumConfigurationEventTypes_EditIsShowDrawingHistory)
            {
                // IsHided has already set Visible here. When hidden, the parent recomputes its own
                // indicator through NodeAllowToExpand, if it is a TreeNodeBase.
                if (this.IsHided)
                {
                    this.Visible = false;
                    if (null != this.Parent && this.Parent is TreeNodeBase)
                    {
                        ((TreeNodeBase)this.Parent).NodeAllowToExpand();
                    }
                }
                else
                {
                    this.Visible = true;
                    if (null != this.Parent)
                    {
                        // When the node is shown, the parent's indicator is forced on so this
                        // history child can be reached.
                        this.Parent.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
                    }
                }
            } 
        }

        /// <summary>
        /// 历史图纸实体
        /// </summary>
        public IEAPDrawingIteratorEntity Entity
        {
            // Null when the base entity is not an iteration entity.
            get{ return base.Entity as IEAPDrawingIteratorEntity;}
        }

        /// <summary>
        /// 支持富文本
        /// </summary>
        public override bool SupportFormatedText
        {
            get { return true; }
        }

        /// <summary>
        /// 获取和设置缩略图文件存储路径
        /// </summary>
        private string ThumbnailFilePath
        {
            get
            {
                // A path is made only when none is set: a GUID-named .bmp in the user's internet
                // cache folder, so each node gets its own file name.
                if (string.IsNullOrEmpty(mThumbnailFilePath))
                {
                    mThumbnailFilePath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + @"\" + System.Guid.NewGuid().ToString()+".bmp";
                }
                return mThumbnailFilePath;
            }
            set
            {
                mThumbnailFilePath = value;
            }
        }

        /// <summary>
        /// 刷新
        /// </summary>
        public override void Refresh()
        {
            //创建缩略图临时文件路径
            this.ThumbnailFilePath = Environment.GetFolderPath(Environment.SpecialFolder.InternetCache) + @"\" + System.Guid.NewGuid().ToString() + ".bmp";
            // ThumbnailFilePath was just given a fresh GUID name, so no file exists there yet, and
            // the next LoadClassIcon downloads the thumbnail again.
            base.Refresh();
            // An iteration whose number differs from the master drawing's current number gets a
            // dark blue border, and the matching one gets red. The else-if test is the exact
            // complement, so one of the two colors is set on every refresh.
            if (Entity.IteratorNo != Entity.MasterDrawing.IteratorNo)
            {
                this.IconBorderColor = Color.DarkBlue;
            }
            else if (Entity.IteratorNo == Entity.MasterDrawing.IteratorNo)
            {
                //如果是第一个根历史文件，设置颜色强调
                this.IconBorderColor = Color.Red;
            }
        }

        /// <summary>
        /// 加载图标
        /// </summary>
        /// <returns>缩略图</returns>
        public override System.Drawing.Image LoadClassIcon()
        {
            try
            {
                // The download happens only when the file is missing. Any exception from the
                // download or the image load returns the NoPreview resource instead of failing.
                if (!File.Exists(ThumbnailFilePath))
                {
                    Entity.DownLoadFile(ThumbnailFilePath, true);
                }
                return Image.FromFile(ThumbnailFilePath);
            }
            catch (System.Exception)
            {
                return Resources.NoPreview;
            }
        }

        /// <summary>
        /// 文字加载
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            // The markup relies on SupportFormatedText returning true. For example, iteration 3
            // with description rev becomes <b>3</b><br/>creator<br/>date<br/>rev, with the number
            // in bold and one field per line.
            return string.Format("<b>{0}</b><br/>{1}<br/>{2}<br/>{3}", Entity.IteratorNo, Entity.Creator, Entity.CreationDate, Entity.Description);
        }

        /// <summary>
        /// 子节点获取
        /// </summary>
        public override Dictionary<string, object> Children
        {
            // This always returns an empty dictionary, so history nodes never have children, which
            // matches CreateNode returning null.
            get
            {
                //初始化子节点
                return new Dictionary<string, object>();
            }
        }

        /// <summary>
        /// 建立节点
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            return null;
        }

        /// <summary>
        /// 右键菜单易用性
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        /// <param name="enable"></param>
        /// <param name="visible"></param>
        /// <param name="menu"></param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Only the view-file item is shown. It is enabled by the user's View right on the
            // master drawing, not on the iteration itself.
            switch (name)
            {
                case "mnuViewFile":
                    visible = true;
                    //有查看权限
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity.MasterDrawing, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                default:
                    // Every other menu item is hidden on history nodes.
                    visible = false;
                    break;
            }          
        }

        /// <summary>
        /// 菜单单击
        /// </summary>
        /// <param name="name"></param>
        public override void ClickMenuItem(string name)
        {
            // The click itself checks no rights; it relies on GetMenuState having disabled the
            // item for users without View.
            switch (name)
            {
                case "mnuViewFile":
                    // All steps run inside a catch-all, so a failed cast of the parent, or a
                    // failed open, ends silently with nothing opened.
                    try
                    {
                        //设置插件获取的对象
                        GlobalController.CurDesktopController.CurDrawingEntity = (IEAPDrawingEntity)((TreeNodeBase)this.Parent).Entity;
                        // The product is taken only when the root is a ProductNode. Otherwise it
                        // is cleared, so a product from an earlier open is not carried over.
                        if (null != this.RootNode && this.RootNode is ProductNode)
                        {
                            //所属的产品
                            GlobalController.CurDesktopController.ProductOfCurDrawing = ((ProductNode)this.RootNode).Entity;
                        }
                        else
                        {
                            //所属的产品
                            GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                        }
                        //图纸收藏路径
                        if (this.Parent is MasterDrawNode)
                        {
                            // Favorite paths are set only under a MasterDrawNode, and a failure
                            // reading them does not stop the open. Under any other parent, the
                            // controller keeps whatever paths it held before.
                            try
                            {
                                GlobalController.CurDesktopController.CurDrawingFavoritePath = ((MasterDrawNode)this.Parent).CurDrawingFullPath;
                                GlobalController.CurDesktopController.CurDrawingFavoritePathExt =  ((MasterDrawNode)this.Parent).CurDrawingFullPathEx;
                            }
                            catch { }
                        }
                        //打开图纸
                        GlobalController.CurDesktopController.IntegrationFacade.OpenIteratorFile(Entity);
                    }
                    catch { }
                    break; 

            }
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="allowexpand"></param>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            // Double-click never expands. It opens only for users with View on the master drawing
            // and otherwise does nothing.
            allowexpand = false;
            //有查看权限
            if (!GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity.MasterDrawing, "BaseBehavior", "View"))
            {
                //空实现
            }
            else
            {
                // These are the same steps as the mnuViewFile handler: the controller's drawing,
                // product and favorite paths are set first, then the iteration is opened.
                try
                {
                    //设置插件获取的对象
                    GlobalController.CurDesktopController.CurDrawingEntity = (IEAPDrawingEntity)((TreeNodeBase)this.Parent).Entity;
                    if (null != this.RootNode && this.RootNode is ProductNode)
                    {
                        //所属的产品
                        GlobalController.CurDesktopController.ProductOfCurDrawing = ((ProductNode)this.RootNode).Entity;
                    }
                    else
                    {
                        //所属的产品
                        GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                    }
                    //图纸收藏路径
                    if (this.Parent is MasterDrawNode)
                    {
                        try
                        {
                            GlobalController.CurDesktopController.CurDrawingFavoritePath = ((MasterDrawNode)this.Parent).CurDrawingFullPath;
                            GlobalController.CurDesktopController.CurDrawingFavoritePathExt = ((MasterDrawNode)this.Parent).CurDrawingFullPathEx;
                        }
                        catch { }
                    }

                    //打开图纸
                    GlobalController.CurDesktopController.IntegrationFacade.OpenIteratorFile(Entity);
                }
                catch { }
            }
        }

        /// <summary>
        /// 支持子节点折叠状态存储
        /// </summary>
        /// <returns></returns>
        public override bool IsAllowToExpandTag
        {
            // Whether expand state is stored follows the global configuration flag.
            get { return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand; }
        }

        /// <summary>
        /// 获取当前节点以及子节点的折叠状态
        /// </summary>
        /// <returns></returns>
        internal MyExpandedNode GetExpandedNode()
        {
            // Records only the iteration's identity and whether it is selected. The child list is
            // always empty because history nodes have no children.
            MyExpandedNode _Node = new MyExpandedNode();

            _Node.ExpandedNodeClassID = this.Entity.ClassID;
            _Node.ExpandedNodeObjectID = this.Entity.ObjectID;
            _Node.ExpandedChildrenNode = new List<MyExpandedNode>();
            _Node.IsSelectedNode = this.Selected;

            return _Node;
        }

        /// <summary>
        /// 合并折叠的节点信息
        /// </summary>
        /// <param name="_ExpandedNode"></param>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)  
        {   if (_ExpandedNode.IsSelectedNode)
            {
                // Only selection is restored. A stored false leaves the current selection alone,
                // while a stored true also makes this node the tree's active node.
                this.Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
        }
    }
}
