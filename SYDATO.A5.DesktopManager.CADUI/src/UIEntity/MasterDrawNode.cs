/*
 * Shows a drawing as a node in an Infragistics tree and turns the wrapped drawing entity, and its
 * optional link entity, into display text, a class icon, a state icon and context-menu rules. The
 * overridden members feed the base tree node: the Load* methods supply what is drawn, Children
 * lists the drawing's history iterations, and CreateNode wraps each one in a VersionDrawNode. The
 * open, check-out and favorite commands first write this drawing, its owning product and its tree
 * path to the shared desktop controller, and only then call the integration facade or raise a
 * desktop event. The node listens for configuration updates only while it is in a tree collection.
 * GetExpandedNode and SetExpandedNode capture and reapply selection and expansion, passing the
 * work on to the child version nodes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using SYDATO.A5.EAP.Common;
using Infragistics.Win.UltraWinTree;
namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// Also implements IEAPDrawingEntityEvent, so the drawing's check-in, check-out and undo
    /// callbacks can refresh this node; the before-callbacks have empty bodies.
    /// </summary>
    internal class MasterDrawNode : SYDATO.A5.EAP.ObjectTree.TreeNodeBase
        , IEAPDrawingEntityEvent
    {
        /// <summary>
        /// Backing field for DeletedTag; within this class it is only read and written through that
        /// property.
        /// </summary>
        private bool deletedTag;
        /// <summary>
        /// Backing field for AddedTag; within this class it is only read and written through that
        /// property.
        /// </summary>
        private bool addedTag;
        /// <summary>
        /// Cache for CurDrawingFullPath; the empty string marks it as not yet computed, and once it
        /// is filled later reads return it without walking the tree again.
        /// </summary>
        private string mCurDrawingFullPath = "";

        /// <summary>
        /// 构造方法，创建一个类型为工程图的 图纸节点对象。
        /// </summary>
        /// <param name="_DrawingEntity">与图纸节点对应的图纸实体对象</param>
        internal MasterDrawNode(IEAPDrawingEntity _DrawingEntity)
            : base(_DrawingEntity)
        {
            // Sets the Infragistics double-click behaviour of this node to toggle expansion, in
            // place of the control-level default.
            Override.NodeDoubleClickAction = NodeDoubleClickAction.ToggleExpansion;
        }

        /// <summary>
        /// 创建图纸引用节点
        /// </summary>
        /// <param name="_DrawingEntity"></param>
        /// <param name="_LinkEntity"></param>
        public MasterDrawNode(IEAPDrawingEntity _DrawingEntity, IEAPEntityBase _LinkEntity)
            : base(_DrawingEntity,_LinkEntity)
        {
            // Same double-click setting as the single-entity constructor; here the base also
            // receives the link entity, which IsBorrow and the delete command read later.
            Override.NodeDoubleClickAction = NodeDoubleClickAction.ToggleExpansion;
        }

        /// <summary>
        /// 当图纸节点选中后更新属性信息
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            // The base handling runs first; the details window is then refreshed only when it
            // exists and is visible, so selecting a node never opens a closed or hidden form.
            base.OnAfterNodeSelect();
            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible)
            {
                // Passes the drawing together with its link entity and the IsBorrow result
                // computed from that link.
                PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity, this.IsBorrow);
            }
        }

        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            // Subscribes after the base has added the node, so configuration changes reach this
            // node only while it belongs to a tree collection.
            Global.GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new SYDATO.A5.DesktopManager.Common.Interface.ConfigurationEventsHandler(OnConfigurationUpdateEvent);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // Removing with a new delegate instance works because C# delegates compare equal when
            // they bind the same method on the same object. Without this step the configuration
            // object would keep a reference to the removed node and keep invoking it.
            Global.GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new SYDATO.A5.DesktopManager.Common.Interface.ConfigurationEventsHandler(OnConfigurationUpdateEvent);
            base.OnRemovedFromCollection(primaryCollection);
        }

        #region 公共方法

        /// <summary>
        /// 已经被删除
        /// </summary>
        virtual public bool DeletedTag
        {
            get
            {
                return deletedTag;
            }
            set
            {
                deletedTag = value;
            }
        }
        /// <summary>
        /// 刚添加了节点
        /// </summary>
        virtual public bool AddedTag
        {
            get
            {
                return addedTag;
            }
            set
            {
                addedTag = value;
            }
        }
        /// <summary>
        /// 检查是否被隐藏
        /// </summary>
        public override bool IsHided
        {
            get
            {
                // The getter has a side effect: besides returning the hidden flag, it sets Visible
                // from the configured allowed file types, so simply reading it shows or hides the
                // node. A node without an entity reports not hidden and leaves Visible untouched.
                if (null != Entity)
                {
                    // Example: if the configuration allows the entity's FileType, Visible becomes
                    // true and false is returned; otherwise Visible becomes false and true is
                    // returned.
                    if (Global.GlobalController.CurDesktopController.Configuration.CheckAllowedFileType(Entity.FileType))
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
                return false;
            }
        }
        /// <summary>
        /// 是否允许被展开
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Read from the configuration on every access, so a change to that setting applies
                // without rebuilding the node.
                return Global.GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }
        /// <summary>
        /// 获取是否可进行拖拽操作
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                // Drag and drop is allowed only when the integration reports the CAD application
                // type; any other target application type returns false.
                if (Global.GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationType == EnumTargetApplicationTypes.CAD)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// 配置事件处理函数
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnConfigurationUpdateEvent(SYDATO.A5.DesktopManager.Common.Interface.EnumConfigurationEventTypes e)
        {
            // Three event types are handled and any other configuration event is ignored; an icon
            // size change only refreshes this node.
            if (e == SYDATO.A5.DesktopManager.Common.Interface.EnumConfigurationEventTypes.TreeViewIconSizeChanged)
            {
                this.Refresh();
            }
            else if (e == SYDATO.A5.DesktopManager.Common.Interface.EnumConfigurationEventTypes.ShowShareCADFileTag)
            {
                // Reading IsHided already sets Visible; the assignments below set it again and
                // then adjust the parent's expansion indicator.
                if (!IsHided)
                {
                    this.Visible = true;

                    // When the drawing becomes visible, the parent is forced to always show an
                    // expansion indicator, because it now has at least one visible child.
                    if (Parent != null)
                        Parent.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
                }
                else
                {
                    this.Visible = false;
                    // When the drawing is hidden, the parent's NodeAllowToExpand is asked to
                    // recompute its indicator; this step is skipped when there is no parent or the
                    // parent is not a TreeNodeBase.
                    if (Parent != null && Parent is EAP.ObjectTree.TreeNodeBase)
                        (Parent as EAP.ObjectTree.TreeNodeBase).NodeAllowToExpand();
                }
            }
            else if (e ==SYDATO.A5.DesktopManager.Common.Interface.EnumConfigurationEventTypes.ConfigurationTreeIsAllowToExpand)
            {
                // The expansion setting changed, so this node recomputes its own indicator from
                // IsShowDrawingHistory.
                this.NodeAllowToExpand();
            }

        }
        #endregion

        #region 功能方法

        /// <summary>
        /// 图纸节点对应的图纸实体
        /// </summary>
        public IEAPDrawingEntity Entity
        {
            get
            {
                // Narrows the base entity with as, so a base entity of another type also yields
                // null instead of throwing.
                if (null != base.Entity)
                {
                    return base.Entity as IEAPDrawingEntity;
                }
                else
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// 根据配置和节点属性，设置节点的展开符的样式。
        /// </summary>
        public override void NodeAllowToExpand()
        {
            // The expander follows only the IsShowDrawingHistory setting, because the children of
            // this node are its history iterations (see Children); when history is off the
            // indicator is set to Never.
            if (Global.GlobalController.CurDesktopController.Configuration.IsShowDrawingHistory)
            {
                this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
            }
            else
            {
                this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            }
        }
        /// <summary>
        /// 节点的字节点集合
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                // Builds a new dictionary on every read, keyed by each history iteration's
                // ObjectKey; an empty history gives an empty dictionary, and a repeated ObjectKey
                // makes Dictionary.Add throw ArgumentException.
                Dictionary<string, object> dict = new Dictionary<string, object>();
                // Entity must be non-null here, since GetHistoryDrawings is called on it without a
                // check.
                IEAPDrawingIteratorEntity[] drawings = Entity.GetHistoryDrawings();
                foreach (IEAPDrawingIteratorEntity entity in drawings)
                {
                    dict.Add(entity.ObjectKey, entity);
                }
                return dict;
            }
        }
        /// <summary>
        /// 为每一个字节点创建一个节点显示类型。
        /// </summary>
        /// <param name="key">新节点的Key，节点名称</param>
        /// <param name="value">新节点的值，节点实体</param>
        /// <returns>字节点的节点对象</returns>
        public override SYDATO.A5.EAP.ObjectTree.TreeNodeBase CreateNode(string key,object value)
        {
            // Only history iteration entities become child nodes; any other value returns null.
            if (value is IEAPDrawingIteratorEntity)
            {
                VersionDrawNode childNode = new VersionDrawNode(value as IEAPDrawingIteratorEntity);
                // The child whose IteratorNo equals this drawing's IteratorNo gets a red icon
                // border; for example, with the drawing at iteration 3 and history iterations 1 to
                // 3, only the third child is marked.
                if ((value as IEAPDrawingIteratorEntity).IteratorNo == Entity.IteratorNo)
                {
                    childNode.IconBorderColor = System.Drawing.Color.Red;//当前版本节点添加红色边框
                }
                return childNode;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 生成节点显示文字，节点名称。
        /// </summary>
        /// <returns>节点显示的文字</returns>
        public override string LoadDisplayText()
        {
            // Example: Name "Gear" with IteratorNo 3 gives "Gear    3"; Trim strips only leading
            // and trailing whitespace, so the four spaces between name and number stay. A null
            // entity falls back to the base text.
            if (null != Entity)
            {
                //增加最新迭代的版本号标识
                return (Entity.Name + "    " + Entity.IteratorNo).Trim();
            }
            else
            {
                return base.LoadDisplayText();
            }
        }

        /// <summary>
        /// 生成节点显示的图标
        /// </summary>
        /// <returns>节点显示的图标</returns>
        public override System.Drawing.Image LoadClassIcon()
        {
            if (null != Entity)
            {
                // ClassInfo is set as a side effect while the icon is chosen, so the class
                // description and the icon are picked together in the same case.
                System.Drawing.Image classImage = null;
                //图纸类型的定制
                switch (Entity.ClassID)
                {
                    // Each recognised ClassID selects a localized label key and a configured icon;
                    // for example, 1002 gives the UI2D text and Drawing2DClassIcon.
                    case 1001:
                        ClassInfo = LanguageHelper.LangHelper.GetString("UIClassDoc");
                        classImage = Global.GlobalController.CurDesktopController.Configuration.DocumentsClassIcon;
                        break;
                    case 1002:
                        ClassInfo = LanguageHelper.LangHelper.GetString("UI2D");
                        classImage = Global.GlobalController.CurDesktopController.Configuration.Drawing2DClassIcon;
                        break;
                    case 1003:
                        ClassInfo = LanguageHelper.LangHelper.GetString("UICAPP2");
                        classImage = Global.GlobalController.CurDesktopController.Configuration.CappDocumentClassIcon;
                        break;
                    case 1004:
                        ClassInfo = LanguageHelper.LangHelper.GetString("UI3D");
                        classImage = Global.GlobalController.CurDesktopController.Configuration.Document3DClassIcon;
                        break;
                    default:
                        // An unrecognised ClassID returns null at once, leaving ClassInfo as it
                        // was and skipping the borrow decoration below.
                        return null;
                }
                //如果是借用图纸，则将借用和类型组和起来
                if (IsBorrow)
                {
                    // For a borrowed drawing the reference label is appended with two spaces on
                    // each side: the class text, then "  ", then the localized UIRefrence text,
                    // then "  ".
                    ClassInfo = ClassInfo + "  " + LanguageHelper.LangHelper.GetString("UIRefrence") + "  ";
                    // The borrow watermark is merged onto the class icon only when a BorrowIcon is
                    // configured; otherwise the plain class icon is returned, although ClassInfo
                    // still carries the reference label.
                    if (Global.GlobalController.CurDesktopController.Configuration.BorrowIcon != null)
                    {
                        classImage = Global.GlobalController.GenerateWinterMark(classImage, Global.GlobalController.CurDesktopController.Configuration.BorrowIcon);
                    }
                }
                return classImage;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 生成节点显示的状态图标
        /// </summary>
        /// <returns>节点状态栏的图标</returns>
        public override System.Drawing.Image LoadStateIcon()
        {
            if (null != Entity)
            {
                // The outer switch keys on Entity.State and sets StateInfo together with each
                // icon; only state 1 goes on to examine the check-in/out status.
                switch (Entity.State)
                {
                    // States 3 and 2 return fixed icons whatever the check-out status is.
                    case 3:
                        StateInfo = LanguageHelper.LangHelper.GetString("UIArchieve");
                        return Global.GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                    case 2:
                        StateInfo = LanguageHelper.LangHelper.GetString("UIRelease");
                        return Global.GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;
                    case 1:
                        #region
                        // A check-out in state 1 is split three ways: by the current user on this
                        // computer, by the current user on another computer, or by another user.
                        if (Entity.CheckInOutState == StateExtEnum.CheckOut)
                        {
                            if (Entity.IsCheckoutByCurrentUser)
                            {
                                if (Entity.IsCheckoutInCurrentComputer)
                                {
                                    StateInfo = LanguageHelper.LangHelper.GetString("UISelfOut");
                                    return Global.GlobalController.CurDesktopController.Configuration.DrawingMeLocalCheckOutIcon;
                                }
                                else
                                {
                                    StateInfo = LanguageHelper.LangHelper.GetString("UISelfOutOther");
                                    return Global.GlobalController.CurDesktopController.Configuration.DrawingMeOtherCheckOutIcon;
                                }
                            }
                            else
                            {
                                try
                                {
                                    // StateInfo names the locking user in brackets. If reading
                                    // CurrentLockUser or its names throws, the exception is
                                    // swallowed, StateInfo keeps its previous value, and the
                                    // other-user icon is still returned.
                                    StateInfo = "[" + Entity.CurrentLockUser.UserName + "/" + Entity.CurrentLockUser.UserExtName + "]检出";
                                }
                                catch
                                { }
                                return Global.GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                            }
                        }
                        else if (Entity.CheckInOutState == StateExtEnum.CheckIn)
                        {
                            StateInfo = LanguageHelper.LangHelper.GetString("UIIn");
                            return Global.GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                        }
                        else if (Entity.CheckInOutState == StateExtEnum.New)
                        {
                            StateInfo = LanguageHelper.LangHelper.GetString("UINewDrawing");
                            return Global.GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                        }
                        // A state-1 entity with any other check-in/out status falls through to the
                        // base icon, as do unknown states and a null entity.
                        break;
                        #endregion
                    default:
                        break;
                }
            }
            return base.LoadStateIcon();
        }

        /// <summary>
        /// 配置节点快捷菜单的有效性。
        /// </summary>
        /// <param name="name">菜单项的相对路径名</param>
        /// <param name="caption">菜单项的名字</param>
        /// <param name="enable">菜单项是否可用</param>
        /// <param name="visible">菜单项是否可见</param>
        /// <param name="menu">获取到的菜单控件</param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Both flags start true, so a case that sets only one flag leaves the other visible or
            // enabled.
            visible = true;
            enable = true;
            // The current system user performs every permission check in this method; each check
            // names a behavior and a method on the drawing entity.
            IEAPPersonEntity curPerson = Global.GlobalController.CurDesktopController.EAPService.CurSysUser;
            switch (name)
            {
                case "mnuView":
                    // The item's enabled state is exactly the result of the View permission check.
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuOpenFile":
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    // The open item also has its caption replaced with the localized UIOpenDrawing
                    // text.
                    caption = LanguageHelper.LangHelper.GetString("UIOpenDrawing");
                    break;
                case "mnuCheckOut":
                    // Version-control items are disabled for borrowed drawings and for drawings
                    // under a borrowed part, before any state or permission test runs.
                    if (IsBorrow || (Parent is PartNode && (Parent as PartNode).IsBorrowItem))
                    {
                        enable = false;
                        break;
                    }
                    // Check-out needs three things: the entity state equal to State.CheckOut, a
                    // check-in/out status other than CheckOut, and the Checkout permission. Any
                    // other combination disables the item.
                    if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = this.Entity.CheckInOutState;
                        //已经被检出的不可以签出
                        if (state == StateExtEnum.CheckOut)
                        {
                            enable = false;
                        }
                        else
                        {
                            if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "VersionControl", "Checkout"))
                            {
                                enable = true;
                            }
                            else
                            {
                                enable = false;
                            }
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuCheckIn":
                    if (IsBorrow || (Parent is PartNode && (Parent as PartNode).IsBorrowItem))
                    {
                        enable = false;
                        break;
                    }
                    if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = this.Entity.CheckInOutState;
                        // Check-in is enabled only when the drawing is checked out by the current
                        // user on this computer; failing any one of the three tests disables it.
                        // No permission check is made here.
                        if (state != StateExtEnum.CheckOut
                        || !this.Entity.IsCheckoutByCurrentUser
                       || !this.Entity.IsCheckoutInCurrentComputer)
                        {
                            enable = false;
                        }
                        else
                        {
                            //是自己签出的
                            enable = true;
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuUndoCheckOut":
                    if (IsBorrow || (Parent is PartNode && (Parent as PartNode).IsBorrowItem))
                    {
                        enable = false;
                        break;
                    }
                    if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = this.Entity.CheckInOutState;
                        // Undoing a check-out is looser than check-in: the drawing must be checked
                        // out by the current user, from any computer.
                        if (state != StateExtEnum.CheckOut
                         || !this.Entity.IsCheckoutByCurrentUser)
                        {
                            enable = false;
                        }
                        else
                        {
                            //是自己签出的
                            enable = true;
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuDelFile":
                    // A state above 1 disables deletion at once; otherwise a borrowed parent part
                    // blocks it, and finally the Delete permission decides. This node's own
                    // IsBorrow is not consulted for this item.
                    if (this.Entity.State > 1)
                    {
                        enable = false;
                        break;
                    }
                    if (Parent is PartNode && (Parent as PartNode).IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "Delete"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuCutFile":
                    // Cut needs a parent that is not a borrowed part, the Cut permission, a
                    // TreeNodeBase parent and a state of at most 1; for example, a permitted
                    // drawing with state 2 under a tree node stays disabled.
                    if (Parent is PartNode && (Parent as PartNode).IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "ClipBoardBehavior", "Cut"))
                    {
                        if (Parent != null && Parent is EAP.ObjectTree.TreeNodeBase)
                        {
                            enable = true;
                            //已发布或已归档的不允许剪切
                            if (this.Entity.State > 1)
                                enable = false;
                        }
                        else
                        {
                            enable = false;
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuCopyFile":
                    // Copy and reference depend only on their ClipBoardBehavior permissions, so
                    // borrow status does not affect them.
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "ClipBoardBehavior", "Copy"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuReferrenceFile":
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "ClipBoardBehavior", "Reference"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuFavoriteOthers":
                    // Sets visible again although it is already true; enabling follows the View
                    // permission, as for mnuView.
                    visible = true;
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuPrintDrawing":
                    // Printing depends on the Print method of the Documentation behavior.
                    if (curPerson.CheckAuthorizationOnBehaviorMethod(this.Entity, "Documentation", "Print"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                //以下功能不对大多数用户开放  
                case "mnuCopyFileLink":
                    // These three items are hidden whatever the user's permissions are.
                    visible = false;
                    break;
                case "mnuOpenFileInEDM"://在数据管理系统中打开该图纸
                    visible = false;
                    break;
                case "mnuFileProperties":
                    visible = false;
                    break;
                //隐藏的按钮和剪切板和文件相关的菜单和工具条
                case "mnuSaveDrawFile":
                // Save, the separator and close share one case and are always hidden on a drawing
                // node.
                case "toolStripSeparator9":
                case "mnuCloseDrawFile":
                    visible = false;
                    break;

                default:
                    // Any other menu name is shown and enabled.
                    visible = true;
                    enable = true;
                    break;
            }
        }

        /// <summary>
        /// 当前属性节点对应的图纸节点的完整路径（层级间以@@分割）
        /// </summary>
        public string CurDrawingFullPath
        {

            get
            {
                // The path is computed on the first read only; later reads return the cached
                // string.
                if (mCurDrawingFullPath == "")
                {
                    GetTreeNodeFullPath(this, ref mCurDrawingFullPath);
                }
                return mCurDrawingFullPath;
            }
        }
        /// <summary>
        /// 获取图纸的路径和仅供属性面板显示使用
        /// </summary>
        public string CurDrawingFullPathEx
        {
            get
            {
                // Returns the node's ToString result, which the commands below store as the
                // display form of the favorite path.
                return ToString();
            }
        }
        private void GetTreeNodeFullPath(SYDATO.A5.EAP.ObjectTree.TreeNodeBase _CurTreeNode, ref string _FullPath)
        {
            if (_CurTreeNode.Parent != null && _CurTreeNode.Parent is SYDATO.A5.EAP.ObjectTree.TreeNodeBase)
            {
                GetTreeNodeFullPath(_CurTreeNode.Parent as SYDATO.A5.EAP.ObjectTree.TreeNodeBase, ref _FullPath);
                // The key is appended after the recursive call so that ancestors come first in the
                // path.
                _FullPath = _FullPath + "@@" + _CurTreeNode.Entity.ObjectKey;
            }
            else if (_CurTreeNode.Parent == null)
            {
                // The root starts the path with its own key, replacing whatever the string held.
                _FullPath = _CurTreeNode.Entity.ObjectKey;
            }
        }

        /// <summary>
        /// 处理节点快捷菜单的点击事件。
        /// </summary>
        /// <param name="name">菜单项的相对路径</param>
        public override void ClickMenuItem(string name)
        {
            // mnuFavorite, mnuFavoriteOthers, mnuOpenFile and mnuCheckOut first store this
            // drawing, its product and both paths on the desktop controller and then act; the
            // other commands act directly.
            switch (name)
            {
                case "mnuFavorite":
                    // All four context values are set before the desktop event is raised.
                    Global.GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;

                    // The product is taken only when the tree root is a ProductNode; otherwise it
                    // is set to null, so a value from an earlier drawing does not remain.
                    if (RootNode != null && RootNode is ProductNode)
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = (RootNode as ProductNode).Entity;
                    else
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = null;

                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePath = this.CurDrawingFullPath;
                    //显示路径
                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.CurDrawingFullPathEx;
                    Global.GlobalController.CurDesktopController.DoDesktopEvent(SYDATO.A5.DesktopManager.Common.Interface.EnumDesktopEventTypes.Command_AddCurDrawingToFavorite);

                    break;
                case "mnuFavoriteOthers":
                    Global.GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;

                    if (RootNode != null && RootNode is ProductNode)
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = (RootNode as ProductNode).Entity;
                    else
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = null;

                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePath = this.CurDrawingFullPath;
                    //显示路径
                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.CurDrawingFullPathEx;
                    // Shows the favorite folders dialog modally, with the host application's
                    // window handle, wrapped as a window, as its owner.
                    SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.FrmMyFavoriteFolders.Instance.ShowDialog(new SYDATO.A5.Collection.WindowWrapper(Global.GlobalController.CurDesktopController.IntegrationFacade.WindowHandler));
                    break;
                case "mnuOpenFile":
                    Global.GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;

                    if (RootNode != null && RootNode is ProductNode)
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = (RootNode as ProductNode).Entity;
                    else
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = null;

                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePath = this.CurDrawingFullPath;
                    //显示路径
                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.CurDrawingFullPathEx;

                    Global.GlobalController.CurDesktopController.IntegrationFacade.OpenFile(this.Entity);
                    break;
                case "mnuCheckOut":
                    Global.GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;

                    if (RootNode != null && RootNode is ProductNode)
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = (RootNode as ProductNode).Entity;
                    else
                        Global.GlobalController.CurDesktopController.ProductOfCurDrawing = null;

                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePath = this.CurDrawingFullPath;
                    //显示路径
                    Global.GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.CurDrawingFullPathEx;

                    Global.GlobalController.CurDesktopController.IntegrationFacade.Checkout(this.Entity);
                    break;
                case "mnuCheckIn":
                    Global.GlobalController.CurDesktopController.IntegrationFacade.Checkin(this.Entity);
                    // After check-in, a PartNode parent is force-refreshed as well; the check-out
                    // and undo commands leave the parent alone.
                    if (Parent is PartNode)
                        (Parent as PartNode).ForceRefresh();
                    break;
                case "mnuUndoCheckOut":
                    Global.GlobalController.CurDesktopController.IntegrationFacade.CancelCheckout(this.Entity);
                    break;
                case "mnuDelFile":

                    // Without a link entity the drawing is deleted straight away, with no
                    // confirmation.
                    if (this.LinkEntity == null)
                    {
                        Global.GlobalController.CurDesktopController.IntegrationFacade.DeleteFile(this.Entity);
                    }
                    else
                    {
                        // After confirmation, a borrowed drawing loses only its link: the link
                        // entity is deleted and this node is removed, and the drawing entity is
                        // never passed to DeleteFile.
                        if (IsBorrow)//借用图纸还需要
                        {
                            if (MessageBox.Show(string.Format(LanguageHelper.LangHelper.GetString("UIComfirmDelDrawing"), this.Entity.Name),
                  LanguageHelper.LangHelper.GetString("GlobalEAP"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                  == DialogResult.Yes)
                            {
                                LinkEntity.Delete();
                                this.Remove();
                            }
                        }
                        else
                        {
                            //如果继续引用了多个节点的图纸才需要警示。
                            int linkednum = this.Entity.GetLinkedParts().Count + this.Entity.GetLinkedFolders().Count;
                            // Linked parts and linked folders are added together; for example, one
                            // part plus one folder gives 2, so the user must confirm, while a
                            // single link deletes without asking.
                            if (linkednum > 1)
                            {
                                if (MessageBox.Show(string.Format(LanguageHelper.LangHelper.GetString("UIComfirmDelDrawing"), this.Entity.Name),
                                 LanguageHelper.LangHelper.GetString("GlobalEAP"), MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                 == DialogResult.Yes)
                                {
                                    Global.GlobalController.CurDesktopController.IntegrationFacade.DeleteFile(this.Entity);
                                }
                            }
                            else
                            {
                                //只有图纸在左侧节点树中的一个地方受到引用，删除此节点直接删除就可以。
                                Global.GlobalController.CurDesktopController.IntegrationFacade.DeleteFile(this.Entity);
                            }
                        }
                    }

                    break;

                case "mnuCopyFile":
                    // Each clipboard entry holds a reference to this node together with the clip
                    // type; cutting does not remove the node at this point.
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Copy, this));
                    break;
                case "mnuReferrenceFile":
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Borrow, this));
                    break;
                case "mnuCutFile":
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Cut, this));

                    break;
                case "mnuRefreshDrawing":
                    ForceRefresh();
                    break;
                case "mnuPrintDrawing":
                    // Printing is handed to the entity itself.
                    Entity.Print();
                    break;
                // Save and close do nothing on this node, which matches their hidden menu items.
                case "mnuSaveDrawFile"://保留
                    break;
                case "mnuCloseDrawFile"://保留
                    break;
                case "mnuView":
                    PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity, this.IsBorrow);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// 节点双击事件
        /// </summary>
        /// <param name="allowexpand">允许展开标志位</param>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            // The expansion flag is cleared first, so a double-click never asks the caller to
            // expand, whether or not the user may view the drawing.
            allowexpand = false;
            // Without the View permission the double-click does nothing more; with it, the same
            // context as for mnuOpenFile is published and the file is opened.
            if (Global.GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View") == true)
            {
                Global.GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;

                if (RootNode != null && RootNode is ProductNode)
                    Global.GlobalController.CurDesktopController.ProductOfCurDrawing = (RootNode as ProductNode).Entity;
                else
                    Global.GlobalController.CurDesktopController.ProductOfCurDrawing = null;

                Global.GlobalController.CurDesktopController.CurDrawingFavoritePath = this.CurDrawingFullPath;
                //显示路径
                Global.GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.CurDrawingFullPathEx;

                Global.GlobalController.CurDesktopController.IntegrationFacade.OpenFile(this.Entity);
            }
        }
        #endregion

        #region IDrawingLifeEventHandler 成员

        /// <summary>
        /// The before-handlers leave cancel untouched, so this node never vetoes a check-in,
        /// check-out or undo.
        /// </summary>
        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnBeforeCheckIn(ref bool cancel)
        {
        }

        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnBeforeCheckOut(ref bool cancel)
        {
        }

        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnBeforeUndoCheckOut(ref bool cancel)
        {
        }

        /// <summary>
        /// Nothing is done after an open.
        /// </summary>
        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnAfterOpen(string filepath)
        {
        }

        /// <summary>
        /// 当图纸检入后，该图纸对应的节点将被刷新
        /// </summary>
        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            // Check-in uses Refresh, while the check-out and undo handlers use ForceRefresh.
            this.Refresh();
        }

        /// <summary>
        /// 当图纸签出后，该图纸对应的节点将被强制刷新
        /// </summary>
        /// <param name="filepath"></param>
        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {
            this.ForceRefresh();
        }

        /// <summary>
        /// 当取消对该图纸的检出操作后，该图纸对应的节点将被强制刷新
        /// </summary>
        void SYDATO.A5.EAP.Common.IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            this.ForceRefresh();
        }
        #endregion

        #region 图纸节点的展开信息
        /// <summary>
        /// 根据当前图纸节点获取【图纸扩展信息】
        /// 图纸扩展信息中包括子节点的展开状态和子节点等
        /// </summary>
        /// <returns></returns>
        internal SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode GetExpandedNode()
        {
            // ClassID, ObjectID and selection are always captured, but the expanded flag and the
            // children only when the node is expanded; a collapsed node keeps an empty child list
            // and IsExpandedNode at its default.
            SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode mExpandedNode = new SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode();
            mExpandedNode.ExpandedNodeClassID = Entity.ClassID;
            mExpandedNode.ExpandedNodeObjectID = Entity.ObjectID;
            mExpandedNode.ExpandedChildrenNode = new List<SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode>();
            mExpandedNode.IsSelectedNode = Selected;
            if (this.Expanded)
            {
                mExpandedNode.IsExpandedNode = this.Expanded;
                // Only visible VersionDrawNode children are saved, each through its own
                // GetExpandedNode, so hidden children are left out of the snapshot.
                foreach (UltraTreeNode node in this.Nodes)
                {
                    if (node.Visible && node is VersionDrawNode)
                        mExpandedNode.ExpandedChildrenNode.Add((node as VersionDrawNode).GetExpandedNode());
                }
            }
            return mExpandedNode;
        }
       /// <summary>
        /// 设置此图纸对象的扩展信息（展开状态和收藏状态）
        /// </summary>
        /// <param name="_ExpandedNode"></param>
        internal void SetExpandedNode(SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode _ExpandedNode)
        {
            // Selection and expansion are only ever switched on here; a snapshot value of false
            // leaves the current state as it is.
            if (_ExpandedNode.IsSelectedNode)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                // The restored node is also made the control's ActiveNode.
                this.Control.ActiveNode = this as UltraTreeNode;
            }

            if (_ExpandedNode.IsExpandedNode)
            {
                // Expansion happens before the children are matched, because the loop below walks
                // the nodes currently under this node.
                this.Expanded = _ExpandedNode.IsExpandedNode;

                Dictionary<string, SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode> mExpendedNodeDic = new Dictionary<string, SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode>();
                foreach (SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode _ChidMyNode in _ExpandedNode.ExpandedChildrenNode)
                {
                    // Snapshot children are indexed by ExpandedNodeKey; a duplicate key throws
                    // inside Add and is swallowed, so the first entry for a key is kept.
                    try
                    {
                        mExpendedNodeDic.Add(_ChidMyNode.ExpandedNodeKey, _ChidMyNode);
                    }
                    catch
                    {

                    }
                }
                foreach (UltraTreeNode node in this.Nodes)
                {
                    // Each live child is looked up by its entity's ObjectKey; children that are
                    // not a TreeNodeBase with an entity, that have no match, or that are not a
                    // VersionDrawNode are skipped.
                    if (node is SYDATO.A5.EAP.ObjectTree.TreeNodeBase && (node as SYDATO.A5.EAP.ObjectTree.TreeNodeBase).Entity != null)
                    {
                        if (mExpendedNodeDic.ContainsKey((node as SYDATO.A5.EAP.ObjectTree.TreeNodeBase).Entity.ObjectKey))
                        {
                            SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity.MyExpandedNode currentMyNode = mExpendedNodeDic[(node as SYDATO.A5.EAP.ObjectTree.TreeNodeBase).Entity.ObjectKey];
                            if (node is VersionDrawNode)
                            {
                                (node as VersionDrawNode).SetExpandedNode(currentMyNode);

                            }
                        }
                    }
                }
            }
        }
 
        #endregion

        #region 是否引用的属性
        /// <summary>
        /// 是否引用图纸
        /// </summary>
        internal bool IsBorrow
        {
            get
            {
                // Defaults to false; only the three link types below carry a Reference flag, so
                // any other link type, or no link at all, counts as not borrowed.
                bool ret = false;
                IEAPEntityBase referenceObject = LinkEntity;
                if (null != referenceObject)
                {
                    if (referenceObject is EAP.Common.IEAPPrd2DrawingEntity)
                    {
                        ret = (referenceObject as EAP.Common.IEAPPrd2DrawingEntity).Reference;
                    }
                    else if (referenceObject is EAP.Common.IEAPPart2DrawingEntity)
                    {
                        ret = (referenceObject as EAP.Common.IEAPPart2DrawingEntity).Reference;
                    }
                    else if (referenceObject is EAP.Common.IEAPFolder2DrawingEntity)
                    {
                        ret = (referenceObject as EAP.Common.IEAPFolder2DrawingEntity).Reference;
                    }
                }
                return ret;
            }
        }
        #endregion
    }
}
