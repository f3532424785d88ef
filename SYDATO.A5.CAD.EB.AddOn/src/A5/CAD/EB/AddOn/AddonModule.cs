/*
 * Hooks a CAD host's add-on interface, so that each module API passed in by Initialize is
 * registered in a shared singleton under its default template ID. Load then does one-time naming,
 * inserts per-language XML menu files, refreshes which menu commands are enabled, and starts an
 * auto-save timer. The singleton holds all shared state: the module API dictionary, the CAD
 * server, a lazily built integration engine, a cache of file wrappers keyed by host document, and
 * a login flag whose changes re-apply command states. Initialize must come before Load, because
 * Load's UI step and server lookups use the API that Initialize stores. Auto-save reads its
 * intervals from an XML config, and on each tick it asks the user about each new or changed file
 * before saving it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;  
using SYDATO.A5.CAD.Integration.Server;
using SYDATO.A5.Collection;
using SYDATO.EB.Interop;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace SYDATO.A5.CAD.EB.AddOn
{
    /// <summary>
    /// The GUID fixes the COM class identity, and the host locates the class through it. Changing
    /// it breaks any registration made with the old value.
    /// </summary>
    [Guid("9A6A608E-989E-4DB8-9414-F796A498DA37")]
    [ClassInterface(ClassInterfaceType.AutoDual),ComVisible(true)]
    public class AddonModule : AddonModuleBase
    {
        /// <summary>
        /// Load copies this label into the helper's CADClientVersion the first time any module
        /// loads.
        /// </summary>
        public override string VirtualCADClientVersion
        {
            get
            {
                return "EB 2015R1";
            }
        }

        /// <summary>
        /// Load calls this only on the first load in the process, while UnLoad calls
        /// VirtualUnRegDrag on every unload. Both are empty here.
        /// </summary>
        public override void VirtualRegDrag()
        {
        }
        public override void VirtualUnRegDrag()
        {
        }

    }
    /// <summary>
    /// Host lifecycle: Initialize stores and registers the module API, Load finishes setup and UI,
    /// and UnLoad runs the unregister hook and close message. Its exceptions are caught inside each
    /// method and are not passed back to the host.
    /// </summary>
    public class AddonModuleBase : ICxAddonModule
    {
        private const string PATH_NAME_LOCAL_CONFI = "CxLocalPathConfig";
        private const string CAD_NAME = "SYDATO CAD";
        /// <summary>
        /// Load uses this as the helper's ApplicationName. That name must be set before the
        /// helper's Engine is first read, since the engine is constructed with it.
        /// </summary>
        private const string ADDON_NAME = "New SYDATO EB AddOn";

        /// <summary>
        /// Initialize sets this to false and Load sets it to true. AddCurrentTemplateUI returns
        /// early while it is false, so UI insertion only happens after Load.
        /// </summary>
        protected bool Inited = false;
        public AddonModuleBase()
        {
        }

        /// <summary>
        /// Assigning CurrentModuleAPI also pushes the API's server into the helper, so the helper's
        /// CADServer always follows the most recently initialized module. A null API throws inside
        /// that setter and skips the registration below.
        /// </summary>
        public void Initialize(ICxDraftModuleAPI i_pAPI)
        {
            try
            {
                Inited = false;
                CurrentModuleAPI = i_pAPI;
                string strID = i_pAPI.ApiGetDefautTmpID();
                // The old entry is removed first because Dictionary.Add throws on a duplicate key.
                // Re-initializing with the same template ID therefore keeps only the newest API.
                if (AddOnHelper.Instance.ModuleApiList.ContainsKey(strID))
                {
                    AddOnHelper.Instance.ModuleApiList.Remove(strID);
                }

                AddOnHelper.Instance.ModuleApiList.Add(strID, i_pAPI);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each call re-runs UI insertion, the command-state refresh and StartAutoSave. Only the
        /// naming block runs once per process.
        /// </summary>
        public void Load()
        {
            try
            {
                Inited = true;
                // ModuleLoaded is static, so this block runs for the first module instance only,
                // even when several templates load.
                if (!ModuleLoaded)
                {
                    try
                    {
                        // This has its own catch so that a failure in a subclass hook does not
                        // stop the naming below.
                        VirtualRegDrag();
                    }
                    catch (Exception)
                    {
                    }
                    // This is set before StartAutoSave, which reads Engine through
                    // GetAutoSaveInterval and so constructs the engine with this name.
                    AddOnHelper.Instance.ApplicationName = ADDON_NAME;
                    AddOnHelper.Instance.CADClientVersion = VirtualCADClientVersion;
                    ModuleLoaded = true;
                }
                AddCurrentTemplateUI();
                AddOnHelper.Instance.RefreshCommandState();
                AddOnHelper.Instance.StartAutoSave();
            }
            catch (Exception)
            {
            }
        }

        public void UnInitialize()
        {
        }

        /// <summary>
        /// The unregister hook runs before SendCloseMessage. Both are called on every unload,
        /// unlike the one-time registration in Load.
        /// </summary>
        public void UnLoad()
        {
            try
            {
                VirtualUnRegDrag();
                SendCloseMessage();
            }
            catch (Exception)
            {
            }
        }

        public void OnFireInitDB()
        {
        } 
        public void OnFireInitDBEx(ICxDbObjColl i_pCxDbObjColl)
        {
        }
        public void OnFireInitPaper(ICxDbPaper i_pCxDbPaper)
        { 
        }
        public void SendCloseMessage()
        {
        }

        /// <summary>
        /// Static and shared by all instances, so it records one load for the whole process, not
        /// one per module.
        /// </summary>
        protected static bool ModuleLoaded = false;
        //添加模版自定义界面文件,文件名与模版ID保持一致,文件类型XML
        //路径位于"SYDATO Shared"->"SYDATO CAD"->"Modules"->"EAP"->"语言包"(设置自定义界面文件)
        //可修改代码实现动态路径

        private static List<string> UIAddedCol = new List<string>();

        /// <summary>
        /// Builds, for each registered template ID, a path to "&lt;ID&gt;.xml" in a language folder
        /// under the common program files directory, and inserts that XML into the same template's
        /// API. Paths already inserted are kept in the static UIAddedCol and skipped. A missing
        /// file is not recorded, so a later call tries it again.
        /// </summary>
        protected void AddCurrentTemplateUI()
        {
            try
            {
                if (!Inited) return;
                // These are Windows LCIDs: 2052 maps to zh-CN, 1028 to zh-TW and 1033 to en-US.
                // Any other ID falls back to zh-CN.
                ushort nLangID = CurrentCxServer.GetPathMng().GetLangID();
                string strLangID = "zh-CN";
                if (nLangID == 2052)
                {
                    strLangID = "zh-CN";
                }
                else if (nLangID == 1028)
                {
                    strLangID = "zh-TW";
                }
                else if (nLangID == 1033)
                {
                    strLangID = "en-US";
                }
                foreach (string strID in AddOnHelper.Instance.ModuleApiList.Keys)
                {
                    // For example, ID "T1" with LCID 1033 gives
                    // "<CommonProgramFiles>\…\EAP\en-US\T1.xml".
                    StringBuilder sbPath = new StringBuilder(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles));
                    sbPath.Append("\\SYDATO Shared\\SYDATO CAD\\Modules\\EAP\\" + strLangID + "\\");
                    sbPath.Append(strID + ".xml");
                    if (!UIAddedCol.Contains(sbPath.ToString()))
                    {
                        if (File.Exists(sbPath.ToString()))
                        {
                            AddOnHelper.Instance.ModuleApiList[strID].ApiUIInsertByXML(sbPath.ToString());

                            UIAddedCol.Add(sbPath.ToString());
                        }
                    }
                }
               
                AddOnHelper.Instance.RefreshCommandState();
            }
            catch (Exception)
            {
            }
        }

        private ICxDraftModuleAPI _CurrentModuleAPI;
        /// <summary>
        /// The setter has a side effect. Every assignment updates AddOnHelper.Instance.CADServer
        /// from the new API.
        /// </summary>
        private ICxDraftModuleAPI CurrentModuleAPI
        {
            get
            {
                return _CurrentModuleAPI; 
            }
            set
            {
                _CurrentModuleAPI = value;
                AddOnHelper.Instance.CADServer = _CurrentModuleAPI.ApiGetCxServer();
            }
        }

        /// <summary>
        /// This asks the stored API for its server on every read rather than using the helper's
        /// cached CADServer.
        /// </summary>
        protected ICxServer CurrentCxServer
        {
            get
            {
                return CurrentModuleAPI.ApiGetCxServer();
            }
        }

        /// <summary>
        /// This is the default client label for subclasses that do not override it.
        /// </summary>
        public virtual string VirtualCADClientVersion
        {
            get
            {
                return CAD_NAME;
            }
        }
        public virtual void VirtualRegDrag() { }

        public virtual void VirtualUnRegDrag() { }
    }

    /// <summary>
    /// A process-wide singleton that holds the state shared by every loaded module. It covers
    /// registered module APIs, the CAD server and application, the integration engine, the
    /// file-wrapper cache, the login flag and the auto-save timer.
    /// </summary>
    class AddOnHelper
    {
        /// <summary>
        /// The instance is created eagerly, so the constructor's login and logoff subscriptions are
        /// made once per process.
        /// </summary>
        private static readonly AddOnHelper instance = new AddOnHelper();
        public static AddOnHelper Instance { get { return instance; } }
        SYDATO.A5.CAD.Integration.Server.ServerEngine engine;

        /// <summary>
        /// Filled lazily by CADApplication.
        /// </summary>
        private ICxApp cadApp = null;
        //菜单事件名称
        private string strCommandNameLogin = "CX_SYDATO_LOGIN";
        /// <summary>
        /// These names, with the login name above, are pushed to every registered module API by
        /// RefreshCommandState. Login is enabled while logged out, and each of the others while
        /// logged in.
        /// </summary>
        private string strCommandNameLogout = "CX_SYDATO_LOGOUT";
        private string strCommandNameCheckIn = "CX_SYDATO_CHECKIN";
        private string strCommandNameCheckOut = "CX_SYDATO_CHECKOUT";
        private string strCommandNameCancelCheckOut = "CX_SYDATO_CANCELCHECKOUT";
        private string strCommandNameSave = "CX_SYDATO_SAVE";
        private string strCommandNameSaveAs = "CX_SYDATO_SAVEAS";
        private string strCommandNameOption = "CX_SYDATO_OPTION";
        private string strCommandNameHelp = "CX_SYDATO_HELP";
        private string strCommandNameSelect = "CX_SYDATO_SELECT";
        private string strCommandNameSelectAll = "CX_SYDATO_SELECTALL";
        private string strCommandNameDesktop = "CX_SYDATO_DESKTOP";
        private string strCommandNameTree = "CX_SYDATO_TREE";
        private string strCommandNameDocumentTree = "CX_SYDATO_DOCUMENTTREE";
        private string strCommandNameSession = "CX_SYDATO_SESSION";
        private string strCommandNameCheckOutList = "CX_SYDATO_CHECKOUTLIST";
        /// <summary>
        /// Keyed by each module's default template ID. Initialize fills it, and command enabling
        /// and UI insertion iterate it.
        /// </summary>
        private Dictionary<string, ICxDraftModuleAPI> moduleApiList = new Dictionary<string, ICxDraftModuleAPI>();       
        private bool isLogged = false;
        /// <summary>
        /// Holds one wrapper per host document, matched by Document equality. This lets repeated
        /// lookups return the same wrapper object.
        /// </summary>
        private List<ICxCADFile> fileCache = new List<ICxCADFile>();
        //自动保存定时器
        private System.Timers.Timer timer = null;
        /// <summary>
        /// A value of -1 means StartAutoSave has not built the timer yet. After the first call it
        /// holds the save period in milliseconds read from the config.
        /// </summary>
        private int interval = -1;
        private int notifyInterval = -1;
        /// <summary>
        /// Created once by StartAutoSave with the notify interval. timer_Elapsed reuses it for
        /// every file prompt.
        /// </summary>
        private SaveNotifyDialog saveNofityDialog;
        private bool notified = false;

        /// <summary>
        /// Derives every menu enable flag from the helper's engine and login state. Reading Engine
        /// here builds the engine on first use, as its getter does.
        /// </summary>
        private class CommandEnableHelper
        {
            public bool EnableLogin
            {
                get
                {
                    return null == AddOnHelper.Instance.Engine || !AddOnHelper.Instance.IsLogged;
                }
            }

            /// <summary>
            /// Logout is enabled exactly when login is not.
            /// </summary>
            public bool EnableLogout
            {
                get
                {
                    return !EnableLogin;
                }
            }

            /// <summary>
            /// The tree-showing flag follows the logout flag.
            /// </summary>
            public bool EnableShowTree
            {
                get
                {
                    return EnableLogout;
                }
            }       
        }

        /// <summary>
        /// Both event handlers go through the IsLogged setter, so a login or logoff reported by the
        /// integration service immediately refreshes command states.
        /// </summary>
        private AddOnHelper()
        {
            CommandEnabler = new CommandEnableHelper();
            // Logged out from the workbench of the shell in this process.
            SYDATO.A5.CAD.Integration.Common.ApplicationService.Instance.LoggedOff += delegate { IsLogged = false; };
            // Logged in by the engine's own prompt (a call made before login).
            SYDATO.A5.CAD.Integration.Common.ApplicationService.Instance.LoggedOn += delegate { IsLogged = true; };
        }

        public string ApplicationName { get; set; }

        public string CADClientVersion { get; set; }

        /// <summary>
        /// CAD相关
        /// </summary>
        public SYDATO.A5.CAD.Integration.Server.ServerEngine Engine
        {
            // Lazily builds the engine with ApplicationName. An empty name shows an error message
            // and construction then continues with that name.
            get
            {
                if(null == engine)
                {
                    if (string.IsNullOrEmpty(ApplicationName))
                    {
                        ExMessage.Error("请输入应用名称!");
                    }
                    //此构造函数仅内部使用
                    engine = new SYDATO.A5.CAD.Integration.Server.ServerEngine(ApplicationName);
                    // The retrieve engine wraps whatever CADServer holds at this moment, so
                    // Initialize must have set the server before Engine is first read.
                    engine.RetrieveEngine = new RetrieveEngine(CADServer);
                }
                return engine;
            }
        }

        /// <summary>
        /// Set by AddonModuleBase's CurrentModuleAPI setter on each Initialize.
        /// </summary>
        public SYDATO.EB.Interop.ICxServer CADServer { get; set; }

        /// <summary>
        /// The external app is cast to ICxApp and cached. If the cast yields null, the field stays
        /// null and the cast is tried again on the next read.
        /// </summary>
        public SYDATO.EB.Interop.ICxApp CADApplication
        {
            get
            {
                if (cadApp == null)
                {
                    cadApp = CADServer.GetExternalApp() as SYDATO.EB.Interop.ICxApp;
                }
                return cadApp;
            }
        }

        /// <summary>
        /// A plain property bag for a host message. Its members are implemented explicitly, so they
        /// can only be set through an ICxMessage reference, which is why pMsg is declared with that
        /// type.
        /// </summary>
        public class SpMessage : SYDATO.EB.Interop.ICxMessage
        {
            bool SYDATO.EB.Interop.ICxMessage.IsRespondInNoActive { get; set; }

            uint SYDATO.EB.Interop.ICxMessage.Message { get; set; }

            string SYDATO.EB.Interop.ICxMessage.SourceID { get; set; }

            long SYDATO.EB.Interop.ICxMessage.hWnd { get; set; }

            long SYDATO.EB.Interop.ICxMessage.lParam { get; set; }

            string SYDATO.EB.Interop.ICxMessage.sParam { get; set; }

            object SYDATO.EB.Interop.ICxMessage.varParam { get; set; }

            ulong SYDATO.EB.Interop.ICxMessage.wParam { get; set; }
        }
        /// <summary>
        /// 执行CAD命令
        /// </summary>
        /// <param name="CommandName"></param>
        private void ExecuteCommandByName(string CommandName)
        {
            // The command name travels as the message's string parameter and is sent to the active
            // document's session as a target. Nothing is sent when there is no active document or
            // the session is not an ICxTarget.
            var doc = CADServer.GetActiveDocument();
            if (doc != null)
            {
                var tar = doc.GetSession() as ICxTarget;
                if (tar != null)
                {
                    ICxMessage pMsg = new SpMessage();
                    pMsg.sParam = CommandName;
                    pMsg.Message = 0x00000801;
                    // The return code starts at Ignore and is passed by reference. The value the
                    // host writes back is not read.
                    CXMSGRET pMsgRet = SYDATO.EB.Interop.CXMSGRET.CXMSGRET_Ignore;
                    tar.RespondMessage(pMsg, tar, ref pMsgRet);
                }
            }
        }
        /// <summary>
        /// 通过CAD命令名称控制菜单项目启用状态
        /// </summary>
        /// <param name="CommandName"></param>
        /// <param name="bEnable"></param>
        private void EnableCommandByName(string CommandName, bool bEnable)
        {
            // The state is applied to every registered module API, so each template's menu shows
            // the same enabled state.
            foreach (var dicmd in moduleApiList)
            {
                dicmd.Value.ApiEnableCommand(CommandName, bEnable);
            }
        }

        /// <summary>
        /// 查询CAD命令名称控制菜单项目启用状态
        /// </summary>
        /// <param name="CommandName"></param>
        private bool IsCommandEnable(string CommandName)
        {
            // Returns false when there is no active document or the document has no session.
            // Otherwise the session decides.
            var doc = CADServer.GetActiveDocument();
            if (doc != null)
            {
                var session = doc.GetSession();
                if (session != null)
                {
                    return session.IsCommandEnable(CommandName);
                }
                else
                {
                    return false;
                }

            }
            return false;
        }

        private CommandEnableHelper CommandEnabler { get; set; }

        /// <summary>
        /// Login gets EnableLogin, and each of the 15 other commands gets EnableLogout. Any call
        /// that may change login state should be followed by this method.
        /// </summary>
        public void RefreshCommandState()
        {
            EnableCommandByName(strCommandNameLogin, CommandEnabler.EnableLogin);
            EnableCommandByName(strCommandNameLogout, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameCheckIn, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameCheckOut, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameCancelCheckOut, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameSave, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameSaveAs, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameOption, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameHelp, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameSelect, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameSelectAll, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameDesktop, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameTree, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameDocumentTree, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameSession, CommandEnabler.EnableLogout);
            EnableCommandByName(strCommandNameCheckOutList, CommandEnabler.EnableLogout);
        }


        /// <summary>
        /// The setter replaces the whole dictionary. Modules registered in the old one no longer
        /// receive command-state updates.
        /// </summary>
        public Dictionary<string, ICxDraftModuleAPI> ModuleApiList
        {
            get { return moduleApiList; }
            set { moduleApiList = value; }
        }

        /// <summary>
        /// The setter refreshes command states only when the value actually changes, so repeated
        /// login events do not resend all 16 states.
        /// </summary>
        public bool IsLogged
        {
            set
            {
                if (this.isLogged != value)
                {
                    isLogged = value;
                    RefreshCommandState();
                }
            }
            get
            {
                return isLogged;
            }
        }

        #region File Manipulation


        /// <summary>
        /// Compares the requested name with each opened file's FullName in upper case, skipping
        /// files without a name. When no file matches and createNewIfNotExist is true, it opens the
        /// file. Open returns null for a missing path, and that null yields a null result here.
        /// </summary>
        public ICxCADFile GetCADFile(string fileName, bool createNewIfNotExist = false)
        {
            ICxCADFile cxcadFile = null;
            ICxCADFile[] cxFiles = Instance.GetOpenedFiles().ToArray();
            if (cxFiles != null)
            {

                foreach (ICxCADFile cxf in cxFiles)
                {
                    if (cxf.FullName == null)
                    {
                        continue;
                    }
                    if (fileName.ToUpper() == cxf.FullName.ToUpper())
                    {
                        cxcadFile = cxf;
                        break;
                    }
                }
            }
            if (cxcadFile == null && createNewIfNotExist)
                cxcadFile = GetCADFile(Open(fileName));
            return cxcadFile;
        }

        /// <summary>
        /// Returns the cached wrapper whose Document equals docu, and otherwise creates and caches
        /// a new one. A null document returns null without touching the cache.
        /// </summary>
        public ICxCADFile GetCADFile(ICxDocument docu)
        {
            if (null == docu)
                return null;
            if (null == fileCache)
            {
                fileCache = new List<ICxCADFile>();
            }
            var files = fileCache.Where(e => docu.Equals((e as CxCADFile).Document));
            if (files.Count() > 0)
                return files.First();
            else
            {
                return CreateCADFile(docu);
            }
        }

        /// <summary>
        /// Always appends a new wrapper without checking the cache. GetCADFile(ICxDocument) checks
        /// the cache before calling it.
        /// </summary>
        private ICxCADFile CreateCADFile(ICxDocument document)
        {
            ICxCADFile item = new CxCADFile(document);
            if (fileCache == null)
                fileCache = new List<ICxCADFile>();
            fileCache.Add(item);
            return item;
        }


        /// <summary>
        /// 根据文件路径获取CAD文档
        /// </summary>
        /// <param name="sFileName"></param>
        /// <returns></returns>
        public SYDATO.EB.Interop.ICxDocument GetCADDocument(string sFileName)
        {
            // Walks the host collection by position, and GetNext advances pos until it becomes 0.
            // New documents are skipped. The match needs a draft database and a path equal to
            // sFileName, ignoring case.
            SYDATO.EB.Interop.ICxDocumentColl docColl = Instance.CADServer.GetDocumentColl();
            if (docColl != null)
            {
                long pos = docColl.GetHeadPosition();
                while (pos != 0)
                {
                    SYDATO.EB.Interop.ICxDocument doc = docColl.GetNext(ref pos);
                    if (doc.IsNew == false)
                    {
                        if ((doc.GetDataBase() is SYDATO.EB.Interop.ICxDbDraft)&& doc.GetPathName().Equals(sFileName,StringComparison.OrdinalIgnoreCase))
                        {
                            return doc;//打开文件 
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A path that does not exist returns null without asking the host to open anything. After
        /// opening, the document is found again by path and a wrapper is cached for it.
        /// </summary>
        public SYDATO.EB.Interop.ICxDocument Open(string fileName)
        {
            if (!File.Exists(fileName))
                return null;
            CADApplication.OpenFile(fileName, true);
            SYDATO.EB.Interop.ICxDocument doc = GetCADDocument(fileName);
            if (doc != null)
                CreateCADFile(doc);
            return doc;
        }

        //sequence of this function is meaningfull
        public bool Close(ICxCADFile file)
        {
            // The host document is closed first and the wrapper is then erased from the cache.
            // Erase runs even when closing throws, and the method returns true in every case.
            EnableApplication(false);
            try
            {
                var doc = file.GetDocument();
                if (doc != null)
                    CADApplication.CloseFile(doc, false);
            }
            catch (Exception)
            {
            }
            Erase(file);
            EnableApplication(true);
            return true;
        }

        public IntPtr WindowHandler { get; private set; }

        public void EnableApplication(bool value)
        {
            if (value)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// 获取当前打开的文档对象
        /// </summary>
        /// <returns></returns>
        public List<ICxCADFile> GetOpenedFiles()
        {
            // Keeps only documents with a draft database. Unlike GetCADDocument, it also keeps new
            // documents. Each one goes through GetCADFile, so listing the files also adds wrappers
            // to the cache for documents not seen before.
            List<ICxCADFile> list = new List<ICxCADFile>();
            SYDATO.EB.Interop.ICxDocumentColl docColl = Instance.CADServer.GetDocumentColl();
            if (docColl != null)
            {
                long pos = docColl.GetHeadPosition();
                while (pos != 0)
                {
                    SYDATO.EB.Interop.ICxDocument doc = docColl.GetNext(ref pos);
                    if (doc != null && (doc.GetDataBase() is SYDATO.EB.Interop.ICxDbDraft))
                    {
                        ICxCADFile item = GetCADFile(doc);
                        if (item != null)
                            list.Add(item);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// After clearing, the next lookup for any document creates a fresh wrapper.
        /// </summary>
        internal void ClearCache()
        {
            if (null != fileCache)
                fileCache.Clear();
        }
        #endregion
        #region Event And Message Request



        internal void Erase(ICxCADFile cxCADFile)
        {
            if (fileCache != null && fileCache.Contains(cxCADFile))
                fileCache.Remove(cxCADFile);
        }
        /// <summary>
        /// Replaces the engine's retrieve engine with one built on the current CADServer. Reading
        /// Engine first creates the engine if it does not exist yet.
        /// </summary>
        internal void PassEngineToIntegrationMain()
        {
            Engine.RetrieveEngine = new RetrieveEngine(CADServer);
        }
        #endregion
        #region 启动自动保存服务
        /// <summary>
        /// 启动自动保存服务
        /// </summary>
        public void StartAutoSave()
        {
            // The first call, while interval is -1, reads the config, builds the timer disabled,
            // hooks the tick handler and creates the dialog. Every call then enables the timer
            // only when the interval is positive.
            if (interval < 0)
            {
                interval = GetAutoSaveInterval(out notifyInterval);
                timer = new System.Timers.Timer();
                timer.Interval = interval;
                timer.Enabled = false;
                timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
                saveNofityDialog = new SaveNotifyDialog(notifyInterval);
            }
            timer.Enabled = interval > 0;
        }

        /// <summary>
        /// 停止自动保存服务
        /// </summary>
        public void StopAutoSave()
        {
            // Only disables the timer. The interval and dialog are kept, so StartAutoSave can
            // re-enable it without reading the config again.
            if (timer != null && timer.Enabled)
            {
                timer.Enabled = false;
            }
        }
        /// <summary>
        /// Splits on backslashes and keeps the first length-n segments. For example, "C:\a\b\c"
        /// with n=1 has 4 parts and gives "C:\a\b". When n is at least the part count, the result
        /// is the first part plus a backslash, such as "C:\".
        /// </summary>
        private string get_dir_parent(string dir, int n)
        {
            string[] str = dir.Split('\\');
            string parentdir = str[0];
            if ((str.Length - n) > 0)
            {
                for (int i = 1; i < (str.Length - n); i++)
                {
                    parentdir += ("\\" + str[i]);
                }
            }
            else
            {
                parentdir += "\\";
            }
            return parentdir;
        }

        /// <summary>
        /// Guards against overlapping ticks. System.Timers.Timer raises Elapsed on thread-pool
        /// threads, so a new tick can arrive while save dialogs from the last one are still open.
        /// </summary>
        public bool isshow = false;        
        /// <summary>
        /// Reads Config\AutoSave.xml under the add-on configuration path, where both values are in
        /// minutes. For example, SaveInterval 10 and NotifyInterval 2 give 600000 and 120000 ms. A
        /// missing file or Enable set to false returns 0. Any exception returns 30 minutes (1800000
        /// ms), and notifyInterval keeps whatever it held when the exception was thrown.
        /// </summary>
        int GetAutoSaveInterval(out int notifyInterval)
        {
            notifyInterval = 0;
            try
            {
                string path = string.Empty;
                string addonPath = AddOnHelper.Instance.Engine.AddonAppConfigurationPath();
                string ConfigPath = addonPath + @"\Config";
                path = Path.Combine(ConfigPath, "AutoSave.xml");
                if (File.Exists(path))
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    doc.Load(path);
                    System.Xml.XmlNode node = doc.SelectSingleNode("AutoSave/Config");
                    if (bool.Parse(node.Attributes["Enable"].Value))
                    {
                        notifyInterval = int.Parse(node.Attributes["NotifyInterval"].Value) * 60 * 1000;
                        return int.Parse(node.Attributes["SaveInterval"].Value) * 60 * 1000;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                
                return 30 * 60 * 1000;
            }
        }

        /// <summary>
        /// Runs only when the retrieve engine reports open files. Each new or changed file gets a
        /// prompt, and a Yes answer sets the save type to the fixed ".exb" filter and saves the
        /// file.
        /// </summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (Engine.RetrieveEngine.OpendFiles.Count() != 0)
            {
                if (isshow) return;
                isshow = true;
                foreach (ICxCADFile file in Engine.RetrieveEngine.OpendFiles)
                {
                    if ((file.IsNew || file.Changed))
                    {
                        saveNofityDialog.filename = file.Name;
                        if (saveNofityDialog.ShowDialog() == DialogResult.Yes)
                        {
                            file.SaveType="电子图板2015文件 (*.exb)";
                            file.Save();
                            // Assigning Interval on an enabled System.Timers.Timer restarts its
                            // countdown, so the next tick comes a full interval after this save.
                            timer.Interval = interval;
                        }
                    }
                }                
                // Reset only after all files have been prompted, so ticks arriving during the loop
                // return at the isshow check.
                isshow = false;
            }
        }
        #endregion 
    }
    /// <summary>
    /// GetDocument returns the wrapped host document only for CxCADFile instances. It returns null
    /// for a null file or any other implementation, and Close relies on that null to skip the host
    /// close.
    /// </summary>
    static class CADFileExtension
    {
        public static SYDATO.EB.Interop.ICxDocument GetDocument(this SYDATO.A5.CAD.Integration.Common.ICxCADFile file)
        {
            if(null == file)
                return null;
            if (file is CxCADFile)
            {
                return (file as CxCADFile).Document;
            }
            return null;
        }
    }
}
