/*
 * Represents a CAD assembly file as a tree node, binds it to a server-side assembly entity and
 * drives the node's menus and state icon from that entity. The constructor looks the entity up
 * through the desktop controller's service when the file carries positive class and object IDs.
 * CreateNode builds child nodes for sub-assemblies, parts and drawings. It matches each child to
 * the parent entity's children by object ID or by case-insensitive file name. Children must be
 * read before CreateNode, because it fills the per-path counts that CreateNode writes into
 * ExtraInfo. The node subscribes to file events through the CAD3DFile setter and refreshes on
 * renames, child changes and check-in or check-out.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.ObjectTree;
using System.Drawing;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.DesktopManager.CADUI.Global;
using Infragistics.Win.UltraWinToolbars;
using SYDATO.A5.CAD.Common;
using System.Windows.Forms;
using Msg = SYDATO.A5.EAP.Common.MessageDefine;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.Properties;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.CAD3D;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.LanguageHelper;
using StateExtEnum = SYDATO.A5.EAP.Common.StateExtEnum;

namespace SYDATO.A5.DesktopManager.CADUI.SLD3DDocumentUI
{
    class SLDAssemblyNode : TreeNodeBase, ICAD3DFileEvent, IEAPDrawingEntityEvent
    {
        /// <summary>
        /// Maps each child file path to how many times it appears among the assembly's children. It
        /// is rebuilt on every read of Children and consumed by CreateNode.
        /// </summary>
        private Dictionary<string, int> mDuplicateFileList =  new Dictionary<string, int>();

        /// <summary>
        /// The file path serves as the node key until an entity is bound; binding an entity later
        /// replaces the key with the entity's ObjectKey.
        /// </summary>
        internal SLDAssemblyNode(ICAD3DAssemblyFile file)
            : base()
        {
            CAD3DFile = file;
            ObjectKey = file.FilePath;
            // The server lookup is skipped when no desktop controller exists or either ID is zero
            // or negative, which leaves Entity null. LoadStateIcon then treats the node as a new,
            // unsaved drawing.
            if (GlobalController.CurDesktopController != null && file.ClassID > 0 && file.ObjectID > 0)
            {
                IEAPDrawingEntity entity = GlobalController.CurDesktopController.EAPService.GetDrawing(file.ClassID, file.ObjectID);
                // Only an assembly entity is accepted; a drawing of another kind under the same
                // IDs leaves Entity unset.
                if (entity !=null && entity is IEAP3DSLDAssemblyEntity)
                {
                    Entity = entity as IEAP3DSLDAssemblyEntity;
                }
            }
            // Refresh runs last so that the display text and icons reflect both the file and any
            // entity bound above.
            Refresh();
        }

        private ICAD3DAssemblyFile mCAD3DFile = null;

        /// <summary>
        /// The setter moves this node's event subscription from the old file to the new one, so it
        /// never keeps listening to a file it no longer shows. Assigning the same instance does
        /// nothing.
        /// </summary>
        private ICAD3DAssemblyFile CAD3DFile
        {
            get { return mCAD3DFile; }
            set
            {
                if (mCAD3DFile != value)
                {
                    if (mCAD3DFile != null)
                        mCAD3DFile.RemoveEventHandler(this);
                    mCAD3DFile = value;
                    if (mCAD3DFile != null)
                        mCAD3DFile.AddEventHandler(this);
                }
            }
        }

        /// <summary>
        /// Re-subscribes when the node is put back into a tree collection, pairing with the
        /// unsubscribe in OnRemovedFromCollection.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            if (null != CAD3DFile)
                CAD3DFile.AddEventHandler(this);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnRemovedFromCollection(primaryCollection);
            if (null != CAD3DFile)
                CAD3DFile.RemoveEventHandler(this);
        }



        /// <summary>
        /// Collects distinct child files keyed by path, in the order sub-assemblies, then parts,
        /// then drawings. A repeated path only raises its count. For example, if the same part path
        /// is listed three times, one entry goes into the result and mDuplicateFileList holds 3 for
        /// it.
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                // The counts are cleared on every read so they describe only the current child
                // list that CreateNode will walk.
                mDuplicateFileList.Clear();
                Dictionary<string, object> dic = new Dictionary<string, object>();
                if (null != CAD3DFile)
                {
                    foreach (ICAD3DAssemblyFile subfile in CAD3DFile.ChildrenAssembly)
                    {
                        if (mDuplicateFileList.ContainsKey(subfile.FilePath))
                        {
                            mDuplicateFileList[subfile.FilePath] += 1;
                            continue;
                        }
                        mDuplicateFileList.Add(subfile.FilePath, 1);
                        dic.Add(subfile.FilePath, subfile);
                    }
                    foreach (ICAD3DPartFile subfile in CAD3DFile.ChildrenParts)
                    {
                        if (mDuplicateFileList.ContainsKey(subfile.FilePath))
                        {
                            mDuplicateFileList[subfile.FilePath] += 1;
                            continue;
                        }
                        mDuplicateFileList.Add(subfile.FilePath, 1);
                        dic.Add(subfile.FilePath, subfile);
                    }
                    foreach (ICAD3DDrawingFile subfile in CAD3DFile.ChildrenDrawings)
                    {
                        if (mDuplicateFileList.ContainsKey(subfile.FilePath))
                        {
                            mDuplicateFileList[subfile.FilePath] += 1;
                            continue;
                        }
                        mDuplicateFileList.Add(subfile.FilePath, 1);
                        dic.Add(subfile.FilePath, subfile);
                    }
                }
                return dic;
            }
        }

        /// <summary>
        /// The parent entity's children are searched only when the new node did not already resolve
        /// its own entity from IDs in its constructor. The first match by object ID or lower-cased
        /// file name wins.
        /// </summary>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            TreeNodeBase node = null;
            if (value is ICAD3DAssemblyFile)
            {
                node = new SLDAssemblyNode(value as ICAD3DAssemblyFile);
                if(null == node.Entity && this.Entity !=null && this.Entity !=null)
                    foreach (IEAP3DSLDAssemblyEntity entity in this.Entity.ASMChildren)
                    {
                        // Either test is enough: a child with a matching name but different ID is
                        // still bound.
                        if (entity.ObjectID == (value as ICAD3DFile).ObjectID || entity.FileName.ToLower() == (value as ICAD3DAssemblyFile).Name.ToLower())
                        {
                            (node as SLDAssemblyNode).Entity = entity;
                            break;
                        }

                    }
            }
            else if (value is ICAD3DPartFile)
            {
                node = new SLDPartNode(value as ICAD3DPartFile);
                if (null == node.Entity && this.Entity != null && this.Entity != null)
                    foreach (IEAP3DSLDPartEntity entity in this.Entity.PRTChildren)
                    {
                        if (entity.ObjectID == (value as ICAD3DFile).ObjectID || entity.FileName.ToLower() == (value as ICAD3DPartFile).Name.ToLower())
                        {
                            (node as SLDPartNode).Entity = entity;
                            break;
                        }

                    }
            }
            else if (value is ICAD3DDrawingFile)
            {
                node = new SLDDrawingNode(value as ICAD3DDrawingFile);
                // Drawing children are matched against the parent's referenced 2D drawings rather
                // than against a child list.
                if (null == node.Entity)
                    if (this.Entity != null)
                    {
                        IEAP3DSLDDrawingEntity[] drawings = null;
                        if (this.Entity != null)
                            drawings = this.Entity.Ref2DDraws;
                        else if (this.Entity is IEAP3DSLDPartEntity)
                            drawings = (this.Entity as IEAP3DSLDPartEntity).Ref2DDraws;
                        foreach (IEAP3DSLDDrawingEntity entity in drawings)
                        {
                            if (entity.ObjectID == (value as ICAD3DFile).ObjectID || entity.FileName.ToLower() == (value as ICAD3DDrawingFile).Name.ToLower())
                            {
                                (node as SLDDrawingNode).Entity = entity;
                                break;
                            }
                        }
                    }
            }
            if (null != node)
            {
                // The shown count comes from the last Children read, so a path that appeared twice
                // gets ExtraInfo "2". The path must be present there, since the dictionary indexer
                // is used without a check.
                node.ExtraInfo = mDuplicateFileList[(value as ICAD3DFile).FilePath].ToString();
            }
            return node;
        }

        public override bool IsHided
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Expansion is disallowed when there is no desktop controller; otherwise the controller's
        /// configuration decides.
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                return GlobalController.CurDesktopController == null ? false
                     : GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }
        public override bool CanDragDrop
        {
            get
            {
                return base.CanDragDrop;
            }
        }

        /// <summary>
        /// Forces the expand arrow to show even before children are loaded, so the user can open
        /// the node lazily.
        /// </summary>
        public override void NodeAllowToExpand()
        {
            this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Always;
        }

        /// <summary>
        /// The setter stores the entity in the base class and adopts its ObjectKey. It also writes
        /// the entity's class and object IDs onto the file, so later file-based lookups find the
        /// same server record. It then refreshes the node; reassigning the same entity does
        /// nothing.
        /// </summary>
        public IEAP3DSLDAssemblyEntity Entity
        {
            get
            {
                return base.Entity as IEAP3DSLDAssemblyEntity;
            }
            set
            {
                if (base.Entity != value)
                {
                    base.Entity = value;
                    ObjectKey = Entity.ObjectKey;
                    if (null != CAD3DFile)
                    {
                        CAD3DFile.ClassID = Entity.ClassID;
                        CAD3DFile.ObjectID = Entity.ObjectID;
                    }



                    Refresh();
                }
            }
        }

        /// <summary>
        /// Shows just the file name. If FileInfo rejects the path, the full path is shown instead.
        /// A node without a file gets a fixed placeholder caption.
        /// </summary>
        public override string LoadDisplayText()
        {
            if (null != this.CAD3DFile)
            {
                try
                {
                    return new FileInfo(CAD3DFile.FilePath).Name;
                }
                catch (Exception)
                {
                    return CAD3DFile.FilePath;
                }
            }
            else
            {
                return "新建装配（未命名）";
            }
        }

        public override Image LoadClassIcon()
        {
            return Resources.SLDASM.ToBitmap();
        }

        /// <summary>
        /// Entity state 3 shows the archived icon and 2 the released icon. State 1 is split by
        /// check-in/out state: checked in, checked out by me here or elsewhere, checked out by
        /// another user, or newly created. Any other state or sub-state falls through to the base
        /// icon. Each branch also sets StateInfo, the text shown with the icon.
        /// </summary>
        public override Image LoadStateIcon()
        {

            if (null != Entity)
            {
                int state = Entity.State;
                if (state == 3)
                {
                    StateInfo = LangHelper.GetString("UIArchieve");
                    return GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                }

                else
                    if (state == 2)
                    {
                        StateInfo = LangHelper.GetString("UIRelease");
                        return GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;

                    }
                    else
                        if (state == 1)
                        {
                            if (Entity.CheckInOutState == StateExtEnum.StateEnvelopeItemHasCheckIn)
                            {
                                StateInfo = LangHelper.GetString("UIIn");
                                return GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                            }
                            else if (Entity.CheckInOutState == StateExtEnum.StateEnvelopeItemHasCheckOut)
                            {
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
                                    // Building the lock-owner text is allowed to fail silently;
                                    // the other-user icon is returned either way, and StateInfo
                                    // keeps its previous value on failure.
                                    try
                                    {
                                        StateInfo = "[" + Entity.CurrentLockUser.UserName + "//" + Entity.CurrentLockUser.UserExtName + "]���";
                                    }
                                    catch
                                    {
                                    }
                                    return GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                                }
                            }
                            else if (Entity.CheckInOutState == StateExtEnum.StateEnvelopeItemHasCreate)
                            {
                                StateInfo = LangHelper.GetString("UINewDrawing");
                                return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                            }

                        }
            }
            else
            {
                StateInfo = LangHelper.GetString("UINewDrawing");
                if (null != GlobalController.CurDesktopController && null != GlobalController.CurDesktopController.EAPService
                    && GlobalController.CurDesktopController.EAPService.HasLogin)
                    return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                else
                    return null;
            }
            return base.LoadStateIcon();
        }

        /// <summary>
        /// Sets caption, enabled and visible for a menu entry by name. Entries not listed stay
        /// visible and enabled.
        /// </summary>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            IEAPDrawingEntity ent = null;
            SLDRootNode root = this.RootNode as SLDRootNode;
            ent = root.Entity;
            switch (name)
            {
                // Deleting is allowed only for an entity that is checked in, so a checked-out or
                // unbound assembly cannot be removed from this menu.
                case "mnuDelAssembly":
                    {
                        visible = true;
                        if (Entity != null && Entity != null && Entity.CheckInOutState == StateExtEnum.StateEnvelopeItemHasCheckIn)
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;
                    }
                case "toolStripSeparator4":
                    {
                        visible = false;
                        break;
                    }
                case "mnuAssemblyDetails":
                    {
                        visible = false;
                        break;
                    }
                case "mnuSaveAssembly":
                    {
                        visible = false;
                        break;
                    }
                case "mnuEditAssembly":
                    {
                        visible = true;
                        enable = CanEdit();
                        break;
                    }
                case "mnuPaste":
                    {
                        visible = true;
                        // Paste needs clipboard data from a copy, not a cut, whose source parent
                        // is a different node. The target must have a bound entity that is not
                        // checked out.
                        enable =PublicClass.Instance.ClipBorad.HasData && PublicClass.Instance.ClipBorad.Current.Data.Parent != this
                            && PublicClass.Instance.ClipBorad.Current.ClipType == EnumClipType.Copy && Entity != null && Entity.CheckInOutState != StateExtEnum.StateEnvelopeItemHasCheckOut;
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
        /// Runs the action for a menu entry by name; unknown names do nothing. Most actions call
        /// CAD3DFile directly.
        /// </summary>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuLocateAssembly":
                    {
                        CAD3DFile.Zoomfit();
                        break;
                    }
                case "mnuOpenAssembly":
                    {
                        CAD3DFile.Open();
                        break;
                    }
                // Editing opens the file first if needed, since Edit is called on the already open
                // document.
                case "mnuEditAssembly":
                    {
                        if (CAD3DFile.IsOpen == false)
                            CAD3DFile.Open();
                        CAD3DFile.Edit();
                        break;
                    }
                case "mnuSaveAssembly":
                    {
                        CAD3DFile.Save();
                        break;
                    }
                case "mnuDelAssembly":
                    {
                        Delete();
                        break;
                    }
                // The file reloads its own structure before the tree node is rebuilt, so the
                // rebuilt children come from the updated file.
                case "mnuRefreshAssembly":
                    {
                        CAD3DFile.Refresh();
                        ForceRefresh();
                        break;
                    }
                case "mnuAssemblyDetails":
                    {
                        PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
                        break;
                    }
                // Paste downloads the copied server drawing to a temporary file and inserts it
                // into this assembly. A clipboard entry whose entity no longer exists is
                // discarded. A non-3D entity triggers a warning and stays on the clipboard.
                case "mnuPaste":
                    {
                        if (!PublicClass.Instance.ClipBorad.HasData)
                            break;
                        IEAPEntityBase ent = PublicClass.Instance.ClipBorad.Current.Data.Entity;
                        if (!ent.Exists())
                        {
                            PublicClass.Instance.ClipBorad.Clear();
                            break;
                        }
                        else
                            if (!(ent is IEAP3DDrawingEntity))
                            {
                                MessageBox.Show(LangHelper.GetString("UI3DOnly"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                break;
                            }
                        (ent as IEAPDrawingEntity).DownLoadFile(string.Empty, false);
                        string name2 = (ent as IEAPDrawingEntity).TempFilePath;
                        // Only paths containing a part or assembly extension, in any letter case,
                        // are inserted. Other 3D files are downloaded, but the clipboard entry is
                        // still popped.
                        if ((name2.ToLower().Contains(".sldprt") || name2.ToLower().Contains(".sldasm")))
                        {
                            CAD3DFile.AddItem(name2);
                        }
                        PublicClass.Instance.ClipBorad.PopupData();
                        CAD3DFile.Refresh();
                        ForceRefresh();
                        break;
                    }
            }
        }
	 
        /// <summary>
        /// Without a bound entity only the local file is deleted. Otherwise the user chooses: Yes
        /// deletes the server drawing and the file, and No deletes only the parent-child link on
        /// the server and then the file. Cancel returns false, and any exception also yields false.
        /// </summary>
        private bool Delete()
        {
            try
            {
                if (Entity == null)
                {
                    CAD3DFile.Delete();
                    return true;
                }
               DialogResult rs =  MessageBox.Show("确定要删除所选装配图吗？\n点击【是】删除零件图，\n点击【否】删除引用，\n点击【取消】退出。", "协同管理 ", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
               if (rs == DialogResult.Yes)
               {
                   GlobalController.CurDesktopController.IntegrationFacade.DeleteFile(Entity);
                   CAD3DFile.Delete();
               }
               else if (rs == DialogResult.No)
               {
                  // The link is looked up by the parent node's entity IDs and this entity's IDs.
                  // If no link exists, nothing is deleted, but the method still returns true.
                  IEAPEntityBase _parent = (this.Parent as TreeNodeBase).Entity;
                  IEAPEntityBase linkEntity = GlobalController.CurDesktopController.IntegrationFacade.EAPService.RetrieveDrawingLink(_parent.ClassID, _parent.ObjectID, Entity.ClassID, Entity.ObjectID);
                  if (null != linkEntity)
                  {
                      linkEntity.Delete();
                      CAD3DFile.Delete();
                  }
               }
               else
                   return false;

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Double-clicking opens the file instead of expanding the node.
        /// </summary>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            allowexpand = false;
            if (null != this.mCAD3DFile)
                this.mCAD3DFile.Open();
        }

        /// <summary>
        /// Selecting the node also highlights the assembly in the CAD view. CAD3DFile must be set
        /// here, since it is not checked for null.
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            CAD3DFile.HighLight();
        }


        /// <summary>
        /// The file open, activate, save and close events need no reaction from this node, so their
        /// handlers are empty.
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
            Refresh();
        }

        /// <summary>
        /// A change in the assembly's components goes through ForceRefresh, the same path the
        /// refresh menu uses after the file reloads its structure. A rename only calls Refresh.
        /// </summary>
        public void On3DFileChildrenChanged()
        {
            ForceRefresh();
        }

        /// <summary>
        /// Editing is allowed only for an entity with a non-zero class ID that is not in the
        /// checked-in state. Unbound or unsaved assemblies cannot be edited from the menu.
        /// </summary>
        private bool CanEdit()
        {
            if (Entity != null && Entity.ClassID != 0)
                return Entity.CheckInOutState != StateExtEnum.StateEnvelopeItemHasCheckIn;
            else
                return false;
        }




        /// <summary>
        /// The before-check-in, check-out and undo hooks never cancel the operation, and the
        /// after-open hook does nothing; only the after-events refresh the node.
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
        /// After check-in the node refreshes so the state icon and text show the new state.
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            Refresh();
        }

        /// <summary>
        /// Check-out and undo check-out go through ForceRefresh, the same path used when the
        /// assembly's children change.
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {
            ForceRefresh();
        }

        void IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            ForceRefresh();
        }
    }

}
