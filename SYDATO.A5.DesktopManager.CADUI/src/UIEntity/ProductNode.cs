/*
 * Builds and drives the tree node that stands for one product in the desktop product tree. Its
 * Children getter gathers the product's folders, root part links and drawing links into one keyed
 * dictionary, sorting parts and drawings by the attributes checked in the class settings, and
 * CreateNode turns each entry into a FolderNode, MasterDrawNode or RootPartNode. GetMenuState
 * decides caption, enabled and visible flags for each context-menu item from user rights, product
 * state and the integration facade, and ClickMenuItem carries out the chosen action. The node
 * subscribes to configuration updates when it is added to a tree and unsubscribes when removed.
 * GetExpandedNode and SetExpandedNode save and restore the expansion and selection state across
 * rebuilds.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinTree;
using SYDATO.A5.EAP.ObjectTree;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.CAD.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.Integration.Common;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.CADUI.UIController;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    class ProductNode : TreeNodeBase
    {
        #region set

        /// <summary>
        /// Guards OnRemovedFromCollection so that the product tab is re-initialised at most once
        /// per node instance after the product entity has stopped existing.
        /// </summary>
        int count = 0;
        #endregion
     
        #region override
        /// <summary>
        /// Passes the product entity to the base node, which stores it; the Entity property casts
        /// it back, and Config() is the action behind the configuration button enabled here.
        /// </summary>
        public ProductNode(IEAPProductEntity _PrdEntity)
            : base(_PrdEntity)
        {
            //配置节点允许配置按钮
            HasConfigButton = true;
        }

        public override void OnAfterNodeSelect()
        {
            // Runs the base selection handling first. The details window is then refreshed only
            // when it already exists and is visible, so selecting a node never opens it.
            base.OnAfterNodeSelect();
            if (PublicClass.Instance.frmDetails != null && PublicClass.Instance.frmDetails.Visible == true)
            {
                PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
            }            
        }

        /// <summary>
        /// 当子父关系被添加到对应集合中后触发
        /// </summary>
        /// <param name="primaryCollection"></param>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            // The subscription made here is paired with the unsubscription in
            // OnRemovedFromCollection. Removing the handler there with a new delegate still works
            // because delegates compare equal by target and method.
            base.OnAddedToCollection(primaryCollection);
            //注册配置文件更新事件
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent); ;
        }
        
        /// <summary>
        /// Product nodes are tree roots, so they are never offered as drag-and-drop sources.
        /// </summary>
        public override bool CanDragDrop
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Reacts to configuration changes. A product-node update redraws this node, and a user
        /// login re-evaluates whether the node may expand, because IsAllowToExpandTag depends on
        /// the current user's View right.
        /// </summary>
        private void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            //如果更新的是产品节点配置
            if (e == EnumConfigurationEventTypes.ProductNodeUpdate)
            {
                this.Refresh();
            }
            else if (e == EnumConfigurationEventTypes.UserLogined )
            {
                NodeAllowToExpand();
            }
        }
        #endregion

        /// <summary>
        /// 获取节点实体
        /// </summary>
        public IEAPProductEntity Entity
        {
            get
            {
                // Returns null if the stored base entity is not an IEAPProductEntity; the
                // constructor only accepts that type, so in practice the cast succeeds.
                return base.Entity as IEAPProductEntity;
            }
        }
        #region 获取特性
        /// <summary>
        /// 是否允许展开标识，该方法默认调用EAP对象进行细化
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                // Both conditions must hold: the global tree setting allows expansion, and the
                // current user has the View method of BaseBehavior on this product. Turning either
                // off stops expansion.
                return GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand && GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View");
                
            }
        }

        /// <summary>
        /// IDictionary所有子类集合
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, object> Children
        {
            // Builds the child map in three groups: folders, then root part links, then drawing
            // links. Each is keyed by ObjectKey. Dictionary.Add throws ArgumentException if two
            // entries share a key, so keys must be unique across all three groups.
            get
            {
                // Passed as null to RelatedRootParts, which asks for the top-level root parts of
                // the product.
                IEAPPrd2PartEntity TopRootPart = null;

                System.Collections.Generic.Dictionary<string, object> hashTable = new System.Collections.Generic.Dictionary<string, object>();
                //文件夹
                IEAPFolderEntity[] folders = Entity.RelatedFolders();
                foreach (IEAPFolderEntity folderEntity in folders)
                {
                    // Folders are added unsorted, in the order RelatedFolders returns them.
                    hashTable.Add(folderEntity.ObjectKey, folderEntity);
                }
                //零部件
                IEAPPrd2PartEntity[] parts = Entity.RelatedRootParts(TopRootPart);
                //按照用户设置的属性进行顶层零部件排序
                bool has = false;
                // attrlist and seqlist are filled in step, so index i of one matches index i of
                // the other; both are rebuilt from scratch for the drawing sort below.
                System.Collections.Generic.List<string> attrlist;
                System.Collections.Generic.List<int> seqlist;

                attrlist = new System.Collections.Generic.List<string>();
                seqlist = new System.Collections.Generic.List<int>();

                // Loads the "part" class settings. Only items ticked in the menu become sort keys;
                // for example, two ticked items give two attribute names and their two SortOrder
                // values.
                ClassSetting setting1 = PublicClass.Instance.GetClassCfg("part", 1);
                for (int i = 0; i < setting1.Items.Count; i++)
                {
                    if (setting1.Items[i].CheckedInMenu)
                    {
                        attrlist.Add(setting1.Items[i].AttrName);
                        seqlist.Add(setting1.Items[i].SortOrder);
                        has = true;
                    }
                }

                // With no ticked items the parts keep the order RelatedRootParts returned.
                // Otherwise mySortClass, built from the ForceSort flag and the two parallel
                // arrays, is the comparer for Array.Sort, which reorders the array in place.
                if (has)
                {
                    mySortClass mysort = new mySortClass(setting1.ForceSort, attrlist.ToArray(), seqlist.ToArray());
                    Array.Sort(parts, mysort);
                }

                // Parts are added after the folders in the sorted order, so the sort decides the
                // order in which the parts enter the map.
                foreach (IEAPPrd2PartEntity rootPartLink in parts)
                {
                    hashTable.Add(rootPartLink.ObjectKey, rootPartLink);
                }

                //二维装配图
                has = false;
                // Resets the sort keys so that the part settings do not leak into the drawing
                // sort.
                attrlist = new System.Collections.Generic.List<string>();
                seqlist = new System.Collections.Generic.List<int>();

                ClassSetting setting2 = PublicClass.Instance.GetClassCfg("drawing", 1);
                for (int i = 0; i < setting2.Items.Count; i++)
                {
                    if (setting2.Items[i].CheckedInMenu)
                    {
                        attrlist.Add(setting2.Items[i].AttrName);
                        seqlist.Add(setting2.Items[i].SortOrder);
                        has = true;
                    }
                }

                // Drawing links come back wrapped in CompositeEntity. The sort runs on these
                // wrappers, but only each wrapper's Link is stored as the child.
                CompositeEntity[] drawings =  Entity.RelatedDrawingLink();

                if (has)
                {                    
                    mySortClass mysort = new mySortClass(setting2.ForceSort, attrlist.ToArray(), seqlist.ToArray());
                    Array.Sort(drawings, mysort);
                }

                foreach (CompositeEntity relatedDrawingEntity in drawings)
                {
                    // The map key is the Link's ObjectKey, so the same uniqueness rule applies as
                    // for folders and parts.
                    hashTable.Add(relatedDrawingEntity.Link.ObjectKey, relatedDrawingEntity.Link);
                }
                return hashTable;
            }
        }
        #endregion


        /// <summary>
        /// 创建子节点方法
        /// </summary>
        public override TreeNodeBase CreateNode(System.String key, System.Object value)
        {
            // Maps each child value from the Children getter to its node type.
            // IEAPPrd2DrawingEntity is tested before IEAPPrd2PartEntity, so a value matching both
            // would become a drawing node. Any other type yields null.
            if (value is IEAPFolderEntity)
            {
                return new FolderNode(value as IEAPFolderEntity);
            }
            else if (value is IEAPPrd2DrawingEntity)
            {
                // A drawing node receives the drawing itself plus the product-to-drawing link,
                // which becomes its link entity.
                return new MasterDrawNode((value as IEAPPrd2DrawingEntity).Drawing, value as IEAPEntityBase);
            }
            else if (value is IEAPPrd2PartEntity)
            {
                return new RootPartNode(value as IEAPPrd2PartEntity);
            }
            return null;
        }

        #region 显示文字和图标
        /// <summary>
        /// 加载节点显示文字
        /// </summary>
        public override string LoadDisplayText()
        {
            // For example, an IdentityNo of "P-01" and a Name of "Gear" display as "[P-01] Gear".
            return "[" + Entity.IdentityNo + "] " + Entity.Name;
        }

        public override Image LoadClassIcon()
        {
            // Also sets the ClassInfo text as a side effect, so any tooltip or info text reading
            // it is filled once the icon loads.
            ClassInfo = LangHelper.GetString("GlobalProduct");
            return GlobalController.CurDesktopController.Configuration.ProductClassIcon;
        }

        /// <summary>
        /// 加载节点状态图标
        /// </summary>
        public override Image LoadStateIcon()
        {
            // Maps the numeric product state to an icon and sets StateInfo to the matching
            // localised text. Any state other than 1, 2 or 3 falls back to the base icon and
            // leaves StateInfo as it was.
            switch (Entity.State)
            {
                case 3:
                    StateInfo = LangHelper.GetString("UIArchieveProduct");
                    return GlobalController.CurDesktopController.Configuration.ProductApproveStateIcon;
                case 2:
                    StateInfo = LangHelper.GetString("UIReleaseProduct");
                    return GlobalController.CurDesktopController.Configuration.ProductReleaseStateIcon;
                case 1:
                    StateInfo = LangHelper.GetString("UIDesignProduct");
                    return GlobalController.CurDesktopController.Configuration.ProductDesignStateIcon;
            }
            return base.LoadStateIcon();
        }
        #endregion
        #region 状态菜单处理

        /// <summary>
        /// 获取菜单状态
        /// </summary>
        /// <param name="name"></param> 
        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            //获取当前登录用户
            IEAPPersonEntity CurrentUser = GlobalController.CurDesktopController.EAPService.CurSysUser;
            // Each case sets the ref flags for one menu item by name; the caller then applies
            // caption, enable and visible. Names not listed fall to default, which shows and
            // enables the item.
            switch (name)
            {
                case "mnuNewProductFile":
                    // Whether a new 2D drawing may be created is decided by the product entity
                    // itself.
                    if (Entity.AllowNew2DDrawing())
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    visible = true;
                    break;
                case "mnuNewProductFileFromTemplate":

                    // With a CAPP integration facade the template menu is hidden entirely. The
                    // break skips the visible = true at the end of this case.
                    if (GlobalController.CurDesktopController.IntegrationFacade is IIntegrationCAPPFacade)
                    {
                        visible = false;
                        break;
                    }
                    else
                    {
                        //在有子菜单下 刷新下子菜单  
                        ToolStripMenuItem i_mnu_menu = menu as ToolStripMenuItem;
                        if (Entity.AllowNew2DDrawing())
                        {
                            if (null != i_mnu_menu)
                            {
                                i_mnu_menu.DropDownItems.Clear();

                                string[] i_arr_file_split = GlobalController.CurDesktopController.IntegrationFacade.EAPService.GetTemplateFiles();
                                foreach (string i_str_file in i_arr_file_split)
                                {
                                    A5.CAD.Common.ICADFile i_file_obj = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.GetFileByName(i_str_file);
                                    ToolStripItem newFileMenu = i_mnu_menu.DropDownItems.Add(i_file_obj.Name);
                                    newFileMenu.ToolTipText = i_file_obj.FilePath;
                                    newFileMenu.Click += new EventHandler(OnNewFileFromTemplateMenuClick);
                                }
                            }
                            // Enabled only when at least one template entry was added, so an empty
                            // template list leaves the item disabled.
                            enable = (i_mnu_menu.DropDownItems.Count > 0);
                        }
                        else
                        {
                            if (null != i_mnu_menu)
                            {
                                // When new drawings are not allowed, stale template entries from a
                                // previous query are removed as well.
                                i_mnu_menu.DropDownItems.Clear();
                            }
                            enable = false;
                        }
                    }
                    visible = true;
                    break;
                case "mnuViewProduct":
                    visible = true;
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuAddPart":
                    visible = true;
                    // The numeric class id and the relation name are passed to the permission
                    // check as they stand.
                    if (CurrentUser.CheckAllowedNewObject(1019, Entity, "TopAssemblyInProd"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "menuNewProdFolder":
                    visible = true;

                    // Enabled only when the user may create the folder and the product has no
                    // folder yet, so this menu can add at most one folder. 3278 is the same value
                    // that ClickMenuItem passes to NewFolder.
                    if (CurrentUser.CheckAllowedNewObject(3278, Entity, "FolderInProduct")
                        && Entity.RelatedFolders().Length == 0)
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuChooseExistFileAsRChild":
                    visible = true;
                    if (Entity.AllowNewPart())
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuChooseCurrentFileAsRChild":
                    visible = true;
                    if (Entity.AllowNewPart())
                    {
                        // Attaching the open CAD file needs both the right to add parts and a file
                        // that is currently open. The caption then names that file and the tooltip
                        // shows its path; otherwise the caption shows the localised "none" text.
                        ICADFile curFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile;
                        if (curFile != null && curFile.IsOpen)
                        {
                            menu.ToolTipText = curFile.FilePath;
                            enable = true;
                            caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", curFile.Name);
                        }
                        else
                        {
                            enable = false;
                            caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", LangHelper.GetString("UINone"));
                        }
                    }
                    else
                    {
                        enable = false;
                        caption = string.Format(LangHelper.GetString("UICurrentOpen") + "：{0}", LangHelper.GetString("UINone"));
                    }
                    break;
                case "mnuAddFileAsRChild":
                    visible = true;
                    enable = true;
                    break;

                case "mnuImportDrawings":
                    visible = true;
                    //如果产品不是发布或归档状态
                    if (Entity.State != StateEnum.Release && Entity.State != StateEnum.Obsolete)
                    {
                        enable = false;
                    }
                    else
                    {
                        if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotInputDrawing"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                    }
                    break;
                case "mnuImportCAPPDocuments":
                    visible = true;
                    // Hidden when no CAPP facade is present. The enable flag is still computed
                    // from the LotInputCapp right, but a hidden item cannot be clicked.
                    if (GlobalController.CurDesktopController.IntegrationCAPPFacade == null)
                    {
                        visible = false;
                    }
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotInputCapp"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuImport3DDocuments":
                    visible = true;
                    // Hidden unless the facade supports 3D documents; enable again follows only
                    // the user's LotInput3D right.
                    if (GlobalController.CurDesktopController.IntegrationFacade is IIntegration3DFacade == false)
                    {
                        visible = false;
                    }
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandle3DDocumentBehavior", "LotInput3D"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuExportProductDrawings":
                    visible = true;
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotOutputDrawing"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuExportProductCAPPDDocuments":
                    visible = true;
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior", "LotOutputCapp"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuExportProduct3DDocuments":
                    visible = true;
                    if (CurrentUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandle3DDocumentBehavior", "LotOutput3D"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case "mnuPaste":
                    visible =true;
                    // Paste is enabled only when the clipboard holds data, the copied node is not
                    // already a direct child of this product, and the copied entity is a drawing
                    // or a part.
                    enable = PublicClass.Instance.ClipBorad.HasData && PublicClass.Instance.ClipBorad.Current.Data.Parent != this && (PublicClass.Instance.ClipBorad.Current.Data.Entity is IEAPDrawingEntity || PublicClass.Instance.ClipBorad.Current.Data.Entity is IEAPPartEntity);
                    break;
                default:
                    visible = true;
                    enable = true;
                    break;
            }
        }
        /// <summary>
        /// 新建文件右键菜单处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnNewFileFromTemplateMenuClick(object sender, EventArgs e)
        {
            // Reads the template path from the tooltip set in GetMenuState. A blank tooltip or a
            // file no longer on disk makes the click do nothing.
            ToolStripItem p_mnu_cust = sender as ToolStripItem;
            if (null != p_mnu_cust)
            {
                if (null != p_mnu_cust.ToolTipText && p_mnu_cust.ToolTipText.ToString().Trim() != string.Empty)
                {
                    string p_str_file_path = p_mnu_cust.ToolTipText.ToString().Trim();
                    if (System.IO.File.Exists(p_str_file_path))
                    {
                        // The target location must be set before NewFileToProduct is called,
                        // because the facade reads it from this property.
                        GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = this.TreeNodeFullPath;
                        GlobalController.CurDesktopController.IntegrationFacade.NewFileToProduct(p_str_file_path, Entity);
                    }
                }
            }
        }
        public string TreeNodeFullPath
        {
            get
            {
                // Builds a location string for the facade. Example: with this node keyed "K1" and
                // no parent, the walk gives "K1", and because the root is a ProductNode the result
                // is "ProductTree@|@" + CurProductNodeFullPath + "K1".
                string i_str_fullpath = string.Empty;

                GetTreeNodeFullPath(this, ref i_str_fullpath);

                if (RootNode is ProductNode)
                {
                    i_str_fullpath = "ProductTree@|@" +
                                    GlobalController.CurProductNodeFullPath +
                                    i_str_fullpath;
                }
                else
                {
                    // When the root is not a product node, the walked path is discarded and only
                    // the DocumentTree prefix is returned.
                    i_str_fullpath = "DocumentTree@|@";
                }

                return i_str_fullpath;
            }
        }
        private void GetTreeNodeFullPath(TreeNodeBase _CurTreeNode, ref string _FullPath)
        {
            if (_CurTreeNode.Parent != null && _CurTreeNode.Parent is TreeNodeBase)
            {
                GetTreeNodeFullPath(_CurTreeNode.Parent as TreeNodeBase, ref _FullPath);
                _FullPath += "@@" + _CurTreeNode.Entity.ObjectKey;
            }
            else if (_CurTreeNode.Parent == null)
            {
                _FullPath = _CurTreeNode.Entity.ObjectKey;
            }
        }

        /// <summary>
        /// Runs the action for a clicked menu item. Many cases disable the CAD application with
        /// EnableApplication(false) during the work and re-enable it afterwards.
        /// </summary>
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuViewProduct":
                    PublicClass.Instance.ShowDetails(Entity, LinkEntity, false);
                    break;

                case "mnuAddPart":
                    // Creates a blank part and a blank product-to-part link and hands both to the
                    // editor. OnSave later refreshes this node after the editor saves.
                    IEAPPartEntity part = GlobalController.CurDesktopController.EAPService.NewPart();
                    IEAPPrd2PartEntity prdPart = GlobalController.CurDesktopController.EAPService.NewPrd2Part();
                    PublicClass.Instance.EditObj(this, part, prdPart);
                    break;
                case "mnuSelectProduct":
                    GlobalController.ProductStructureTab.SwitchToOtherProdcut();
                    break;
                case "mnuRefreshProduct":
                    ForceRefresh();
                    break;
                case "mnuNewProductFile":
                    //根据路径新建文档
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = this.TreeNodeFullPath;
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileToProduct("", Entity);
                    break;
                case "menuNewProdFolder":
                    // Expands first so that the inserted folder is visible. The folder is created
                    // with the product's name, inserted as the first child, and put into label
                    // edit mode so the user can rename it at once.
                    Expanded = true;
                    IEAPFolderEntity newfolder = GlobalController.CurDesktopController.EAPService.NewFolder(3278);
                    newfolder.Name = Entity.Name;
                    FolderNode nodefolder = new FolderNode(newfolder);
                    Nodes.Insert(0, nodefolder);
                    // Resets the expansion indicator so the product shows as expandable now that
                    // it has a child.
                    this.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Default;
                    nodefolder.BeginEdit();
                    break;
                case "mnuChooseExistFileAsRChild":
                    //根据路径打开文档
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    OpenFileDialog openDialog = new OpenFileDialog();
                    openDialog.FileName = "";
                    // Multiselect lets several files be attached at once; all of them get the one
                    // document type chosen in the following dialog.
                    openDialog.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                    openDialog.Multiselect = true;
                    if (DialogResult.OK == openDialog.ShowDialog())
                    {
                        //打开文档后弹出文件类型对话框，选择一个文档类型
                        frmSaveType f = new frmSaveType();
                        DialogResult mr = f.ShowDialog();
                        if (DialogResult.OK == mr)
                        {
                            //保存原先文档类型
                            int saveType = GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType;
                            //把临时文档类型设置给主程序
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = f.SaveType;
                            foreach (string fileName in openDialog.FileNames)
                            {
                                GlobalController.CurDesktopController.IntegrationFacade.SaveToProductChild(fileName, Entity);
                            }
                            //还原文档类型
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = saveType;
                        }
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuChooseCurrentFileAsRChild":
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = this.TreeNodeFullPath;
                    // Attaches the currently open CAD file to this product, with the target
                    // location set just before the call.
                    GlobalController.CurDesktopController.IntegrationFacade.AttachFileToTargetEntity(GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile, Entity, true);
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuImportDrawings":
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // The tree is reloaded only when the import reports success; the CAD
                    // application is re-enabled either way.
                    bool p_bol_result = Entity.ImportDrawings();
                    if (p_bol_result)
                    {
                        ForceRefresh();
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuImportCAPPDocuments":
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    p_bol_result = Entity.ImportCAPPDocuments();
                    if (p_bol_result)
                    {
                        ForceRefresh();
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuImport3DDocuments":
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    p_bol_result = Entity.Import3DDocuments();
                    if (p_bol_result)
                    {
                        ForceRefresh();
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case "mnuExportProductDrawings":
                    Entity.ExportDrawings();
                    break;
                case "mnuExportProductCAPPDDocuments":
                    Entity.ExportCAPPDocuments();
                    break;
                case "mnuExportProduct3DDocuments":
                    Entity.Export3DDocuments();
                    break;
                case "mnuPaste":
                    // Checks run in order: empty clipboard does nothing; a copied entity that no
                    // longer exists clears the clipboard; pasting into the node's own parent shows
                    // a warning.
                    if (!PublicClass.Instance.ClipBorad.HasData)
                    {
                        return;
                    }
                    TreeNodeBase cbnode = PublicClass.Instance.ClipBorad.Current.Data;
                    IEAPEntityBase _entity = cbnode.Entity;
                    if (!(_entity != null && _entity.Exists()))
                    {
                        PublicClass.Instance.ClipBorad.Clear();
                        return;
                    }
                    if (cbnode.Parent != null && cbnode.Parent == this)
                    {
                        MessageBox.Show(LangHelper.GetString("UIPastePartError"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    EnumClipType type = PublicClass.Instance.ClipBorad.Current.ClipType;
                    switch (type)
                    {
                        case EnumClipType.Copy:
                            // The results of CopyToMe, CutToMe and ReferenceToMe are not acted on;
                            // the clipboard is popped and the tree refreshed regardless.
                            if (!Entity.CopyToMe(_entity))
                            { }
                            break;
                        case EnumClipType.Cut:
                            // A cut needs the source's old parent. For a part node that is its
                            // link entity; for a drawing node it is the entity of its parent node.
                            // Any other node type skips the move but still reaches the clipboard
                            // pop and refresh below.
                            IEAPEntityBase _parentEntity = null;
                            if (null != cbnode && cbnode is PartNode)
                            {
                                _parentEntity = cbnode.LinkEntity;
                            }
                            else if (null != cbnode && cbnode is MasterDrawNode)
                            {
                                _parentEntity = ((TreeNodeBase)cbnode.Parent).Entity;
                            }
                            else
                            {
                                break;
                            }
                            if (!Entity.CutToMe(_entity, _parentEntity))
                            { }
                            // The cut source node is removed from its old position in the tree
                            // after the move.
                            cbnode.Remove();
                            break;
                        case EnumClipType.Reference:
                            // A reference is refused when any existing child already shows the
                            // same entity instance, compared by reference, so the product does not
                            // get a duplicate child.
                            foreach (TreeNodeBase checknode in Nodes)
                            {
                                if (checknode.Entity != null && checknode.Entity == _entity)
                                {
                                    MessageBox.Show(LangHelper.GetString("UIPastePartError2"), LangHelper.GetString("GlobalEAP"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            if (!Entity.ReferenceToMe(_entity))
                            { }
                            break;
                        default:
                            break;
                    }
                    // Removes the current clipboard entry after any paste attempt that got this
                    // far, then reloads the children.
                    PublicClass.Instance.ClipBorad.PopupData();
                    ForceRefresh();
                    break;
                default:
                    break;
            }
        }
        public override void OnSave(IEAPEntityBase SubEntity, ref IEAPEntityBase LinkEntity)
        {
            // Lets the base handle the save first, then reloads the children so the new or edited
            // object appears.
            base.OnSave(SubEntity, ref LinkEntity);
            ForceRefresh();
        }

        /// <summary>
        /// 重新排序下产品子节点，让做引用类型的部分在前面显示
        /// </summary>
        private void ReLoadProductChildrenNodes()
        {
            #region
            // Despite their names, DrawingNodes collects the part nodes and OrderNodes collects
            // the drawing nodes. Nodes are gathered first and moved afterwards, because the
            // collection cannot change while it is being enumerated.
            List<TreeNodeBase> DrawingNodes = new List<TreeNodeBase>();
            List<TreeNodeBase> OrderNodes = new List<TreeNodeBase>();
            foreach (UltraTreeNode item in Nodes)
            {//1
                if (item is PartNode)
                {//2
                    DrawingNodes.Add(item as TreeNodeBase);
                }//2
                else if (item is MasterDrawNode)
                {//2
                    OrderNodes.Add(item as TreeNodeBase);
                }//2
            }//1
            //删除
            foreach (TreeNodeBase item in DrawingNodes)
            {//1
                // Removing and then re-adding puts all part nodes, then all drawing nodes, at the
                // end. Other children such as folders stay in front. For example, [Folder, Draw1,
                // Part1, Draw2] becomes [Folder, Part1, Draw1, Draw2].
                Nodes.Remove(item);
            }//1
            foreach (TreeNodeBase item in OrderNodes)
            {//1
                Nodes.Remove(item);
            }//1
            //添加
            foreach (TreeNodeBase item in DrawingNodes)
            {//1
                Nodes.Add(item);
            }//1
            foreach (TreeNodeBase item in OrderNodes)
            {//1
                Nodes.Add(item);
            }//1
            #endregion 
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {

            // When the node is removed because its product was deleted, the product structure tab
            // is re-initialised once. The count guard stops repeated removals of the same instance
            // from triggering it again.
            if (count == 0 && !Entity.Exists())
            {
                count++;
                GlobalController.ProductStructureTab.Inited = false;
                GlobalController.ProductStructureTab.InitUIData();
            }
            // Unsubscribes before the base removal, so a removed node no longer refreshes on
            // configuration events.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
            base.OnRemovedFromCollection(primaryCollection);
        }
        public override void ForceRefresh()
        {
            // If the product no longer exists, the whole tree control is cleared and the product
            // tab rebuilt instead of this node. Otherwise the base reload runs and the children
            // are then reordered with parts before drawings.
            if (!Entity.Exists())
            {
                Control.Nodes.Clear();
                GlobalController.ProductStructureTab.Inited = false;
                GlobalController.ProductStructureTab.InitUIData();
            }
            else
            {
                base.ForceRefresh();
                ReLoadProductChildrenNodes();
            }
        }
        public override void Config()
        {
            // The configuration button enabled in the constructor opens the switch to another
            // product.
            GlobalController.ProductStructureTab.SwitchToOtherProdcut();
        }
        #endregion

        public override string ToString()
        {
            // Uses the displayed text, so the product appears as it does in the tree.
            return this.Text;
        }

        internal MyExpandedNode GetExpandedNode()
        {
            // Captures this node's class and object ids, selection flag and, when expanded, a
            // record for each visible folder or part child, built by that child's own
            // GetExpandedNode. Drawing nodes and hidden children are not recorded. When collapsed,
            // IsExpandedNode is left at its default.
            MyExpandedNode thisExpandedNode = new MyExpandedNode();
            thisExpandedNode.ExpandedNodeClassID = Entity.ClassID;
            thisExpandedNode.ExpandedNodeObjectID = Entity.ObjectID;
            thisExpandedNode.ExpandedChildrenNode = new List<MyExpandedNode>();
            thisExpandedNode.IsSelectedNode = this.Selected;
            if (Expanded)
            {
                thisExpandedNode.IsExpandedNode = this.Expanded;
                foreach (UltraTreeNode item in Nodes)
                {
                    if (item.Visible)
                    {
                        if (item is FolderNode)
                        {
                            thisExpandedNode.ExpandedChildrenNode.Add(((FolderNode)item).GetExpandedNode());
                        }
                        else if (item is PartNode)
                        {
                            thisExpandedNode.ExpandedChildrenNode.Add(((PartNode)item).GetExpandedNode());
                        }
                    }
                }
            }
            return thisExpandedNode;
        }

        internal void SetExpandedNode(MyExpandedNode myExpandedNode)
        {
            // Selection is restored only when it was recorded as selected; the node is also made
            // the control's active node.
            if (myExpandedNode.IsSelectedNode)
            {
                this.Selected = myExpandedNode.IsSelectedNode;
                this.Control.ActiveNode = this;
            }
            if (myExpandedNode.IsExpandedNode)
            {
                this.Expanded = true;
                // Indexes the saved child records by ExpandedNodeKey. A duplicate key makes Add
                // throw, which the empty catch absorbs, so the first record for a key wins.
                Dictionary<string, MyExpandedNode> tempHashTable = new Dictionary<string, MyExpandedNode>();
                foreach (var item in myExpandedNode.ExpandedChildrenNode)
                {
                    try
                    {
                        tempHashTable.Add(item.ExpandedNodeKey, item);
                    }
                    catch { }
                }
                // Each current child is matched by its entity's ObjectKey against the saved keys.
                // Only folder and part nodes are restored, each through its own SetExpandedNode,
                // so children missing from the saved state stay as they are.
                foreach (UltraTreeNode item in Nodes)
                {
                    if (item is TreeNodeBase && ((TreeNodeBase)item).Entity != null && tempHashTable.ContainsKey(((TreeNodeBase)item).Entity.ObjectKey))
                    {
                        MyExpandedNode temp = tempHashTable[((TreeNodeBase)item).Entity.ObjectKey];
                        if (item is FolderNode)
                        {
                            ((FolderNode)item).SetExpandedNode(temp);
                        }
                        else if (item is PartNode)
                        {
                            ((PartNode)item).SetExpandedNode(temp);
                        }
                    }
                }
            }

        }
    }
}
