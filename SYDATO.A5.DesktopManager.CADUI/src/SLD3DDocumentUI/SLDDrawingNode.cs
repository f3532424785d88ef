/*
 * Shows one 3D CAD drawing file as a leaf node in the object tree, linked where possible to an EAP
 * drawing entity. The constructor stores the file, and because it goes through the CAD3DFile
 * setter, this also registers the node for the file's events. It then looks up the entity by the
 * file's class and object IDs and calls Refresh. LoadDisplayText builds the caption from the file
 * path, and LoadStateIcon picks the state icon and state text from the entity. The rename,
 * check-in, check-out and undo-check-out callbacks refresh the node. The open menu item and a
 * double-click both open the file through the file object.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.SLD3DDocumentUI
{
    /// <summary>
    /// 3D文件节点
    /// </summary>
    internal class SLDDrawingNode : TreeNodeBase,ICAD3DFileEvent,IEAPDrawingEntityEvent
    {
        /// <summary>
        /// 范围Node对应的CAD实体
        /// </summary>
        private ICAD3DDrawingFile mCAD3DFile = null;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="file"></param>
        internal SLDDrawingNode(ICAD3DDrawingFile file)
        {
            // Assigning through the property, not the field, registers this node as an event
            // handler on the file.
            CAD3DFile = file;
            //为了能够对检出状态下的被失效了的文件进行更新检出状态，需要设置node的key和file的path属性一致
            this.ObjectKey = file.FilePath;
            // The lookup is tried only when a desktop controller exists and both IDs are positive.
            // A file with a zero ID gets no entity, and LoadStateIcon then treats it as a new
            // drawing.
            if (null != GlobalController.CurDesktopController
                && file.ClassID > 0
                && file.ObjectID > 0
                )
            {
                IEAPDrawingEntity entity = GlobalController.CurDesktopController.EAPService.GetDrawing(file.ClassID, file.ObjectID);
                // Only a 3D drawing entity is accepted. Any other drawing kind returned by the
                // service is ignored, and the node keeps no entity.
                if (null != entity && entity is IEAP3DSLDDrawingEntity)
                {
                    // The Entity setter also replaces ObjectKey with the entity's key, copies the
                    // entity's IDs onto the file and refreshes. So the path-based key set above
                    // stays only on nodes without an entity.
                    this.Entity = entity as IEAP3DSLDDrawingEntity;
                }
            }
            // This runs even when the setter already refreshed, so nodes without an entity also
            // get their text and icon.
            this.Refresh();
        }

        /// <summary>
        /// 范围Node对应的CAD实体
        /// </summary>
        private ICAD3DDrawingFile CAD3DFile
        {
            get
            {
                return mCAD3DFile;
            }
            set
            {
                // Assigning the same reference again does nothing, so the node is never registered
                // twice on one file. On a real change, the old file drops this handler before the
                // new file gains it.
                if (mCAD3DFile != value)
                {
                    if (null != mCAD3DFile)
                    {
                        mCAD3DFile.RemoveEventHandler(this);
                    }
                    mCAD3DFile = value;
                    if (null != mCAD3DFile)
                    {
                        mCAD3DFile.AddEventHandler(this);
                    }
                }
            }
        }

        /// <summary>
        /// 菜单事件处理
        /// </summary>
        /// <param name="name"></param>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuOpenDrawing":
                    // Opening is handed to the file object itself.
                    this.CAD3DFile.Open();
                    break;
                case "mnuRefreshDrawing":
                    this.ForceRefresh();
                    break;
                case "mnuDrawingDetail":
                    PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
                    break;
            }
            // The base handler runs after every case, including names not matched here, so shared
            // menu items are still handled.
            base.ClickMenuItem(name);
        }

        /// <summary>
        /// 右键易用性控制
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        /// <param name="enable"></param>
        /// <param name="visible"></param>
        /// <param name="menu"></param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            //权限预取
            IEAPPersonEntity Person = (null != GlobalController.CurDesktopController
                && null != GlobalController.CurDesktopController.EAPService
                && GlobalController.CurDesktopController.EAPService.HasLogin)
                ? GlobalController.CurDesktopController.EAPService.CurSysUser : null;
            // Person stays null when there is no controller or service, or no one is logged in. In
            // that case the open item below is disabled.
            switch (name)
            {
                // The item is enabled only if the logged-in user passes the View check of
                // BaseBehavior. The check is made on Entity as it stands, which is null for a file
                // with no linked entity.
                case "mnuOpenDrawing":
                    //查看对象权限
                    if (null != Person && true == Person.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
                    { enable = true; }
                    else
                    { enable = false; }
                    caption = LangHelper.GetString("UIOpenDrawing");
                    break;
                case "toolStripSeparator10":
                    visible = false;
                    break;
                case "mnuDrawingDetail":
                    visible = false;
                    break;
                // Every other item is shown and enabled, so only the open item, the separator and
                // the detail item are set specially for this node.
                default:
                    visible = true;
                    enable = true;
                    break;
            }
        }

        /// <summary>
        /// 图纸图标
        /// </summary>
        /// <returns></returns>
        public override Image LoadClassIcon()
        {
            // The class icon is the same fixed resource for every file node.
            return Properties.Resources.SLDDWG.ToBitmap();
        }

        /// <summary>
        /// 图纸状态图标
        /// </summary>
        /// <returns></returns>
        public override Image LoadStateIcon()
        {
            // StateInfo is set together with each icon returned, so the state text matches the
            // icon chosen.
            if (null != this.Entity)
            {
                // State 3 selects the obsolete icon and 2 the release icon, while 1 goes on to the
                // check-in/out state. Any other state, or state 1 with an unmatched check state,
                // falls through to the base icon.
                int state = this.Entity.State;
                if (3 == state)
                {
                    StateInfo = LangHelper.GetString("UIArchieve");
                    return GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                }
                else if (2 == state)
                {
                    StateInfo = LangHelper.GetString("UIRelease");
                    return GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;
                }
                else if (1 == state)
                {
                    // The check-in/out state and the checkout-owner flags are read through the
                    // base drawing interface.
                    if (StateExtEnum.CheckInOut_In == ((IEAPDrawingEntity)this.Entity).CheckInOutState)
                    {
                        StateInfo = LangHelper.GetString("UIIn");
                        return GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                    }
                    else if (StateExtEnum.CheckInOut_Out == ((IEAPDrawingEntity)this.Entity).CheckInOutState)
                    {
                        // A checkout by the current user is split by computer: a checkout on this
                        // machine gets the local icon, and one elsewhere gets the other-machine
                        // icon.
                        if (((IEAPDrawingEntity)this.Entity).IsCheckoutByCurrentUser)
                        {
                            if (((IEAPDrawingEntity)this.Entity).IsCheckoutInCurrentComputer)
                            {
                                StateInfo = LangHelper.GetString("UISelfOut");
                                return GlobalController.CurDesktopController.Configuration.DrawingMeLocalCheckOutIcon;
                            }
                            else
                            {
                                StateInfo = LangHelper.GetString("UISelfOutOther");
                                return GlobalController.CurDesktopController.Configuration.DrawingMeOtherCheckOutIcon;
                            }
                        }
                        // Here another user holds the checkout. The lock user's names are joined
                        // as [name//extname]; if reading them throws, StateInfo keeps its earlier
                        // text, but the other-user icon is still returned.
                        try
                        {
                            StateInfo = "[" + ((IEAPDrawingEntity)this.Entity).CurrentLockUser.UserName + "//" + ((IEAPDrawingEntity)this.Entity).CurrentLockUser.UserExtName + "]检出";
                        }
                        catch
                        {
                        }
                        return GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                    }
                    else if (StateExtEnum.CheckInOut_New == ((IEAPDrawingEntity)this.Entity).CheckInOutState)
                    {
                        StateInfo = LangHelper.GetString("UINewDrawing");
                        return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                    }
                }
            }
            else
            {
                // Without an entity the node reads as a new drawing. The icon is returned only
                // while someone is logged in; otherwise the node has no state icon.
                StateInfo = LangHelper.GetString("UINewDrawing");
                if (null != GlobalController.CurDesktopController
                    && null != GlobalController.CurDesktopController.EAPService
                    && GlobalController.CurDesktopController.EAPService.HasLogin)
                {
                    return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                }
                else
                {
                    return null;
                }
            }
            return base.LoadStateIcon();
        }

        /// <summary>
        /// 文字显示
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            // Only the file-name part of the path is shown, so C:\work\part1.prt becomes
            // part1.prt. If FileInfo rejects the path, the full path string is shown instead.
            if (null != this.CAD3DFile)
            {
                try
                {
                    return new System.IO.FileInfo(this.CAD3DFile.FilePath).Name;
                }
                catch (Exception)
                {
                    return this.CAD3DFile.FilePath;
                }
            }
            // Without a file, a fixed placeholder caption is returned.
            return "新建工程图（未命名）";
        }

        /// <summary>
        /// 子节点获取
        /// </summary>
        public override Dictionary<string, object> Children
        {
            // This always returns an empty dictionary, so the node never has children, which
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
        /// 范围Node对应的EAP实体
        /// </summary>
        public IEAP3DSLDDrawingEntity Entity
        {
            get
            {
                // Returns null when the base entity is of another type.
                return (null == base.Entity) ? null : base.Entity as IEAP3DSLDDrawingEntity;
            }
            set
            {
                // Reassigning the same entity does nothing. A different entity replaces ObjectKey
                // with its own key and writes its class and object IDs onto the file, so the file
                // and node point at the same record.
                if (base.Entity != value)
                {
                    base.Entity = value;
                    this.ObjectKey = base.Entity.ObjectKey;
                    if (null != this.CAD3DFile)
                    {
                        this.CAD3DFile.ClassID = base.Entity.ClassID;
                        this.CAD3DFile.ObjectID = base.Entity.ObjectID;
                    }
                    this.Refresh();
                }
            }
        }

        /// <summary>
        /// 节点标记
        /// </summary>
        /// <returns></returns>
        public override void NodeAllowToExpand()
        {
            // This is a leaf node, so the expansion indicator is never shown.
            Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
        }

        /// <summary>
        /// 支持子节点折叠状态存储
        /// </summary>
        /// <returns></returns>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Reports that expand state is not stored for this node.
                return false;
            }
        }

        /// <summary>
        /// 选中时发生
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            // After the base selection handling, the file is asked to highlight itself.
            CAD3DFile.HighLight();
        }

        /// <summary>
        /// 双击事件
        /// </summary>
        /// <param name="allowexpand"></param>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            // Double-click never expands this node; it only opens the file, and does nothing when
            // no file is set.
            allowexpand = false;
            if (null != mCAD3DFile)
            {
                mCAD3DFile.Open();
            }
        }

        #region ICAD3DFileEvent 成员

        /// <summary>
        /// Of the file events, only a rename changes this node, since the caption comes from the
        /// file path.
        /// </summary>
        public void OnFileOpen()
        {
        }

        public void OnFileActive()
        {
        }

        public void OnFileDeActive()
        {
        }

        public void OnFileSave()
        {
        }

        public void OnFileBeforeClose(ref bool cancel)
        {
        }

        public void OnFileAfterClose()
        {
        }

        public void On3DFileRenamed()
        {
            // The path, and with it the displayed name, may have changed.
            this.Refresh();
        }

        public void On3DFileChildrenChanged()
        {
        }

        public void On3DFileStructureChanged()
        {
        }

        #endregion

        #region IEAPDrawingEntityEvent 成员

        /// <summary>
        /// The before-events never set cancel, so this node never blocks a check-in, check-out or
        /// undo.
        /// </summary>
        void IEAPDrawingEntityEvent.OnBeforeCheckIn(ref bool cancel)
        {

        }

        void IEAPDrawingEntityEvent.OnBeforeCheckOut(ref bool cancel)
        {
        }

        void IEAPDrawingEntityEvent.OnBeforeUndoCheckOut(ref bool cancel)
        {
        }

        void IEAPDrawingEntityEvent.OnAfterOpen(string filepath)
        {
        }

        /// <summary>
        /// A check-in calls Refresh, while a check-out or an undo of one calls ForceRefresh from
        /// the base node.
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            this.Refresh();
        }

        void IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {
            ForceRefresh();
        }

        void IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            this.ForceRefresh();
        }

        #endregion
    }

}
