/*
 * Shows one open 3D CAD file (assembly, part or drawing) as the root of a tree control, bound to
 * an optional server drawing entity. Setting CAD3DFile subscribes the node to that file's events,
 * and setting Entity copies the entity's IDs back onto the file. Children groups the file's child
 * assemblies, parts and drawings by file path and counts repeats in mDuplicateFileList. CreateNode
 * reads those counts, so Children must be read before CreateNode is called for its keys.
 * GetMenuState decides each context-menu item's visibility and enabled state from the login and
 * check-in/out state, and ClickMenuItem carries out the chosen item. The file and entity event
 * callbacks refresh the node.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.Common.Interface;
using SYDATO.A5.Collection;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.DesktopManager.CADUI.Properties;
using SYDATO.A5.Integration.Common;
using Infragistics.Win.UltraWinTree;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace SYDATO.A5.DesktopManager.CADUI.SLD3DDocumentUI
{
    /// <summary>
    /// 树形控件中3D图形文档的根节点
    /// </summary>
    ///
    internal class SLDRootNode : TreeNodeBase, ICAD3DFileEvent, IEAPDrawingEntityEvent
    {
        //当前节点所代理的订单图文件对象
        private ICAD3DFile mCAD3DFile = null;
        //（作为装配体结构树的顶级节点时）重复文件列表，记录了重复打开的文件及其重复打开的次数
        private Dictionary<string, int> mDuplicateFileList = new Dictionary<string, int>();

        /// <summary>
        /// 构造函数，使用指定的订单图文件对象构造出一个树形控件节点对象
        /// </summary>
        /// <param name="file">订单图文件对象</param>
        public SLDRootNode(ICAD3DFile file)
        {
            // Assigning through the property rather than the field registers this node as an event
            // handler on the file. ObjectKey starts as the file path and is replaced by the
            // entity's ObjectKey if an entity is bound below.
            CAD3DFile = file;
            ObjectKey = file.FilePath;

            //如果此时已经指定了当前活动的桌面，并且当前要构造的节点是个不需要新建的节点(已经打开过的旧节点，其file的classid必大于0，表示已经指定)
            if (GlobalController.CurDesktopController != null && file.ClassID > 0 && file.ObjectID > 0)
            {
                // The server drawing is looked up only when a desktop controller exists and the
                // file already carries nonzero ClassID and ObjectID. A new file with ClassID 0
                // stays without an entity, so LoadStateIcon reports it as a new drawing.
                Entity = GlobalController.CurDesktopController.EAPService.GetDrawing(file.ClassID, file.ObjectID);
            }
            // The Entity setter refreshes only when the entity actually changes, so this call
            // makes sure the display is built even when no entity was found.
            Refresh();
        }

        #region properties

        /// <summary>
        /// 获取或设置当前节点所代理的CAD3DFile
        /// 即将CAD3DFile对象绑定到SLDRootNode对象上
        /// </summary>
        public ICAD3DFile CAD3DFile
        {
            get
            {
                return mCAD3DFile;
            }
            set
            {
                // The inequality check makes reassigning the same file a no-op, so the handler is
                // never registered twice on one file.
                if (mCAD3DFile != value)
                {
                    if (mCAD3DFile != null)
                    {
                        // Unsubscribing from the previous file stops its rename and
                        // children-changed events from refreshing this node after rebinding.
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
        /// 节点的数据源实体对象
        /// </summary>
        public new IEAPDrawingEntity Entity
        {
            get
            {
                return (base.Entity) as IEAPDrawingEntity;
            }
            set
            {
                // Only a different entity triggers the update. The node key switches to the
                // entity's ObjectKey, and the file gets the entity's ClassID and ObjectID, so a
                // node built later from this file passes the constructor's ID test and finds the
                // same entity.
                if (base.Entity != value)
                {
                    base.Entity = value;
                    base.ObjectKey = base.Entity.ObjectKey;
                    if (CAD3DFile != null)
                    {
                        CAD3DFile.ClassID = base.Entity.ClassID;
                        CAD3DFile.ObjectID = base.Entity.ObjectID;
                    }
                    Refresh();
                }
            }
        }

        #endregion

        #region Tree events

        /// <summary>
        /// Selecting the node asks the bound file to highlight itself, after the base selection
        /// handling has run.
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            CAD3DFile.HighLight();
        }

        /// <summary>
        ///再树节点上点击右键菜单出发执行的代码
        /// </summary>
        /// <param name="name"></param>
        public override void ClickMenuItem(string name)
        {
            // Items are dispatched by their menu name string, and unknown names do nothing.
            // Check-in, check-out and undo go to the integration facade with the current Entity,
            // which GetMenuState only enables for suitable states.
            switch (name)
            {
                case "mnuLocate":
                    CAD3DFile.Zoomfit();
                    break;

                case "mnuSaveAll":
                    InteratorSaveAll(Entity);
                    break;

                case "mnuCheckIn":
                    GlobalController.CurDesktopController.IntegrationFacade.Checkin(Entity);
                    break;

                case "mnuCheckOut":
                    GlobalController.CurDesktopController.IntegrationFacade.Checkout(Entity);
                    break;

                case "mnuUndoCheckOut":
                    GlobalController.CurDesktopController.IntegrationFacade.CancelCheckout(Entity);
                    break;

                case "mnuRefresh":
                    ForceRefresh();
                    break;

                case "mnuFileDetail":
                    PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
                    break;

                case "mnuPasteToRoot":
                    // Pasting from an empty clipboard returns silently.
                    if (!PublicClass.Instance.ClipBorad.HasData) return;
                    IEAPEntityBase entity = PublicClass.Instance.ClipBorad.Current.Data.Entity;
                    // An entry whose entity is gone or no longer exists is cleared, so the same
                    // stale entry cannot be pasted again.
                    if (entity == null || !entity.Exists())
                    {
                        PublicClass.Instance.ClipBorad.Clear();
                        return;
                    }

                    // Only 3D drawing entities can be pasted. Anything else shows a localized
                    // warning and stays on the clipboard.
                    IEAP3DDrawingEntity entity3D = entity as IEAP3DDrawingEntity;
                    if (entity3D == null)
                    {
                        MessageBox.Show(LangHelper.GetString("UI3DOnly"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // The entity's file is first downloaded to its temporary path, and the temp
                    // path is then added to the CAD file as a component.
                    string tempPath = (entity as IEAPDrawingEntity).TempFilePath;
                    bool suc = (entity as IEAPDrawingEntity).DownLoadFile(tempPath, false);
                    if (suc)
                    {
                        string path = (entity as IEAPDrawingEntity).TempFilePath;
                        // The extension test is a case-insensitive substring check on the path.
                        // For example, with an assembly root, "D:\w\Gear.SLDPRT" lowers to contain
                        // ".sldprt" and is added. When the root is not an assembly, the condition
                        // is never met and the format message is shown.
                        if ((CAD3DFile is ICAD3DAssemblyFile && (path.ToLower().Contains(".sldprt") || path.ToLower().Contains(".sldasm"))) ||
                            (CAD3DFile is ICAD3DAssemblyFile && path.ToLower().Contains(".sldprt")))
                        {
                            CAD3DFile.AddItem(path);
                        }
                        else
                        {
                            ExMessage.Information("您粘贴的文件格式有误，只能粘贴零件图或装配图");
                        }
                    }
                    // The early returns above (empty clipboard, missing entity, non-3D entity)
                    // leave this pop unreached. Only a paste that reached the download step
                    // consumes the clipboard entry.
                    PublicClass.Instance.ClipBorad.PopupData(); //不管是否复制成功，都执行一次Pop

                    // The file is refreshed first so that ForceRefresh, which rebuilds the
                    // children through Children, sees the newly added component.
                    CAD3DFile.Refresh();
                    ForceRefresh();
                    break;

                case "cmiGetLastDrawing":
                    // For a non-assembly entity the cast gives null and GetLastestDrawing returns
                    // at once. GetMenuState also hides this item in that case.
                    GetLastestDrawing(Entity as IEAP3DSLDAssemblyEntity);
                    break;
            }
        }

        /// <summary>
        /// 获取右键菜单中各菜单项的状态
        /// </summary>
        /// <param name="name"></param>
        /// <param name="caption"></param>
        /// <param name="enable"></param>
        /// <param name="visible"></param>
        /// <param name="menu"></param>
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Any exception while reaching the facade, such as a missing current desktop
            // controller, leaves api null. With api null, the login-dependent items below are
            // hidden.
            IIntegrationFacade api = null;
            try
            {
                api = GlobalController.CurDesktopController.IntegrationFacade;
            }
            catch
            {
            }

            switch (name)
            {
                case "mnuSaveAll":
                    // Save-all appears only for a logged-in user. When it is hidden, enable keeps
                    // whatever value the caller passed.
                    if (api != null && api.IsLogin)
                    {
                        visible = true;
                        enable = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;

                case "mnuRefresh":
                    if (api != null && api.IsLogin)
                    {
                        visible = true;
                        enable = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    break;

                case "toolStripSeparator6":
                    // This separator is always hidden on the root node.
                    visible = false;
                    break;

                case "toolStripSeparator9":
                case "toolStripSeparator11":
                    // LoadStateIcon returns null for a node with no entity while nobody is logged
                    // in, and that null hides the version-control separators and items. The call
                    // also updates StateInfo as a side effect.
                    if (LoadStateIcon() == null)
                    {
                        visible = false;
                    }
                    else if (api != null && api.IsLogin)
                    {
                        visible = true;
                    }
                    else
                    {
                        visible = false;
                    }
                    enable = true;
                    break;

                case "mnuCheckIn":
                    if (LoadStateIcon() == null)
                    {
                        visible = false;
                    }
                    else
                    {
                        visible = true;
                        enable = false;
                        // Check-in is enabled only for an Available entity that is checked out by
                        // the current user on this computer. A checkout made elsewhere cannot be
                        // checked in from here.
                        if (Entity != null && Entity.State == StateEnum.Available)
                        {
                            StateExtEnum state = Entity.CheckInOutState;
                            if (state == StateExtEnum.CheckedOut && Entity.IsCheckoutByCurrentUser && Entity.IsCheckoutInCurrentComputer)
                            {
                                enable = true;
                            }
                        }
                    }
                    break;

                case "mnuCheckOut":
                    if (LoadStateIcon() == null)
                    {
                        visible = false;
                    }
                    else
                    {
                        visible = true;
                        enable = false;
                        if (Entity != null && Entity.State == StateEnum.Available)
                        {
                            StateExtEnum state = Entity.CheckInOutState;
                            if (state != StateExtEnum.CheckedOut)
                            {
                                // Checkout needs an Available entity that is not already checked
                                // out, plus the current user's permission for the
                                // VersionControl/Checkout behavior method.
                                if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "VersionControl", "Checkout"))
                                {
                                    enable = true;
                                }
                            }
                        }
                    }
                    break;

                case "mnuUndoCheckOut":
                    if (LoadStateIcon() == null)
                    {
                        visible = false;
                    }
                    else
                    {
                        visible = true;
                        enable = false;
                        if (Entity != null && Entity.State == StateEnum.Available)
                        {
                            StateExtEnum state = Entity.CheckInOutState;
                            // Unlike check-in, undoing a checkout only requires the checkout to
                            // belong to the current user, on any computer.
                            if (state == StateExtEnum.CheckedOut && (Entity as IEAPDrawingEntity).IsCheckoutByCurrentUser)
                            {
                                enable = true;
                            }
                        }
                    }
                    break;

                case "mnuFileDetail":
                    // The details item stays hidden on the root even though ClickMenuItem still
                    // handles it.
                    visible = false;
                    break;

                case "cmiGetLastDrawing":
                    // With no entity the item is hidden and enable keeps the caller's value. With
                    // an entity, the item is both shown and enabled only for an SLD assembly
                    // entity.
                    visible = (Entity != null);
                    if (visible)
                    {
                        visible = (Entity is IEAP3DSLDAssemblyEntity);
                        enable = visible;
                    }
                    break;

                case "mnuPasteToRoot":
                    visible = true;
                    // A copied entry is pasteable only if its parent is a different node. Cut
                    // entries and checked-in roots disable the item, while an unsaved root with no
                    // entity accepts pastes.
                    enable = (PublicClass.Instance.ClipBorad.HasData                           //粘贴板中有数据，且
                              && PublicClass.Instance.ClipBorad.Current.Data.Parent != this    //粘贴的节点父节点不是菜单当前所依托于的节点，且
                              && PublicClass.Instance.ClipBorad.Current.ClipType == EnumClipType.Copy//是Copy模式
                              && (Entity == null                                                       //当前菜单依托的node的entity为null，或
                                  || Entity.CheckInOutState == StateExtEnum.CheckedOut)                //当前由菜单依托的node的entity处于CheckOut状态       
                              );
                    break;

                default:
                    // Any item not listed above is shown and enabled.
                    visible = true;
                    enable = true;
                    break;
            }
        }

        #endregion

        #region private processing Methods

        private void GetLastestDrawing(IEAP3DSLDAssemblyEntity entity)
        {
            // Returning on null keeps the recursive walk from ever starting with a null root.
            if (entity == null) return;

            InteratorGetLastestDrawing(entity, entity.TempFilePath);
        }

        private void InteratorGetLastestDrawing(IEAPDrawingEntity entity, string filePath)
        {
            // Only checked-in entities have their file downloaded. Checked-out or new entities
            // keep their local file, but their children are still visited.
            if (entity.CheckInOutState == StateExtEnum.CheckedIn)
            {
                entity.DownLoadFile(filePath, false);
            }

            List<IEAPDrawingEntity> list = new List<IEAPDrawingEntity>();
            // The walk is depth-first: an assembly recurses into its sub-assemblies and then its
            // parts, and a part recurses into its PRTChildren. A file reached through several
            // parents is visited once per path, and the walk ends only where an entity has no
            // children.
            if (entity is IEAP3DSLDAssemblyEntity)
            {
                list.AddRange((entity as IEAP3DSLDAssemblyEntity).ASMChildren);
                list.AddRange((entity as IEAP3DSLDAssemblyEntity).PRTChildren);
            }
            else if (entity is IEAP3DSLDPartEntity)
            {
                list.AddRange((entity as IEAP3DSLDPartEntity).PRTChildren);
            }

            foreach (IEAPDrawingEntity item in list)
            {
                // Each child is downloaded to its own TempFilePath, not the path passed in for the
                // parent.
                InteratorGetLastestDrawing(item, item.TempFilePath);
            }
        }

        private void InteratorSaveAll(IEAPDrawingEntity entity)
        {
            // A checked-out entity is saved through the CAD file. A null, checked-in or new entity
            // falls back to the facade's save of the current file.
            if (entity != null && entity.CheckInOutState == StateExtEnum.CheckedOut)
            {
                CAD3DFile.Save();
            }
            else
            {
                GlobalController.CurDesktopController.IntegrationFacade.SaveCurrentFile();
            }
        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// 加载根节点自身的图片
        /// </summary>
        /// <returns></returns>
        public override Image LoadClassIcon()
        {
            // Types are tested in order assembly, part, drawing. Any other file type, or no file
            // at all, uses the base class icon.
            Image img = null;
            if (CAD3DFile is ICAD3DAssemblyFile)
            {
                img = Resources.SLDASM.ToBitmap();
            }
            else if (CAD3DFile is ICAD3DPartFile)
            {
                img = Resources.SLDPRT.ToBitmap();
            }
            else if ((CAD3DFile is ICAD3DDrawingFile))
            {
                img = Resources.SLDDWG.ToBitmap();
            }
            else
            {
                img = base.LoadClassIcon();
            }
            return img;
        }

        /// <summary>
        /// 加载根节点状态图片
        /// </summary>
        /// <returns></returns>
        public override Image LoadStateIcon()
        {
            // Both the icon and the StateInfo text follow from the entity's State and then its
            // check-in/out state. For example, Available plus CheckedOut by the current user on
            // another computer gives "UISelfOutOther" and DrawingMeOtherCheckOutIcon.
            if (null != Entity)
            {
                int state = Entity.State;
                if (state == StateEnum.Obsolete)
                {
                    StateInfo = LangHelper.GetString("UIArchieve");
                    return GlobalController.CurDesktopController.Configuration.DrawingObsoleteIcon;
                }
                else if (state == StateEnum.Release)
                {
                    StateInfo = LangHelper.GetString("UIRelease");
                    return GlobalController.CurDesktopController.Configuration.DrawingReleaseIcon;
                }
                else if (state == StateEnum.Available)
                {
                    if (Entity.CheckInOutState == StateExtEnum.CheckedIn)
                    {
                        StateInfo = LangHelper.GetString("UIIn");
                        return GlobalController.CurDesktopController.Configuration.DrawingCheckInIcon;
                    }
                    else if (Entity.CheckInOutState == StateExtEnum.CheckedOut)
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
                            // The lock user's name is read inside a try. If that fails, StateInfo
                            // keeps its previous text, but the other-user checkout icon is still
                            // returned.
                            try
                            {
                                StateInfo = "[" + Entity.CurrentLockUser.UserName + "//" + Entity.CurrentLockUser.UserExtName + "]检出";
                            }
                            catch
                            { }
                            return GlobalController.CurDesktopController.Configuration.DrawingOtherCheckOutIcon;
                        }
                    }
                    else if (Entity.CheckInOutState == StateExtEnum.New)
                    {
                        StateInfo = LangHelper.GetString("UINewDrawing");
                        return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                    }
                }
            }
            else
            {
                // Without an entity, the node is always labelled a new drawing, but it gets an
                // icon only when the EAP service is logged in. The null result is what
                // GetMenuState uses to hide the version-control items.
                StateInfo = LangHelper.GetString("UINewDrawing");
                if (GlobalController.CurDesktopController != null && GlobalController.CurDesktopController.EAPService != null && GlobalController.CurDesktopController.EAPService.HasLogin)
                {
                    return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
                }
                else
                {
                    return null;
                }
            }

            // Any state combination not matched above, such as an Available entity in some other
            // check-in/out state, falls back to the base icon.
            return base.LoadStateIcon();
        }

        /// <summary>
        /// 加载根节点的文本
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            if (null != CAD3DFile)
            {
                try
                {
                    // FileInfo.Name keeps the extension, so "D:\p\Top.SLDASM" shows as
                    // "Top.SLDASM". A path that FileInfo rejects falls back to the raw FilePath
                    // string.
                    return new FileInfo(CAD3DFile.FilePath).Name;
                }
                catch (Exception)
                {
                    return CAD3DFile.FilePath;
                }
            }
            else
            {
                // A node with no file shows the fixed unnamed new-assembly caption.
                return "新建装配（未命名）";
            }
        }

        /// <summary>
        /// 获得根节点的所有子节点
        /// </summary>
        public override Dictionary<string, object> Children
        {
            get
            {
                // The counts are reset on every read, so they describe only the current
                // enumeration. CreateNode relies on them being filled by the same read.
                mDuplicateFileList.Clear();
                Dictionary<string, object> list = new Dictionary<string, object>();
                if (CAD3DFile != null)
                {
                    //装配图
                    if (CAD3DFile is ICAD3DAssemblyFile)
                    {
                        //装配图文件的子节点中通常有装配、零件，还有引用图等，所以要分开放
                        //先放入装配
                        foreach (ICAD3DAssemblyFile asm in (CAD3DFile as ICAD3DAssemblyFile).ChildrenAssembly)
                        {
                            // Only the first occurrence of a path enters the result, and later
                            // ones just raise the count. For example, a sub-assembly inserted
                            // three times yields one entry with count 3.
                            if (mDuplicateFileList.ContainsKey(asm.FilePath))
                            {
                                mDuplicateFileList[asm.FilePath] += 1;
                            }
                            else
                            {
                                mDuplicateFileList.Add(asm.FilePath, 1);
                                list.Add(asm.FilePath, asm);
                            }
                        }
                        //再放零件
                        foreach (ICAD3DPartFile part in (CAD3DFile as ICAD3DAssemblyFile).ChildrenParts)
                        {
                            // The counter is shared across all three loops, so a path already seen
                            // among the assemblies is counted again here rather than added as a
                            // part.
                            if (mDuplicateFileList.ContainsKey(part.FilePath))
                            {
                                mDuplicateFileList[part.FilePath] += 1;
                            }
                            else
                            {
                                mDuplicateFileList.Add(part.FilePath, 1);
                                list.Add(part.FilePath, part);
                            }
                        }
                        //再放引用图
                        foreach (ICAD3DDrawingFile draw in (CAD3DFile as ICAD3DAssemblyFile).ChildrenDrawings)
                        {
                            if (mDuplicateFileList.ContainsKey(draw.FilePath))
                            {
                                mDuplicateFileList[draw.FilePath] += 1;
                            }
                            else
                            {
                                mDuplicateFileList.Add(draw.FilePath, 1);
                                list.Add(draw.FilePath, draw);
                            }
                        }
                    }
                    else if (CAD3DFile is ICAD3DPartFile)
                    {
                        //零件图的子节点只有引用图
                        foreach (ICAD3DDrawingFile draw in (CAD3DFile as ICAD3DPartFile).ChildrenDrawings)
                        {
                            // A part root contributes only its referencing drawings, counted the
                            // same way as the assembly children.
                            if (mDuplicateFileList.ContainsKey(draw.FilePath))
                            {
                                mDuplicateFileList[draw.FilePath] += 1;
                            }
                            else
                            {
                                mDuplicateFileList.Add(draw.FilePath, 1);
                                list.Add(draw.FilePath, draw);
                            }
                        }
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// 在Children中每遍历到一个子子节点，就调用此函数进行"加工"，
        /// 返回的是一个TreeNodeBase的派生对象
        /// </summary>
        /// <param name="key">IDrawingFile对象的key，这里特指文件名全路径</param>
        /// <param name="value">子节点对象，类型为IDrawingFile，这个在Children函数里是确定的，是来自SLD3D文件的3D子节点</param>
        /// <returns></returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            // Each child file becomes a node of the matching type. If that node did not find its
            // own entity, it is matched against the root entity's children by ObjectID or by
            // case-insensitive file name, and the first match wins.
            TreeNodeBase node = null;
            if (value is ICAD3DAssemblyFile)
            {
                node = new SLDAssemblyNode(value as ICAD3DAssemblyFile);
                if (node.Entity == null && Entity != null && Entity is IEAP3DSLDAssemblyEntity)
                {
                    foreach (IEAP3DSLDAssemblyEntity ent in (Entity as IEAP3DSLDAssemblyEntity).ASMChildren)
                    {
                        // The name comparison lets "Gear.SLDASM" match an entity named
                        // "gear.sldasm" even when the file's ObjectID has not been set yet.
                        if ((ent.ObjectID == (value as ICAD3DAssemblyFile).ObjectID) || (ent.FileName.ToLower() == (value as ICAD3DAssemblyFile).Name.ToLower()))
                        {
                            (node as SLDAssemblyNode).Entity = ent;
                            break;
                        }
                    }
                }
            }
            else if (value is ICAD3DPartFile)
            {
                node = new SLDPartNode(value as ICAD3DPartFile);
                // Part entities are searched only under an assembly root entity, since only an
                // assembly root yields part children from Children.
                if (node.Entity == null && Entity != null && Entity is IEAP3DSLDAssemblyEntity)
                {
                    foreach (IEAP3DSLDPartEntity ent in (Entity as IEAP3DSLDAssemblyEntity).PRTChildren)
                    {
                        if ((ent.ObjectID == (value as ICAD3DPartFile).ObjectID) || (ent.FileName.ToLower() == (value as ICAD3DPartFile).Name.ToLower()))
                        {
                            (node as SLDPartNode).Entity = ent;
                            break;
                        }
                    }
                }
            }
            else if (value is ICAD3DDrawingFile)
            {
                node = new SLDDrawingNode(value as ICAD3DDrawingFile);
                if (node.Entity == null && Entity != null)
                {
                    // Drawing entities come from the root's Ref2DDraws, taken from the assembly or
                    // part interface depending on the root entity's type.
                    IEAP3DSLDDrawingEntity[] ents = null;
                    if (Entity is IEAP3DSLDAssemblyEntity)
                    {
                        ents = (Entity as IEAP3DSLDAssemblyEntity).Ref2DDraws as IEAP3DSLDDrawingEntity[];
                    }
                    else if (Entity is IEAP3DSLDPartEntity)
                    {
                        ents = (Entity as IEAP3DSLDPartEntity).Ref2DDraws as IEAP3DSLDDrawingEntity[];
                    }
                    foreach (IEAP3DSLDDrawingEntity ent in ents)
                    {
                        if ((ent.ObjectID == (value as ICAD3DDrawingFile).ObjectID) || (ent.FileName.ToLower() == (value as ICAD3DDrawingFile).Name.ToLower()))
                        {
                            (node as SLDDrawingNode).Entity = ent;
                            break;
                        }
                    }
                }
            }

            if (null != node)
            {
                // ExtraInfo receives the occurrence count, for example "3". The lookup requires
                // that Children has just recorded this path, otherwise the dictionary indexer
                // throws KeyNotFoundException.
                node.ExtraInfo = mDuplicateFileList[(value as ICAD3DFile).FilePath].ToString();
            }
            return node;
        }

        /// <summary>
        /// 是否允许根节点被展开
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Without a desktop controller the root cannot be expanded. Otherwise the
                // configuration setting decides.
                if (GlobalController.CurDesktopController == null)
                {
                    return false;
                }
                else
                {
                    return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
                }
            }
        }

        #endregion

        #region ICADFileEvent 成员

        /// <summary>
        /// Open, activate, deactivate, save and close events from the file need no action on this
        /// node.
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

        /// <summary>
        /// The cancel flag is left unchanged, so this node never blocks the file from closing.
        /// </summary>
        public void OnFileBeforeClose(ref bool cancel)
        {
        }

        public void OnFileAfterClose()
        {
        }

        public void On3DFileRenamed()
        {
            // A rename only changes the text derived from the path, so a plain Refresh is enough.
            Refresh();
        }

        public void On3DFileChildrenChanged()
        {
            // A change in the file's children needs ForceRefresh so the child list is rebuilt
            // through Children.
            ForceRefresh();
        }

        #endregion

        #region IEAPDrawingEntityEvent 成员

        /// <summary>
        /// The before-check-in, checkout and undo callbacks leave cancel untouched, so this node
        /// never vetoes those operations.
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

        void IEAPDrawingEntityEvent.OnAfterCheckIn()
        {
            // After check-in the node refreshes so its state icon and menu states follow the new
            // check-in state.
            Refresh();
        }

        void IEAPDrawingEntityEvent.OnAfterCheckOut(string filepath)
        {
            // After checkout, and after undoing it, ForceRefresh is used rather than Refresh, so
            // the node is refreshed as after a children change.
            ForceRefresh();
        }

        void IEAPDrawingEntityEvent.OnAfterUndoCheckOut()
        {
            ForceRefresh();
        }

        #endregion
    }
}
