using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.Collection;
using System.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Windows;
using System.Windows.Forms;
using System.Text;
using Microsoft.Win32;

namespace SYDATO.A5.CAD.Integration.Server
{
    /// <summary>
    /// Callback raised at the end of Dispose; the instance comes from
    /// ServerHelper.Instance.CreateServerEngineEvent, and any error it raises is swallowed there.
    /// </summary>
    internal interface IServerEngineEvent
    {
        void AfterEngineDispose();
    }

    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this type
    /// only through the interfaces it implements; the fixed Guid keeps its CLSID stable across
    /// builds.
    /// </summary>
    [ComVisible(true)]
    [Guid("41743E89-128A-46ED-8010-20CC1E792985")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ServerEngine : IIntegrationFacade, IDisposable
    {
        /// <summary>
        /// Used only by GetShellbatPath, which passes a 260-character StringBuilder for the API to
        /// fill.
        /// </summary>
        [DllImport("shfolder.dll ", CharSet = CharSet.Auto)]
        internal static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);


        /// <summary>
        /// Kept on the engine so it can be pushed into each controller when one is created, when
        /// Login runs, or when this property is set.
        /// </summary>
        private ICxCADRetrieveEngine mRetrieveEngine = null;

        /// <summary>
        /// Shell file name; GetController also strips its extension to get the process name it
        /// polls for.
        /// </summary>
        private readonly string ADDON_MAIN = "SYDATO.A5.CADIntegration.Server.Shell.exe";
        private readonly string ADDON_MAIN_X86 = "SYDATO.A5.CADIntegration.Server.Shell.exe";
        /// <summary>
        /// Cache for AddonAppConfigurationPath; it stays null until the first successful registry
        /// read and is then returned without reading the registry again.
        /// </summary>
        private string m_AddonAppConfigurationPath = null;
        private string m_AddonEAPConfigurationPath = null;

        /// <summary>
        /// Static, so every engine with the same ApplicationName shares one controller. Entries are
        /// added in GetController and removed on Logout, on the RPCExcetion code, or by the
        /// LoggedOff handler of the in-process path.
        /// </summary>
        protected static Dictionary<string, IIntegrationFacade> CurrentControllerList = new Dictionary<string, IIntegrationFacade>();

        /// <summary>
        /// Leaves ApplicationName null; Initialize must run before anything reads
        /// CurrentController, since Dictionary.ContainsKey throws ArgumentNullException on a null
        /// key.
        /// </summary>
        public ServerEngine()
        {
        }

        public ServerEngine(string applicationName)
        {
            Initialize(applicationName);
        }


        public ICxCADRetrieveEngine RetrieveEngine
        {
            get { return mRetrieveEngine; }
            // Forwarding to a controller that already exists lets a new retrieve engine reach it
            // without a fresh login.
            set
            {
                mRetrieveEngine = value;
                if (CurrentController != null) CurrentController.RetrieveEngine = value;
            }
        }

        /// <summary>
        /// Compared with COMException.ErrorCode at each use site after an (Int32) cast, because
        /// ErrorCode is signed and this value is above Int32.MaxValue, so the unchecked cast turns
        /// it into the matching negative number.
        /// </summary>
        private UInt32 RPCExcetion
        {
            get
            {
                return 0x800706BA;
            }
        }

        /// <summary>
        /// Central handler for the wrapped calls. The RPC code drops the cached controller and
        /// offers a new login. A NullReferenceException is read as "not logged in". Any other
        /// COMException code is reported with a message.
        /// </summary>
        private void HandlerException(Exception error)
        {
            if (error is COMException)
            {
                // Both answers to the question unregister and remove the entry, so the next
                // CurrentController read sees null; only OK attempts Login, and unlike the
                // NullReferenceException branch no OnLoggedOn follows here.
                if ((error as COMException).ErrorCode.Equals((Int32)RPCExcetion))
                {
                    if (ExMessage.Question("SYDATO PLM 协同管理程序因未知异常退出，无法完成请求操作！\n是否重新登录CAXA PLM 协同管理？") == System.Windows.Forms.DialogResult.OK)
                    {
                        if (CurrentControllerList.ContainsKey(this.ApplicationName))
                        {
                            IIntegrationFacade ifc = CurrentControllerList[this.ApplicationName];
                            ClearLoginInfo(this.ApplicationName);
                            CurrentControllerList.Remove(this.ApplicationName);
                        }
                        Login();
                    }
                    else
                    {
                        if (CurrentControllerList.ContainsKey(this.ApplicationName))
                        {
                            IIntegrationFacade ifc = CurrentControllerList[this.ApplicationName];
                            ClearLoginInfo(this.ApplicationName);
                            CurrentControllerList.Remove(this.ApplicationName);
                        }

                    }
                }
                else
                {
                    ExMessage.Error("SYDATO PLM 协同管理发生意外异常，无法完成请求操作。\n给您带来不便，敬请谅解。\n错误：" + error.ToString());
                }
            }
            else if (error is NullReferenceException)
            {
                //未登录协同平台堆进行操作
                if (CurrentController == null)
                {
                    if (ExMessage.Question("您尚未登录CAXA系统管理，或CAXA PLM 协同管理因意外异常退出。\n是否重新登录CAXA PLM 协同管理？") == System.Windows.Forms.DialogResult.OK)
                    {
                        // OnLoggedOn is raised only when Login returns true; a declined or failed
                        // login leaves the engine with no controller.
                        if (Login()) ApplicationService.Instance.OnLoggedOn();
                    }
                }
            }
            else
            {
                //显示未知异常错误
                ExMessage.Error("SYDATO PLM 协同管理发生意外异常，无法完成请求操作。\n给您带来不便，敬请谅解。\n错误：" + error.ToString());
            }
        }

        /// <summary>
        /// Set only through Initialize; it is both the CurrentControllerList key and, with spaces
        /// turned into underscores, the INI section read by GetShellExePath.
        /// </summary>
        public string ApplicationName { get; private set; }

        /// <summary>
        /// Looked up on every access rather than cached, so a removal made anywhere (another
        /// engine, the LoggedOff handler) is seen at once; null means not logged in.
        /// </summary>
        private IIntegrationFacade CurrentController
        {
            get
            {
                if (CurrentControllerList.ContainsKey(ApplicationName))
                {
                    return CurrentControllerList[ApplicationName];
                }
                else
                    return null;
            }
        }


        /// <summary>
        /// 集成引擎初始化函数
        /// </summary>
        /// <returns>初始化是否成功</returns>
        public bool Initialize(string applicationName)
        {
            // A FileNotFoundException is shown and then rethrown to the caller, while any other
            // exception is shown and turned into false.
            try
            {
                ApplicationName = applicationName;
                // The same name is handed to ServerHelper.Instance, whose deliver registration and
                // INI reads are keyed by it.
                ServerHelper.Instance.ApplicationName = applicationName;
                return true;
            }
            catch (FileNotFoundException ex)
            {
                ExMessage.Error(string.Format("初始化失败.{0}", ex.Message));
                throw;
            }
            catch (Exception ex)
            {
                ExMessage.Error(ex.ToString());
                return false;
            }

        }

        /// <summary>
        /// 获得核心控制器
        /// 当isROT为假时，通过反射加载集成主程序实例化核心控制器；为真时，通过进程启动核心控制器并获得其接口实例
        /// </summary>
        /// <returns>核心控制器接口</returns>
        private IIntegrationFacade GetController(bool isROT, string applicationName)
        {
            Stopwatch st = Stopwatch.StartNew();
            TimeSpan t1 = st.Elapsed;
            IIntegrationFacade ifc = null;
            if (isROT)
            {
                // The deliver is registered before the shell starts because its GUID goes to the
                // shell as the did argument.
                ServerHelper.Instance.RegDeliver(applicationName);
                Guid g = Guid.NewGuid();
                t1 = st.Elapsed;
                // Each argument is quoted so a name with spaces stays one argument, e.g. "name=My
                // App" "cid=<new guid>" "did=<deliver guid>"; if StartShell fails no polling
                // happens.
                if (!StartShell(string.Format("\"name={0}\" \"cid={1}\" \"did={2}\"", applicationName, g.ToString(), ServerHelper.Instance.Deliver.GUID))) return null;
                string mainName = ADDON_MAIN;
                // GetProcessesByName takes a name without the extension, so ".exe" is stripped
                // here.
                if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess) mainName = ADDON_MAIN_X86;
                mainName = Path.GetFileNameWithoutExtension(mainName);
                // Polls every 500 ms until the shell has published its facade, for at most a
                // minute. A shell that ends or never publishes gives no controller.
                do
                {
                    System.Threading.Thread.Sleep(500);
                    // This checks for any process of that name, not only the one just started, so
                    // an older running shell also keeps the loop going.
                    if (Process.GetProcessesByName(mainName).Length == 0)
                    {
                        break;
                    }
                    ifc = ServerHelper.Instance.CurrentDeliver(applicationName).Facade;
                }
                while (ifc == null && st.Elapsed.TotalMinutes < 1);
                // Returning null leaves the dictionary untouched, so Login sees no controller and
                // returns false.
                if (ifc == null) return null;
                ifc.RetrieveEngine = RetrieveEngine;
                // The key is this.ApplicationName, not the parameter; Login passes
                // ApplicationName, so they match. If an entry already exists, the new facade is
                // returned but not stored.
                if (!CurrentControllerList.ContainsKey(this.ApplicationName))
                {
                    CurrentControllerList.Add(this.ApplicationName, ifc);
                }

                return ifc;
            }
            else
            {
                // In-process path: the shell executable is loaded as an assembly and its
                // controller is built with applicationName as the only constructor argument.
                ifc = (IIntegrationFacade)CreateDynamicObject(GetShellExePath(), typeof(IIntegrationFacade).FullName, true, new object[] { applicationName });
                if (!CurrentControllerList.ContainsKey(this.ApplicationName))
                {
                    CurrentControllerList.Add(this.ApplicationName, ifc);
                    // Logged out from the shell's workbench: the controller goes, as on Logout.
                    ApplicationService.Instance.LoggedOff += delegate { CurrentControllerList.Remove(applicationName); };
                }
                return ifc;
            }
        }

        /// <summary>
        /// 启动外挂程序
        /// </summary>
        /// <param name="argument">启动参数字符串</param>
        /// <returns></returns>
        public bool StartShell(string argument)
        {
            // Returns as soon as the process starts, without waiting for it; a missing executable
            // is turned into an exception so it ends up in the same message-and-false path as a
            // failed start.
            try
            {
                string folderPath = "";
                string execPath = GetShellExePath();
                if (!File.Exists(execPath)) throw new Exception("获得的集成主程序路径错误！\n文件路径：" + execPath);
                // The working directory is the executable's folder, so relative paths used by the
                // shell resolve there.
                folderPath = Directory.GetParent(execPath).FullName;
                Process ps = new Process();
                string path = ServerHelper.Instance.GetEnvPath();
                ps.StartInfo.FileName = execPath;
                ps.StartInfo.Arguments = argument;
                ps.StartInfo.LoadUserProfile = true;
                ps.StartInfo.WorkingDirectory = folderPath;
                ps.Start();
                return true;
            }
            catch (Exception ex)
            {
                ExMessage.Error("启动集成主程序失败！错误:\n" + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The INI AddOn value for the section named after ApplicationName is tried first, e.g. "My
        /// App" reads section "My_App"; when the INI file or the combined executable path does not
        /// exist, the folder of this assembly is used.
        /// </summary>
        private string GetShellExePath()
        {
            string exe = ADDON_MAIN;
            if (Environment.Is64BitOperatingSystem && !Environment.Is64BitProcess)
            {
                exe = ADDON_MAIN_X86;
            }

            string IniFilePath = ServerHelper.Instance.IniFilePath;
            if (File.Exists(IniFilePath))
            {
                string execPath = Path.Combine(ServerHelper.Instance.ReadInivalue(ApplicationName.Replace(' ', '_'), "AddOn"), exe);
                if (File.Exists(execPath))
                    return execPath;
                else
                    return Path.Combine(Directory.GetParent(GetType().Assembly.Location).FullName, exe); //dll所在的路径
            }
            else
            {
                return Path.Combine(Directory.GetParent(GetType().Assembly.Location).FullName, exe); //dll所在的路径
            }
        }

        /// <summary>
        /// Builds the path of main.bat in the parent of the folder that SHGetFolderPath returns.
        /// </summary>
        private string GetShellbatPath()
        {
            string exe = "main.bat";
            StringBuilder path = new StringBuilder(260);
            SHGetFolderPath(IntPtr.Zero, 46, IntPtr.Zero, 0, path); //获取父目录的目录
            string fatherDirectory = Directory.GetParent(path.ToString()).FullName;
            return Path.Combine(fatherDirectory, exe);
        }

        /// <summary>
        /// 清除
        /// </summary>
        private void ClearLoginInfo()
        {
            ServerHelper.Instance.UnRegDeliver();
        }

        /// <summary>
        /// Named overload, used by Logout, Login and HandlerException when an entry is dropped.
        /// </summary>
        private void ClearLoginInfo(string ApplicationName)
        {
            ServerHelper.Instance.UnRegDeliver(ApplicationName);
        }

        /// <summary>
        /// 发起登录操作
        /// </summary>
        /// <returns>登录成功标记</returns>
        public bool Login()
        {
            // A controller that already exists is reused; GetController runs only when none is
            // cached for ApplicationName.
            try
            {
                if (CurrentController == null)
                    GetController(ServerHelper.Instance.IsAsynApplication, ApplicationName);

                if (CurrentController != null)
                {
                    // The retrieve engine is pushed again on every login so the controller always
                    // holds the engine's current one.
                    CurrentController.RetrieveEngine = RetrieveEngine;
                    return CurrentController.Login();
                }
                else
                    return false;
            }
            catch (COMException oex)
            {
                // On the RPCExcetion code the stale entry is unregistered and removed, and Login
                // calls itself, so the retry goes through GetController again and gets a new
                // controller.
                if (oex.ErrorCode.Equals((Int32)RPCExcetion))
                {
                    if (CurrentControllerList.ContainsKey(this.ApplicationName))
                    {
                        IIntegrationFacade ifc = CurrentControllerList[this.ApplicationName];
                        ClearLoginInfo(this.ApplicationName);
                        CurrentControllerList.Remove(this.ApplicationName);

                    }
                    return Login();
                }
                ExMessage.Error(oex.ToString());
                return false;
            }
            catch (Exception ex)
            {
                ExMessage.Error(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 发起注销操作
        /// </summary>
        /// <returns>注销成功标记</returns>
        public bool Logout()
        {
            try
            {
                // The title is set before the question so the confirmation box carries it.
                ExMessage.Title = "SYDATO PLM 协同管理";
                if (ExMessage.Question("确定要注销本次登录吗？") != System.Windows.Forms.DialogResult.OK)
                    return false;

                // Nothing is cached, so there is nothing to log out and the call counts as done.
                if (CurrentController == null)
                    return true;

                bool ok = false;
                if (CurrentControllerList.ContainsKey(this.ApplicationName))
                {
                    IIntegrationFacade ifc = CurrentControllerList[this.ApplicationName];
                    // The deliver is unregistered only when the controller reports success, but
                    // the entry is removed and true is returned either way.
                    ok = ifc.Logout();
                    if (ok)
                    {
                        ClearLoginInfo(this.ApplicationName);
                    }
                    CurrentControllerList.Remove(this.ApplicationName);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Only the RPCExcetion code unregisters and removes the entry; other errors keep
                // it, and every exception gives false.
                if (ex is COMException)
                {
                    if ((ex as COMException).ErrorCode.Equals((Int32)RPCExcetion))
                    {
                        if (CurrentControllerList.ContainsKey(this.ApplicationName))
                        {
                            IIntegrationFacade ifc = CurrentControllerList[this.ApplicationName];
                            ClearLoginInfo(this.ApplicationName);
                            CurrentControllerList.Remove(this.ApplicationName);
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// 无用户干涉的重新登录，用于重新登录操作
        /// </summary>
        /// <returns>登录成功标记</returns>
        public bool ReLogin()
        {
            try
            {
                // With no controller this throws NullReferenceException, which HandlerException
                // turns into a login prompt.
                return CurrentController.ReLogin();

            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开方法—系统管理>>查询
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] OpenFromSearch()
        {
            // These pass-through methods have no try block, so any error, including
            // NullReferenceException when not logged in, reaches the COM caller unchanged.
            return CurrentController.OpenFromSearch();
        }

        /// <summary>
        /// 打开方法—系统管理>>全文查询
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] OpenFromFullTextSearch()
        {

            return CurrentController.OpenFromFullTextSearch();
        }

        /// <summary>
        /// 打开方法—系统管理>>桌面
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] OpenFromDesktop()
        {
            return CurrentController.OpenFromDesktop();
        }

        /// <summary>
        /// 打开方法—系统管理>>产品树
        /// </summary>
        /// <returns></returns>
        public string[] OpenFromTree()
        {
            return CurrentController.OpenFromTree();
        }

        /// <summary>
        /// 查询产品属性——系统管理>>产品树
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] QueryObjectFromTree()
        {
            return CurrentController.QueryObjectFromTree();
        }

        /// <summary>
        /// 检出选中对象到本地
        /// </summary>
        /// <returns></returns>
        public bool CheckoutObjectFromTree()
        {
            // Like the other pass-throughs, a missing controller makes this throw instead of
            // returning false.
            return CurrentController.CheckoutObjectFromTree();
        }

        /// <summary>
        /// 检出对象——系统管理>>产品树
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] CheckoutPath()
        {
            return CurrentController.CheckoutPath();
        }

        /// <summary>
        /// 打开方法—系统管理>>检出清单
        /// </summary>
        /// <returns>文件路径列表</returns>
        public string[] OpenFromCheckoutList()
        {
            return CurrentController.OpenFromCheckoutList();
        }

        /// <summary>
        /// 打开系统管理>>全文查询功能
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowFullTextSearch()
        {
            try
            {
                // The Show methods share one shape: forward the call, and on any exception let
                // HandlerException react and return false.
                return CurrentController.ShowFullTextSearch();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开系统管理>>查询功能
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowSearch()
        {
            try
            {
                return CurrentController.ShowSearch();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开系统管理>>会话
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowSeesion()
        {
            try
            {
                return CurrentController.ShowSeesion();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开系统管理>>桌面
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowDocumentTree()
        {
            try
            {
                return CurrentController.ShowDocumentTree();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        public bool Update3dTO2d()
        {
            try
            {
                // Needs no controller: RetrieveControl.exe is started from this assembly's folder
                // and not awaited, so true only means the start succeeded.
                string execPath = Path.Combine(Directory.GetParent(GetType().Assembly.Location).FullName, "RetrieveControl.exe"); //获取dll所在的文件夹路径
                Process ps = Process.Start(execPath);
                return true;
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        /// <summary>
        /// 打开系统管理>>产品树
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowTree()
        {
            try
            {
                return CurrentController.ShowTree();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开系统管理>>检出清单
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowCheckoutList()
        {
            try
            {
                return CurrentController.ShowCheckoutList();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 打开系统管理>>桌面
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowDesktop()
        {
            try
            {
                return CurrentController.ShowDesktop();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 获取CAXA A5安装目录下AddOn配置文档的路径
        /// </summary>
        /// <returns>文档的路径</returns>
        public string AddonAppConfigurationPath()
        {
            // The cached value is returned once set, so later registry changes are not seen until
            // a new engine is created.
            if (string.IsNullOrEmpty(m_AddonAppConfigurationPath))
            {
                RegistryKey baseKey;
                // The 64-bit view is tried first on a 64-bit OS, then the 32-bit view if the key
                // is missing, so a 32-bit installation is still found.
                if (Environment.Is64BitOperatingSystem)
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }

                RegistryKey rgVersion = baseKey.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                if (Environment.Is64BitOperatingSystem && rgVersion == null)
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    rgVersion = baseKey.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                }
                if (rgVersion != null && rgVersion.SubKeyCount > 0)
                {
                    // The last name from GetSubKeyNames is taken as the main version, so the
                    // result depends on the order the registry enumerates subkeys.
                    EAPMainVersion = rgVersion.GetSubKeyNames()[rgVersion.SubKeyCount - 1];
                    EAPSubVersion = rgVersion.OpenSubKey(EAPMainVersion).GetValue("ServicePack").ToString();
                    // The application key sits under the version key and is named by
                    // ApplicationName; e.g. Profile_PATH "C:\P\App\Conf\a.xml" gives parent
                    // "C:\P\App\Conf", then its Parent "C:\P\App".
                    RegistryKey regMacth = baseKey.OpenSubKey(string.Format("SOFTWARE\\SYDATO\\SYDATO PLM\\{0}\\{1}", EAPMainVersion, ApplicationName));
                    m_AddonAppConfigurationPath = Directory.GetParent(regMacth.GetValue("Profile_PATH").ToString()).Parent.FullName;
                }
                else
                {
                    // No key or no version subkeys ends in an exception with no cached value, so
                    // the next call reads the registry again.
                    throw new Exception("未能正确获取平台信息，无法提取图纸信息。请检查平台的注册表项。");
                }
            }
            return m_AddonAppConfigurationPath;
        }


        /// <summary>
        /// Filled only as a side effect of AddonAppConfigurationPath or AddonEAPConfigurationPath;
        /// null before either runs.
        /// </summary>
        public string EAPMainVersion { get; set; }

        public string EAPSubVersion { get; set; }

        /// <summary>
        /// The parts are joined with no separator, e.g. main "5.0" and sub "SP1" give "EAP 5.0SP1".
        /// </summary>
        public string EAPFullVersion
        {
            get
            {
                return string.Format("EAP {0}{1}", EAPMainVersion, EAPSubVersion);
            }
        }

        /// <summary>
        /// 获取CAXA EAP安装目录下AddOn配置文档的路径
        /// </summary>
        /// <returns>文档的路径</returns>
        public string AddonEAPConfigurationPath()
        {
            // Same lookup as AddonAppConfigurationPath, but Profile_PATH is read from the version
            // key itself and trimmed with get_dir_parent instead of Directory.GetParent.
            if (string.IsNullOrEmpty(m_AddonEAPConfigurationPath))
            {
                RegistryKey baseKey;
                if (Environment.Is64BitOperatingSystem)
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
                }
                else
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                }

                RegistryKey rgVersion = baseKey.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                if (Environment.Is64BitOperatingSystem && rgVersion == null)
                {
                    baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
                    rgVersion = baseKey.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                }
                if (rgVersion != null && rgVersion.SubKeyCount > 0)
                {
                    EAPMainVersion = rgVersion.GetSubKeyNames()[rgVersion.SubKeyCount - 1];
                    EAPSubVersion = rgVersion.OpenSubKey(EAPMainVersion).GetValue("ServicePack").ToString();

                    RegistryKey regMacth = baseKey.OpenSubKey(string.Format("SOFTWARE\\SYDATO\\SYDATO PLM\\{0}", EAPMainVersion));
                    // Two path parts are dropped, e.g. "C:\P\Conf\a.xml" becomes "C:\P".
                    m_AddonEAPConfigurationPath = get_dir_parent(regMacth.GetValue("Profile_PATH").ToString(), 2);
                }
                else
                {
                    throw new Exception("未能正确获取平台信息，无法提取图纸信息。请检查平台的注册表项。");
                }
            }
            return m_AddonEAPConfigurationPath;
        }



        /// <summary>
        /// Picks the view by process bitness, while the configuration-path methods pick it by OS
        /// bitness.
        /// </summary>
        public RegistryKey GetRegistryKey_LocalMachine()
        {
            if (Environment.Is64BitProcess)
            {
                return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            }
            else
            {
                return RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);
            }
        }

        /// <summary>
        /// 打开帮助功能
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowHelpe()
        {
            try
            {
                string filePath = string.Empty;
                // Depends on AddonAppConfigurationPath, so a missing platform registry key also
                // ends in the catch below.
                string path = AddonAppConfigurationPath() + "\\Help";
                string[] fs = Directory.GetFiles(path);
                // The first file found in Help is opened; if the folder is empty, filePath stays
                // empty and Process.Start throws.
                if (fs != null && fs.Length != 0)
                    filePath = fs[0];
                Process.Start(filePath);
                return true;
            }
            catch (Exception)
            {
                // Any exception from the lookup, the listing or the start shows this one
                // information box and returns false.
                MessageBox.Show("您尚未安装PDF阅读器，请自行安装后再使用此功能", "提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
        }

        /// <summary>
        /// Splits on backslashes and keeps the first Length - n parts; e.g. "C:\A\B\C\f.ini" with n
        /// = 2 has 5 parts, the loop appends parts 1 and 2, and the result is "C:\A\B".
        /// </summary>
        private string get_dir_parent(string dir, int n)
        {
            string[] str = dir.Split('\\');
            string str_sum = str[0];
            if (str.Length - n > 0)
            {
                for (int i = 1; i < str.Length - n; i++)
                {
                    str_sum = str_sum + "\\" + str[i];
                }
            }
            else
            {
                // When n removes every part but the first, the root is kept with a trailing
                // backslash, e.g. "C:\f" with n = 2 gives "C:\".
                str_sum = str_sum + "\\";
            }
            return str_sum;
        }

        /// <summary>
        /// 打开画图刷新选项
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowOption()
        {
            try
            {
                // Handled like the other Show methods: on error HandlerException reacts and false
                // is returned.
                return CurrentController.ShowOption();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// 关于
        /// </summary>
        /// <returns>功能启动是否成功</returns>
        public bool ShowAbout()
        {
            try
            {
                return CurrentController.ShowAbout();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }

        }

        /// <summary>
        /// Drop live data file to deliver
        /// </summary>
        public void DragDrop(object Data)
        {
            try
            {
                // Unlike most forwarders, errors are rethrown unchanged and never go to
                // HandlerException, so the caller sees them, including NullReferenceException when
                // no controller exists.
                CurrentController.DragDrop(Data);
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// 保存开启图档
        /// </summary>
        /// <returns></returns>
        public string Save()
        {
            try
            {
                // On error null is returned after HandlerException, so null means failure here as
                // well as anything the controller may return.
                return CurrentController.Save();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return null;
            }
        }

        /// <summary>
        /// 另存开启新档
        /// </summary>
        /// <returns></returns>
        public string SaveAs()
        {
            try
            {
                return CurrentController.SaveAs();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return null;
            }


        }

        /// <summary>
        /// 用最新版本替换本地版本
        /// </summary>
        /// <returns></returns>
        public string[] ReplaceLastestFiles()
        {
            try
            {
                // Returns null after HandlerException on any error, so callers must expect null as
                // well as an array.
                return CurrentController.ReplaceLastestFiles();
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return null;
            }
        }

        /// <summary>
        /// Cad签出文档
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public string CheckOut(string fullName)
        {
            try
            {
                // The document checkout, cancel, check-in, update and rename calls all catch, pass
                // the error to HandlerException, and return null or false.
                return CurrentController.CheckOut(fullName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return null;
            }
        }

        /// <summary>
        /// Cad检出撤销
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public bool CancelCheckout(string fullName)
        {
            try
            {
                return CurrentController.CancelCheckout(fullName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        /// <summary>
        /// Cad检入文档
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public bool CheckIn(string fullName)
        {
            try
            {
                return CurrentController.CheckIn(fullName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        /// <summary>
        /// Cad用单据更新图纸
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public bool UpdateDrawingByObject(string fullName)
        {
            try
            {
                return CurrentController.UpdateDrawingByObject(fullName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        /// <summary>
        /// Cad用图纸更新对象
        /// </summary>
        /// <param name="fullName"></param>
        /// <returns></returns>
        public bool UpdateObjectByDrawing(string fullName)
        {
            try
            {
                return CurrentController.UpdateObjectByDrawing(fullName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <param name="oldFullName">原文件名</param>
        /// <param name="newName">新名称</param>
        /// <returns></returns>
        public bool RenameFile(string oldFullName, string newName)
        {
            try
            {
                return CurrentController.RenameFile(oldFullName, newName);
            }
            catch (Exception ex)
            {
                HandlerException(ex);
                return false;
            }
        }

        public string TempPath
        {
            get
            {
                // No handling here: reading this with no controller throws NullReferenceException.
                return CurrentController.TempPath;
            }
        }

        /// <summary>
        /// 创建实例对象
        /// </summary>
        /// <param name="strDllPath">DLL的路径</param>
        /// <param name="strName">实例类名称，或接口名称</param>
        /// <param name="isInterface">参数strName是否为接口名称</param>
        /// <param name="paras">参数值列表</param>
        /// <returns>对象</returns>
        private static object CreateDynamicObject(string strDllPath, string strName, bool isInterface, object[] paras)
        {
            // Throwing FileNotFoundException here is what Initialize-style callers can catch and
            // rethrow as a file error.
            object result = null;
            if (!File.Exists(strDllPath)) throw new FileNotFoundException(string.Format("Reflect object error: File not exist in {0}", strDllPath));
            Assembly asm = Assembly.LoadFrom(strDllPath);
            try
            {
                Type[] types = asm.GetTypes();
                Type t = null;
                // The shell's own controller type is preferred by its full name; the strName
                // search is used only if that name does not match exactly one type.
                var ts = from each in types where each.FullName == "SYDATO.A5.CADIntegration.Server.Shell.IntegrationController" select each;
                if (ts.Count() == 1)
                    t = ts.First();
                else
                {
                    if (isInterface)
                        ts = from each in types where each.GetInterface(strName) != null select each;
                    else
                        ts = from each in types where each.FullName.Equals(strName) select each;

                    if (0 < ts.Count())
                        t = ts.First();
                }
                // Activator picks the constructor whose parameters fit paras, so the controller
                // must accept the single application-name string passed by GetController.
                result = Activator.CreateInstance(t, paras);
            }
            catch (ReflectionTypeLoadException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
            return result;
        }
        /// <summary>
        /// 获取程序集所在的安装路径
        /// </summary>
        /// <param name="applicationName"></param>
        /// <returns></returns>
        private string GetApplicationInstallDir(string applicationName)
        {
            // The parameter is not used; the folder of the executing assembly is returned for any
            // name.
            return new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
        }


        /// <summary>
        /// 判断当前文件是否能检入
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns>是否能检入</returns>
        public bool CanCheckIn(string filename)
        {
            // Only the file name is checked; no controller is consulted, so any non-empty name
            // gives true.
            return !string.IsNullOrEmpty(filename);
        }

        /// <summary>
        /// 判断当前文件是否能检出
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <returns>是否能检出</returns>
        public bool CanCheckOut(string filename)
        {
            // Same rule as CanCheckIn: non-empty means true.
            return !string.IsNullOrEmpty(filename);
        }

        #region IDisposable 成员

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            try
            {
                // The early return still runs the finally block, so AfterEngineDispose fires even
                // when nothing was logged in.
                if (CurrentController == null) return;

                // The logout result is ignored and the dictionary entry is kept; only the unnamed
                // ClearLoginInfo runs.
                bool ok = CurrentController.Logout();
                ClearLoginInfo();
            }
            catch (Exception ex)
            {
                if (ex is COMException)
                {
                    // Only the RPCExcetion code leads to unregistering; any other exception is
                    // swallowed so disposal never throws.
                    if ((ex as COMException).ErrorCode.Equals((Int32)RPCExcetion))
                    {
                        ClearLoginInfo();
                    }
                }
            }
            finally
            {
                try
                {
                    // Wrapped in its own try so an error in creating or raising the event cannot
                    // escape Dispose.
                    IServerEngineEvent seeEvent = ServerHelper.Instance.CreateServerEngineEvent();
                    seeEvent.AfterEngineDispose();
                }
                catch { }
            }
        }

        public object Configuration { get; set; }

        #endregion

    }
}
