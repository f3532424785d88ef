/*
 * Shows one locally checked-out drawing as a tree node and keeps its look and context menu in step
 * with the CAD file behind it. The constructor takes a LocalCheckOutItem, looks up the CAD file by
 * its path and subscribes to that file's events through the LocalFile property; file open and
 * after-close events then recolour the node blue or black on the tree control's thread. Children
 * come from the item's external references and the entity's history drawings, and CreateNode turns
 * reference items into nested nodes of this same type. GetMenuState decides which menu items are
 * enabled from user authorizations and file state, and ClickMenuItem carries the chosen action
 * out. Entity events remove or refresh the node, while GetExpandedNode and SetExpandedNode save
 * and restore expansion and selection across tree rebuilds.
 */
using System;
using System.Data;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.CADUI;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Collections.Generic;

using SYDATO.A5.DesktopManager.CADUI.UIEntity;

using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.Integration.Common;
using System.Drawing.Printing;


namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage
{
    class MyLocalCheckOutDrawNode : MasterDrawNode, IEAPDrawingEntityEvent, IEAPEntityBaseEvent, ICADFileEvent
    {

        /// <summary>
        /// Source of this node's file path and its external-reference items; Children, Remove and
        /// DoubleClickNode all read it.
        /// </summary>
        private CacheDataEntity.LocalCheckOutItem mLocalCheckOutItem;
        /// <summary>
        /// Backing field of LocalFile; null while no CAD file is known for the item's path, which
        /// several menu rules treat as a separate case.
        /// </summary>
        private ICADFile mLocalFile = null;
        /// <summary>
        /// Passed to the desktop controller as the favorite path when the node is located in the
        /// tree.
        /// </summary>
        private string mCurDrawingFullPath = "";
        private string mCurDrawingFullPathEx = "";

        public MyLocalCheckOutDrawNode(LocalCheckOutItem localCheckOutItem)
            : base(localCheckOutItem.CheckOutEntity)
        {
            // Stored before the lookup below so the item is available even when that lookup fails.
            mLocalCheckOutItem = localCheckOutItem;
            
            try
            {
                // Any exception from the lookup is swallowed, so the node is still built, with
                // LocalFile left null and the plain display text.
                LocalFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.GetFileByName(localCheckOutItem.FilePath);
            }
            catch
            {

            }
        }

        #region 显示
        public override string LoadDisplayText()
        {
            // With no CAD file bound, the text is built from the entity alone, e.g. Name "A-101"
            // and IteratorNo "3" give "A-101    3"; Trim only strips the outer ends.
            if (LocalFile == null)
            {
                return (Entity.Name + "    " + Entity.IteratorNo).Trim();
            }
            else
            {
                return base.LoadDisplayText();
            }
        }

        public override Dictionary<string, object> Children
        {
            get
            {
                // Keys are object keys shared by both loops, so an external reference and a
                // history drawing must not share an ObjectKey, or Add throws and no children are
                // returned.
                Dictionary<string, object> ChildrenNodes = new Dictionary<string, object>();
                //xref
                foreach (LocalCheckOutItem xRefItem in mLocalCheckOutItem.XRef)
                {
                    // Reference items are stored as LocalCheckOutItem values, which CreateNode
                    // later recognizes to build nested nodes of this type.
                    ChildrenNodes.Add(xRefItem.ObjectKey, xRefItem);
                }
                // History drawings are added after the references, so they follow them in the
                // dictionary's enumeration.
                IEAPDrawingIteratorEntity[] chis = Entity.GetHistoryDrawings();
                foreach (IEAPDrawingIteratorEntity chi in chis)
                {
                    ChildrenNodes.Add(chi.ObjectKey, chi);
                }
                return ChildrenNodes;
            }
        }

        public override TreeNodeBase CreateNode(string key, object value)
        {
            // A null value yields no node rather than an exception.
            if (value == null)
            {
                return null;
            }
            else
            {
                if (value is LocalCheckOutItem)
                {
                    // External references get their own checked-out node, with their own file
                    // lookup and event subscription.
                    return new MyLocalCheckOutDrawNode(value as LocalCheckOutItem);
                }
                else
                {
                    // Everything else, such as the history drawings from Children, is left to the
                    // base class.
                    return base.CreateNode(key, value);
                }
            }
        }

        #endregion
        #region ICADFileEvent 成员
        //本地文件
        private ICADFile LocalFile
        {
            get
            {
                return mLocalFile;
            }
            set
            {
                // Unsubscribe from the previous file first, so this node stops receiving events
                // from a file it no longer tracks.
                if (null != mLocalFile)
                {
                    mLocalFile.RemoveEventHandler(this);
                }
                mLocalFile = value;

                if (null != mLocalFile)
                {
                    mLocalFile.AddEventHandler(this);
                    // Only an open file turns the node blue here; a bound but closed file leaves
                    // the current colour unchanged.
                    if (mLocalFile.IsOpen)
                    {
                        this.ForeColor = Color.Blue;
                    }
                }
                else
                {
                    // Clearing the file always resets the colour to black.
                    this.ForeColor = Color.Black;
                }

            }
        }

        #endregion

        public override void Remove()
        {
            try
            {
                // If the parent is not a MyLocalCheckOutRootNode the cast yields null, the lookup
                // throws, and the catch lets base.Remove still run.
                MyLocalCheckOutRootNode ParentNode = this.Parent as MyLocalCheckOutRootNode;
                // The parent indexes its nodes by file path, so the entry must be dropped here or
                // it would keep pointing at a removed node.
                if (ParentNode.AllLocalCheckOutNodesExt.ContainsKey(mLocalCheckOutItem.FilePath))
                {
                    ParentNode.AllLocalCheckOutNodesExt.Remove(mLocalCheckOutItem.FilePath);
                }
            }
            catch 
            {
                
            }
            base.Remove();
        }

        #region 菜单处理
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref System.Windows.Forms.ToolStripItem menu)
        {
            // Every item starts visible and enabled; cases below narrow this, and names not listed
            // keep both true.
            visible = true;
            enable = true;
            // Authorization checks below take the entity plus a behavior and method name, e.g.
            // "BaseBehavior" and "View".
            IEAPPersonEntity curUser = GlobalController.CurDesktopController.EAPService.CurSysUser;
            switch (name)
            {
                case "mnuViewDrawing":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuContinuCheckOut1":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
                        {
                            // With view rights, the item is disabled only when the file is open
                            // but is not the CAD application's current file.
                            if (null != mLocalFile && mLocalFile.IsOpen && mLocalFile != GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile)
                            {
                                    enable = false;

                            }
                            else
                            {
                                    enable = true;
                            }
                        }
                        else
                        {
                            enable = false;
                        }
                        // A file that is not yet bound overrides the checks above and always
                        // enables the item, since double-clicking can still look it up or open the
                        // entity.
                        if (null == mLocalFile)
                        {
                            enable = true;
                        }
                        // Caption follows file state: an open file offers activation, anything
                        // else offers opening.
                        if (null != mLocalFile && mLocalFile.IsOpen)
                        {
                            caption = LangHelper.GetString("UIActive");
                        }
                        else
                        {
                            caption = LangHelper.GetString("UIOpenDrawing");
                        }
                        break;
                    }
                case "mnuCheckIn1":
                    {
                        if (Entity.State == State.CheckOut)
                        {
                            StateExtEnum m_CheckInOutState = this.Entity.CheckInOutState;
                            // Check-in needs all three: local edit state, checked out by the
                            // current user, and on the current computer.
                            if (m_CheckInOutState == StateExtEnum.OnLocalEditState && Entity.IsCheckoutByCurrentUser && Entity.IsCheckoutInCurrentComputer)
                            {
                                enable = true;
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
                    }
                case "mnuUndoCheckOut1":
                    {
                        if (Entity.State == State.CheckOut)
                        {
                            StateExtEnum m_CheckInOutState = this.Entity.CheckInOutState;
                            // Unlike check-in, undo does not require the current computer, only
                            // local edit state and the current user.
                            if (m_CheckInOutState == StateExtEnum.OnLocalEditState && Entity.IsCheckoutByCurrentUser)
                            {
                                enable = true;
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
                    }
                case "mnuDelFile1":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "Delete"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuCopyFile1":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "ClipBoardBehavior", "Copy"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuReferrenceFile1":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "ClipBoardBehavior", "Reference"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuPrintDrawing1":
                    {
                        if (curUser.CheckAuthorizationOnBehaviorMethod(Entity, "Documentation", "Print"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "mnuSaveDrawFile1":
                    {
                        visible = true;
                        enable = false;
                        // Save is offered only for a bound file that is open or new and also
                        // dirty; e.g. an open but unchanged file keeps it disabled.
                        if (null != mLocalFile && (mLocalFile.IsOpen || mLocalFile.IsNew) && mLocalFile.IsDirty)
                        {
                            enable = true;
                        }
                        break;
                    }
                case "mnuCloseDrawFile1":
                    {
                        // The item is hidden whatever the file state; enable is still computed so
                        // showing it later needs only this line changed.
                        visible = false;//如果是关闭的就是显示不可用
                        enable = false;
                        if (null != mLocalFile && mLocalFile.IsOpen)
                        {
                            enable = true;
                        }
                        break;
                    }
                case "mnuLocateToTree1":
                    {
                        // Hidden here, although ClickMenuItem still handles this name if it is
                        // invoked another way.
                        visible = false;
                        break;
                    }
                default:
                    // Unlisted names, such as the refresh item, stay visible and enabled.
                    visible = true;
                    enable = true;
                    break;
            }
        }

        /// <summary>
        /// 处理菜单功能
        /// </summary>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuViewDrawing":
                    {
                        // The dialog is modal, so the menu action returns only after it closes.
                        OpenActionForm frm1 = new OpenActionForm(Entity.ObjectID, LinkEntity, IsBorrow);
                        frm1.ShowDialog();
                        break;
                    }
                case "mnuContinuCheckOut1":
                    {
                        // Reuses the double-click logic; the expand flag it sets is ignored here.
                        bool allowexpand = false;
                        DoubleClickNode(ref allowexpand);
                        break;
                    }
                case "mnuCheckIn1":
                    {
                        // Check-in and undo go through the integration facade; the resulting
                        // entity events call Remove on this node.
                        GlobalController.CurDesktopController.IntegrationFacade.Checkin(Entity);
                        break;
                    }
                case "mnuUndoCheckOut1":
                    {
                        GlobalController.CurDesktopController.IntegrationFacade.CancelCheckout(Entity);
                        break;
                    }
                case "mnuRefreshDrawing1":
                    {
                        // Reloads the node from the entity, as ChildrenChanged also does.
                        ForceRefresh();
                        break;
                    }
                case "mnuPrintDrawing1":
                    {
                        Entity.Print();
                        break;
                    }
                case "mnuSaveDrawFile1":
                    {
                        // A bound file that is neither dirty nor new needs no save; a null file
                        // falls through both branches and nothing happens.
                        if (null != mLocalFile && !mLocalFile.IsDirty && !mLocalFile.IsNew)
                        {
                            //不做操作
                        }
                        else if (null != mLocalFile)
                        {
                            // A new file with no path must get one before saving, so the user is
                            // asked through a dialog filtered by the CAD interface's file types.
                            if (LocalFile.IsNew && (LocalFile.FilePath == null || LocalFile.FilePath == ""))
                            {
                                SaveFileDialog saveDlg = new SaveFileDialog();
                                saveDlg.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                                DialogResult saveDlgRt = saveDlg.ShowDialog();
                                if (saveDlgRt == DialogResult.OK)
                                {
                                    LocalFile.FilePath = saveDlg.FileName;
                                }
                                else
                                {
                                    // Cancelling the dialog leaves the switch without saving, so
                                    // the file keeps its empty path.
                                    break;//退出
                                }

                            }
                            // Reached for dirty files and for new files that now have a path.
                            mLocalFile.Save();
                        }

                        break;
                    }
                case "mnuCloseDrawFile1":
                    {
                        if (null != mLocalFile)
                        {
                            mLocalFile.Close();
                        }
                        break;
                    }
                case "mnuLocateToTree1":
                    {
                        // The desktop controller reads the current entity and favorite path set
                        // here when it handles the event raised next.
                        GlobalController.CurDesktopController.CurDrawingEntity = Entity;
                        GlobalController.CurDesktopController.CurDrawingFavoritePath = CurDrawingFullPath;
                        GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.EditMenu_思索目标对象);
                        // If neither tree tab is visible after the event, the object could not be
                        // shown, so the user is warned.
                        if (!GlobalController.DocumentsTreeTab.Visible && !GlobalController.ProductStructureTab.Visible)
                        {
                            MessageBox.Show(LangHelper.GetString("UILocateNoObj"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        break;
                    }

                default:
                    break;
            }
        }
        #endregion
        public string CurDrawingFullPath
        {
            get
            {
                return mCurDrawingFullPath;
            }
            set
            {
                mCurDrawingFullPath = value;
            }
        }

        public string CurDrawingFullPathEx
        {
            get
            {
                return mCurDrawingFullPathEx;
            }
            set
            {
                mCurDrawingFullPathEx = value;
            }
        }
        #region 扩展接口实现
        public override void DoubleClickNode(ref bool allowexpand)
        {
            // A double-click never expands the node; it opens or activates the drawing instead.
            allowexpand = false;
            // Without view rights the double-click does nothing.
            if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
            {
                // Clears the controller's current drawing and product before opening, so no
                // earlier selection carries over.
                GlobalController.CurDesktopController.CurDrawingEntity = null;
                GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                // For a 3D integration the entity is opened directly and no local file is bound.
                if (GlobalController.CurDesktopController.IntegrationFacade is IIntegration3DFacade)
                {
                    GlobalController.CurDesktopController.IntegrationFacade.OpenFile(Entity);
                }
                else
                {
                    // The file is looked up again at click time, since it may have been opened
                    // after the node was built.
                    ICADFile tempLocalFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.GetFileByName(mLocalCheckOutItem.FilePath);
                    if (null != tempLocalFile)
                    {
                        // Binding through LocalFile moves the event subscription to this file and
                        // sets the colour if it is open.
                        LocalFile = tempLocalFile;
                        if (tempLocalFile.IsOpen)
                        {
                            // An already open file is brought to the front rather than opened a
                            // second time.
                            tempLocalFile.Active();
                        }
                        else
                        {
                            tempLocalFile.Open();
                        }
                    }
                    else
                    {
                        // No CAD file for the local path, so the integration opens the entity
                        // itself.
                        GlobalController.CurDesktopController.IntegrationFacade.OpenFile(Entity);
                    }
                }
            }
        }
        #endregion
        #region IEAPDrawingEntityEvent 成员
        void IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            // After check-in the drawing is no longer checked out locally, so its node leaves the
            // list.
            Remove();
        }

        void IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {

        }

        void IEAPDrawingEntityEvent.OnAfterOpen(string filepath)
        {

        }

        void IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            // Undoing the checkout likewise takes the drawing off the local list.
            Remove();
        }

        void IEAPDrawingEntityEvent.OnBeforeCheckIn(ref bool cancel)
        {

        }

        void IEAPDrawingEntityEvent.OnBeforeCheckOut(ref bool cancel)
        {

        }

        void IEAPDrawingEntityEvent.OnBeforeUndoCheckOut(ref bool cancel)
        {

        }

        #endregion

        #region IEAPEntityBaseEvent 成员

        void IEAPEntityBaseEvent.ChildrenChanged()
        {
            // A changed child set calls for the stronger refresh, as the menu's refresh item does.
            ForceRefresh();
        }

        void IEAPEntityBaseEvent.DeleteAfter()
        {
            // A deleted entity must not keep a node.
            Remove();
        }

        void IEAPEntityBaseEvent.DeleteBefore()
        {

        }

        void IEAPEntityBaseEvent.UpdateAfter()
        {
            // An updated entity only needs its node redrawn.
            Refresh();
        }

        void IEAPEntityBaseEvent.UpdateBefore()
        {

        }

        #endregion

        #region 保存树节点状态
        internal CacheDataEntity.MyExpandedNode GetExpandedNode()
        {
            // Captures this node's identity, selection and expansion; children are recorded only
            // for an expanded node, as collapsed branches have nothing to restore.
            CacheDataEntity.MyExpandedNode myExpandedNode = new CacheDataEntity.MyExpandedNode();
            myExpandedNode.ExpandedNodeClassID = Entity.ClassID;
            myExpandedNode.ExpandedNodeObjectID = Entity.ObjectID;
            myExpandedNode.ExpandedChildrenNode = new List<CacheDataEntity.MyExpandedNode>();
            (myExpandedNode).IsSelectedNode = this.Selected;
            if (this.Expanded == true)
            {
                // IsExpandedNode is set only in this branch; for a collapsed node it keeps its
                // default.
                myExpandedNode.IsExpandedNode = this.Expanded;
                foreach (UltraTreeNode childrenNode in this.Nodes)
                {
                    // Only visible children of the two known node types are saved, each recursing
                    // through its own GetExpandedNode.
                    if (childrenNode.Visible && childrenNode is MyLocalCheckOutDrawNode)
                    {
                        myExpandedNode.ExpandedChildrenNode.Add((childrenNode as MyLocalCheckOutDrawNode).GetExpandedNode());
                    }
                    else if (childrenNode.Visible && childrenNode is VersionDrawNode)
                    {

                        myExpandedNode.ExpandedChildrenNode.Add((childrenNode as VersionDrawNode).GetExpandedNode());
                    }
                }
            }
            return myExpandedNode;
        }
        internal void SetExpandedNode(CacheDataEntity.MyExpandedNode _ExpandedNode)
        {
            // Restores selection and makes this the tree's active node; a false flag leaves the
            // current selection alone.
            if (_ExpandedNode.IsSelectedNode == true)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
            // Children are restored only when this node was saved as expanded; setting Expanded
            // first makes the child nodes present for the loop below.
            if (_ExpandedNode.IsExpandedNode == true)
            {
                this.Expanded = _ExpandedNode.IsExpandedNode;
                Dictionary<String, MyExpandedNode> _myExpandedChildrenNode = new Dictionary<String, MyExpandedNode>();
                foreach (MyExpandedNode _myChildrenNode in _ExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        // Saved children are keyed by ExpandedNodeKey; a duplicate key throws and
                        // is swallowed, so the first entry wins.
                        _myExpandedChildrenNode.Add(_myChildrenNode.ExpandedNodeKey, _myChildrenNode);
                    }
                    catch
                    {

                    }
                }
                foreach (UltraTreeNode _childnode in this.Nodes)
                {
                    // Live children are matched to saved ones through the entity's ObjectKey;
                    // children without an entity or a saved entry are skipped.
                    if (_childnode is TreeNodeBase && ((TreeNodeBase)_childnode).Entity != null && _myExpandedChildrenNode.ContainsKey(((TreeNodeBase)_childnode).Entity.ObjectKey))
                    {
                        MyExpandedNode _childMyNode = _myExpandedChildrenNode[((TreeNodeBase)_childnode).Entity.ObjectKey];
                        // Each matched child restores itself recursively according to its node
                        // type.
                        if (_childnode is MyLocalCheckOutDrawNode)
                        {
                            (_childnode as MyLocalCheckOutDrawNode).SetExpandedNode(_childMyNode);
                        }
                        else if (_childnode is VersionDrawNode)
                        {
                            (_childnode as VersionDrawNode).SetExpandedNode(_childMyNode);
                        }

                    }
                }
            }
        }
        #endregion
        //文件文件打开与关闭消息需要是一个Invoke的消息句柄
        public delegate void ThreadDelegate(string EventHandle);
        /// <summary>
        /// Runs on the control's thread; only open and after-close change the colour, any other
        /// name such as "OnFileSave" leaves it as is.
        /// </summary>
        private void DoFileEvent(string FileEventName)
        {
            switch (FileEventName)
            {
                case "OnFileOpen":
                    this.ForeColor = Color.Blue;
                    break;

                case "OnFileAfterClose":
                    this.ForeColor = Color.Black;
                    break;

                default:
                    break;
            }
        }

        #region ICADFileEvent 成员

        public void OnFileActive()
        {

        }

        public void OnFileAfterClose()
        {
            // A node not yet attached to a tree control has nothing to recolour.
            if (base.Control != null)
            {
                // File events can come from another thread, so the colour change is marshalled
                // onto the control's thread when needed.
                if (base.Control.InvokeRequired)
                {
                    base.Control.Invoke(new ThreadDelegate(DoFileEvent), "OnFileAfterClose");
                }
                else
                {
                    DoFileEvent("OnFileAfterClose");
                }
            }
        }

        public void OnFileBeforeClose(ref bool cancel)
        {
            if (base.Control != null)
            {
                if (base.Control.InvokeRequired)
                {
                    // The name sent here hits the default case of DoFileEvent, so the colour stays
                    // and the cancel flag is never set.
                    base.Control.Invoke(new ThreadDelegate(DoFileEvent), "OnFileBeforeClose");
                }
                else
                {
                    DoFileEvent("OnFileBeforeClose");
                }
            }
        }

        public void OnFileDeActive()
        {

        }

        public void OnFileOpen()
        {
            if (base.Control != null)
            {
                // Uses Invoke without checking InvokeRequired; on the control's thread Invoke runs
                // the delegate directly.
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), "OnFileOpen");
            }
        }

        public void OnFileSave()
        {
            if (base.Control != null)
            {

                // Passes through to DoFileEvent, whose default case leaves the node's colour
                // unchanged after a save.
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), "OnFileSave");
            }
        }

        #endregion

        #region ICADFileEvent 成员


        public void On3DFileStructureChanged()
        {
            
        }

        #endregion
    }
}
