/*
 * Shows one 3D part document as a tree node, linking a CAD part file with the server-side part
 * entity that matches it, when one exists. The constructor registers the node for the file's
 * events, looks up the entity by class and object ID, and then refreshes the node. Children lists
 * the file's child drawings without duplicate paths and counts how often each path occurs, in a
 * dictionary that CreateNode reads later to mark copies. CreateNode therefore expects Children to
 * have been read first for the same keys. Menu names drive the commands and the menu states, while
 * the file and entity events trigger Refresh or ForceRefresh.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SYDATO.A5.CAD.Common;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.DesktopManager.CADUI.Properties;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.EAP.Common.Interface;
namespace SYDATO.A5.DesktopManager.CADUI.SLD3DDocumentUI
{
    /// <summary>
    /// 3D文档文件节点
    /// </summary>
    internal class SLDPartNode : TreeNodeBase, ICAD3DFileEvent, IEAPDrawingEntityEvent
    {
        /// <summary>
        /// CAD3D文档接口
        /// </summary>
        private ICAD3DPartFile mCAD3DFile = null;
        /// <summary>
        /// 重复文件列表 文件名，副本数
        /// </summary>
        private Dictionary<string, int> mDuplicateFileList = new Dictionary<string, int>();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="file">3D零件文档</param>
        internal SLDPartNode(ICAD3DPartFile file)
        {
            // Assigning through the property, not the field, registers this node as an event
            // handler on the file; the file path is the key until an entity is attached.
            CAD3DFile = file;
            this.ObjectKey = file.FilePath;
            //获取实体对象
            if (GlobalController.CurDesktopController != null && file.ClassID > 0 && file.ObjectID > 0)
            {
                // A file whose class or object ID is zero or negative is never looked up, so it
                // keeps a null entity and is shown as a new drawing.
                IEAPDrawingEntity tEntity = null;
                //获取实体对象
                tEntity = GlobalController.CurDesktopController.EAPService.GetDrawing(file.ClassID, file.ObjectID);
                // The type check also excludes null, so a looked-up drawing that is not a part
                // entity leaves Entity unset.
                if (tEntity != null && tEntity is IEAP3DSLDPartEntity)
                {
                    // Goes through the Entity setter, which replaces ObjectKey, writes the IDs
                    // back to the file and calls Refresh before the constructor's own Refresh.
                    this.Entity = tEntity as IEAP3DSLDPartEntity;
                }
            }
            Refresh();
        }
        /// <summary>
        /// CAD3D零件文档
        /// </summary>
        private ICAD3DPartFile CAD3DFile
        {
            get
            {
                return mCAD3DFile;
            }
            set
            {
                // References are compared, so assigning the same file again does nothing and the
                // handler is never registered twice.
                if (mCAD3DFile != value)
                {
                    if (mCAD3DFile != null)
                    {
                        // Detaching from the old file before replacing it stops that file from
                        // calling back into this node.
                        mCAD3DFile.RemoveEventHandler(this);
                    }
                    mCAD3DFile = value;
                    if (mCAD3DFile != null)
                    {
                        mCAD3DFile.AddEventHandler(this);
                    }
                }
            }
        }
        /// <summary>
        /// 子节点字典
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                // Copy counts are rebuilt on each read, so CreateNode always sees the counts from
                // the latest Children call.
                mDuplicateFileList.Clear();
                Dictionary<string, object> retDic = new Dictionary<string, object>();
                if (CAD3DFile != null)
                {
                    // Only child drawings are listed; for example, A.slddrw twice and B.slddrw
                    // once give two entries and counts A=2, B=1.
                    foreach (ICAD3DDrawingFile draw in CAD3DFile.ChildrenDrawings)
                    {
                        // The dictionary uses the default case-sensitive string comparison, so
                        // paths that differ only in letter case count as different files.
                        if (mDuplicateFileList.ContainsKey(draw.FilePath)) //已有一个同名文件，副本数加1
                        {
                            mDuplicateFileList[draw.FilePath]++;
                        }
                        else
                        {
                            mDuplicateFileList.Add(draw.FilePath, 1);
                            retDic.Add(draw.FilePath, draw);
                        }
                    }
                }
                return retDic;
            }
        }
        /// <summary>
        /// 根据文件名创建节点
        /// </summary>
        /// <param name="key">文件路径</param>
        /// <param name="value">值</param>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            // Chooses the node type from the runtime type of value, testing assembly first, then
            // part, then drawing; any other type yields null and gets no copy mark.
            TreeNodeBase docNode = null;
            if (value is ICAD3DAssemblyFile)
            {
                docNode = new SLDAssemblyNode(value as ICAD3DAssemblyFile);
                // Only when the new node found no entity itself and this node's entity is an
                // assembly entity are its assembly children searched for a match.
                if (docNode.Entity == null && this.Entity != null && this.Entity is IEAP3DSLDAssemblyEntity)
                {
                    IEAP3DSLDAssemblyEntity[] child = (this.Entity as IEAP3DSLDAssemblyEntity).ASMChildren;
                    for (int i = 0; i < child.Length; i++)
                    {
                        IEAP3DSLDAssemblyEntity tchild = child[i];
                        // A child matches on the same ObjectID or on a file name equal to the
                        // file's Name ignoring case; the first match wins.
                        if (((IEAP3DSLDAssemblyEntity)tchild).ObjectID == (value as ICAD3DFile).ObjectID || ((IEAP3DSLDAssemblyEntity)tchild).FileName.ToLower() == (value as ICAD3DAssemblyFile).Name.ToLower())
                        {
                            (docNode as SLDAssemblyNode).Entity = tchild;
                            break;
                        }
                    }
                }
            }
            else
                if (value is ICAD3DPartFile)
            {
                docNode = new SLDPartNode(value as ICAD3DPartFile);
                if (docNode.Entity == null && this.Entity != null && this.Entity is IEAP3DSLDAssemblyEntity)
                {
                    IEAP3DSLDPartEntity[] child = (this.Entity as IEAP3DSLDAssemblyEntity).PRTChildren;
                    for (int i = 0; i < child.Length; i++)
                    {
                        IEAP3DSLDPartEntity tchild = child[i];
                        // Same matching rule as for assemblies, applied to the part children of
                        // the assembly entity.
                        if (((IEAP3DSLDPartEntity)tchild).ObjectID == (value as ICAD3DFile).ObjectID || ((IEAP3DSLDPartEntity)tchild).FileName.ToLower() == (value as ICAD3DPartFile).Name.ToLower())
                        {
                            (docNode as SLDPartNode).Entity = tchild;
                            break;
                        }
                    }
                }
            }
            else if (value is ICAD3DDrawingFile)
            {
                docNode = new SLDDrawingNode(value as ICAD3DDrawingFile);
                // For a drawing, the referenced 2D drawings come from the assembly view of the
                // entity when it is one, otherwise from the part entity's own Ref2DDraws.
                if (docNode.Entity == null && this.Entity != null)
                {
                    IEAP3DSLDDrawingEntity[] childs = null;
                    if (this.Entity is IEAP3DSLDAssemblyEntity)
                    {
                        childs = (this.Entity as IEAP3DSLDAssemblyEntity).Ref2DDraws;
                    }
                    else if (this.Entity != null)
                    {
                        childs = this.Entity.Ref2DDraws;
                    }
                    for (int j = 0; j < childs.Length; j++)
                    {
                        IEAP3DSLDDrawingEntity tchild = childs[j];
                        // First referenced drawing matching by ObjectID or by case-insensitive
                        // name becomes the node's entity.
                        if (((IEAP3DSLDDrawingEntity)tchild).ObjectID == (value as ICAD3DFile).ObjectID || ((IEAP3DSLDDrawingEntity)tchild).FileName.ToLower() == (value as ICAD3DDrawingFile).Name.ToLower())
                        {
                            (docNode as SLDDrawingNode).Entity = tchild;
                            break;
                        }
                    }
                }
            }
            //处理副本标记信息
            if (null != docNode)
            {
                // The copy count becomes the node's extra text, for example "2" for a path listed
                // twice; the indexer throws KeyNotFoundException if Children did not record this
                // path.
                docNode.ExtraInfo = mDuplicateFileList[(value as ICAD3DFile).FilePath].ToString();
            }

            return docNode;
        }
        /// <summary>
        /// 是否允许展开节点
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Expansion follows the desktop configuration and is refused when no desktop
                // controller exists.
                return GlobalController.CurDesktopController == null ? false : GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }
        /// <summary>
        /// 响应菜单单击事件
        /// </summary>
        /// <param name="name">菜单名</param>
        public override void ClickMenuItem(string name)
        {
            IEAPEntityBase tEntity;
            string filename;
            // Dispatches on the menu item's name; names not listed here do nothing.
            switch (name)
            {
                case "mnuLocatePart":
                    CAD3DFile.Zoomfit();
                    break;
                case "mnuOpenPart":
                    this.CAD3DFile.Open();
                    break;
                case "mnuEditPart":
                    // Editing needs an open document, so the file is opened first when it is not
                    // already.
                    if (!this.CAD3DFile.IsOpen)
                    {
                        this.CAD3DFile.Open();
                    }
                    this.CAD3DFile.Edit();
                    break;
                case "mnuSavePart":
                    this.CAD3DFile.Save();
                    break;
                case "mnuDeletePart":
                    // Delete reports failure only through its return value, which this case does
                    // not read.
                    Delete();
                    break;
                case "mnuRefreshPart":
                    ForceRefresh();
                    break;
                case "mnuPartDetails":
                    PublicClass.Instance.ShowDetails(this.Entity, this.LinkEntity);
                    break;
                case "mnuPasteToPart":
                    #region 粘贴
                    // With an empty clipboard the paste ends here and nothing changes.
                    if (PublicClass.Instance.ClipBorad.HasData == false)
                    {
                        return;
                    }
                    tEntity = PublicClass.Instance.ClipBorad.Current.Data.Entity;
                    // A clipboard entity that is null or no longer exists is dropped from the
                    // clipboard instead of being pasted.
                    if (tEntity == null || tEntity.Exists() != true)
                    {
                        PublicClass.Instance.ClipBorad.Clear();
                        return;
                    }
                    if ((tEntity is IEAP3DDrawingEntity) == false)
                    {
                        // Only 3D drawing entities can be pasted; other types get a warning and
                        // stay on the clipboard.
                        MessageBox.Show(LangHelper.GetString("UI3DOnly"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    (tEntity as IEAPDrawingEntity).DownLoadFile("", false);
                    filename = (tEntity as IEAPDrawingEntity).TempFilePath;
                    // The downloaded temporary path is added only if it contains ".sldprt"
                    // anywhere, ignoring case; other 3D files are still popped from the clipboard.
                    if (filename.ToLower().Contains(".sldprt"))
                    {
                        this.CAD3DFile.AddItem(filename);
                    }
                    // The clipboard item is consumed and both the CAD file and the tree node are
                    // refreshed so the new child appears.
                    PublicClass.Instance.ClipBorad.PopupData();
                    this.CAD3DFile.Refresh();
                    this.ForceRefresh();
                    break;
                    #endregion
            }
        }
        /// <summary>
        /// 菜单状态
        /// </summary>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            IEAPDrawingEntity entity;
            SLDRootNode rNode;
            // Sets caption, enable and visible for one menu item by its name; unlisted names are
            // shown and enabled.
            switch (name)
            {
                case "mnuDeletePart":
                    visible = true;
                    enable = true;
                    entity = null;
                    // Relies on the root being an SLDRootNode; otherwise rNode is null and the
                    // next line throws.
                    rNode = this.RootNode as SLDRootNode;
                    entity = rNode.Entity;
                    // Delete is enabled only when the root's entity exists and is not checked out
                    // by another user, which overrides the enable set above.
                    if (entity != null && entity.CheckInOutState != StateExtEnum.CheckOutByOther)
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "toolStripSeparator7":
                    // These separators and the details, save and edit items are hidden for part
                    // nodes.
                    visible = false;
                    break;
                case "mnuPartDetails":
                    visible = false;
                    break;
                case "mnuSavePart":
                    visible = false;
                    break;
                case "mnuEditPart":
                    visible = false;
                    break;
                case "toolStripSeparator3":
                    visible = false;
                    break;
                case "mnuPasteToPart":
                    visible = true;
                    // Paste is enabled only for a copied (not cut) item whose parent is not this
                    // node, and only when this part has an entity not checked out by another user.
                    enable = PublicClass.Instance.ClipBorad.HasData && PublicClass.Instance.ClipBorad.Current.Data.Parent != this && PublicClass.Instance.ClipBorad.Current.ClipType == EnumClipType.Copy && Entity != null && Entity.CheckInOutState != StateExtEnum.CheckOutByOther;
                    break;
                default:
                    visible = true;
                    enable = true;
                    break;
            }
        }
        /// <summary>
        /// 加载类型图片
        /// </summary>
        /// <returns></returns>
        public override Image LoadClassIcon()
        {
            // Every part node shows the same class icon regardless of state.
            return Resources.SLDPRT.ToBitmap();
        }
        /// <summary>
        /// 加载状态图片
        /// </summary>
        /// <returns></returns>
        public override Image LoadStateIcon()
        {
            // Besides returning the icon, each branch sets StateInfo so the state text matches the
            // image.
            Image img;
            if (null != Entity)
            {
                switch (Entity.State)
                {
                    case StateEnum.Archieve:
                        StateInfo = LangHelper.GetString("UIArchieve");
                        img = GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                        break;
                    case StateEnum.Release:
                        StateInfo = LangHelper.GetString("UIRelease");
                        img = GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;
                        break;
                    case StateEnum.Edit:
                        // In edit state the icon follows the check-in/out state; unknown check
                        // states fall back to the base icon.
                        if (this.Entity.CheckInOutState == StateExtEnum.CheckIn)
                        {
                            StateInfo = LangHelper.GetString("UIIn");
                            img = GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                        }
                        else if (this.Entity.CheckInOutState == StateExtEnum.CheckOut)
                        {
                            if (this.Entity.IsCheckoutByCurrentUser == true)
                            {
                                // Checkouts by the current user are split by whether they were
                                // made on this computer.
                                if (this.Entity.IsCheckoutInCurrentComputer == true)
                                {
                                    StateInfo = LangHelper.GetString("UISelfOut");
                                    img = GlobalController.CurDesktopController.Configuration.DrawingMeLocalCheckOutIcon;
                                }
                                else
                                {
                                    StateInfo = LangHelper.GetString("UISelfOutOther");
                                    img = GlobalController.CurDesktopController.Configuration.DrawingMeOtherCheckOutIcon;
                                }
                            }
                            else
                            {
                                // If reading the lock user fails, StateInfo keeps its earlier
                                // value but the other-user checkout icon is still used.
                                try
                                {
                                    StateInfo = "[" + Entity.CurrentLockUser.UserName + "//" + Entity.CurrentLockUser.UserExtName + "]出库";
                                }
                                catch
                                {
                                }
                                img = GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                            }
                        }
                        else if (this.Entity.CheckInOutState == StateExtEnum.Create)
                        {
                            StateInfo = LangHelper.GetString("UINewDrawing");
                            img = GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                        }
                        else
                        {
                            return base.LoadStateIcon();
                        }
                        break;
                    default:
                        return base.LoadStateIcon();
                }
            }
            else
            {
                // Without an entity the node counts as a new drawing; its icon appears only when
                // the service is logged in, otherwise the image is null.
                StateInfo = LangHelper.GetString("UINewDrawing");
                if (GlobalController.CurDesktopController != null && GlobalController.CurDesktopController.EAPService != null && GlobalController.CurDesktopController.EAPService.HasLogin)
                {
                    img = GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                }
                else
                {
                    img = null;
                }
            }
            return img;
        }
        /// <summary>
        /// 加载展现文本
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            string text;
            if (null != CAD3DFile)
            {
                try
                {
                    // FileInfo.Name keeps just the file name with extension, for example
                    // "parts\a.sldprt" gives "a.sldprt".
                    text = new FileInfo(CAD3DFile.FilePath).Name;
                }
                catch (Exception)
                {
                    // If the path cannot form a FileInfo, for example an empty string, the raw
                    // path is shown instead.
                    text = CAD3DFile.FilePath;
                }
            }
            else
            {
                text = "新建零件（未命名）";
            }
            return text;
        }
        /// <summary>
        /// 加载额外信息图片
        /// </summary>
        /// <returns></returns>
        public override Image LoadExtraIcon()
        {
            return base.LoadExtraIcon();
        }

        #region IEAP3DSLDPartEntity接口属性
        public IEAP3DSLDPartEntity Entity
        {
            get
            {
                // Hides the base property with a part-typed view; a base entity of another type
                // reads as null.
                return base.Entity as IEAP3DSLDPartEntity;
            }
            set
            {
                // References are compared, so assigning the current entity again triggers no
                // refresh; a new value is assumed non-null because the next lines read from it.
                if (base.Entity != value)
                {
                    base.Entity = value;
                    this.ObjectKey = base.Entity.ObjectKey;
                    if (CAD3DFile != null)
                    {
                        // Writes the entity's identity into the CAD file so later lookups by class
                        // and object ID find it.
                        this.CAD3DFile.ClassID = base.Entity.ClassID;
                        this.CAD3DFile.ObjectID = base.Entity.ObjectID;
                    }
                    Refresh();
                }
            }
        }
        #endregion
        /// <summary>
        /// 选中节点后
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            // Highlights the part in the CAD view after the base selection handling; this assumes
            // a file is attached.
            this.CAD3DFile.HighLight();
        }

        /// <summary>
        /// 双击节点
        /// </summary>
        public override void DoubleClickNode(ref bool allowexpand)
        {
            // Double-click opens the document instead of expanding the node.
            allowexpand = false;
            if (null != mCAD3DFile)
            {
                mCAD3DFile.Open();
            }
        }




        #region ICAD3DFileEvent 成员

        /// <summary>
        /// 文件打开事件
        /// </summary>
        public void OnFileOpen()
        {

        }

        /// <summary>
        /// 文件激活事件
        /// </summary>
        public void OnFileActive()
        {

        }

        /// <summary>
        /// 文件去激活事件
        /// </summary>
        public void OnFileDeActive()
        {

        }

        /// <summary>
        /// 文件保存事件
        /// </summary>
        public void OnFileSave()
        {

        }

        /// <summary>
        /// 文件关闭前事件
        /// </summary>
        /// <param name="cancel"></param>
        public void OnFileBeforeClose(ref bool cancel)
        {

        }

        /// <summary>
        /// 文件关闭后事件
        /// </summary>
        public void OnFileAfterClose()
        {

        }

        /// <summary>
        /// 文档重命名事件
        /// </summary>
        public void On3DFileRenamed()
        {
            // A rename changes only this node's own display, so a plain Refresh is used.
            Refresh();
        }

        /// <summary>
        /// 文档刷新事件
        /// </summary>
        public void On3DFileChildrenChanged()
        {
            // A change in the child set needs ForceRefresh so the child nodes are rebuilt through
            // Children and CreateNode.
            ForceRefresh();
        }



        #endregion

        /// <summary>
        /// 能否修改文档
        /// </summary>
        /// <returns>true:可修改 false:不可修改</returns>
        private bool CanEdit()
        {
            // Returns false when there is no entity or its ClassID is 0, otherwise true unless
            // checked in; for example, a checked-out entity returns true.
            if (Entity == null || Entity.ClassID == 0)
                return false;
            return Entity.CheckInOutState != StateExtEnum.CheckIn;
        }

        /// <summary>
        /// 删除
        /// </summary>
        private bool Delete()
        {
            // Any exception from the CAD delete is caught and turned into false.
            try
            {
                this.CAD3DFile.Delete();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #region IEAPDrawingEntityEvent 成员

        /// <summary>
        /// The before-event handlers leave cancel unchanged, so check-in, checkout and undo are
        /// never blocked by this node.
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
        /// 入库后事件
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            // After check-in the state icon changes, so the node is refreshed.
            Refresh();
        }

        /// <summary>
        /// 出库后事件
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {
            // After checkout the node is rebuilt with ForceRefresh.
            ForceRefresh();
        }

        /// <summary>
        /// 撤销出库后事件
        /// </summary>
        void IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            // Undoing a checkout rebuilds the node with ForceRefresh, the same as after a
            // checkout.
            ForceRefresh();
        }

        #endregion
    }
}
