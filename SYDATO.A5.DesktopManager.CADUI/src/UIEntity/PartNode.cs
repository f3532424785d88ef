/*
 * Shows a part as a node in the desktop tree control, and drives everything the user does on that
 * node. Children loads the part's sub-part links and drawing links, sorted by the configured class
 * settings, and CreateNode turns each one into a PartNode or a MasterDrawNode. Whether a node
 * counts as borrowed is read from its icon. That icon is set in CreateNode or LoadClassIcon, and
 * the borrowed state then feeds IsHided, GetMenuState and ClickMenuItem. Context-menu state and
 * actions use the current user's permissions, the shared clipboard and the CAD integration facade.
 * GetExpandedNode and SetExpandedNode save and restore the expanded and selected subtree.
 */
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.CADUI.UIController;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using CacheDataEntity = SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using LANG = SYDATO.A5.LanguageHelper;
using UDT = SYDATO.A5.DesktopManager.CADUI.Global;

namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// Tree node whose Entity is a part. LinkEntity is the part-to-part link when there is one.
    /// Other link types can still be passed through the two-argument constructor.
    /// </summary>
    internal class PartNode :TreeNodeBase
    {
        /// <summary>
        /// Set to true only by LoadClassIcon, when this node's own link is marked as a reference.
        /// IsHided uses it to keep the top borrowed node visible while its borrowed descendants are
        /// hidden.
        /// </summary>
        private bool mIsRootBorrowItem = false;
        /// <summary>
        /// Starts at 0 and is only ever raised to 1, by CheckAuthorizationOnCheckInAll. Nothing
        /// shown resets it, so a checked-out drawing found in one call still counts in later calls.
        /// </summary>
        private int mIsCheckoutByCurrentUserCount = 0;

        #region 构造与析构函数
        /// <summary>
        /// Builds the node from a part-to-part link; the referenced sub-part becomes the node's
        /// Entity and the link becomes its LinkEntity.
        /// </summary>
        public PartNode(IEAPPart2PartEntity linkentity)
            : base(linkentity.RefSubPart, linkentity)
        {
        }
        /// <summary>
        /// Takes the part and its link separately, so the link may also be a product-to-part link.
        /// In that case LinkEntity returns null and only Prd2PartLinkEntity returns it.
        /// </summary>
        public PartNode(IEAPPartEntity entity, IEAPEntityBase linkentity)
            : base(entity, linkentity)
        {
        }

        /// <summary>
        /// Subscribes to configuration changes each time the node joins a collection.
        /// OnRemovedFromCollection unsubscribes, so a node added again receives each event once.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent += new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
        }
        /// <summary>
        /// Refreshes the details window only while it already exists and is visible; selecting a
        /// node never opens it.
        /// </summary>
        public override void OnAfterNodeSelect()
        {
            base.OnAfterNodeSelect();
            if ((PublicClass.Instance.frmDetails == null) || (PublicClass.Instance.frmDetails.Visible == false))
            {
                return;
            }

            // LinkEntity is the part-to-part cast, so nodes linked from a product, or with no
            // link, leave the details window unchanged.
            if (LinkEntity != null)
            {
                PublicClass.Instance.ShowDetails(Entity, LinkEntity, this.IsBorrowItem);
            }
        }
        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnRemovedFromCollection(primaryCollection);
            // Removing a freshly created delegate works because delegate equality compares the
            // target object and the method, not the delegate instance.
            GlobalController.CurDesktopController.Configuration.OnConfigurationUpdateEvent -= new ConfigurationEventsHandler(Configuration_OnConfigurationUpdateEvent);
        }

        /// <summary>
        /// Reacts to configuration changes broadcast to every subscribed part node. Icon changes
        /// refresh the node, expand-level changes re-evaluate expandability, and borrow-visibility
        /// changes show or hide the node.
        /// </summary>
        private void Configuration_OnConfigurationUpdateEvent(EnumConfigurationEventTypes e)
        {
            if (e == EnumConfigurationEventTypes.PartIcon)
            {
                Refresh();
            }
            else if (e == EnumConfigurationEventTypes.ExpandLevel)
            {
                NodeAllowToExpand();
            }
            else if (e == EnumConfigurationEventTypes.ShowBorrowChildren)
            {
                // Visibility follows IsHided. A node that becomes visible forces its parent to
                // always show an expansion indicator, so the parent can be opened to reveal it.
                if (!IsHided)
                {
                    this.Visible = true;
                    if (base.Parent != null)
                        base.Parent.Override.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.Always;
                }
                else
                {
                    // When the node is hidden, the parent re-checks whether it may still expand.
                    // If the parent is missing or is not a TreeNodeBase, the method returns before
                    // this node's own NodeAllowToExpand call.
                    this.Visible = false;
                    if ((base.Parent == null) || (!(base.Parent is TreeNodeBase)))
                        return;
                    (base.Parent as TreeNodeBase).NodeAllowToExpand();
                }
                NodeAllowToExpand();
            }

        }

        #endregion

        #region 属性
        /// <summary>
        /// Returns the link only when it is a part-to-part link, and null for product-to-part links
        /// or when there is no link. Several menu rules depend on this null.
        /// </summary>
        public IEAPPart2PartEntity LinkEntity
        {
            get
            {
                return base.LinkEntity as IEAPPart2PartEntity;
            }
        }
        /// <summary>
        /// Gives access to the link when this part hangs directly under a product, and null
        /// otherwise.
        /// </summary>
        public IEAPPrd2PartEntity Prd2PartLinkEntity
        {
            get
            {
                return base.LinkEntity as IEAPPrd2PartEntity;
            }
        }
        public IEAPPartEntity Entity
        {
            get
            {
                return base.Entity as IEAPPartEntity;
            }
        }
        /// <summary>
        /// Returns the same value as LinkEntity, under a name that states the link type.
        /// </summary>
        public IEAPPart2PartEntity Part2PartLinkEntity
        {
            get
            {
                return base.LinkEntity as IEAPPart2PartEntity;
            }
        }
        /// <summary>
        /// A node is hidden only when all three of these hold: it is borrowed, the configuration
        /// hides borrowed children, and it is not the root borrowed node. Example: a borrowed
        /// sub-part under a referenced part is hidden when the option is off, while the referenced
        /// part itself stays visible.
        /// </summary>
        public override bool IsHided
        {
            get
            {
                bool result = false;
                result = IsBorrowItem && !GlobalController.CurDesktopController.Configuration.IsShowBorrowChildren;
                if (!result)
                {
                    result = false;
                }
                else
                {
                    if ((result) && (IsRootBorrowItem))
                    {
                        result = false;
                    }
                    else
                    {
                        result = true;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Expandability comes straight from the global configuration flag, so every part node
        /// gives the same answer at any moment.
        /// </summary>
        public override bool IsAllowToExpandTag
        {
            get
            {
                if (GlobalController.CurDesktopController.Configuration.TreeNodeIsAllowToExpand == true)
                    return true;
                else
                    return false;
            }
        }

        #endregion

        #region 方法

        /// <summary>
        /// 载入子节点的实体
        /// </summary>
        /// <returns></returns>
        public override System.Collections.Generic.Dictionary<string, object> Children
        {
            // Builds the child map from scratch on each read: sub-part links first, then drawing
            // links, each group sorted by its class settings when any sort attribute is checked.
            // Start and end timestamps are written to the console around the load.
            get
            {
                ////测试加载速度
                string jarskey = "开始加载节点";
                System.DateTime start = System.DateTime.Now;
                System.Console.WriteLine(jarskey + start.ToString());

                System.Collections.Generic.Dictionary<string, object> dicChildren = new System.Collections.Generic.Dictionary<string, object>();
                // isEmpty becomes true as soon as one configured item is checked in the menu, and
                // sorting runs only in that case. With no checked items the order returned by the
                // entity is kept.
                bool isEmpty = false;
                ClassSetting cs;

                #region 子件
                cs = PublicClass.Instance.GetClassCfg("part", 1);

                System.Collections.Generic.List<string> strSortPart = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<int> intSortPart = new System.Collections.Generic.List<int>();

                // Attribute names and their sort orders go into two parallel lists at the same
                // index. The sorter receives them as matching arrays.
                for (int i = 0; i < cs.Items.Count; i++)
                {
                    if (cs.Items[i].CheckedInMenu)
                    {
                        strSortPart.Add(cs.Items[i].AttrName);
                        intSortPart.Add(cs.Items[i].SortOrder);
                        isEmpty = true;
                    }
                }

                // The sub-part links come back as an array, and Array.Sort below reorders that
                // same array in place.
                IEAPPart2PartEntity[] arrPart = Entity.GetChildren(null);
                if (isEmpty)
                {
                    mySortClass msc = new mySortClass(cs.ForceSort, strSortPart.ToArray(), intSortPart.ToArray());
                    // Array.Sort is not a stable sort, so links that compare equal under the
                    // configured attributes may come out in any order.
                    System.Array.Sort(arrPart, msc);
                }

                foreach (IEAPPart2PartEntity entity in arrPart)
                {
                    // Dictionary.Add throws on a repeated key, so two children with the same
                    // ObjectKey stop the whole load.
                    dicChildren.Add(entity.ObjectKey, entity);
                }
                #endregion

                #region 图纸

                // The flag is reset so the drawing group's sort decision does not inherit the part
                // group's result.
                isEmpty = false;
                cs = PublicClass.Instance.GetClassCfg("drawing", 1);

                System.Collections.Generic.List<string> strSortDrw = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<int> intSortDrw = new System.Collections.Generic.List<int>();

                for (int i = 0; i < cs.Items.Count; i++)
                {
                    if (cs.Items[i].CheckedInMenu)
                    {
                        strSortDrw.Add(cs.Items[i].AttrName);
                        intSortDrw.Add(cs.Items[i].SortOrder);
                        isEmpty = true;
                    }
                }

                // Each composite entry carries a Link; the link, not the drawing, is stored, so
                // CreateNode receives a part-to-drawing link.
                CompositeEntity[] arrDrwComEntity = Entity.GetAllMaterDrawing();
                if (isEmpty)
                {
                    mySortClass msc2 = new mySortClass(cs.ForceSort, strSortDrw.ToArray(), intSortDrw.ToArray());
                    System.Array.Sort(arrDrwComEntity, msc2);
                }

                foreach (CompositeEntity entity in arrDrwComEntity)
                {
                    // Drawing links share one dictionary with the part links, so a drawing-link
                    // key equal to a sub-part key also makes Add throw.
                    dicChildren.Add(entity.Link.ObjectKey, entity.Link);
                }
                #endregion
                string jarskey2 = "结束加载节点";
                System.DateTime end = System.DateTime.Now;
                System.Console.WriteLine(jarskey2 + end.ToString());
                return dicChildren;
            }
        }

        /// <summary>
        /// 根据实体创建子节点
        /// </summary>
        /// <param name="key">子节点对应的键</param>
        /// <param name="value">实体</param>
        /// <returns></returns>
        public override TreeNodeBase CreateNode(string key, object value)
        {
            // Part links become PartNodes that inherit this node's borrowed icon. Their visibility
            // is set at once from IsHided, so borrowed children start hidden when the option is
            // off. Part-to-drawing links become MasterDrawNodes built from the drawing and its
            // link, and any other value yields null.
            TreeNodeBase node = null;
            if (value is IEAPPart2PartEntity)
            {
                node = new PartNode(value as IEAPPart2PartEntity);
                (node as PartNode).IsBorrowItem = this.IsBorrowItem;
                node.Visible = !(node.IsHided);
                return node;
            }
            else if (value is IEAPPart2DrawingEntity)
            {
                node = new MasterDrawNode((value as IEAPPart2DrawingEntity).Drawing, value as IEAPEntityBase);
            }

            return node;
        }

        /// <summary>
        /// 载入节点显示文本
        /// </summary>
        /// <returns></returns>
        public override string LoadDisplayText()
        {
            // Example: IdentityNo "P-100" and Name "Shaft" give "[P-100]Shaft". A null IdentityNo
            // concatenates as empty and gives "[]Shaft".
            string fix = Entity.IdentityNo;
            return "[" + fix + "]" + Entity.Name;

        }

        /// <summary>
        /// The node's appearance image doubles as its borrow marker, so setting a different image
        /// here also changes IsBorrowItem.
        /// </summary>
        public System.Drawing.Image ClassIcon
        {
            get
            {
                return (this.Override.NodeAppearance.Image as System.Drawing.Image);
            }
            set
            {
                this.Override.NodeAppearance.Image = value;
            }
        }
        /// <summary>
        /// Borrowed means the icon is the exact image object held in the configuration as
        /// PartBorrowIcon; the check compares references, not pixels. A node whose icon was set
        /// before that configuration image was replaced is no longer seen as borrowed.
        /// </summary>
        public bool IsBorrowItem
        {
            get
            {

                if (ClassIcon == GlobalController.CurDesktopController.Configuration.PartBorrowIcon)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // Setting false does nothing, so a node stays borrowed until its icon is replaced
            // elsewhere.
            set
            {
                if (value)
                {
                    ClassIcon = GlobalController.CurDesktopController.Configuration.PartBorrowIcon;
                }
            }
        }
        public bool IsRootBorrowItem
        {
            get
            {
                return mIsRootBorrowItem;
            }
            set
            {
                mIsRootBorrowItem = value;
            }
        }
        /// <summary>
        /// Picks the icon in priority order. A node under a borrowed part node takes the parent's
        /// icon. Otherwise, if its link's "reference" attribute parses as true, the node becomes
        /// the root borrowed node. Any other node gets the plain part icon. ClassInfo is set to the
        /// matching localized label in each case.
        /// </summary>
        public override System.Drawing.Image LoadClassIcon()
        {
            if ((this.Parent != null) && (this.Parent is PartNode) && ((this.Parent as PartNode).ClassIcon == GlobalController.CurDesktopController.Configuration.PartBorrowIcon))
            {
                ClassInfo = LANG.LangHelper.GetString("UIRefrence") + LANG.LangHelper.GetString("UIPart");
                return ((this.Parent as PartNode).ClassIcon);
            }
            else if (((base.LinkEntity != null) && (bool.Parse(base.LinkEntity.GetValueAsString("reference")))))
            {
                ClassInfo = LANG.LangHelper.GetString("UIRefrence") + LANG.LangHelper.GetString("UIPart");
                IsRootBorrowItem = true;
                return (GlobalController.CurDesktopController.Configuration.PartBorrowIcon);
            }
            else
            {
                ClassInfo = LANG.LangHelper.GetString("UIPart");
                return GlobalController.CurDesktopController.Configuration.PartClassIcon;
            }
        }
        public override System.Drawing.Image LoadStateIcon()
        {
            // Maps the part's State to an icon and a localized label: 3 gives the approve icon, 2
            // the release icon and 1 the design icon. Any other value falls back to the base icon
            // and leaves StateInfo unchanged.
            int state = Entity.State;
            if (state == 3)
            {
                StateInfo = LANG.LangHelper.GetString("UIArchieve");
                return GlobalController.CurDesktopController.Configuration.PartApproveIcon;
            }
            else if (state == 2)
            {
                StateInfo = LANG.LangHelper.GetString("UIRelease");
                return GlobalController.CurDesktopController.Configuration.PartReleaseIcon;

            }
            else if (state == 1)
            {
                StateInfo = LANG.LangHelper.GetString("UIDesign");
                return GlobalController.CurDesktopController.Configuration.PartDesignIcon;

            }
            else
            {

                return base.LoadStateIcon();
            }
        }

        /// <summary>
        /// Called once per menu item name. Starts from visible and disabled, and each case decides
        /// enable, and for some items visibility or caption, from permissions, borrow state, part
        /// state and CAD state. Names not listed fall to the default, which shows and enables the
        /// item.
        /// </summary>
        public override void GetMenuState(string name
            , ref string caption
            , ref bool enable
            , ref bool visible
            , ref System.Windows.Forms.ToolStripItem menu)
        {
            visible = true;
            enable = false;
            IEAPPersonEntity OperatePerson = GlobalController.CurDesktopController.EAPService.CurSysUser;
            switch (name)
            {
                case ("mnuViewPart"):
                    visible = true;
                    // Viewing depends only on the current user's View permission for the part;
                    // borrow state does not matter.
                    if (OperatePerson.CheckAuthorizationOnBehaviorMethod(Entity,
                        "BaseBehavior", "View"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuNewFile"):
                case ("mnuChooseExistFile"):
                case ("mnuAddFile"):
                    // Borrowed parts cannot get new or attached files. Otherwise the part itself
                    // decides whether a new 2D drawing is allowed.
                    if (IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }

                    if (Entity.AllowNew2DDrawing())
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuAddNewPart"):
                    if (IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }

                    // The part's own rule decides whether a new sub-part may be added, after the
                    // borrow check.
                    if (Entity.AllowNewSubPart())
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuChooseExistFileAsChild"):
                case ("mnuAddFileAsChild"):
                    if (IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }

                    // Adding a file as a child both creates a drawing and adds a sub-part, so both
                    // permissions must hold.
                    if (Entity.AllowNew2DDrawing() && Entity.AllowNewSubPart())
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuNewFileFromTemplate"):
                    // When the integration facade is the CAPP variant the template menu is hidden
                    // and left as it was.
                    if (GlobalController.CurDesktopController.IntegrationFacade is SYDATO.A5.Integration.Common.IIntegrationCAPPFacade)
                    {
                        visible = false;
                        break;
                    }
                    visible = true;
                    System.Windows.Forms.ToolStripMenuItem templateMenu = menu as System.Windows.Forms.ToolStripMenuItem;
                    if (Entity.AllowNew2DDrawing())
                    {
                        if (null != templateMenu)
                        {
                            // The submenu is rebuilt on every state query. It is cleared before
                            // the borrow check, so a borrowed part ends with an empty, disabled
                            // submenu.
                            templateMenu.DropDownItems.Clear();
                            if (IsBorrowItem)
                            {
                                enable = false;
                                // This break skips the final enable assignment below, so enable
                                // stays false for borrowed parts.
                                break;
                            }
                            enable = true;
                            string[] templateFiles = GlobalController.CurDesktopController.IntegrationFacade.EAPService.GetTemplateFiles();
                            foreach (string templateFile in templateFiles)
                            {
                                // Template names the CAD interface cannot resolve are skipped and
                                // produce no menu entry.
                                SYDATO.A5.CAD.Common.ICADFile templateCADFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.GetFileByName(templateFile);
                                if (templateCADFile == null) continue;
                                System.Windows.Forms.ToolStripItem templateItem = templateMenu.DropDownItems.Add(templateCADFile.Name);
                                // The tooltip carries the template's full path, which
                                // OnNewFileFromTemplateMenuClick reads back as the file to create
                                // from.
                                templateItem.ToolTipText = templateCADFile.FilePath;
                                templateItem.Click += new System.EventHandler(OnNewFileFromTemplateMenuClick);
                            }
                        }
                        // Enabled only when the menu item is a ToolStripMenuItem and at least one
                        // template resolved to an entry.
                        enable = (null != templateMenu) && templateMenu.DropDownItems.Count > 0;
                    }
                    else
                    {
                        if (null != templateMenu)
                        {
                            templateMenu.DropDownItems.Clear();
                        }
                        enable = false;
                    }
                    visible = true;
                    break;
                case ("mnuChooseCurrentFile"):
                    visible = true;
                    if (Entity.AllowNew2DDrawing())
                    {
                        // The item is enabled only when the CAD application has a file open. The
                        // caption then names that file, for example the localized "current open"
                        // text followed by "：Part1.dwg", and otherwise shows the localized "none"
                        // text.
                        SYDATO.A5.CAD.Common.ICADFile curCADFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile;
                        if (curCADFile != null && curCADFile.IsOpen)
                        {
                            menu.ToolTipText = curCADFile.FilePath;
                            enable = true;
                            caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", curCADFile.Name);
                        }
                        else
                        {
                            enable = false;
                            caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", LANG.LangHelper.GetString("UINone"));
                        }
                    }
                    else
                    {
                        enable = false;
                        caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", LANG.LangHelper.GetString("UINone"));
                    }
                    break;
                case ("mnuChooseCurrentFileAsChild"):
                    visible = true;
                    if (Entity.AllowNew2DDrawing() && Entity.AllowNewSubPart())
                    {
                        // Same as the item above, but attaching as a child also requires the part
                        // to allow new sub-parts.
                        SYDATO.A5.CAD.Common.ICADFile curCADFile = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile;
                        if (curCADFile != null && curCADFile.IsOpen)
                        {
                            menu.ToolTipText = curCADFile.FilePath;
                            enable = true;
                            caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", curCADFile.Name);
                        }
                        else
                        {
                            enable = false;
                            caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", LANG.LangHelper.GetString("UINone"));
                        }
                    }
                    else
                    {
                        enable = false;
                        caption = string.Format(LANG.LangHelper.GetString("UICurrentOpen") + "：{0}", LANG.LangHelper.GetString("UINone"));
                    }
                    break;
                case ("toolStripSeparator3"):
                    visible = true;
                    break;
                case ("mnuDeletePart"):
                    // Parts with State above 1, which LoadStateIcon labels as released or
                    // archived, cannot be deleted.
                    if (Entity.State > 1)
                    {
                        enable = false;
                        break;
                    }

                    // A borrowed node may be deleted without a permission check only when its
                    // parent is not itself borrowed, which in practice means the top borrowed
                    // node. Non-borrowed nodes need the Delete permission.
                    if (IsBorrowItem)
                    {
                        if (Parent is PartNode)
                        {
                            if ((Parent as PartNode).IsBorrowItem)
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
                            enable = true;
                        }
                    }
                    else
                    {
                        if (OperatePerson.CheckAuthorizationOnBehaviorMethod(Entity
                        , "BaseBehavior"
                        , "Delete"))
                        {
                            enable = true;
                        }
                        else
                        {
                            enable = false;
                        }
                    }
                    break;
                case ("mnuCutPart"):
                    // Cutting is blocked for released or archived parts and for any node whose
                    // parent part node is borrowed.
                    if (Entity.State > 1)
                    {
                        enable = false;
                        break;
                    }

                    if (Parent is PartNode && (Parent as PartNode).IsBorrowItem)
                    {
                        enable = false;
                        break;
                    }

                    if (OperatePerson.CheckAuthorizationOnBehaviorMethod(Entity
                        , "ClipBoardBehavior"
                        , "Cut"))
                    {
                        // A cut needs a part-to-part link to detach from. A borrowed node may be
                        // cut only when the entity reports IsBorrowed.
                        if (LinkEntity == null)
                        {
                            enable = false;
                        }
                        else
                        {
                            if (IsBorrowItem)
                            {
                                if (Entity.IsBorrowed)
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
                                enable = true;
                            }
                        }
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuCopyPart"):
                    if (OperatePerson.CheckAuthorizationOnBehaviorMethod(Entity
                       , "ClipBoardBehavior"
                       , "Copy"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuReferrencePart"):
                    if (OperatePerson.CheckAuthorizationOnBehaviorMethod(Entity
                       , "ClipBoardBehavior"
                       , "Reference"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuPastePart"):
                    // Paste is enabled only when the clipboard holds a part or drawing, this node
                    // is not borrowed, and the item is neither this node's own part nor a direct
                    // child of this node.
                    enable = (PublicClass.Instance.ClipBorad.HasData
                           && (!this.IsBorrowItem)
                           && (PublicClass.Instance.ClipBorad.Current.Data.Entity != this.Entity)
                           && (PublicClass.Instance.ClipBorad.Current.Data.Parent != this)
                           && ((PublicClass.Instance.ClipBorad.Current.Data.Entity is IEAPDrawingEntity)
                           || (PublicClass.Instance.ClipBorad.Current.Data.Entity is IEAPPartEntity)));

                    break;
                case ("mnuCheckInAllOfPart"):
                    // These items are always hidden for part nodes, whatever the user's
                    // permissions.
                    visible = false;
                    break;
                case ("mnuPrintDrawingsOfPart"):
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser.CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior"
                        , "LotPrintDrawing"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("mnuPrintCXPFileOfPart"):
                    if (GlobalController.CurDesktopController.EAPService.CurSysUser
                         .CheckAuthorizationOnBehaviorMethod(Entity, "LotHandleDrawingBehavior"
                         , "LotPrintCapp"))
                    {
                        enable = true;
                    }
                    else
                    {
                        enable = false;
                    }
                    break;
                case ("toolStripSeparator2"):
                    visible = false;
                    break;
                case ("mnuCopyPartLink"):
                    visible = false;
                    break;
                case ("mnuOpenPartInEDM"):
                    visible = false;
                    break;
                case ("toolStripSeparator1"):
                    visible = false;
                    break;
                case ("mnuPartProperties"):
                    visible = false;
                    break;
                default:
                    visible = true;
                    enable = true;
                    break;
            }
        }

        /// <summary>
        /// Searches this node and its visible descendants depth first for drawings checked out by
        /// the current user on this computer. The first such drawing only sets the counter to 1,
        /// and a later one returns true. Because the counter is never reset, one drawing found in
        /// an earlier call is enough.
        /// </summary>
        private bool CheckAuthorizationOnCheckInAll(TreeNodeBase _TreeNode)
        {
            IEAPPersonEntity OperatePerson = GlobalController.CurDesktopController.EAPService.CurSysUser;
            if (_TreeNode is MasterDrawNode && _TreeNode.Entity != null)
            {
                IEAPDrawingEntity DrawingEntity = _TreeNode.Entity as IEAPDrawingEntity;
                // Returning here needs the counter already at 1, so the first matching drawing of
                // a fresh search does not end the search.
                if (DrawingEntity.IsCheckoutByCurrentUser && DrawingEntity.IsCheckoutInCurrentComputer && mIsCheckoutByCurrentUserCount > 0)
                {
                    return true;
                }
                if (DrawingEntity.IsCheckoutByCurrentUser && DrawingEntity.IsCheckoutInCurrentComputer)
                    mIsCheckoutByCurrentUserCount = 1;
            }

            foreach (TreeNodeBase _CurTreeNode in _TreeNode.Nodes)
            {
                // Hidden children and their subtrees are skipped, so hidden borrowed parts never
                // count.
                if (_CurTreeNode.Visible && CheckAuthorizationOnCheckInAll(_CurTreeNode))
                {
                    return true;
                }
            }
            return false;
        }


        //新建图纸模板菜单项点击
        private void OnNewFileFromTemplateMenuClick(object sender, System.EventArgs e)
        {
            // Ignores clicks that did not come from a ToolStripItem, and items whose tooltip path
            // is blank or names a file that no longer exists.
            System.Windows.Forms.ToolStripItem curMenuItem = sender as System.Windows.Forms.ToolStripItem;
            if (null == curMenuItem) return;
            if (null == curMenuItem.ToolTipText || curMenuItem.ToolTipText.ToString().Trim() == "") return;
            string theFullPathFileName = curMenuItem.ToolTipText.ToString().Trim();
            if (!System.IO.File.Exists(theFullPathFileName)) return;
            // The tree location must be set before the creation call so the facade can place the
            // new file under this node.
            GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath; //设置新建文件时的树位置
            GlobalController.CurDesktopController.IntegrationFacade.NewFileToPartChild(theFullPathFileName, Entity);
        }

        public string TreeNodeFullPath
        {
            get
            {
                string fp = string.Empty;
                GetTreeNodeFullPath(this, ref fp);
                if (this.RootNode is ProductNode)
                {
                    fp = "ProductTree" + "@|@" + GlobalController.CurProductNodeFullPath + fp;
                }
                else
                {
                    fp = "DocumentTree" + "@|@";
                }
                return fp;
            }
        }
        //通过递归返回当前节点的EntityKey全路径
        private void GetTreeNodeFullPath(TreeNodeBase _CurTreeNode, ref string _FullPath)
        {
            // Recurses to the root first and then appends each level's key with "@@", so keys run
            // from root to this node. If a non-null parent is not a TreeNodeBase, nothing is added
            // for that level and the recursion stops there.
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

        //保存节点
        public override void OnSave(IEAPEntityBase SubEntity, ref IEAPEntityBase LinkEntity)
        {
            // After the base save, a full refresh reloads the children so the saved change shows
            // in the tree.
            base.OnSave(SubEntity, ref LinkEntity);
            ForceRefresh();
        }
        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case ("mnuViewPart"):
                    //showDetails
                    if (LinkEntity != null)
                    {
                        PublicClass.Instance.ShowDetails(Entity, LinkEntity, this.IsBorrowItem);
                    }
                    break;
                case ("mnuAddNewPart"):
                    //AddNewPart
                    IEAPPartEntity partEntity = GlobalController.CurDesktopController.EAPService.NewPart();
                    IEAPPart2PartEntity link = GlobalController.CurDesktopController.EAPService.NewPart2Part();
                    PublicClass.Instance.EditObj(this, partEntity, link);

                    break;
                case ("mnuNewFile"):
                    //NewFile
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath; //设置新建文件时的树位置
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileToPart("", Entity);
                    break;
                case ("mnuChooseCurrentFile"):
                    //ChooseCurFile
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath;//设置新建文件时的树位置
                    GlobalController.CurDesktopController.IntegrationFacade.AttachFileToTargetEntity(GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile, Entity, false);
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case ("mnuChooseCurrentFileAsChild"):
                    //ChooseCurFilt as child
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    GlobalController.CurDesktopController.IntegrationFacade.NewFileLocationFullPath = TreeNodeFullPath;//设置新建文件时的树位置
                    GlobalController.CurDesktopController.IntegrationFacade.AttachFileToTargetEntity(GlobalController.CurDesktopController.IntegrationFacade.CADInterface.CurrentFile, Entity, true);
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case ("mnuChooseExistFile"):
                    //ChooseExistFile
                    //上传图纸并关联	上传一张或一批图纸，与当前节点对象关联。
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // Several CAD files may be chosen at once. Each one is saved to the part with
                    // the storage type picked in the following dialog.
                    System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
                    dlgOpenFile.FileName = "";
                    dlgOpenFile.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                    dlgOpenFile.Multiselect = true; //启用多重选择
                    System.Windows.Forms.DialogResult result = dlgOpenFile.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        //弹出选择存储方式对话框 - begin
                        UDT.frmSaveType frmSaveType = new UDT.frmSaveType();
                        System.Windows.Forms.DialogResult frmSaveTyoeResult = frmSaveType.ShowDialog();
                        if (frmSaveTyoeResult == System.Windows.Forms.DialogResult.OK)
                        {
                            // The facade's default drawing type is replaced by the user's choice
                            // for the duration of the loop and restored afterwards, so the choice
                            // does not persist.
                            int intDefaultDrawType = GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType;
                            System.Diagnostics.Debug.WriteLine("DefalutValue " + intDefaultDrawType);
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = frmSaveType.SaveType;
                            //弹出选择存储方式对话框 - end
                            foreach (string fileName in dlgOpenFile.FileNames)
                            {
                                //选择对应的存储方式
                                GlobalController.CurDesktopController.IntegrationFacade.SaveToPart(fileName, Entity);
                            }
                            // Restoring runs only when both dialogs were confirmed, because the
                            // default is changed only in that path.
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = intDefaultDrawType;
                        }
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case ("mnuChooseExistFileAsChild"):
                    //ChooseExistFile as child
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // Same flow as the item above, but each file goes through SaveToPartChild, so
                    // it is saved as a child of the part.
                    System.Windows.Forms.OpenFileDialog dlgOpenFileAsChild = new System.Windows.Forms.OpenFileDialog();
                    dlgOpenFileAsChild.FileName = "";
                    dlgOpenFileAsChild.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                    dlgOpenFileAsChild.Multiselect = true; //启用多重选择
                    System.Windows.Forms.DialogResult resultAsChild = dlgOpenFileAsChild.ShowDialog();
                    if (resultAsChild == System.Windows.Forms.DialogResult.OK)
                    {
                        //弹出选择存储方式对话框 - begin
                        UDT.frmSaveType frmSaveType = new UDT.frmSaveType();
                        System.Windows.Forms.DialogResult frmSaveTyoeResult = frmSaveType.ShowDialog();
                        if (frmSaveTyoeResult == System.Windows.Forms.DialogResult.OK)
                        {
                            int intDefaultDrawType = GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType;
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = frmSaveType.SaveType;
                            //弹出选择存储方式对话框 - end
                            foreach (string fileName in dlgOpenFileAsChild.FileNames)
                            {
                                //选择对应的存储方式
                                GlobalController.CurDesktopController.IntegrationFacade.SaveToPartChild(fileName, Entity);
                            }
                            GlobalController.CurDesktopController.IntegrationFacade.DefaultDrawType = intDefaultDrawType;
                        }
                    }
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);
                    break;
                case ("mnuRefreshPart"):
                    //刷新当前节点
                    ForceRefresh();
                    break;
                case ("mnuCutPart"):
                    //剪切当前节点
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Cut, this));
                    break;
                case ("mnuCopyPart"):
                    //拷贝当前节点
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Copy, this));
                    break;
                case ("mnuReferrencePart"):
                    //引用当前节点
                    PublicClass.Instance.ClipBorad.Add(new GalvazoClipItem(EnumClipType.Borrow, this));
                    break;
                case ("mnuPastePart"):
                    //粘贴当前节点
                    if (!PublicClass.Instance.ClipBorad.HasData) break;

                    TreeNodeBase curNode = PublicClass.Instance.ClipBorad.Current.Data;
                    IEAPEntityBase pasteEntity = curNode.Entity;

                    //如果粘贴对象不存在，清除剪贴板的内容
                    if (pasteEntity == null || !pasteEntity.Exists())
                    {
                        PublicClass.Instance.ClipBorad.Clear();
                        break;
                    }

                    //如果是自己复制给自己或引用自己，不作任何处理
                    if (curNode.Parent == this)
                    {
                        System.Windows.Forms.MessageBox.Show(LANG.LangHelper.GetString("UIPastePartError"), LANG.LangHelper.GetString("GlobalEAP"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        break;
                    }

                    switch (PublicClass.Instance.ClipBorad.Current.ClipType)
                    {
                        case (EnumClipType.Copy):
                            // When the copy fails the method returns at once, so the item stays on
                            // the clipboard and nothing is refreshed.
                            if (!Entity.CopyToMe(pasteEntity)) return;
                            break;
                        case (EnumClipType.Cut):
                            {
                                // The cut detaches the source from where it was. For a part node
                                // that is its own link. For a drawing node it is the parent node's
                                // entity. For any other node type the break leaves only the inner
                                // switch, so the item is still popped without any cut.
                                IEAPEntityBase OriginEntity = null;
                                if (curNode != null && curNode is PartNode)
                                {
                                    OriginEntity = curNode.LinkEntity;
                                }
                                else if (curNode != null && curNode is MasterDrawNode)
                                {
                                    OriginEntity = (curNode.Parent as TreeNodeBase).Entity;
                                }
                                else
                                {
                                    break;
                                }

                                Entity.CutToMe(pasteEntity, OriginEntity);

                                // The source node is removed from the tree right after the move,
                                // so the refresh below shows the item only under its new parent.
                                curNode.Remove();

                            }
                            break;
                        case (EnumClipType.Borrow):
                            //检查是否允许被父件引用（不允许循环引用）
                            foreach (TreeNodeBase ChildNode in this.Nodes)
                            {
                                if (ChildNode.Entity != null && ChildNode.Entity == pasteEntity)
                                {
                                    System.Windows.Forms.MessageBox.Show(LANG.LangHelper.GetString("UIPastePartError2"), LANG.LangHelper.GetString("GlobalEAP"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                                    return;
                                }
                            }
                            Entity.ReferenceToMe(pasteEntity);
                            break;
                    }
                    //清除剪贴板中的当前项
                    PublicClass.Instance.ClipBorad.PopupData();
                    ForceRefresh();
                    break;
                case ("mnuDeletePart"):
                    //删除节点
                    if (Entity.HasPublishedChildren())
                    {
                        System.Windows.Forms.MessageBox.Show(
                            LANG.LangHelper.GetString("UI.Delete.HasPublishedChildren"),
                            LANG.LangHelper.GetString("GlobalEAP"),
                            System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Information);
                        break;
                    }
                    // For a borrowed part, a link marked as a reference deletes only that link and
                    // this node, after confirmation. A link not marked as a reference deletes the
                    // source part itself, after a second confirmation text. Parts that are not
                    // borrowed are deleted at once without a prompt.
                    if (Entity.IsBorrowed)
                    {
                        //如果是引用的子件删除只去引用对象
                        if (bool.Parse(base.LinkEntity.GetValueAsString("reference")))
                        {
                            if (System.Windows.Forms.MessageBox.Show(
                            string.Format(LANG.LangHelper.GetString("UIComfirmDel"), Entity.Name),
                            LANG.LangHelper.GetString("GlobalEAP"),
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question)
                            == System.Windows.Forms.DialogResult.Yes)
                            {
                                base.LinkEntity.Delete();
                                Remove();
                            }
                        }
                        else
                        {
                            //如果是原始节点的话则是直接删除源件
                            if (System.Windows.Forms.MessageBox.Show(
                                string.Format(LANG.LangHelper.GetString("UIComfirmDel2"), Entity.Name),
                                LANG.LangHelper.GetString("GlobalEAP"),
                                System.Windows.Forms.MessageBoxButtons.YesNo,
                                System.Windows.Forms.MessageBoxIcon.Question)
                                == System.Windows.Forms.DialogResult.Yes)
                            {
                                //直接删除
                                Entity.Delete();
                            }
                        }

                    }
                    else
                    {
                        //直接删除
                        Entity.Delete();
                    }
                    break;
                case ("mnuCheckInAllOfPart"):
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(false);
                    // Handing this node to the batch check-in is done while the CAD application is
                    // disabled, and it is re-enabled right after the assignment.
                    GlobalController.DocmentBatchCheckIn.ParentTreeNodeOfDocuments = this;
                    GlobalController.CurDesktopController.IntegrationFacade.CADInterface.EnableApplication(true);

                    break;
                case ("mnuPrintDrawingsOfPart"):
                    // Both print items call the same method with the same first argument and
                    // differ only in the document kind string.
                    Entity.PrintDrawings((short)1, "drawing");
                    break;
                case ("mnuPrintCXPFileOfPart"):
                    Entity.PrintDrawings((short)1, "CappDocument");
                    break;               
            }
        }
        /// <summary>
        /// Moves every drawing node below the part nodes. The drawing nodes are first collected
        /// into a list, because removing nodes while enumerating the collection would throw, and
        /// are then re-added in their previous relative order.
        /// </summary>
        private void ReLoadChildrenNodes()
        {
            //加不到子节点的解决办法：重新生成子节点
            //把原始的子引用节点全部删掉，重新添加原始的子引用节点

            //由于子节点不一定全部添加，也不一定按照子节点的编号排序，
            //所以将原来的子引用节点列表保存下来，再添加新加入的子引用节点的列表
            System.Collections.Generic.List<TreeNodeBase> nodelist = new System.Collections.Generic.List<TreeNodeBase>();
            foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in this.Nodes)
            {
                if (node is MasterDrawNode)
                {
                    nodelist.Add(node as TreeNodeBase);
                }
            }
            //删除旧的子引用节点
            foreach (TreeNodeBase node in nodelist)
            {
                this.Nodes.Remove(node);
            }
            //添加新的子引用节点
            foreach (TreeNodeBase node in nodelist)
            {
                this.Nodes.Add(node);
            }
        }
        /// <summary>
        /// The base refresh runs first and may rebuild the children, and the drawing nodes are
        /// regrouped after that.
        /// </summary>
        public override void ForceRefresh()
        {
            base.ForceRefresh();
            ReLoadChildrenNodes();
        }

        #endregion

        /// <summary>
        /// Returns the node's displayed text, which LoadDisplayText builds as "[IdentityNo]Name".
        /// </summary>
        public override string ToString()
	    {
		    string str= this.Text; 
		    return  str; 
	    }
        /// <summary>
        /// Records class and object IDs and the selection flag for this node. It recurses into
        /// visible part and drawing children only when the node is expanded, so collapsed subtrees
        /// are saved as single entries.
        /// </summary>
        internal CacheDataEntity.MyExpandedNode GetExpandedNode()
        {
            CacheDataEntity.MyExpandedNode myExpandedNode = new CacheDataEntity.MyExpandedNode();

            myExpandedNode.ExpandedNodeClassID = Entity.ClassID;
            myExpandedNode.ExpandedNodeObjectID = Entity.ObjectID;
            myExpandedNode.ExpandedChildrenNode = new System.Collections.Generic.List<CacheDataEntity.MyExpandedNode>();
            myExpandedNode.IsSelectedNode = this.Selected;

            if (this.Expanded)
            {
                // IsExpandedNode is only ever set to true here; collapsed nodes keep the value a
                // new MyExpandedNode starts with.
                myExpandedNode.IsExpandedNode = this.Expanded;
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in Nodes)
                {
                    if (node.Visible)
                    {
                        if (node is PartNode)
                        {
                            myExpandedNode.ExpandedChildrenNode.Add(((PartNode)node).GetExpandedNode());
                        }
                        else if (node is MasterDrawNode)
                        {
                            myExpandedNode.ExpandedChildrenNode.Add(((MasterDrawNode)node).GetExpandedNode());
                        }
                    }
                }
            }
            return myExpandedNode;
        }

        /// <summary>
        /// Restores selection, making this node the tree's active node, then expansion. It then
        /// matches the saved children to the current child nodes by key and recurses into each
        /// match.
        /// </summary>
        internal void SetExpandedNode(CacheDataEntity.MyExpandedNode myExpandedNode)
        {
            if (myExpandedNode.IsSelectedNode)
            {
                this.Selected = myExpandedNode.IsSelectedNode;
                Control.ActiveNode = this;
            }
            if (myExpandedNode.IsExpandedNode)
            {
                this.Expanded = myExpandedNode.IsExpandedNode;
                System.Collections.Generic.Dictionary<string, CacheDataEntity.MyExpandedNode> dic = new System.Collections.Generic.Dictionary<string, CacheDataEntity.MyExpandedNode>();
                foreach (CacheDataEntity.MyExpandedNode node in myExpandedNode.ExpandedChildrenNode)
                {
                    // Only the first saved entry for a key is kept. A repeated key makes Add
                    // throw, and the empty catch drops that entry.
                    try
                    {
                        dic.Add(node.ExpandedNodeKey, node);
                    }
                    catch
                    {
                    }
                }
                foreach (Infragistics.Win.UltraWinTree.UltraTreeNode node in this.Nodes)
                {
                    // A child node is matched when its entity's ObjectKey equals a saved
                    // ExpandedNodeKey. Children with no entity or no saved entry are left as they
                    // are.
                    if (((node) is TreeNodeBase) && (((TreeNodeBase)node).Entity != null))
                    {
                        if (dic.ContainsKey(((TreeNodeBase)node).Entity.ObjectKey))
                        {
                            CacheDataEntity.MyExpandedNode myExpandedChildrenNode = dic[((TreeNodeBase)node).Entity.ObjectKey];
                            if (node is PartNode)
                            {
                                ((PartNode)node).SetExpandedNode(myExpandedChildrenNode);
                            }
                            else if (node is MasterDrawNode)
                            {
                                ((MasterDrawNode)node).SetExpandedNode(myExpandedChildrenNode);
                            }
                        }
                    }
                }
            }
        }
    }
}
