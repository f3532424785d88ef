/*
 * A process-wide singleton holds the current application name and, for applications judged
 * asynchronous, creates communicator objects. It registers them through RotHelper and keeps their
 * handles in static dictionaries keyed by application name, so the UnRegDeliver overloads can
 * release them later. ApplicationName should be set before anything else, because
 * IsAsynApplication reads it and calls Replace on it. The class also reads values from an INI file
 * beside its assembly and merges a Path string from that file with the machine and user Path. It
 * also picks a server-engine event object whose dispose hook may force-end a fixed set of
 * processes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.Collection;
namespace SYDATO.A5.CAD.Integration.Server{
    public class ServerHelper{
        /// <summary>
        /// The private constructor leaves Instance as the only way to reach an object of this
        /// class.
        /// </summary>
        private ServerHelper() { }

        /// <summary>
        /// 使用静态构造函数是为了解决潜在的线程安全问题
        /// </summary>
        public static ServerHelper Instance {
            // This returns the static field created at the end of the class when the type is
            // initialised, so every caller gets the same object.
            get { return instance; }
        }
        public void SetCADInterface() { }
        private Guid ControllerGUID { get; set; }
     

        public void StartIntegrationMain()
        {
            // Only the first call assigns a Guid; later calls keep the same value.
            if (ControllerGUID == Guid.Empty) ControllerGUID = Guid.NewGuid();
        }

        private string mappName;
        public string ApplicationName{
            get{ return mappName; }
            set{
                // Assigning the same name again, compared ordinally and case-sensitively, skips
                // the ApplicationService.Initialize call, so it runs once per distinct name.
                if (mappName != value)
                {
                    mappName = value;
                    ApplicationService.Instance.Initialize(value);
                }
            }
        }

        public bool IsAsynApplication {
            get{
                if (System.IO.File.Exists(IniFilePath))
                {
                    bool isasyn ; 
                    // When the INI file exists it alone decides; a missing section or key, or any
                    // text other than "true" or "false" in any case, leaves isasyn false. Spaces
                    // in the name become underscores, so "SYDATO ProE AddOn" reads section
                    // "SYDATO_ProE_AddOn".
                    bool.TryParse(ReadInivalue(ApplicationName.Replace(' ', '_'), "IsAsyn"), out isasyn);
                    return isasyn;
                }
                // Without the INI file, only these four names are asynchronous, matched ignoring
                // case; for example, "sydato catia addon" gives true.
                return ApplicationName.Equals("SYDATO ProE AddOn", StringComparison.OrdinalIgnoreCase) ||
                    ApplicationName.Equals("SYDATO CREO AddOn", StringComparison.OrdinalIgnoreCase) ||
                    ApplicationName.Equals("SYDATO CAPP AddOn", StringComparison.OrdinalIgnoreCase) ||
                    ApplicationName.Equals("SYDATO CATIA AddOn", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Both RegDeliver overloads write this shared property, so it holds the communicator from
        /// the most recent registration.
        /// </summary>
        public IAsynAddOnCommunicator Deliver { get; set; }
        /// <summary>
        /// The communicator is created only once, but every call registers it again under a fresh
        /// Guid and overwrites RotHandler. This overload does not touch DeliverList or
        /// RotHandlerList, so the UnRegDeliver overloads never see its handles.
        /// </summary>
        public void RegDeliver(ICxCADRetrieveEngine t_RetrieveEngine) {
            if (!IsAsynApplication) return;
            if (Deliver == null) {
                Deliver = new AsynAddOnCommunicator(ApplicationName, true);
                Deliver.RetrieveEngine = t_RetrieveEngine;
                Deliver.FacadeChanged += new EventHandler(Deliver_FacadeChanged);
            }
            Guid guidrot = Guid.NewGuid();
            // The Guid is passed by ref and the value left in it afterwards is what Deliver.GUID
            // receives.
            RotHandler = RotHelper.Instance.RegRot_NewGuid(Deliver, ref guidrot);
            Deliver.GUID = guidrot;
        }
        /// <summary>
        /// Both dictionaries are static and use the default case-sensitive string comparer, so "A"
        /// and "a" are separate entries.
        /// </summary>
        protected static Dictionary<string, IAsynAddOnCommunicator> DeliverList = new Dictionary<string, IAsynAddOnCommunicator>();
        protected static Dictionary<string, IntPtr> RotHandlerList = new Dictionary<string, IntPtr>();
        /// <summary>
        /// The method returns null for any name that has not been registered through
        /// RegDeliver(string).
        /// </summary>
        public IAsynAddOnCommunicator CurrentDeliver(string ApplicationName)
        {
            if (DeliverList.ContainsKey(ApplicationName))
            {
                return DeliverList[ApplicationName];
            }
            else return null;
        }
        /// <summary>
        /// The parameter hides the ApplicationName property, but the IsAsynApplication gate still
        /// uses the property. When a communicator exists for the name, both checks below are
        /// skipped and it is registered again with a new Guid. The new handle only goes into
        /// RotHandler, since the dictionary keeps the first handle.
        /// </summary>
        public void RegDeliver(string ApplicationName)
        {
            if (!IsAsynApplication) return;
             Deliver = CurrentDeliver(ApplicationName);
             if (Deliver == null)
             {
                 // With no communicator stored, this releases any leftover handle still listed for
                 // the name before a new communicator is created.
                 UnRegDeliver(ApplicationName);
                 Deliver = null;
             }
             if (CurrentDeliver(ApplicationName) == null)
             {
                 Deliver = new AsynAddOnCommunicator(ApplicationName, true);
                 Deliver.FacadeChanged += new EventHandler(Deliver_FacadeChanged);
             }
            Guid guidrot = Guid.NewGuid();
            RotHandler = RotHelper.Instance.RegRot_NewGuid(Deliver, ref guidrot);
            Deliver.GUID = guidrot;
            // Entries are added only the first time a name is seen, so later registrations of the
            // same name never replace them.
            if (!DeliverList.ContainsKey(ApplicationName))
            {
                DeliverList.Add(ApplicationName, Deliver);
            }
            if (!RotHandlerList.ContainsKey(ApplicationName)) { RotHandlerList.Add(ApplicationName, RotHandler); }
        }


        /// <summary>
        /// This holds the handle from the latest registration by either overload.
        /// </summary>
        private IntPtr RotHandler { get; set; }

        public void UnRegDeliver(string ApplicationName)
        {
            // The gate uses the current ApplicationName property, not the parameter, so when the
            // property names a non-asynchronous application, nothing is released.
            if (!IsAsynApplication) return;
            if (RotHandlerList.ContainsKey(ApplicationName))
            {
                RotHelper.Instance.UnRegisterRot(RotHandlerList[ApplicationName]);
                
                 RotHandlerList.Remove(ApplicationName);
            }
            if (DeliverList.ContainsKey(ApplicationName))
            {
                DeliverList.Remove(ApplicationName);
            }
        }
        /// <summary>
        /// Every tracked handle is released and both lists are emptied. Deliver and RotHandler keep
        /// their last values.
        /// </summary>
        public void UnRegDeliver()
        {
            if (!IsAsynApplication) return;
            foreach (var  temphandler in RotHandlerList.Values)
            {
                RotHelper.Instance.UnRegisterRot(temphandler);
            }
            RotHandlerList.Clear();
            DeliverList.Clear();
        }


        /// <summary>
        /// 收到cad发送的实体时事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Deliver_FacadeChanged(object sender, EventArgs e) {
        }


        /// <summary>
        /// The path is rebuilt on each access from the folder of the assembly that contains this
        /// class.
        /// </summary>
        public string IniFilePath { get { return System.IO.Path.Combine(System.IO.Directory.GetParent(this.GetType().Assembly.Location).FullName, "SYDATO.A5.AddOn.ini"); } }
        /// <summary>  
        /// 读取INI文件中的配置值
        /// </summary>  
        /// <param name="Section">配置名</param>  
        /// <param name="Key">配置键</param>  
        /// <returns>配置值</returns>  
        public string ReadInivalue(string Section, string Key)
        {
            // The 1024-character buffer caps how much of a value can be returned.
            StringBuilder temp = new StringBuilder(1024);
            // GetPrivateProfileString returns the number of characters copied. A missing section
            // or key falls back to the empty default and gives 0, so the method returns
            // string.Empty.
            int i = Ole32.GetPrivateProfileString(Section, Key, "", temp, 1024, IniFilePath);
            if (i > 0)
                return temp.ToString();
            else
                return string.Empty;
        }

        /// <summary>
        /// Example: with INI Path "C:\A;C:\B", machine Path "C:\W" and user Path "C:\B\bin", the
        /// result is "C:\A;C:\W;C:\B\bin".
        /// </summary>
        public String GetEnvPath() {
            string envpath = ReadInivalue("Env", "Path");
            if (String.IsNullOrEmpty(envpath))
            {
                return String.Empty;
            }
            else {
                // The machine part comes before the user part, joined with ';'.
                string syspath = string.Join(";", new string[] { Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.Machine),
             Environment.GetEnvironmentVariable("Path", EnvironmentVariableTarget.User)});
                string[] pathlist = envpath.Split(';');
                foreach (String t_path in pathlist) {
                    // The match is a case-insensitive substring test, so "C:\B" counts as present
                    // inside "C:\B\bin". An empty entry from a trailing ';' gives IndexOf 0 and is
                    // skipped. Each added entry goes to the front, so later INI entries end up
                    // ahead of earlier ones.
                    if (syspath.ToLower().IndexOf(t_path.ToLower()) < 0)
                        syspath = String.Join(";", new string[] { t_path,syspath});
                }
                return syspath;
            }
        }
        /// <summary>
        /// Static field initialisers run before the first use of Instance, so the singleton already
        /// exists when it is read.
        /// </summary>
        private static ServerHelper instance = new ServerHelper();

        internal IServerEngineEvent CreateServerEngineEvent()
        {
            // This is an exact, case-sensitive comparison, so only "SYDATO ProE AddOn" gets the
            // ProE handler; any other spelling gets the base one.
            if (ApplicationName.Equals("SYDATO ProE AddOn"))
            {
                return new ProEServerEngineEvent();
            }
            return new ServerEngineEvent();
        }
    }


    class ServerEngineEvent : IServerEngineEvent
    {
        /// <summary>
        /// The base handler does nothing after the engine is disposed.
        /// </summary>
        public virtual void AfterEngineDispose()
        {

        }
    }
    class ProEServerEngineEvent : ServerEngineEvent, IServerEngineEvent
    {
        public override void AfterEngineDispose()
        {
            try
            {
                // The name is checked again at dispose time, ignoring case, and covers both the
                // ProE and Creo names.
                if (ServerHelper.Instance.ApplicationName.Equals("SYDATO ProE AddOn", StringComparison.OrdinalIgnoreCase) || ServerHelper.Instance.ApplicationName.Equals("SYDATO Creo AddOn", StringComparison.OrdinalIgnoreCase))
                {
                    // Each block starts taskkill with /f and an image name in a hidden window with
                    // redirected streams. It does not wait for taskkill to finish, so the
                    // processes may still be ending when this method returns.
                    System.Diagnostics.Process cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im creoagent.exe ";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im creoagent.exe *32 ";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im proecom_ls.exe ";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im PROECO~1.EXE";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im PROECO~1.exe *32";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im pro_comm_msg.exe ";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im nmsd.EXE";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();

                    cmd = new System.Diagnostics.Process();
                    cmd.StartInfo.CreateNoWindow = true;
                    cmd.StartInfo.FileName = "taskkill.exe";
                    cmd.StartInfo.Arguments = " /f /im pfclscom.exe";
                    cmd.StartInfo.UseShellExecute = false;
                    cmd.StartInfo.RedirectStandardError = true;
                    cmd.StartInfo.RedirectStandardInput = true;
                    cmd.StartInfo.RedirectStandardOutput = true;
                    cmd.Start();
                }
            }
            catch
            {
            }
            finally
            {
                // Because the base call sits in finally, it runs even when starting any process
                // throws, and the catch discards that exception.
                base.AfterEngineDispose();
            }
        }
    }
    /// <summary>
    /// These const values are copied into calling assemblies at compile time, so changing one
    /// requires rebuilding those callers.
    /// </summary>
    class CADMessage
    {
        public const int Close = 3021;
        public const int Open = 3022;
        public const int import = 3023;
    }
}
