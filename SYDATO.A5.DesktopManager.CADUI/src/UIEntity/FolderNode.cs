/*
 * Represents one folder entity as a node in an Infragistics UltraTree and drives its behaviour in
 * the desktop. The Children getter gathers the folder's subfolders and master drawing links,
 * optionally sorting each group by class settings, and CreateNode turns those values into
 * FolderNode or MasterDrawNode children. Icon loaders read the entity's class ID and state.
 * GetMenuState decides whether each context-menu item is visible and enabled, and ClickMenuItem
 * carries out the chosen item through the entity, the integration facade and the shared
 * PublicClass clipboard. Rename commits, new-folder insertion and the saving and restoring of
 * expansion state also live here. All of it relies on the shared
 * GlobalController.CurDesktopController.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.EAP.Common;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Windows.Forms;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.UIController;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// Also implements IEAPFolderEntityEvent, so the folder entity can call back into the node
    /// after a file is attached or after check-in.
    /// </summary>
    class FolderNode : TreeNodeBase, IEAPFolderEntityEvent
    {
        #region Events
        /// <summary>
        ///        否则父类文件夹 下有一个 checkout ，当前用户，本机的文件时，就需要把图纸上的选项功能都屏蔽掉，并在执行 checkin all 時跳过。
        /// mIsCheckoutByCurrentUserCount 此变量就是判断 checkout ，当前用户，本机的文件 的个数。
        /// </summary>
        private int mIsCheckoutByCurrentUserCount = 0;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="folder">文件夹</param>
        public FolderNode(IEAPFolderEntity folder)
            : base(folder)
        {
        }

        /// <summary>
        /// The node listens for configuration changes only while it belongs to a tree collection.
        /// The matching unsubscribe in OnRemovedFromCollection stops the shared configuration
        /// object from keeping removed nodes alive and refreshing them.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            // The base bookkeeping runs first, so the node is fully attached before any
            // configuration event can reach it.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(OnConfigurationUpdateEvent);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnRemovedFromCollection(primaryCollection);
            // The method group builds a delegate equal to the one added in OnAddedToCollection, so
            // this removes that subscription.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= OnConfigurationUpdateEvent;
        }

        /// <summary>
        /// Only two event types matter here. A sort-order change re-reads Children through Refresh
        /// so the new ordering applies. An expand-permission change calls NodeAllowToExpand. Every
        /// other event type is ignored.
        /// </summary>
        void OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            if(e == EnumConfigurationEventTypes.OnTreeNodeOrderChanged)
            {
                Refresh();
            }
            else if(e == EnumConfigurationEventTypes.OnTreeNodeIsAllowToExpandChanged)
            {
                NodeAllowToExpand();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// 文件夹
        /// </summary>
        public IEAPFolderEntity Entity
        {
            get
            {
                // The "as" cast yields null when the base entity is not an IEAPFolderEntity, so
                // callers that use Entity assume a folder entity was passed to the constructor.
                return base.Entity as IEAPFolderEntity;
            }
        }
        /// <summary>
        /// 节点是否允许展开标志
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // The value is read live from the configuration on every access, so a later
                // OnTreeNodeIsAllowToExpandChanged event takes effect without the node caching
                // anything.
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand;
            }
        }
        /// <summary>
        /// 所有子项
        /// </summary>
        public override Dictionary<string, object> Children
        {
            // Builds the child map from scratch on each read. Subfolders are added first, then
            // drawing links, and each group is sorted on its own by the "folder" or "drawing"
            // class settings.
            get
            {
                //排序检查
                bool bCheckSort = false;
                // nf selects which set of class settings to load. It is 1 when the active desktop
                // control is a DesktopProductStructure and 0 otherwise, and the same value is used
                // for the drawing settings further down.
                int nf = 0;

                if (GlobalController.CurDesktopController.CurDesktopControl is DesktopProductStructure)
                {
                    nf = 1;
                }

                ClassSetting cs = PublicClass.Instance.GetClassCfg("folder", nf);

                List<string> sortitem = new List<string>();
                List<int> order = new List<int>();

                // Collects the attributes checked in the menu into two parallel lists that share
                // an index. Example: items A (checked, order 1), B (unchecked) and C (checked,
                // order 0) give sortitem [A, C] and order [1, 0]. If nothing is checked, no sort
                // runs and the order returned by Entity.Children is kept.
                for (int ii = 0; ii < cs.Items.Count; ii++)
                {
                    if (cs.Items[ii].CheckedInMenu)
                    {
                        sortitem.Add(cs.Items[ii].AttrName);
                        order.Add(cs.Items[ii].SortOrder);

                        bCheckSort = true;
                    }
                }

                Dictionary<string, object> d = new Dictionary<string, object>();

                #region 子项文件夹
          
                IEAPFolderEntity[] children = Entity.Children;

                //如果要进行排序检查
                if(bCheckSort)
                {
                    // mySortClass receives the ForceSort flag and the parallel arrays. Array.Sort
                    // then reorders the array returned by Entity.Children in place.
                    mySortClass m1 = new mySortClass(cs.ForceSort, sortitem.ToArray(), order.ToArray());
                    Array.Sort(children, m1);
                }

                foreach (IEAPFolderEntity f in children)
                {
                    // Entries are keyed by ObjectKey. Dictionary.Add throws on a repeated key, and
                    // that includes a drawing link whose key equals a folder's key, because both
                    // groups share this map.
                    d.Add(f.ObjectKey, f);
                }

                #endregion

                #region 处理图纸对象

                bool bCheckSortFile = false;

                // Drawing links are sorted with the "drawing" class settings, using the same nf as
                // the folders.
                ClassSetting cs1 = PublicClass.Instance.GetClassCfg("drawing", nf);

                List<string> sortitem1 = new List<string>();
                List<int> order1 = new List<int>();

                // Same collection step as for folders, giving parallel attribute and order lists
                // for drawings.
                for (int ii = 0; ii < cs1.Items.Count; ii++)
                {
                    if (cs1.Items[ii].CheckedInMenu)
                    {
                        sortitem1.Add(cs1.Items[ii].AttrName);
                        order1.Add(cs1.Items[ii].SortOrder);

                        bCheckSortFile = true;
                    }
                }

                // Each CompositeEntity wraps a link. The map stores the Link object itself, not
                // the composite, so CreateNode later receives the link.
                CompositeEntity[] files = Entity.GetAllMasterDrawingLink();

                //如果要进行排序检查
                if (bCheckSortFile)
                {
                    mySortClass m1 = new mySortClass(cs1.ForceSort, sortitem1.ToArray(), order1.ToArray());
                    Array.Sort(files, m1);
                }

                foreach (CompositeEntity entity in files)
                {
                    d.Add(entity.Link.ObjectKey, entity.Link);
                }
                #endregion

                return d;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Turns a value taken from Children into a child node. A folder entity becomes a
        /// FolderNode. A folder-to-drawing link becomes a MasterDrawNode built from the link's
        /// Drawing together with the link itself. Any other value returns null.
        /// </summary>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            if (value is IEAPFolderEntity)
            {
                return new FolderNode(value as IEAPFolderEntity);
            }
            else if (value is IEAPFolder2DrawingEntity)
            {
                return new MasterDrawNode(((IEAPFolder2DrawingEntity)value).Drawing, value as IEAPEntityBase);
            }
            return null;
        }

        public override string LoadDisplayText()
        {
            return Entity.Name;
        }

        /// <summary>
        /// Sets ClassInfo to a localized class name as a side effect and returns the matching
        /// configured icon. For class IDs other than 1006, 1007 and 3278, or when Entity is null,
        /// it returns null and leaves ClassInfo untouched.
        /// </summary>
        public override Image LoadClassIcon()
        {
            if (Entity != null)
            {
                if (Entity.ClassID == 1006)
                {
                    ClassInfo = LangHelper.GetString("GlobalFolder");
                    return GlobalController.CurDesktopController.Configuration.FolderEntityIcon;
                }
                else if (Entity.ClassID == 1007)
                {
                    ClassInfo = LangHelper.GetString("Global3DFolder");
                    return GlobalController.CurDesktopController.Configuration.Folder3DEntityIcon;
                }
                else if (Entity.ClassID == 3278)
                {
                    ClassInfo = LangHelper.GetString("GlobalProductFolder");
                    return GlobalController.CurDesktopController.Configuration.FolderOfProductEntityIcon;
                }
            }

            return null;
        }

        /// <summary>
        /// The branches are checked in order. An entity that does not exist yet but already has a
        /// non-zero ObjectID gets red text and the new-drawing icon, and StateInfo is not set.
        /// Otherwise a released entity gets the release icon, and everything else gets the design
        /// icon, including a non-existing entity whose ObjectID is 0.
        /// </summary>
        public override Image LoadStateIcon()
        {
            if (Entity.Exists() == false && Entity.ObjectID != 0)
            {
                ///新建文件
                ForeColor = Color.Red;
                return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
            }
            else if (Entity.State == StateEnum.Release)
            {
                StateInfo = LangHelper.GetString("UIRelease");
                return GlobalController.CurDesktopController.Configuration.FolderReleaseIcon;
            }
            else
            {
                StateInfo = LangHelper.GetString("UIUnRelease");
                return GlobalController.CurDesktopController.Configuration.FolderDesignIcon;
            }
        }

        /// <summary>
        /// 获得菜单的状态
        /// </summary>
        /// <param name="name">菜单名称</param>
        /// <param name="caption">菜单标题</param>
        /// <param name="enable">是否可实用</param>
        /// <param name="visible">是否可见</param>
        /// <param name="menu">ToolStripMenu</param>

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            //当前用户
            IEAPPersonEntity currentUser = GlobalController.CurDesktopController.EAPService.CurSysUser;
            // Every item starts visible and enabled. The cases below only override these values,
            // so any name not matched stays visible and enabled, and caption and menu stay
            // unchanged unless a case sets them.
            visible = true;
            enable = true;
            bool bComputerType = false;

            // Product folders (IEAPFolderOfProductEntity) set bComputerType. This hides cut, copy,
            // delete and rename and two separators, and hides details for a product folder with no
            // positive ObjectID.
            if (Entity is IEAPFolderOfProductEntity == true)
            {
                bComputerType = true;
            }

            switch (name)
            {
                ///新建3D文件
                case "mnuNew3DFolder":
                    // A 3D folder hides this item, but enable is still computed from
                    // AllowNew3DFolder below.
                    if (Entity is IEAP3DFolderEntity == true)
                    {
                        visible = false;
                    }
                    if (((IEAPFolderEntity)Entity).AllowNew3DFolder() == true)
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuFolderDetails":
                case "mnuDetails":
                    // Example: a product folder with ObjectID 0 is hidden and enable keeps its
                    // default of true. An ordinary folder, or a product folder with a positive
                    // ObjectID, is shown, and View authorization then decides enable.
                    visible = (bComputerType == false || Entity.ObjectID > 0);
                    if (visible == false)
                    {
                        //do nothing.
                    }
                    else
                    {
                        if (currentUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View") == true)
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                    }
                    break;

                //新建文件
                case "mnuNewFileInFolder":
                case "mnuNewDrawing":
                case "mnuChooseExistFileInFolder":
                    {
                        // When a CAPP facade is present, permission comes from
                        // AllowNewCAPPDrawing; otherwise from AllowNew2DDrawing. The current-file
                        // items at 480 use the same rule.
                        if (GlobalController.CurDesktopController.IntegrationCAPPFacade != null)
                        {
                            if (Entity.AllowNewCAPPDrawing() == true)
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
                            if (Entity.AllowNew2DDrawing() == true)
                            {
                                enable = true;
                            }
                            else
                            {
                                enable = false;
                            }
                        }
                        break;
                    }

                ///新建子文件夹
                case "mnuNewSubFolder":
                    if (((IEAPFolderEntity)Entity).AllowNewSubFolder() == true)
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                ///剪切
                case "mnuCutFolder":

                    if (bComputerType == true)
                    {
                        visible = false;
                        break;
                    }

                    // Cut needs three things: Cut authorization, a TreeNodeBase parent, and a
                    // state no later than Edit in StateEnum order. The parent condition matters
                    // because pasting a cut item casts the clipboard item's Parent to TreeNodeBase
                    // to get the source folder.
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "ClipBoardBehavior", "Cut") == true)
                    {
                        if (base.Parent != null && base.Parent is TreeNodeBase)
                        {
                            enable = true;
                            if (Entity.State > StateEnum.Edit)
                            {
                                enable = false;
                            }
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
                ///复制
                case "mnuCopyFolder":

                    if (bComputerType == true)
                    {
                        visible = false;
                        break;
                    }

                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "ClipBoardBehavior", "Copy") == true)
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                ///粘贴
                case "mnuPasteFolder":
                    // Paste is enabled only when the clipboard holds data, this folder's state is
                    // no later than Edit, and the paste is not a class 1006 entity going into a
                    // class 1007 folder. Example: target 1007 with source 1006 gives false.
                    // Visibility then mirrors enable, so the item is hidden whenever it cannot be
                    // used.
                    enable = PublicClass.Instance.ClipBorad.HasData && Entity.State <= StateEnum.Edit && (Entity.ClassID != 1007 || PublicClass.Instance.ClipBorad.Current.Data.Entity.ClassID != 1006);
                    visible = enable;
                    break;
                case "mnuDelFolder":
                    if (bComputerType == true)
                    {
                        visible = false;
                        break;
                    }

                    // Delete needs Delete authorization, and it is disabled once the state is past
                    // Edit, even when authorized.
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "Delete") == true)
                    {
                        enable = true;
                        if (Entity.State > StateEnum.Edit)
                        {
                            enable = false;
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                ///修改属性
                case "mnuRenameFolder":
                    if (bComputerType == true)
                    {
                        visible = false;
                        break;
                    }

                    // Rename follows the same pattern with Edit authorization. The state check
                    // runs after authorization, so a state past Edit overrides a granted
                    // permission.
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "Edit") == true)
                    {
                        enable = true;
                        if (Entity.State > StateEnum.Edit)
                        {
                            enable = false;
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    visible = true;
                    break;
                ///套用2d模版新建文件
                case "mnuNewFileFromTemplate":
                case "mnuNewFileFromTemplateInFolder":
                    {
                        // In CAPP mode the template items are hidden and disabled, and the
                        // drop-down is not rebuilt.
                        if (GlobalController.CurDesktopController.IntegrationCAPPFacade != null)
                        {
                            visible = false;
                            enable = false;
                            break;
                        }

                        if (Entity.AllowNew2DDrawing() == true)
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }

                        //以模板文件构造子菜单
                        ToolStripMenuItem mnuTmp = menu as ToolStripMenuItem;
                        if (mnuTmp != null)
                        {
                            // The drop-down is cleared each time the menu state is queried. This
                            // keeps template entries and their Click handlers from piling up
                            // across repeated openings.
                            mnuTmp.DropDownItems.Clear();
                        }

                        if (enable == true)
                        {
                            if (mnuTmp != null)
                            {
                                // Each template path is resolved to an ICADFile. The item shows
                                // the file name, and ToolTipText holds the full path, which
                                // OnNewFileFromTemplateMenuClick reads back later.
                                string[] templateFiles = GlobalController.CurDesktopController.IntegrationFacade.EAPService.GetTemplateFiles();
                                foreach (string templateFile in templateFiles)
                                {
                                    ICADFile file = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.GetFileByName(templateFile);
                                    ToolStripItem mnuTmpItem = mnuTmp.DropDownItems.Add(file.Name);
                                    mnuTmpItem.ToolTipText = file.FilePath;
                                    mnuTmpItem.Click += new EventHandler(OnNewFileFromTemplateMenuClick);
                                }
                            }
                            // The item stays enabled only if at least one template entry was
                            // added. Example: an empty template list disables it even when a new
                            // 2D drawing is allowed.
                            enable = mnuTmp.DropDownItems.Count > 0;
                        }
                        break;

                    }
                case "mnuChooseCurrentFileInFolder":
                case "mnuChooseCurrentFile":
                    {

                        if (GlobalController.CurDesktopController.IntegrationCAPPFacade != null)
                        {
                            if (Entity.AllowNewCAPPDrawing() == true)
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
                            if (Entity.AllowNew2DDrawing() == true)
                            {
                                enable = true;
                            }
                            else
                            {
                                enable = false;
                            }
                        }

                        // When disabled, the caption shows the UICurrentOpen text followed by a
                        // fixed placeholder in place of a file name.
                        if (enable == false)
                        {
                            caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", "无");
                            break;
                        }
                        else
                        {
                            //取得当前二维窗口中编辑的文件
                            ICADFile file = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile;

                            // Only a current CAD file that is non-null and open keeps the item
                            // enabled. Its path becomes the tooltip and its name goes into the
                            // caption. Otherwise the item is disabled with the placeholder
                            // caption.
                            if (file != null && file.IsOpen == true)
                            {
                                menu.ToolTipText = file.FilePath;
                                caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", file.Name);
                            }
                            else
                            {
                                enable = false;
                                caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", "无");
                            }
                            break;
                        }
                    }
                case "mnuCheckInAll":
                    // Check-in-all is always hidden for folder nodes, although ClickMenuItem still
                    // handles the name.
                    visible = false;
                    break;
                case "mnuImportLocalFolders":
                    enable = false;
                    // Import needs InputFolder authorization, and it is disabled again for a
                    // released folder because the release check runs last.
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDocumentBehavior", "InputFolder") == true)
                    {
                        enable = true;
                    }
                    if (Entity.State == StateEnum.Release)
                    {
                        enable = false;
                    }
                    break;
                case "mnuExport2DDrawings0":
                case "mnuExport2DDrawings":

                    enable = false;
                    // 2D export depends only on LotOutputDrawing authorization. Folder state is
                    // not checked.
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotOutputDrawing") == true)
                    {
                        enable = true;
                    }
                    break;
                case "mnuExport3DDrawings0":
                case "mnuExport3DDrawings":
                    {
                        visible = true;

                        // 3D export is always visible and enabled by LotOutput3D authorization
                        // alone.
                        if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandle3DDocumentBehavior", "LotOutput3D") == true)
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;

                    }
                case "mnuExportCAPPDocuments":
                    {
                        visible = true;

                        // CAPP document export is enabled only with LotOutputCapp authorization.
                        if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotOutputCapp") == true)
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                        break;

                    }
                ///打印工艺
                case "mnuPrintDrawings":
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotPrintDrawing") == true)
                    {
                        enable = true;
                        // Even when authorized, printing is disabled for a class 3278 folder whose
                        // ObjectID is 0.
                        if (Entity == null || (Entity.ClassID == 3278 && Entity.ObjectID == 0))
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
                    break;
                case "mnuPrintCXPFile":
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotPrintCapp") == true)
                    {
                        enable = true;
                        // Same rule as drawing printing, but gated by LotPrintCapp authorization.
                        if (Entity == null || (Entity.ClassID == 3278 && Entity.ObjectID == 0))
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
                    break;

                // These two separators are always hidden on folder menus.
                case "toolStripSeparator19":
                case "toolStripSeparator21":
                    visible = false;
                    break;
                case "toolStripSeparator20":
                case "toolStripSeparator12":
                    // These separators sit among the items that product folders hide, so they
                    // follow bComputerType.
                    if (bComputerType == true)
                    {
                        visible = false;
                    }
                    else
                    {
                        visible = true;
                    }

                    break;

                // Link copying, opening in the external manager and the properties item are always
                // hidden for folders.
                case "mnuCopyFolderLink":
                    visible = false;
                    break;
                case "mnuOpenFolderInEDM":
                    visible = false;
                    break;
                case "mnuFolderProperties":
                    visible = false;
                    break;

            }
        }

        /// <summary>
        /// 检查checkinall 权限
        /// </summary>
        /// <param name="_TreeNode"></param>
        /// <returns></returns>
        private bool CheckAuthorizationOnCheckInAll(TreeNodeBase _TreeNode)
        {
            IEAPPersonEntity currentUser = GlobalController.CurDesktopController.EAPService.CurSysUser;
            // Walks the subtree depth first through visible nodes only. The first drawing checked
            // out by the current user on this computer sets the instance counter to 1 and the walk
            // goes on. A later such drawing finds the counter above 0 and returns true. The
            // counter is not reset here, so it carries over between calls on the same node.
            if ((_TreeNode is MasterDrawNode) && _TreeNode.Entity != null)
            {
                // Assumes the entity of a MasterDrawNode is an IEAPDrawingEntity; the cast throws
                // otherwise.
                IEAPDrawingEntity entityDrawing = (IEAPDrawingEntity)_TreeNode.Entity;
                if (entityDrawing.IsCheckoutByCurrentUser == true && entityDrawing.IsCheckoutInCurrentComputer == true)
                {
                    if (mIsCheckoutByCurrentUserCount > 0)
                    {
                        return true;
                    }
                }
                if (entityDrawing.IsCheckoutByCurrentUser == true && entityDrawing.IsCheckoutInCurrentComputer == true)
                {
                    mIsCheckoutByCurrentUserCount = 1;
                }
            }

            // Hidden child nodes and their whole subtrees are skipped.
            foreach (var node in _TreeNode.Nodes)
            {
                if (node.Visible && CheckAuthorizationOnCheckInAll((TreeNodeBase)node))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 当新建文件菜单中的菜单项Click时，构造新文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnNewFileFromTemplateMenuClick(object sender, EventArgs e)
        {
            // Reads the template path stored in ToolTipText by GetMenuState and trims it. A blank
            // path or a file that no longer exists does nothing, with no message shown.
            ToolStripItem tsmiMenu = sender as ToolStripItem;

            if (null != tsmiMenu)
            {
                if (tsmiMenu.ToolTipText != null && tsmiMenu.ToolTipText.ToString().Trim() != "")
                {
                    string strFilePath = tsmiMenu.ToolTipText.ToString().Trim();

                    if (System.IO.File.Exists(strFilePath))
                    {
                        //获得新文件存储位置所在的目录
                        GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath;

                        // As in ClickMenuItem, the facade's NewFileLocationFullPath is assigned
                        // right before NewFileToFolder is called for this folder.
                        GlobalController.CurDesktopController.IntegrationFacade.NewFileToFolder(strFilePath, Entity);
                    }
                }
            }
        }

        /// <summary>
        /// 树节点所在的全路径
        /// </summary>
        public string TreeNodeFullPath
        {
            // Example: a root with key R, a child F1 and this node F2 give "R@@F1@@F2", returned
            // as "DocumentTree@|@R@@F1@@F2". Under a ProductNode root,
            // GlobalController.CurProductNodeFullPath is placed between the prefix and the keys
            // with no separator added.
            get
            {
                string strFullPath = string.Empty;
                //获得当前树中的Key，用于获得附加模型的全路径
                GetTreeNodeFullPath(this, ref strFullPath);

                if (this.RootNode is ProductNode)
                {
                    strFullPath = "ProductTree@|@" + GlobalController.CurProductNodeFullPath + strFullPath;
                }
                else
                {
                    strFullPath = "DocumentTree@|@" + strFullPath;
                }

                return strFullPath;
            }
        }

        /// <summary>
        /// 递归搜索获得树节点的全路径
        /// </summary>
        /// <param name="_CurTreeNode"></param>
        /// <param name="_FullPath"></param>
        private void GetTreeNodeFullPath(TreeNodeBase _CurTreeNode, ref string _FullPath)
        {
            // Recurses to the root before appending, so ancestors appear on the left. The root,
            // which has no parent, overwrites the path with its own key, and each level below
            // appends "@@" and its ObjectKey.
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

        /// <summary>
        /// 鼠标右键单击后的菜单处理
        /// </summary>
        /// <param name="name"></param>
        public override void ClickMenuItem(string name)
        {
           
            // Performs the action for a clicked context-menu item. Names not listed are ignored.
            // Enable and visibility are not re-checked here; that gating is done by GetMenuState.
            switch (name)
            {
                case "mnuNewFileInFolder":
                case "mnuNewFile":
                    
                    //获得新文件存储位置所在的目录
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath;

                    // An empty template path requests a blank new file; the template menu passes a
                    // real path instead.
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileToFolder("", Entity);
                    
                    break;
                case "mnuChooseCurrentFileInFolder":
                case "mnuChooseCurrentFile":
                    {
                        // The CAD application is disabled while the current file is attached to
                        // this folder and re-enabled afterwards.
                        GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                        GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath;

                        //只在浏览器上来看既附加本地文件，暂不允许挂接文件夹
                        GlobalController.CurDesktopController.IntegrationFacade.AttachFileToTargetEntity(GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile, Entity, false);

                        GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                        break;
                    }
                case "mnuChooseExistFileInFolder":
                case "mnuChooseExistFile":
                    // The CAD application stays disabled across both modal dialogs and all saves,
                    // and is re-enabled once at the end whatever the dialogs returned.
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    System.Windows.Forms.OpenFileDialog fileDialogLocal = new System.Windows.Forms.OpenFileDialog();
                    fileDialogLocal.FileName = "";
                    fileDialogLocal.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                    fileDialogLocal.Multiselect = true;
                    System.Windows.Forms.DialogResult fileDlgResult = fileDialogLocal.ShowDialog();
                    // Cancelling either the file dialog or the save-type dialog saves nothing.
                    if (fileDlgResult == System.Windows.Forms.DialogResult.OK)
                    {
                        //打开类型选择对话框
                        frmSaveType pfrmSaveType = new frmSaveType();
                        System.Windows.Forms.DialogResult rt = pfrmSaveType.ShowDialog();

                        if (rt == DialogResult.OK)
                        {
                            // DefaultDrawType is swapped for the chosen save type only while the
                            // selected files are saved, then restored, so later saves use the
                            // previous default.
                            int oldSaveType = GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType;
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = pfrmSaveType.SaveType;
                            foreach (string str in fileDialogLocal.FileNames)
                            {
                                GlobalController.CurDesktopController.IntegrationFacade.SaveToFolder(str, Entity);
                            }

                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = oldSaveType;
                        }
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuDelFolder":
                    Entity.Delete();
                    break;
                case "mnuRenameFolder":
                    // Only starts in-place editing; the new name is committed in
                    // OnAfterNodeTextEdit.
                    BeginEdit();
                    break;
                case "mnuNew3DFolder":
                    {
                        // Expanding first keeps the new child visible. The entity from
                        // NewFolder(1007) is not attached to any parent yet; OnAfterNodeTextEdit
                        // inserts it through InsertToParent once a name is committed.
                        Expanded = true;
                        IEAPFolderEntity newFolder = (IEAPFolderEntity)GlobalController.CurDesktopController.EAPService.NewFolder(1007);
                        newFolder.Name = "NewFolder";
                        FolderNode eapNodeData = new FolderNode(newFolder);
                        this.Nodes.Add(eapNodeData);
                        // Moves drawing nodes back after the new folder node, so folders stay
                        // ahead of drawings.
                        ReLoadFolderChildrenNodes();
                        Override.ShowExpansionIndicator = ShowExpansionIndicator.Default;
                        // Editing starts on the new node; the edit commit or its removal decides
                        // whether the folder is kept.
                        eapNodeData.BeginEdit();
                        break;
                    }
                case "mnuNewSubFolder":
                    {
                        Expanded = true;
                        // Same flow as the 3D folder case, but the entity comes from this folder's
                        // CreateChildFolder.
                        IEAPFolderEntity newFolder = Entity.CreateChildFolder();
                        newFolder.Name = "NewFolder";
                        FolderNode eapNodeData = new FolderNode(newFolder);
                        this.Nodes.Add(eapNodeData);
                        ReLoadFolderChildrenNodes();
                        Override.ShowExpansionIndicator = ShowExpansionIndicator.Default;
                        eapNodeData.BeginEdit();
                        break;
                    }
                case "mnuRefreshFolder":
                    ForceRefresh();
                    break;
                case "mnuCutFolder":
                    // Cut and copy store this node itself on the clipboard. Paste later reads the
                    // node's Entity and its Parent.
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Cut, this));
                    break;
                case "mnuCopyFolder":
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Copy, this));
                    break;
                case "mnuPasteFolder":
                    if (!PublicClass.Instance.ClipBorad.HasData)
                    {
                        break;
                    }
                    // A clipboard entity that is null or no longer exists clears the whole
                    // clipboard and pastes nothing.
                    IEAPEntityBase pasteEntity = PublicClass.Instance.ClipBorad.Current.Data.Entity;
                    if (pasteEntity == null || !pasteEntity.Exists())
                    {
                        PublicClass.Instance.ClipBorad.Clear();
                        break;
                    }
                    // Pasting back into the folder the item came from shows a warning and changes
                    // nothing.
                    if (PublicClass.Instance.ClipBorad.Current.Data.Parent == this)
                    {
                        MessageBox.Show(LangHelper.GetString("UICannotPaste"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        break;
                    }
                    EnumClipType clipType = PublicClass.Instance.ClipBorad.Current.ClipType;
                    switch (clipType)
                    {
                        case EnumClipType.Copy:
                            bool bResult1 =  Entity.CopyToMe(pasteEntity);//获取到权限的判断
                            break;
                        case EnumClipType.Cut:
                            // The source folder is found through the clipboard node's parent. On
                            // success the source node is removed from the tree; on failure the
                            // item is popped from the clipboard at once.
                            bool bResult2 = Entity.CutToMe(pasteEntity, ((TreeNodeBase)PublicClass.Instance.ClipBorad.Current.Data.Parent).Entity);//获取到权限的判断
                            if (!bResult2)
                            {
                                PublicClass.Instance.ClipBorad.PopupData();
                            }
                            else
                            {
                                PublicClass.Instance.ClipBorad.Current.Data.Remove();
                            }
                            break;
                        case EnumClipType.Reference:
                            // A reference is refused when any child node already holds the same
                            // entity instance. The return skips the clipboard pop and the refresh
                            // below.
                            foreach (TreeNodeBase node in Nodes)
                            {
                                if (node.Entity != null && node.Entity == pasteEntity)
                                {
                                    MessageBox.Show(LangHelper.GetString("UICannotPaste2"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            bool bResult3 = Entity.ReferenceToMe(pasteEntity);//获取到权限的判断
                            break;
                    }
                    // After a copy, cut or reference, the current item is popped and the subtree
                    // reloaded so the change shows.
                    PublicClass.Instance.ClipBorad.PopupData();
                    ForceRefresh();
                    break;
                case "mnuCheckInAll":

                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // Batch check-in works by handing this node to DocmentBatchCheckIn as the
                    // parent of the documents to check in.
                    GlobalController.DocmentBatchCheckIn.ParentTreeNodeOfDocuments = this;
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuImportLocalFolders":
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // The tree is reloaded only when the import reports success.
                    if (Entity.ImportLocalFolders() == true)
                    {
                        ForceRefresh();
                        ReLoadFolderChildrenNodes();
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuExport2DDrawings0":
                case "mnuExport2DDrawings":
                    // The string argument selects which kind of document the folder exports:
                    // drawing, 3DDocument or CappDocument.
                    Entity.ExportDrawings("drawing");
                    break;
                case "mnuExport3DDrawings0":
                case "mnuExport3DDrawings":
                    Entity.ExportDrawings("3DDocument");
                    break;
                case "mnuExportCAPPDocuments":
                    Entity.ExportDrawings("CappDocument");
                    break;
                case "mnuPrintDrawings":
                    Entity.PrintDrawings(1, "drawing");
                    break;
                case "mnuPrintCXPFile":
                    Entity.PrintDrawings(1, "CappDocument");
                    break;
                case "mnuFolderDetails":
                case "mnuDetails":
                    // Opens the details view for this folder and its link entity.
                    PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
                    break;
            }

        }

        /// <summary>
        /// 节点文字编辑完成后保存文件夹名称
        /// </summary>
        public override void OnAfterNodeTextEdit()
        {
            // Any path that sets bEAPClearEnableAttribute removes this node in the finally block.
            // That happens for a duplicate name on an unsaved folder, a failed insert or link, or
            // any exception, including a parent of the wrong type in the casts below.
            bool bEAPClearEnableAttribute = false;

            try
            {
                ///获得操作的节点集合
                TreeNodesCollection nodes = null;
                // An unsaved folder with no parent returns at once; the flag is still false, so
                // the node stays.
                if (Entity.Exists() == false && Parent == null)
                {
                    return;
                }

                // Root nodes compare against the control's top-level nodes, other nodes against
                // their siblings.
                if (Parent == null)
                {
                    nodes = Control.Nodes;
                }
                else
                {
                    nodes = ParentNodesCollection;
                }

                ///如果存在同名的节点，则不执行
                foreach (UltraTreeNode node in nodes)
                {
                    // A duplicate is an exact, case-sensitive text match with another FolderNode
                    // sibling. For a saved folder the text reverts to the stored name and the node
                    // stays. For an unsaved folder a warning is shown and the node is removed.
                    if (node is FolderNode && node != this && this.Text == node.Text)
                    {
                        if (Entity.Exists() == true)
                        {
                            Text = Entity.Name;
                            return;
                        }
                        GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                        MessageBox.Show(LangHelper.GetString("UISameExits"), LangHelper.GetString("GlobalEAP"));
                        GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                        bEAPClearEnableAttribute = true;
                        return;
                    }
                }

                // A saved folder just renames and persists the change through Update.
                if (Entity.Exists() == true)
                {
                    ///修改实体的名称
                    Entity.Name = Text;
                    Entity.Update();
                }
                else
                {
                    Entity.Name = Text;
                    // An unsaved class 3278 folder is linked to its ProductNode parent's entity.
                    // Any other class is inserted under its FolderNode parent's entity.
                    if (Entity.ClassID == 3278)
                    {
                        if (Entity.LinkToProduct(((ProductNode)Parent).Entity))
                        {
                            // After a successful link the node takes the new ObjectKey, and the
                            // red "new" styling is replaced by the icon LoadStateIcon now returns
                            // for the stored entity.
                            ObjectKey = Entity.ObjectKey;
                            ForeColor = Color.Black;
                            LeftImages.Clear();
                            LeftImages.Add(LoadStateIcon());
                        }
                        else
                        {
                            bEAPClearEnableAttribute = true;
                        }
                    }
                    else
                    {
                        if (Entity.InsertToParent(((FolderNode)Parent).Entity))
                        {
                            // Same follow-up as the product branch: new key, black text and a
                            // reloaded state icon.
                            ObjectKey = Entity.ObjectKey;
                            ForeColor = Color.Black;
                            LeftImages.Clear();
                            LeftImages.Add(LoadStateIcon());
                        }
                        else
                        {
                            bEAPClearEnableAttribute = true;
                        }
                    }
                }

            #region 重名,有异常
            }
            catch
            {
                bEAPClearEnableAttribute = true;
            }
            finally
            {
                if (bEAPClearEnableAttribute == true)
                {
                    Remove();
                }
            }
            #endregion
        }

        /// <summary>
        /// Takes out every MasterDrawNode child and adds them back in the same order, so they end
        /// up after all folder nodes. Example: [D1, F1, D2, Fnew] becomes [F1, Fnew, D1, D2]. The
        /// list is built first so Nodes is not changed while it is being enumerated.
        /// </summary>
        private void ReLoadFolderChildrenNodes()
        {
            List<TreeNodeBase> nodes = new List<TreeNodeBase>();

            foreach (UltraTreeNode node in this.Nodes)
            {
                if (node is MasterDrawNode)
                {
                    nodes.Add(node as TreeNodeBase);
                }
            }

            foreach (TreeNodeBase node in nodes)
            {
                this.Nodes.Remove(node);
            }
            foreach (TreeNodeBase node in nodes)
            {
                this.Nodes.Add(node);
            }
        }
        /// <summary>
        /// 强制刷新树节点，包括下面的子节点
        /// </summary>
        public override void ForceRefresh()
        {
            // The base refresh rebuilds the children, and the reordering then puts drawings after
            // folders again.
            base.ForceRefresh();
     
            ReLoadFolderChildrenNodes();
        }

        /// <summary>
        /// 设置图幅对象所在文件夹对象
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            // Selecting a folder makes it the controller's current folder. The details window is
            // refreshed only if it is already open and visible.
            GlobalController.CurDesktopController.CurFolderEntity = Entity;

            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible == true)
            {
                PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
            }
        }

        /// <summary>
        /// 树节点是否可拖放
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                // Folder nodes never take part in drag and drop.
                return false;
            }
        }
        /// <summary>
        /// 覆盖基类，返回名称
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Text;
        }

        #endregion

        #region ExpandedNode 缓存节点数据,保存节点当前的展开状态

        /// <summary>
        /// 缓存节点数据,保存节点当前的展开状态
        /// </summary>
        /// <returns></returns>
        internal DesktopFirstPage.CacheDataEntity.MyExpandedNode GetExpandedNode()
        {
            // Captures class ID, object ID and selection. Only an expanded node records
            // IsExpandedNode and walks into its visible FolderNode and MasterDrawNode children; a
            // collapsed node returns an empty child list.
            DesktopFirstPage.CacheDataEntity.MyExpandedNode pMyExpandedNode = new DesktopFirstPage.CacheDataEntity.MyExpandedNode();
            pMyExpandedNode.ExpandedNodeClassID = Entity.ClassID;
            pMyExpandedNode.ExpandedNodeObjectID = Entity.ObjectID;
            pMyExpandedNode.ExpandedChildrenNode = new List<DesktopFirstPage.CacheDataEntity.MyExpandedNode>();
            pMyExpandedNode.IsSelectedNode = Selected;
            if (Expanded == true)
            {
                pMyExpandedNode.IsExpandedNode = Expanded;

                foreach (UltraTreeNode node in this.Nodes)
                {
                    if (node.Visible == false)
                    {
                        continue;
                    }

                    if (node is FolderNode)
                    {
                        pMyExpandedNode.ExpandedChildrenNode.Add(((FolderNode)node).GetExpandedNode());
                    }
                    else if (node is MasterDrawNode)
                    {
                        pMyExpandedNode.ExpandedChildrenNode.Add(((MasterDrawNode)node).GetExpandedNode());
                    }
                }
            }

            return pMyExpandedNode;
        }

        #endregion

        #region ExpandedNode 设置节点的相关状态为缓存状态

        /// <summary>
        /// 设置节点的相关状态为缓存状态
        /// </summary>
        /// <param name="_ExpandedNode"></param>
        internal void SetExpandedNode(DesktopFirstPage.CacheDataEntity.MyExpandedNode _ExpandedNode)
        {
            // Selection is restored and the node becomes the control's active node. Child state is
            // applied only when the cached node was expanded.
            if (_ExpandedNode.IsSelectedNode == true)
            {
                Selected = _ExpandedNode.IsSelectedNode;
                Control.ActiveNode = this;
            }
            if (_ExpandedNode.IsExpandedNode == true)
            {
                Expanded = _ExpandedNode.IsExpandedNode;

                Dictionary<string, DesktopFirstPage.CacheDataEntity.MyExpandedNode> ary1 =
                                new Dictionary<string, DesktopFirstPage.CacheDataEntity.MyExpandedNode>();
                // Cached children are indexed by key. A repeated or null key makes Add throw; the
                // exception is swallowed, so the first entry for a key wins.
                foreach (DesktopFirstPage.CacheDataEntity.MyExpandedNode pMyExpandedNode in _ExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        ary1.Add(pMyExpandedNode.ExpandedNodeKey, pMyExpandedNode);
                    }
                    catch { continue; }
                }

                // Each child is matched to a cached entry through its entity's ObjectKey. Children
                // with no cached entry, or with no entity, keep their current state.
                foreach (UltraTreeNode node in this.Nodes)
                {
                    if (node is TreeNodeBase && ((TreeNodeBase)node).Entity != null)
                    {
                        if (ary1.ContainsKey(((TreeNodeBase)node).Entity.ObjectKey))
                        {
                            DesktopFirstPage.CacheDataEntity.MyExpandedNode pMyExpandedNode = ary1[((TreeNodeBase)node).Entity.ObjectKey];
                            if (node is FolderNode)
                            {
                                ((FolderNode)node).SetExpandedNode(pMyExpandedNode);
                            }
                            else if (node is MasterDrawNode)
                            {
                                ((MasterDrawNode)node).SetExpandedNode(pMyExpandedNode);
                            }
                        }
                    }
                }
            }
        }

        #endregion


        #region IEAPFolderEntityEvent 成员

        public void AfterAttachFile(IEAPDrawingEntity drawing)
        {

        }

        /// <summary>
        /// A completed check-in reloads the node so changed states and icons show.
        /// </summary>
        public void AfterCheckIn()
        {
            this.Refresh();
        }
        
        #endregion
    }

}
