/*
 * Hosts the desktop's first page: a tree whose roots for favourites, opened history and local
 * check-outs are built from a cached page-data object, with a context menu bound to each node
 * type. The constructor localises menu texts, publishes this control through GlobalController,
 * creates its page controller and binds the menus to node classes. Assigning CurDesktopController
 * subscribes to desktop events, which add the current drawing to favourites or highlight search
 * matches. InitUIData builds the tree once from the cache and can be retried until it succeeds. On
 * login, OnIntegrationEvent refreshes the cached root-node lists and saves the cache; it does
 * nothing until both a controller and a cache exist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Diagnostics;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage;
using SYDATO.A5.DesktopManager.CADUI.UIEntity;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopInitialPage;
using SYDATO.A5.DesktopManager.CADUI.UIEntity.DesktopFirstPage.CacheDataEntity;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager.CADUI
{
    [DesktopControlAttribute(EnumDesktopControlType.OutlookControl, EnumDesktopApplicationType.Default)]
    public partial class DesktopFirstPage : UserControl, IDesktopControl, IEAPServiceEvent
    {
        /// <summary>
        /// Builds the menus and tree, then replaces the designer's default texts with localised
        /// strings, styles the menus and maps each tree node class to the menu it shows on
        /// right-click.
        /// </summary>
        public DesktopFirstPage()
        {
            // Must run first, because every menu item and the tree assigned below are created
            // inside InitializeComponent and are null before it.
            InitializeComponent();
            // Each Text is looked up by resource key at construction time, so a language switch
            // after this point does not relabel items already built.
            this.mnuOpenFile.Text = LangHelper.GetString("UIActive");
            this.mnuSaveFile.Text = LangHelper.GetString("UISaveDrawing");
            this.mnuLocateToOS.Text = LangHelper.GetString("UIOpenDocLocation");
            this.mnuCloseFile.Text = LangHelper.GetString("UICloseDrawing");
            this.mnuContinuCheckOut.Text = LangHelper.GetString("UIOpenDocumnet");
            this.mnuDetails.Text = LangHelper.GetString("UIViewProperties");
            this.mnuPrintDrawing.Text = LangHelper.GetString("UIPrintDrawing");
            this.mnuSaveDrawFile.Text = LangHelper.GetString("UISaveDrawing");
            this.mnuCloseDrawFile.Text = LangHelper.GetString("UICloseDrawing");
            this.mnuCheckIn.Text = LangHelper.GetString("UIDocCheckIN");
            this.mnuCheckOut.Text = LangHelper.GetString("UIDocCheckOUT");
            this.mnuUndoCheckOut.Text = LangHelper.GetString("UICancelIn");
            this.mnuLocateToTree.Text = LangHelper.GetString("UIPrintDrawing");
            this.mnuCancelFavorite.Text = LangHelper.GetString("UICancelSC");
            this.mnuRefreshDrawing.Text = LangHelper.GetString("UIRefresh");
            this.mnuViewFile.Text = LangHelper.GetString("UIOpenDocumnet");
            this.mnuHistoryFileProperties.Text = LangHelper.GetString("UIDocProperties");
            this.mnuView.Text = LangHelper.GetString("UIViewProperties");
            this.mnuExpandOrCollaps.Text = LangHelper.GetString("UIExpandAll");
            this.mnuAddSubFolder.Text = LangHelper.GetString("UINewChildFolder");
            this.mnuRemoveDraw.Text = LangHelper.GetString("UIClearSC");
            this.mnuDeleteFolder.Text = LangHelper.GetString("GlobalDelete");
            this.mnuModifyName.Text = LangHelper.GetString("UIRename");
            this.mnuRefreshFavoriteFolder.Text = LangHelper.GetString("UIRefresh");
            this.mnuLogout.Text = LangHelper.GetString("UILogout");
            this.mnuOption.Text = LangHelper.GetString("UIOption");
            this.mnuViewDrawing.Text = LangHelper.GetString("UIViewProperties");
            this.mnuContinuCheckOut1.Text = LangHelper.GetString("UIOpenDocumnet");
            this.mnuPrintDrawing1.Text = LangHelper.GetString("UIPrintDrawing");
            this.mnuSaveDrawFile1.Text = LangHelper.GetString("UISaveDrawing");
            this.mnuCloseDrawFile1.Text = LangHelper.GetString("UICloseDrawing");
            this.mnuUndoCheckOut1.Text = LangHelper.GetString("UICancelIn");
            this.mnuCheckIn1.Text = LangHelper.GetString("UIDocCheckIN");
            this.mnuLocateToTree1.Text = LangHelper.GetString("UILocate");
            this.mnuRefreshDrawing1.Text = LangHelper.GetString("UIRefresh");
            this.mnuRefreshHistory.Text = LangHelper.GetString("UIRefresh");
            this.mnuRemoveDesktopLink.Text = LangHelper.GetString("UIDelHistory");
            this.mnuRefreshCheckoutList.Text = LangHelper.GetString("UIRefresh");
            // Publishes this instance globally before the page controller is created, so code
            // reached through GlobalController can find the tab while the controller is being set
            // up.
            GlobalController.FirstPageTab = this;
            // The page controller receives this control; InitUIData later asks it for the cached
            // page data.
            mCurPageController = new FirstPageController(this);
            // Only the seven menus listed here get the Office2007Renderer; each assignment creates
            // its own renderer instance.
            this.LocalDrawFileMenu.Renderer = new Office2007Renderer();
            this.MyDrawMasterMenu.Renderer = new Office2007Renderer();
            this.HistoryDrawingMenu.Renderer = new Office2007Renderer();
            this.FavoriteFolderMenu.Renderer = new Office2007Renderer();
            this.DefaultMenu.Renderer = new Office2007Renderer();
            this.LocalCheckOutFileMenu.Renderer = new Office2007Renderer();
            this.HistoryCacheMenu.Renderer = new Office2007Renderer();
            //注册上下文菜单
            FirstPageTree.RegisterContextMenu<MyCADFileNode>(LocalDrawFileMenu);
            // Bindings are by node class, so every node of that class in the tree shows the same
            // menu.
            FirstPageTree.RegisterContextMenu<MyDrawMasterNode>(MyDrawMasterMenu);
            FirstPageTree.RegisterContextMenu<VersionDrawNode>(HistoryDrawingMenu);
            FirstPageTree.RegisterContextMenu<MyFavoriteFolderNode>(FavoriteFolderMenu);
            FirstPageTree.RegisterContextMenu<MyLocalCheckOutDrawNode>(LocalCheckOutFileMenu);
            FirstPageTree.RegisterContextMenu<MyHistoryCacheRootNode>(HistoryCacheMenu);
            // The history root, common folder and product nodes all share HistoryCacheMenu, so its
            // items must make sense for all three node types.
            FirstPageTree.RegisterContextMenu<MyCommonFolderNode>(HistoryCacheMenu);
            FirstPageTree.RegisterContextMenu<MyProductNode>(HistoryCacheMenu);
            // The local check-out root gets a menu whose single item refreshes the check-out list.
            FirstPageTree.RegisterContextMenu<MyLocalCheckOutRootNode>(RefreshCheckoutList);
        }


        #region 属性

        /// <summary>
        /// 桌面类型：OutLook模式
        /// </summary>
        public EnumDesktopControlType DesktopControlType
        {
            // Returns the same value that the DesktopControlAttribute on the class declares; the
            // two should be kept in agreement.
            get { return EnumDesktopControlType.OutlookControl; }
        }

        /// <summary>
        /// 应用类型：默认
        /// </summary>
        public EnumDesktopApplicationType DesktopApplicationType
        {
            // Matches the application type given in the class attribute.
            get { return EnumDesktopApplicationType.Default; }
        }

        /// <summary>
        /// Backing field for Inited; InitUIData only builds the tree while it is false and sets it
        /// to true once a build succeeds.
        /// </summary>
        bool _mInited = false;
        /// <summary>
        /// 控件是否初始化
        /// </summary>
        public bool Inited
        {
            get { return this._mInited; }
            set { this._mInited = value; }
        }



        /// <summary>
        /// 加载桌面的顺序
        /// </summary>
        public short LoadingSort
        {
            get
            {
                // Fixed load order value of 1 for this desktop page.
                return 1;
            }
        }

        /// <summary>
        /// 桌面页面名称
        /// </summary>
        public string TabPageText
        {
            get
            {
                // Resolved on every read, so the tab caption follows the current language
                // resource.
                return LangHelper.GetString("UIDesktop");
            }
        }

        /// <summary>
        /// 控件说明
        /// </summary>
        public string TabPageToolTipText
        {
            get
            {
                return LangHelper.GetString("UINotice2");
            }
        }

        /// <summary>
        /// 当前桌面控制器
        /// </summary>
        IDesktopController mCurDesktopController = null;
        /// <summary>
        /// 当前桌面控制器
        /// </summary>
        public IDesktopController CurDesktopController
        {
            // Holds the controller whose events this page reacts to and whose EAP service it
            // registers with.
            get { return mCurDesktopController; }
            set
            {
                // The field is assigned even for null, but subscription and registration happen
                // only for a non-null controller.
                mCurDesktopController = value;
                if (null != value)
                {
                    // Removing before adding keeps a single subscription when the same controller
                    // is assigned more than once, so each desktop event is handled once.
                    mCurDesktopController.OnDesktopEvents -= new DesktopEventHandler(mCurDesktopController_OnDesktopEvents);
                    mCurDesktopController.OnDesktopEvents += new DesktopEventHandler(mCurDesktopController_OnDesktopEvents);
                    // Passes this control, which implements IEAPServiceEvent, to the service;
                    // OnIntegrationEvent is the handler this class provides for it.
                    mCurDesktopController.EAPService.AddEventHandler(this);
                }
            }
        }

        /// <summary>
        /// 桌面页管理控制器
        /// </summary>
        FirstPageController mCurPageController = null;

        /// <summary>
        /// 收藏的图纸字典
        /// </summary>
        internal Dictionary<string, MyDrawMaster> RootFavoriteDrawings { get; private set; }

        /// <summary>
        /// 获取当前桌面数据缓存
        /// </summary>
        DesktopFirstPageData mCurPageDataCache = null;
        /// <summary>
        /// 获取当前桌面数据缓存
        /// </summary>
        internal DesktopFirstPageData CurPageDataCache
        {
            get { return this.mCurPageDataCache; }
        }

        /// <summary>
        /// 我的收藏根节点
        /// </summary>
        internal MyFavoriteFolderNode RootFavoriteFolderNode { get; private set; }

        /// <summary>
        /// 我打开的历史根节点
        /// </summary>
        internal MyHistoryCacheRootNode RootOpenedHistoryNode { get; private set; }

        /// <summary>
        /// 本地图纸根节点
        /// </summary>
        internal MyCADFileRootNode RootMyCADFileNode { get; private set; }

        /// <summary>
        /// Root node for locally checked-out drawings; it is created with no cache argument, unlike
        /// the favourites and history roots.
        /// </summary>
        internal MyLocalCheckOutRootNode RootMyLocalCheckOutNOde { get; private set; }

        #endregion

        #region 方法

        #region 事件的响应处理
        /// <summary>
        /// 当前桌面控制器 事件处理过程
        /// </summary>
        void mCurDesktopController_OnDesktopEvents(EnumDesktopEventTypes eventType)
        {
            //如果是，收藏修改事件
            if (EnumDesktopEventTypes.OnFavoriteChanged == eventType)
            {
                //当前图纸
                SYDATO.A5.EAP.Common.IEAPDrawingEntity mCurDrawing = GlobalController.CurDesktopController.CurDrawingEntity;
                // When no drawing is current the favourite event is ignored.
                if (null != mCurDrawing)
                {
                    #region 添加至收藏目录中去
                    {
                        // The dictionary is created lazily on the first favourite added through
                        // this event.
                        if (null == this.RootFavoriteDrawings)
                        {
                            this.RootFavoriteDrawings = new Dictionary<string, MyDrawMaster>();
                        }
                        // Keyed by the drawing's ObjectKey, so firing the event again for a
                        // drawing already recorded adds nothing to the folder or the tree.
                        if (!this.RootFavoriteDrawings.ContainsKey(mCurDrawing.ObjectKey))
                        {
                            // Uses RootFavoriteFolderNode, which InitUIData sets, so the tree must
                            // have been built before a favourite can be added here.
                            short classid = mCurDrawing.ClassID;
                            int objectid = mCurDrawing.ObjectID;
                            string objfullpath = GlobalController.CurDesktopController.CurDrawingFavoritePath;
                            string objName = GlobalController.CurDesktopController.CurDrawingFavoritePathExt;
                            // The drawing is stored in the favourite folder data; the folder's
                            // OnAddedFavoriteDrawing gives the root node its tree node.
                            MyDrawMaster favNode = RootFavoriteFolderNode.RefFavoriteFolder.AddFavoriteDrawing(classid, objectid, objfullpath, objName);
                            // Records the returned MyDrawMaster so later duplicate checks use the
                            // same key.
                            RootFavoriteDrawings.Add(mCurDrawing.ObjectKey, favNode);
                        }
                    }
                    #endregion
                }
            }
            //如果是，搜索框的改变事件
            else if (EnumDesktopEventTypes.OnChangedSearchText == eventType)
            {
                //只去焦点树中查询关键字
                this.FirstPageTree.HighlightNode(this.CurDesktopController.SearchText);
            }
        }


        /// <summary>
        /// 根据缓存数据初始化UI中数据
        /// </summary>
        public void InitUIData()
        {
            // Guarded by Inited so repeated calls after a successful build do not rebuild the
            // tree.
            if (!this.Inited)
            {
                try
                {
                    // When the controller returns no cache, the method returns early with Inited
                    // still false, so a later call tries again; the finally block still enables
                    // the control.
                    this.mCurPageDataCache = this.mCurPageController.GetFirstPageDataCache();
                    if (null == this.mCurPageDataCache)
                    {
                        return;
                    }
                    // Clears old roots before BeginUpdate, then adds the roots in a fixed order:
                    // favourites, opened history, local check-outs.
                    this.FirstPageTree.Nodes.Clear();
                    this.FirstPageTree.BeginUpdate();
                    this.RootFavoriteFolderNode = new MyFavoriteFolderNode(this.mCurPageDataCache.RootFavoriteFolder);
                    this.FirstPageTree.AddRootNode(this.RootFavoriteFolderNode);
                    this.RootFavoriteFolderNode.Expanded = true;//展开节点
                    // The dialog is given the same RootFavoriteFolder object as the tree node, so
                    // both work on one folder structure.
                    FrmMyFavoriteFolders.Instance.RootFavoriteFolder = this.mCurPageDataCache.RootFavoriteFolder; //刷新“我自定义的收藏夹列表”对话框
                    this.RootOpenedHistoryNode = new MyHistoryCacheRootNode(this.mCurPageDataCache);
                    this.FirstPageTree.AddRootNode(this.RootOpenedHistoryNode);
                    this.RootOpenedHistoryNode.Expanded = true;
                    this.RootMyLocalCheckOutNOde = new MyLocalCheckOutRootNode();                 
                    this.FirstPageTree.AddRootNode(this.RootMyLocalCheckOutNOde);
                    this.RootMyLocalCheckOutNOde.Expanded = true;
                    // Restoring saved expansion only happens when the configuration asks to save
                    // expanded trees; otherwise the roots stay in their default expanded state.
                    if (GlobalController.CurDesktopController.Configuration.AutoSaveExpandedBusinessTree)
                    {    //恢复根节点的展开
                        {
                            // Each saved entry is matched to a root by comparing its
                            // ExpandedNodeText with the root's Text; for example an entry whose
                            // text equals the history root's caption is passed to
                            // RootOpenedHistoryNode.SetExpandedNode, and an entry matching no root
                            // is skipped.
                            if (GlobalController.MyFirstPageRootNodes != null
                                && GlobalController.MyFirstPageRootNodes.Count > 0)
                            {
                                foreach (var item in GlobalController.MyFirstPageRootNodes)
                                {
                                    if (this.RootFavoriteFolderNode.Text == item.ExpandedNodeText)
                                    {
                                        this.RootFavoriteFolderNode.SetExpandedNode(item);
                                    }
                                    else if (this.RootOpenedHistoryNode.Text == item.ExpandedNodeText)
                                    {
                                        this.RootOpenedHistoryNode.SetExpandedNode(item);
                                    }
                                    else if (this.RootMyLocalCheckOutNOde.Text== item.ExpandedNodeText )
                                    {
                                        this.RootMyLocalCheckOutNOde.SetExpandedNode(item);
                                    }
                                }
                            }
                        }
                    }
                    // Inited becomes true only after the whole build, including expansion restore,
                    // has finished without an exception.
                    this.FirstPageTree.EndUpdate();
                    this.Enabled = true;
                    this.Inited = true;
                }
                catch (System.Exception expInit)
                {
                    // An exception is only written to debug output; Inited is left false so the
                    // next call rebuilds from scratch.
                    Debug.WriteLine(expInit);
                    this.Enabled = true;
                    this.Inited = false;
                }
                finally
                {
                    this.Enabled = true;
                }
            }
        }

        /// <summary>
        /// 登陆系统后回调
        /// </summary>
        public void OnIntegrationEvent(EnumIntegrationEventTypes eEventType)
        {
            // Only the Logined event is handled; every other integration event is ignored.
            if (EnumIntegrationEventTypes.Logined == eEventType)
            {
                try
                {
                    // Reads through the controller field, so CurDesktopController must have been
                    // assigned before login; otherwise the resulting exception is caught below and
                    // only logged.
                    if (null != this.mCurDesktopController.EAPService)
                    {
                        if (null != this.mCurPageDataCache)
                        {
                            // Marks the current system user online, then overwrites four cache
                            // fields with values from GlobalController before saving.
                            this.mCurDesktopController.EAPService.CurSysUser.IsOnline = true;
                            //刷新首页根节点
                            this.mCurPageDataCache.MyFirstPageRootNodes = GlobalController.GetMyFirstPageRootNodes();
                            //刷新我的文档树
                            this.mCurPageDataCache.MyDocumentTreeRootNodes = GlobalController.GetMyDocumentTreeRootNodes();
                            //刷新我的零件资源树
                            this.mCurPageDataCache.MyPartTreeRootNode = GlobalController.GetMyPartTreeRootNode();
                            //刷新当前产品
                            this.mCurPageDataCache.CurProductNodeFullPath = GlobalController.CurProductNodeFullPath;
                            //保存缓存
                            DesktopFirstPageData.SaveFirstPageDataCache(this.mCurPageDataCache);
                            // Clears the static mDataCacheSerialize on DesktopFirstPageData after
                            // each save.
                            DesktopFirstPageData.mDataCacheSerialize = null;
                        }
                    }
                }
                catch (System.Exception expEvent)
                {
                    // Failures during refresh or save are only written to debug output, so the
                    // user gets no message and the cache may be left partly updated.
                    Debug.WriteLine(expEvent.Message);
                }
            }
        }
        #endregion

        #endregion

    }
}
