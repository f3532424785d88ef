/*
 * Hosts the home, product-structure, documents-tree and search-result pages in a tab control under
 * a quick-search bar, and drives their data loading through the ISwitchable contract.
 * ISwitchable.Init must run first: it hands each tab page the current desktop controller and sets
 * mInited, and until then tab changes load nothing. After that, selecting a tab calls InitUIData
 * on that tab's page. Active reloads the selected tab and clears every page's Inited flag when the
 * server or login user changes. Whenever a CAD window handle is known, Active also writes the
 * current user into that window's title.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Runtime.InteropServices;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.Helper;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;

namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// 文档管理的容器
    /// </summary>
    internal partial class DesktopContainer : System.Windows.Forms.UserControl, ISwitchable
    {
        /// <summary>
        /// Used by ISwitchable.Active to put the current login user into the caption of the CAD
        /// main window.
        /// </summary>
        [DllImport("user32", EntryPoint = "SetWindowText")]
        public static extern int SetWindowText(IntPtr hwnd, string lpString);

        [DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        private Dictionary<IDesktopControl, UltraTab> mDeskTopTabPages = new Dictionary<IDesktopControl, UltraTab>();
        /// <summary>
        /// Holds the last seen "ServerIP|LastLoginUser" key. The key built in Active always
        /// contains "|", so it can never equal this empty start value, and the first Active call
        /// always takes the reload path.
        /// </summary>
        private string mPreLoginUserTag = "";
        /// <summary>
        /// Set only by ISwitchable.Init; while it is false, tab selection changes load no page
        /// data.
        /// </summary>
        private bool mInited = false;

        /// <summary>
        /// The designer gives fixed Chinese captions. Here they are replaced with localized strings
        /// looked up by tab key. The HOME tab keeps its image and empty text.
        /// </summary>
        public DesktopContainer()
        {
            InitializeComponent();

            this.Name = "MyDesktopContainer";//窗体名字
            this.ContainerTab.Tabs["PRODUCTTREE"].Text = LangHelper.GetString("DMProductStructure"); //产品结构树;
            this.ContainerTab.Tabs["DOCUMENTTREE"].Text = LangHelper.GetString("DMDocTree"); //文档树;
            this.ContainerTab.Tabs["SEARCHRESULT"].Text = LangHelper.GetString("DMSearchResults"); //搜索结果;

            this.ContainerTab.SelectedTabChanged += new SelectedTabChangedEventHandler(OnContainerTabSelectedIndexChanged);
        }

        /// <summary>
        /// Returns without doing anything unless it is not in the designer, an integration facade
        /// exists, the user is logged in and Init has run. Active also calls it directly with dummy
        /// arguments to reload the current tab after a user change.
        /// </summary>
        private void OnContainerTabSelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this.DesignMode)
            {
                if (DesktopMain.Instance.IntegrationFacade != null)
                {
                    if (DesktopMain.Instance.IntegrationFacade.IsLogin)
                    {
                        if (mInited)
                        {
                            if (this.ContainerTab.SelectedTab == null)
                            {
                                return;
                            }
                            // The keys match those set in InitializeComponent; any other key loads
                            // nothing.
                            switch (this.ContainerTab.SelectedTab.Key)
                            {
                                case "HOME":
                                    this.FirstPage.InitUIData();
                                    break;
                                case "PRODUCTTREE":
                                    this.ProductStructure.InitUIData();
                                    break;
                                case "DOCUMENTTREE":
                                    this.DocumentsTree.InitUIData();
                                    break;
                                case "SEARCHRESULT":
                                    this.SearchResult.InitUIData();
                                    break;
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// FirstPage and SearchUI leave the selection as it is, and DrawQuickSearch only moves
        /// focus to the search bar. The tree and result types select a tab by index. That raises
        /// SelectedTabChanged, which loads the page only if Init has run. DocumentSearchResult and
        /// DocumentsSearchResult both select index 3.
        /// </summary>
        public void ActivePage(EnumDesktopControlType ctrltype)
        {
            switch (ctrltype)
            {
                case EnumDesktopControlType.FirstPage:      //首页
                    break;
                case EnumDesktopControlType.SearchUI:       //快速检索
                    break;
                case EnumDesktopControlType.DrawQuickSearch://图号检索
                    this.QuickSearch.Focus();
                    break;
                case EnumDesktopControlType.ProductStructure://产品结构树
                    // Index-based selection depends on the order of Tabs.AddRange in
                    // InitializeComponent: HOME, PRODUCTTREE, DOCUMENTTREE, SEARCHRESULT.
                    this.ContainerTab.Tabs[1].Selected = true;
                    break;
                case EnumDesktopControlType.DocumentSearchResult://文档树
                    this.ContainerTab.Tabs[3].Selected = true;
                    break;
                case EnumDesktopControlType.DocumentsTree://文档树
                    this.ContainerTab.Tabs[2].Selected = true;
                    break;
                case EnumDesktopControlType.DocumentsSearchResult://搜索结果
                    this.ContainerTab.Tabs[3].Selected = true;
                    break;
            }
        }

        /// <summary>
        /// Only the four tab pages receive the singleton's controller here; InitUIData on those
        /// pages runs after this through tab selection.
        /// </summary>
        internal void LoadingAllControl()
        {
            this.FirstPage.CurDesktopController = DesktopMain.Instance.CurDesktopController;
            this.ProductStructure.CurDesktopController = DesktopMain.Instance.CurDesktopController;
            this.DocumentsTree.CurDesktopController = DesktopMain.Instance.CurDesktopController;
            this.SearchResult.CurDesktopController = DesktopMain.Instance.CurDesktopController;
        }

        #region implemention ISwitchable

        PageTypeEnum ISwitchable.SwitchPageType
        {
            get { return PageTypeEnum.Container; }
        }

        /// <summary>
        /// Example: user A and then user B log in to the same server, so the key changes from
        /// "ip|A" to "ip|B". The page flags are cleared and the save dialog is dropped. The
        /// RetrieveDataWhenCheckIn parameter is then set from the configuration, and the selected
        /// tab reloads. A second Active call with B skips all of this and only retitles the CAD
        /// window.
        /// </summary>
        void ISwitchable.Active()
        {
            //切换用户之后，刷新主界面上的状态
            if (mPreLoginUserTag != (DesktopMain.Instance.CurDesktopController.Configuration.ServerIP + "|" + DesktopMain.Instance.CurDesktopController.EAPService.LastLoginUser))
            {
                mPreLoginUserTag = DesktopMain.Instance.CurDesktopController.Configuration.ServerIP + "|" + DesktopMain.Instance.CurDesktopController.EAPService.LastLoginUser;

                this.QuickSearch.Inited = false;
                this.FirstPage.Inited = false;
                this.ProductStructure.Inited = false;
                this.DocumentsTree.Inited = false;
                this.SearchResult.Inited = false;

                // Dropping the dialog makes the lazy getter in DesktopMain build a new one on next
                // use. The cast below throws if Configuration is not a DesktopConfiguration.
                DesktopMain.Instance.SaveToServerDialog = null;
                //初始化参数
                DesktopMain.Instance.IntegrationFacade.EAPService.CurSysUser.SetCommAppGlobalParameter("RetrieveDataWhenCheckIn",
                    ((DesktopConfiguration)DesktopMain.Instance.CurDesktopController.Configuration).ReCheckinDrawingToUpdateBOM);


                this.OnContainerTabSelectedIndexChanged(this, new EventArgs());
            }
            // The title is the localized prefix, then the user name, then a closing "]".
            if (DesktopMain.Instance.CurDesktopController.IntegrationFacade.WindowHandlerOfCAD != IntPtr.Zero)
            {
                SetWindowText(DesktopMain.Instance.CurDesktopController.IntegrationFacade.WindowHandlerOfCAD, 
                    LangHelper.GetString("DMCurrentUser") + DesktopMain.Instance.CurDesktopController.EAPService.LastLoginUser + "]");
            }
        }

        /// <summary>
        /// Must run before tab selections can load pages, because it assigns the controllers first
        /// and only then sets mInited.
        /// </summary>
        void ISwitchable.Init()
        {
            this.LoadingAllControl();
            mInited = true;
        }

        bool ISwitchable.CanSwitch
        {
            get { return true; }
        }

        #endregion

    }
}
