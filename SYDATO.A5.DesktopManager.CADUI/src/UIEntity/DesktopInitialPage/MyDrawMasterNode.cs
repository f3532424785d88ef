/*
 * Tree node that shows one drawing record from a MyDrawMaster on the desktop's initial page. It
 * takes its caption, class icon, state icon, visibility, context menu state and history child
 * nodes from the drawing entity and the shared GlobalController configuration. Menu clicks and
 * double clicks write the chosen drawing, its product and its favorite paths into the shared
 * desktop controller, then hand off to the integration facade to open, check out, check in or
 * cancel a checkout. The node listens to its local CAD file for open and close events and runs
 * them on the tree control's thread to turn the text blue or black. It also listens to
 * configuration updates, but only while it sits in a node collection. GetExpandedNode and
 * SetExpandedNode save and restore the selection and expansion of this node and its version
 * children.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.UltraWinTree;

using SYDATO.A5.EAP.Common;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.Common.Interface;

using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage
{
    /// <summary>
    /// Acts as its own listener for CAD file events and drawing entity events. The Entity it shows
    /// is the one the base class was built with, which comes from the drawing master.
    /// </summary>
    class MyDrawMasterNode : EAP.ObjectTree.TreeNodeBase,
                             ICADFileEvent,
                             IEAPDrawingEntityEvent,
                             IEAPEntityBaseEvent
    {
        #region field
        /// <summary>
        /// Source of the entity, the favorite flag and the full path strings. It is set once in the
        /// constructor. IsBorrow and FullParentPathCaption check it for null; most other members
        /// read it without a check.
        /// </summary>
        MyDrawMaster mDrawingMaster = null;
        ICADFile mLocalFile;
        /// <summary>
        /// Matches the signature of DoFileEvent, so the file event callbacks can pass DoFileEvent
        /// to Control.Invoke.
        /// </summary>
        public delegate void ThreadDelegate(string EventHandle);

        /// <summary>
        /// IsHided forces the node hidden only when this flag and IsUISpecialHided are both true;
        /// either one alone has no effect.
        /// </summary>
        internal bool IsUISpecialHidedTag = false;
        internal bool IsUISpecialHided = false;
        /// <summary>
        /// An empty string marks the caption as not yet loaded; see FullParentPathCaption.
        /// </summary>
        private string mFullParentPathCaption = string.Empty;
        private string mFullParentPathTag = string.Empty;
        private string mLocalCheckOutFileFulPath = string.Empty;
        #endregion

        /// <summary>
        /// mDrawingMaster is still null while the base constructor runs. Refresh is called only
        /// after the assignment, so any overridden member it reaches sees the master already set.
        /// </summary>
        public MyDrawMasterNode(MyDrawMaster _DrawingMaster)
            : base(_DrawingMaster.GetDrawingEntity())
        {
            this.mDrawingMaster = _DrawingMaster;
            Refresh();
            // When the master reports that its favorite was deleted, the node removes itself from
            // the tree.
            this.mDrawingMaster.OnFavoriteDelete += new EventHandler(mDrawingMaster_OnFavoriteDelete);
        }

        internal MyDrawMaster RefDrawingMaster
        {
            get { return mDrawingMaster; }
        }

        /// <summary>
        /// Tells whether the drawing appears here as a reference rather than as an owned item. It
        /// reads the Reference flag of the link between the drawing and the object named in the
        /// favorite path. The value is computed with a service call on every read, and it is read
        /// by LoadClassIcon, three menu states and the details view.
        /// </summary>
        internal bool IsBorrow
        {
            get
            {
                if (mDrawingMaster == null)
                    return false;
                string fullpathtag = mDrawingMaster.FullPathTag;
                if (fullpathtag == null || !fullpathtag.Contains("@@"))
                    return false;
                // A tag like "a|1@@5|42@@9|7" splits into "a|1", "5|42" and "9|7"; the second to
                // last segment, "5|42", names the containing object. A tag "3|7@@" also works: it
                // gives "3|7" and an empty last segment.
                string[] paths = fullpathtag.Split(new string[] { "@@" }, StringSplitOptions.None);
                if (paths == null || paths.Length < 2)
                    return false;
                int index = paths.Length;
                string[] IDs = paths[index - 2].Split(new string[] { "|" }, StringSplitOptions.None);
                // The segment must hold exactly one "|", so that it splits into a class ID and an
                // object ID; anything else counts as not borrowed.
                if (IDs.Length != 2)
                    return false;
                short classID = -1;
                int objectID = -1;
                // TryParse writes zero on failure, so a part that does not parse reaches the
                // service as 0, not as the initial -1.
                short.TryParse(IDs[0], out classID);
                int.TryParse(IDs[1], out objectID);
                // Asks the EAP service for the link between the containing object (classID,
                // objectID) and this drawing. A null result means not borrowed.
                IEAPEntityBase reveEntity = GlobalController.CurDesktopController.EAPService.RetrieveDrawingLink(classID, objectID, this.Entity.ClassID, this.Entity.ObjectID);

                bool result = false;
                // Only product, part and folder links carry the Reference flag; any other link
                // type leaves the result false.
                if (null != reveEntity)
                {
                    if (reveEntity is IEAPPrd2DrawingEntity)
                    {
                        result = (reveEntity as IEAPPrd2DrawingEntity).Reference;
                    }
                    else if (reveEntity is IEAPPart2DrawingEntity)
                    {
                        result = (reveEntity as IEAPPart2DrawingEntity).Reference;
                    }
                    else if (reveEntity is IEAPFolder2DrawingEntity)
                    {
                        result = (reveEntity as IEAPFolder2DrawingEntity).Reference;
                    }
                }
                return result;
            }
        }

        public override bool CanDragDrop
        {
            get
            {
                // Drag and drop is offered only when the CAD interface reports application type 2;
                // every other value turns it off.
                if (GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationType == 2)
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
        /// The setter moves this node's event subscription from the previous file to the new one
        /// and resets the text color. The color is black by default and blue when the new file is
        /// already open, which matches the colors DoFileEvent sets later.
        /// </summary>
        private ICADFile LocalFile
        {
            get
            {
                return mLocalFile;
            }
            set
            {
                // Unsubscribing first keeps the old file from calling back into a node that no
                // longer tracks it.
                if (null != mLocalFile)
                {
                    mLocalFile.RemoveEventHandler(this);
                }
                mLocalFile = value;
                this.ForeColor = System.Drawing.Color.Black;
                if (null != mLocalFile)
                {
                    mLocalFile.AddEventHandler(this);
                }
                if (null != mLocalFile && mLocalFile.IsOpen)
                {
                    this.ForeColor = System.Drawing.Color.Blue;
                }
            }
        }

        private void mDrawingMaster_OnFavoriteDelete(object sender, EventArgs e)
        {
            Remove();
        }

        /// <summary>
        /// Besides returning an answer, the getter sets Visible as a side effect, so reading it
        /// changes the display. The checks run in order: special hiding, then a missing entity (not
        /// hidden, Visible left as it was), then the configured file type filter, then View
        /// permission.
        /// </summary>
        public override bool IsHided
        {
            get
            {
                if (IsUISpecialHidedTag)
                {
                    if (IsUISpecialHided)
                    {
                        this.Visible = false;
                        return true;
                    }
                }
                if (null != this.Entity)
                {
                    if (GlobalController.CurDesktopController.Configuration.CheckAllowedFileType(Entity.FileType))
                    {
                        bool result = GlobalController.CurDesktopController.IntegrationFacade.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View");
                        if (result)
                        {
                            this.Visible = true;
                            return false;
                        }
                        else
                        {
                            // Without View permission, the service-wide ExpandNode flag decides:
                            // when it is set the drawing stays visible, otherwise it is hidden.
                            bool expandNode = GlobalController.CurDesktopController.IntegrationFacade.EAPService.ExpandNode;
                            if (expandNode)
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
                    else
                    {
                        this.Visible = false;
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Subscribed in OnAddedToCollection and unsubscribed in OnRemovedFromCollection, so it
        /// only runs while the node is in a collection. Event types other than the three handled
        /// here are ignored.
        /// </summary>
        private void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            if (e == EnumConfigurationEventTypes.FileType_ChangeIncIgnoreFileType)
            {
                Refresh();
            }
            else if (e == EnumConfigurationEventTypes.HistoryType_IsShowDrawingHistory)
            {
                // Reapplies visibility from IsHided when the history display setting changes. A
                // visible node makes its parent always show an expansion indicator; a hidden one
                // lets the parent work out its own indicator.
                if (!IsHided)
                {
                    this.Visible = true;
                    if (null != base.Parent)
                    {
                        base.Parent.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
                    }
                }
                else
                {
                    this.Visible = false;
                    if (null != base.Parent && base.Parent is EAP.ObjectTree.TreeNodeBase)
                    {
                        ((EAP.ObjectTree.TreeNodeBase)base.Parent).NodeAllowToExpand();
                    }
                }
            }
            else if (e == EnumConfigurationEventTypes.TreeExpand_IsAllowToExpand)
            {
                NodeAllowToExpand();
            }
        }

        /// <summary>
        /// The expand arrow follows the history display setting because this node's children are
        /// its history versions (see Children).
        /// </summary>
        public override void NodeAllowToExpand()
        {
            if (GlobalController.CurDesktopController.Configuration.IsShowDrawingHistory == true)
                base.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Always;
            else
                base.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Never;
        }

        /// <summary>
        /// Typed view of the base entity. It is null when the base entity is not a drawing; some
        /// members below check for that.
        /// </summary>
        public IEAPDrawingEntity Entity
        {
            get
            {
                return (this as EAP.ObjectTree.TreeNodeBase).Entity as IEAPDrawingEntity;
            }
        }
        /// <summary>
        /// Reads and writes go straight through to the master; ClickMenuItem sets this to false to
        /// cancel a favorite.
        /// </summary>
        public bool IsFavorite
        {
            get
            {
                return mDrawingMaster.IsFavorite;
            }
            set
            {
                mDrawingMaster.IsFavorite = value;
            }
        }
        /// <summary>
        /// Loaded from the master on first read and then cached. An empty caption from the master
        /// is fetched again on every read, because empty is the not-loaded marker.
        /// </summary>
        public string FullParentPathCaption
        {
            get
            {
                if (mFullParentPathCaption == string.Empty && mDrawingMaster != null)
                {
                    mFullParentPathCaption = mDrawingMaster.FullPathCaption;
                }
                return mFullParentPathCaption;
            }
        }
        public string FullParentPathTag
        {
            get
            {
                return mFullParentPathTag;
            }
        }
        /// <summary>
        /// Whether expansion is allowed comes from the global TreeNodeIsAllowToExpand setting, not
        /// from anything on this node.
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }
        /// <summary>
        /// Built fresh on every read from the entity's history drawings, keyed by ObjectKey.
        /// Dictionary.Add throws if two history entries share a key. A null or empty history gives
        /// an empty dictionary.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> Children
        {
            get
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                IEAPDrawingIteratorEntity[] iters = Entity.GetHistoryDrawings();
                if (iters != null && iters.Length > 0)
                {
                    foreach (IEAPDrawingIteratorEntity iter in iters)
                    {
                        result.Add(iter.ObjectKey, iter);
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Only history iterators get a node. The version whose IteratorNo equals this drawing's
        /// current IteratorNo gets a red icon border. Any other value returns null.
        /// </summary>
        public override EAP.ObjectTree.TreeNodeBase CreateNode(string key, object value)
        {
            if (value != null && value is IEAPDrawingIteratorEntity)
            {
                VersionDrawNode tmpNode = new VersionDrawNode(value as IEAPDrawingIteratorEntity);
                if ((value as IEAPDrawingIteratorEntity).IteratorNo == this.Entity.IteratorNo)
                    tmpNode.IconBorderColor = System.Drawing.Color.Red;
                return tmpNode;
            }
            return null;
        }
        /// <summary>
        /// Joins the name and the iterator number with four spaces, then trims. "Shaft" with
        /// iterator "B" shows as "Shaft    B"; an empty iterator leaves just "Shaft". Falls back to
        /// the base text when the entity is not a drawing.
        /// </summary>
        public override string LoadDisplayText()
        {
            if (null != Entity)
            {
                return (Entity.Name + "    " + Entity.IteratorNo).Trim();
            }
            else
            {
                return base.LoadDisplayText();
            }
        }
        /// <summary>
        /// Class IDs 1001 to 1004 each set ClassInfo to a localized label and pick a configured
        /// icon. Any other class ID returns null and leaves ClassInfo unchanged.
        /// </summary>
        public override System.Drawing.Image LoadClassIcon()
        {
            if (null != Entity)
            {
                System.Drawing.Image tmpImage = null;
                if (Entity.ClassID == 1001)
                {
                    ClassInfo = LangHelper.GetString("UIClassDoc");
                    tmpImage = GlobalController.CurDesktopController.Configuration.DocumentsClassIcon;
                }
                else if (Entity.ClassID == 1002)
                {
                    ClassInfo = LangHelper.GetString("UI2D");
                    tmpImage = GlobalController.CurDesktopController.Configuration.Drawing2DClassIcon;
                }
                else if (Entity.ClassID == 1003)
                {
                    ClassInfo = LangHelper.GetString("UICAPP2"); ;
                    tmpImage = GlobalController.CurDesktopController.Configuration.CappDocumentClassIcon;
                }
                else if (Entity.ClassID == 1004)
                {
                    ClassInfo = LangHelper.GetString("UI3D");
                    tmpImage = GlobalController.CurDesktopController.Configuration.Document3DClassIcon;
                }
                else
                {
                    return null;
                }
                // ClassInfo was just reassigned above, so appending the reference label here
                // cannot stack up over repeated loads. The borrow watermark is applied only when a
                // BorrowIcon is configured; otherwise the plain class icon is kept.
                if (IsBorrow)
                {
                    ClassInfo += "（" + LangHelper.GetString("UIRefrence") + "）";
                    if (GlobalController.CurDesktopController.Configuration.BorrowIcon != null)
                        tmpImage = GlobalController.GenerateWinterMark(tmpImage, GlobalController.CurDesktopController.Configuration.BorrowIcon);
                }

                return tmpImage;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Sets StateInfo along with the icon it returns. States 3 and 2 map straight to an icon;
        /// state 1 is split further into check in, check out and new. Every other case, including a
        /// null entity, falls back to the base icon.
        /// </summary>
        public override System.Drawing.Image LoadStateIcon()
        {
            if (null != Entity)
            {
                switch (Entity.State)
                {
                    case 3:
                        StateInfo = LangHelper.GetString("UIArchieve");
                        return GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                    case 2:
                        StateInfo = LangHelper.GetString("UIRelease");
                        return GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;
                    case 1:
                        {
                            if (Entity.CheckInOutState == StateExtEnum.CheckIn)
                            {
                                StateInfo = LangHelper.GetString("UIIn");
                                return GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                            }
                            else if (Entity.CheckInOutState == StateExtEnum.CheckOut)
                            {
                                // A checkout by the current user is split by computer, so the same
                                // user sees a different icon for a checkout made on another
                                // machine.
                                if (Entity.IsCheckoutByCurrentUser)
                                {
                                    if (Entity.IsCheckoutInCurrentComputer)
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
                                else
                                {
                                    // For someone else's checkout, the state text names the lock
                                    // holder as "[UserName//UserExtName]" followed by the
                                    // localized label.
                                    StateInfo = "[" + Entity.CurrentLockUser.UserName + "//" + Entity.CurrentLockUser.UserExtName + "]" + LangHelper.GetString("UIOut");
                                    return GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                                }
                            }
                            else if(Entity.CheckInOutState == StateExtEnum.New)
                            {
                                StateInfo = LangHelper.GetString("UINewDrawing");
                                return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                            }

                            // A state 1 entity with any other check in/out state ends up here and
                            // gets the base icon.
                            break;
                        }
                }
            }
            return base.LoadStateIcon();
        }
        /// <summary>
        /// This node never shows an extra icon.
        /// </summary>
        public override System.Drawing.Image LoadExtraIcon()
        {
            return null;
        }

        public string LocalCheckOutFileFulPath
        {
            get
            {
                return this.mLocalCheckOutFileFulPath;
            }
        }

        /// <summary>
        /// Sets caption, enable and visible for each named menu item from the entity's state, the
        /// current user's rights and the local file. Names not listed here are visible and enabled.
        /// </summary>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            IEAPPersonEntity user = GlobalController.CurDesktopController.EAPService.CurSysUser;
            switch (name)
            {
                case "mnuDetails":
                    visible = true;
                    if (user.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuContinuCheckOut":
                    visible = true;
                    if (user.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
                    {
                        // Open/activate is disabled only when this node's local file is already
                        // the CAD application's current file. With no local file attached, it is
                        // enabled.
                        if ((null != mLocalFile) && (mLocalFile == GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile))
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

                    // The caption offers to activate the drawing when the local file is open in
                    // CAD, and to open it otherwise.
                    if (null != mLocalFile && mLocalFile.IsOpen)
                    {
                        caption = LangHelper.GetString("UIActive");
                    }
                    else
                    {
                        caption = LangHelper.GetString("UIOpenDrawing");
                    }
                    break;
                case "mnuCheckOut":
                    visible = true;
                    // A borrowed drawing can never be checked out, checked in or have its checkout
                    // undone; all three cases test IsBorrow first.
                    if (IsBorrow)
                    {
                        enable = false;
                    }
                    else if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = Entity.CheckInOutState;
                        if (state == StateExtEnum.CheckOut)
                        {
                            enable = false;
                        }
                        else if (user.CheckAuthorizationOnBehaviorMethod(this.Entity, "VersionControl", "Checkout"))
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
                case "mnuCheckIn":
                    visible = true;
                    if (IsBorrow)
                    {
                        enable = false;
                    }
                    else if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = Entity.CheckInOutState;
                        // Check in is allowed only for a checkout made by the current user on this
                        // computer.
                        if ((state == StateExtEnum.CheckOut)
                            && (Entity.IsCheckoutByCurrentUser)
                            && (Entity.IsCheckoutInCurrentComputer))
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
                case "mnuUndoCheckOut":
                    visible = true;
                    if (IsBorrow)
                    {
                        enable = false;
                    }
                    else if (this.Entity.State == State.CheckOut)
                    {
                        StateExtEnum state = Entity.CheckInOutState;
                        // Unlike check in, undoing a checkout only needs the current user to hold
                        // it, from any computer.
                        if ((state == StateExtEnum.CheckOut)
                            && (Entity.IsCheckoutByCurrentUser))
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
                case "mnuCancelFavorite":
                    visible = true;
                    enable = true;
                    // For a non-favorite entry the item offers to delete the history entry; for a
                    // favorite it offers to cancel the favorite. ClickMenuItem follows the same
                    // split.
                    if (this.mDrawingMaster.IsFavorite == false)
                    {
                        caption = LangHelper.GetString("UIDelHistory");
                    }
                    else
                    {
                        caption = LangHelper.GetString("UICancelSC");
                    }
                    break;
                case "mnuLocateToTree":
                    visible = true;
                    enable = true;
                    // Locating needs a favorite path tag; an empty tag leaves the item visible but
                    // disabled.
                    if ("" == this.mDrawingMaster.FullPathTag)
                    {
                        enable = false;
                    }
                    // The caption depends on the type of the tree's root node: product, common
                    // folder or anything else.
                    if (base.RootNode is DesktopInitialPage.MyProductNode)
                    {
                        caption = LangHelper.GetString("UILocateProductTree");
                    }
                    else if(base.RootNode is DesktopInitialPage.MyCommonFolderNode)
                    {
                        caption = LangHelper.GetString("UILocateDocTree");
                    }
                    else
                    {
                        caption = LangHelper.GetString("UILocate");
                    }
                    break;
                case "mnuSaveDrawFile":
                    // Save, close and the separator shown with them are always hidden for this
                    // node.
                    visible = false;
                    break;
                case "toolStripSeparator2":
                    visible = false;
                    break;
                case "mnuCloseDrawFile":
                    visible = false;
                    break;
                default:
                    visible = true;
                    enable = true;
                    break;
            }
        }

        /// <summary>
        /// Runs the action for a menu item; unknown names do nothing. The open and checkout cases
        /// fill the shared desktop controller before calling the facade.
        /// </summary>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuDetails":
                    PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity, this.IsBorrow);
                    break;
                case "mnuLocateToTree":
                    {
                        // The current drawing and favorite path are stored on the shared
                        // controller before the desktop event is raised.
                        GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;
                        GlobalController.CurDesktopController.CurDrawingFavoritePath = this.mDrawingMaster.FullPathTag;
                        // The event is chosen by the type of the direct parent. A product parent
                        // also records its product and locates in the product tree, a common
                        // folder parent locates in the document tree, and anything else raises
                        // OpenOtherDirectory.
                        if (this.Parent is DesktopInitialPage.MyProductNode)
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = ((DesktopInitialPage.MyProductNode)this.Parent).Entity;
                            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.LocateToProduct);
                        }
                        else if (this.Parent is DesktopInitialPage.MyCommonFolderNode)
                        {
                            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.LocateToDocument);
                        }
                        else
                        {
                            GlobalController.CurDesktopController.DoDesktopEvent(EnumDesktopEventTypes.OpenOtherDirectory);
                        }
                        // Checked after the event: if neither the document tree tab nor the
                        // product structure tab is visible, the user gets a warning that there is
                        // nothing to locate in.
                        if (GlobalController.DocumentsTreeTab.Visible == false && GlobalController.ProductStructureTab.Visible == false)
                        {
                            MessageBox.Show(LangHelper.GetString("UILocateNoObj"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    break;
                case "mnuCancelFavorite":
                    // A non-favorite entry is deleted only after the user confirms. A favorite is
                    // simply unmarked through IsFavorite, with no prompt.
                    if (mDrawingMaster.IsFavorite == false)
                    {
                        if (MessageBox.Show(LangHelper.GetString("UIDelHistory2"), LangHelper.GetString("GlobalEAP"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            mDrawingMaster.DeleteDrawFavorite();
                        }
                    }
                    else
                    {
                        this.IsFavorite = false;
                    }
                    break;
                case "mnuUndoCheckOut":
                    if (null != Entity)
                    {
                        GlobalController.CurDesktopController.IntegrationFacade.CancelCheckout(Entity);
                    }
                    break;
                case "mnuCheckIn":
                    if (Entity != null)
                    {
                        GlobalController.CurDesktopController.IntegrationFacade.Checkin(Entity);
                    }
                    break;
                case "mnuSaveDrawFile":
                    // Saves only a dirty or new local file. A new file with no path first asks the
                    // user for one, using the CAD file filter. Cancelling the dialog breaks out of
                    // the switch, so Save is not called.
                    if (null != mLocalFile && (mLocalFile.IsDirty || mLocalFile.IsNew))
                    {
                        if (LocalFile.IsNew && (null == LocalFile.FilePath || LocalFile.FilePath == ""))
                        {
                            SaveFileDialog sfd = new SaveFileDialog();
                            sfd.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                            DialogResult result = sfd.ShowDialog();
                            if (result == DialogResult.OK)
                            {
                                LocalFile.FilePath = sfd.FileName;
                            }
                            else
                            {
                                break;
                            }
                        }
                        mLocalFile.Save();
                    }
                    break;
                case "mnuContinuCheckOut":
                    if (Entity != null)
                    {
                        GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;
                        // ProductOfCurDrawing is cleared when the parent is not a product node, so
                        // a product from an earlier action does not linger on the shared
                        // controller.
                        if (this.Parent != null && this.Parent is DesktopInitialPage.MyProductNode)
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = ((DesktopInitialPage.MyProductNode)this.Parent).Entity;
                        }
                        else
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                        }
                        GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.mDrawingMaster.FullPathCaption;
                        GlobalController.CurDesktopController.CurDrawingFavoritePath = this.mDrawingMaster.FullPathTag;
                        // All the controller fields above are written before OpenFile is called.
                        GlobalController.CurDesktopController.IntegrationFacade.OpenFile(Entity);
                    }
                    break;
                case "mnuCheckOut":
                    if (Entity != null)
                    {
                        GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;
                        if (this.Parent != null && this.Parent is DesktopInitialPage.MyProductNode)
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = ((DesktopInitialPage.MyProductNode)this.Parent).Entity;
                        }
                        else
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                        }
                        // Same preparation as the open case, then Checkout is called instead of
                        // OpenFile.
                        GlobalController.CurDesktopController.CurDrawingFavoritePath = this.mDrawingMaster.FullPathTag;
                        GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.mDrawingMaster.FullPathCaption;
                        GlobalController.CurDesktopController.IntegrationFacade.Checkout(Entity);
                    }
                    break;
                case "mnuCloseDrawFile":
                    if (null != mLocalFile)
                    {
                        mLocalFile.Close();
                    }
                    break;
                case "mnuPrintDrawing":
                    this.Entity.Print();
                    break;
                case "mnuRefreshDrawing":
                    ForceRefresh();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Deleting the node also deletes the favorite record through the master, before the base
        /// cleanup runs.
        /// </summary>
        public override void DeleteAfter()
        {
            mDrawingMaster.DeleteDrawFavorite();
            base.DeleteAfter();
        }

        /// <summary>
        /// Double click never expands or collapses the node, because allowexpand is forced to
        /// false. Without View permission nothing else happens.
        /// </summary>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            allowexpand = false;
            if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(this.Entity, "BaseBehavior", "View"))
            {
                // Nothing is done when this node's local file is already the CAD current file and
                // either the application type is not 0 or a current file exists. With no local
                // file and no current file, both sides are null and equal, so the drawing is
                // opened only when the application type is 0.
                if ((mLocalFile == GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile) && (GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationType != 0 || GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile != null))
                {
                }
                else
                {
                    if (null != Entity)
                    {
                        // Same controller preparation as the mnuContinuCheckOut menu action,
                        // followed by OpenFile.
                        GlobalController.CurDesktopController.CurDrawingEntity = this.Entity;
                        if (this.Parent != null && this.Parent is DesktopInitialPage.MyProductNode)
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = ((DesktopInitialPage.MyProductNode)this.Parent).Entity;
                        }
                        else
                        {
                            GlobalController.CurDesktopController.ProductOfCurDrawing = null;
                        }
                        GlobalController.CurDesktopController.CurDrawingFavoritePathExt = this.mDrawingMaster.FullPathCaption;
                        GlobalController.CurDesktopController.CurDrawingFavoritePath = this.mDrawingMaster.FullPathTag;
                        GlobalController.CurDesktopController.IntegrationFacade.OpenFile(Entity);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the tree control's thread through Control.Invoke. Only the open and after-close
        /// names change the color; every other event name passes through with no effect.
        /// </summary>
        private void DoFileEvent(string FileEventName)
        {
            switch (FileEventName)
            {
                case "OnFileOpen":
                    // Checks the file's actual IsOpen state, not just the event name, before
                    // coloring the text.
                    if (mLocalFile.IsOpen)
                    {
                        this.ForeColor = System.Drawing.Color.Blue;
                    }
                    break;
                case "OnFileAfterClose":
                    if (!mLocalFile.IsOpen)
                    {
                        this.ForeColor = System.Drawing.Color.Black;
                    }
                    break;
            }
        }

        #region ICADFileEvent 成员

        /// <summary>
        /// Control.Invoke runs DoFileEvent synchronously on the thread that owns the tree control,
        /// so the color change happens there whichever thread raised the event. When the node has
        /// no control, the event is dropped.
        /// </summary>
        public void OnFileOpen()
        {
            if (null != base.Control)
            {
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), new object[] { "OnFileOpen" });
            }
        }

        public void OnFileActive()
        {
        }

        /// <summary>
        /// DoFileEvent has no case for this name, so the invoke leaves the node unchanged.
        /// </summary>
        public void OnFileSave()
        {
            if (null != base.Control)
            {
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), new object[] { "OnFileSave" });
            }
        }

        /// <summary>
        /// The cancel flag is never set here, so this node never blocks a close. DoFileEvent also
        /// has no case for this name.
        /// </summary>
        public void OnFileBeforeClose(ref bool cancel)
        {
            if (null != base.Control)
            {
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), new object[] { "OnFileBeforeClose" });
            }
        }

        public void OnFileAfterClose()
        {
            if (null != base.Control)
            {
                base.Control.Invoke(new ThreadDelegate(DoFileEvent), new object[] { "OnFileAfterClose" });
            }
        }

        public void OnFileDeActive()
        {

        }
        #endregion

        #region IEAPDrawingEntityEvent 成员

        /// <summary>
        /// The before hooks leave cancel untouched, so this node never blocks check in, checkout or
        /// undo checkout.
        /// </summary>
        public void OnBeforeCheckIn(ref bool cancel)
        {
        }

        public void OnBeforeCheckOut(ref bool cancel)
        {
        }

        public void OnBeforeUndoCheckOut(ref bool cancel)
        {
        }

        /// <summary>
        /// After an open or a check in the node calls Refresh; after a checkout or an undo checkout
        /// it calls ForceRefresh.
        /// </summary>
        public void OnAfterOpen(string filepath)
        {
            Refresh();
        }

        public void OnAfterCheckIn()
        {
            Refresh();
        }

        public void OnAfterCheckOut(string filepath)
        {
            ForceRefresh();
        }

        public void OnAfterUndoCheckOut()
        {
            ForceRefresh();
        }

        /// <summary>
        /// Updates the details window only if it is already open and visible; selecting a node
        /// never opens it.
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible)
            {
                PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity, this.IsBorrow);
            }
        }
        #endregion


        /// <summary>
        /// Pairs with OnRemovedFromCollection, so the configuration subscription exists only while
        /// the node is in a collection.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
        }

        /// <summary>
        /// Detaches from the local file and from the configuration event before the base removal,
        /// so neither can call into the node after it leaves the tree. Removing with a new delegate
        /// works because delegates compare equal by target and method.
        /// </summary>
        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            if (null != LocalFile)
            {
                LocalFile.RemoveEventHandler(this);
            }
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
            base.OnRemovedFromCollection(primaryCollection);
        }

        /// <summary>
        /// Takes a snapshot of the node's text, selection and expansion. Children are recorded only
        /// when the node is expanded, and only visible VersionDrawNode children, each through its
        /// own GetExpandedNode.
        /// </summary>
        internal MyExpandedNode GetExpandedNode()
        {
            MyExpandedNode result = new MyExpandedNode();
            result.ExpandedNodeText = this.Text;
            result.ExpandedChildrenNode = new List<MyExpandedNode>();
            result.IsSelectedNode = this.Selected;
            if (base.Expanded == true)
            {
                result.IsExpandedNode = base.Expanded;
                foreach (UltraTreeNode node in base.Nodes)
                {
                    if (node.Visible == true)
                    {
                        if (node is UIEntity.VersionDrawNode)
                        {
                            result.ExpandedChildrenNode.Add(((UIEntity.VersionDrawNode)node).GetExpandedNode());
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Restores a snapshot. Selection makes this node the control's active node. Expansion is
        /// set first, and then each child's entity ObjectKey is matched against the saved
        /// children's ExpandedNodeKey.
        /// </summary>
        internal void SetExpandedNode(MyExpandedNode _ExpandedNode)
        {
            if (_ExpandedNode.IsSelectedNode == true)
            {
                this.Selected = _ExpandedNode.IsSelectedNode;
                base.Control.ActiveNode = this;
            }
            if (_ExpandedNode.IsExpandedNode == true)
            {
                base.Expanded = _ExpandedNode.IsExpandedNode;
                Dictionary<string, MyExpandedNode> mDictionary = new Dictionary<string, MyExpandedNode>(); ;
                foreach (MyExpandedNode node in _ExpandedNode.ExpandedChildrenNode)
                {
                    // The try swallows a duplicate or null key, so when keys repeat the first
                    // saved child wins and the rest are dropped.
                    try
                    {
                        mDictionary.Add(node.ExpandedNodeKey, node);
                    }
                    catch
                    {
                    }
                }
                foreach (UltraTreeNode node in base.Nodes)
                {
                    // Children that are not a TreeNodeBase or carry no entity are skipped, and so
                    // are matched children that are not a VersionDrawNode.
                    if (!(node is SYDATO.A5.EAP.ObjectTree.TreeNodeBase) || ((SYDATO.A5.EAP.ObjectTree.TreeNodeBase)node).Entity == null)
                    {
                        continue;
                    }
                    if (mDictionary.ContainsKey(((SYDATO.A5.EAP.ObjectTree.TreeNodeBase)node).Entity.ObjectKey))
                    {
                        MyExpandedNode nd = mDictionary[((SYDATO.A5.EAP.ObjectTree.TreeNodeBase)node).Entity.ObjectKey];
                        if (node is UIEntity.VersionDrawNode)
                        {
                            ((UIEntity.VersionDrawNode)node).SetExpandedNode(nd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empty: the node does nothing when a 3D file structure changes.
        /// </summary>
        public void On3DFileStructureChanged()
        {
            
        }
    }
}
