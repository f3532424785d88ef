using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>Entry of a CAD add-on into the EAP library: its name, session, CAD files and folders.</summary>
    public class EAPEntry
    {
        private static readonly EAPEntry mInstance = new EAPEntry();

        private EAPEntry() { EAPApplication = new EAPApplication(); }

        public static EAPEntry Instance { get { return mInstance; } }

        public GalvazoSession CurrentSession { get { return (GalvazoSession)EAPLibEngine.Instance.CurSession; } }

        public string ApplicationName { get; private set; }

        public EAPApplication EAPApplication { get; private set; }

        /// <summary>The CAD program's files, handed in by the integration shell.</summary>
        public ICxCADRetrieveEngine RetrieveEngine { get; set; }

        public GalvazoClipBoard ClipBorad { get; } = new GalvazoClipBoard();

        /// <summary>Changed by a view when the others should reload.</summary>
        public long Refreshkey { get; set; }

        /// <summary>Names the add-on for the session; with login, shows the login dialog at once.</summary>
        public void Initialize(string applicationName, bool login)
        {
            ApplicationName = applicationName;
            CurrentSession.ApplicationName = applicationName;
            if (login) CurrentSession.LoginWithUI(false);
        }
    }

    /// <summary>The add-on's folders, help and about box.</summary>
    public class EAPApplication : IEAPApplicationMonitor
    {
        /// <summary>The session is logged on to the server.</summary>
        public bool ConnectedWithServer { get { return EAPEntry.Instance.CurrentSession.UserLoggedOn; } }

        /// <summary>Logs on again through the login dialog; true when the session is connected afterwards.</summary>
        public bool ReConnectServer()
        {
            EAPEntry.Instance.CurrentSession.LoginWithUI(false);
            return ConnectedWithServer;
        }

        internal EAPApplication() { EAPPathUtility = new EAPPathUtility(); }

        public string ConfigDirectory { get { return EAPEntry.Instance.CurrentSession.GetEAPConfigPath(); } }

        public EAPPathUtility EAPPathUtility { get; private set; }

        public IGalvazoReadOnlyCollection<IGalvazoDomain> Domains { get { return EAPEntry.Instance.CurrentSession.MetaInfo.AllDomains; } }

        /// <summary>Opens Help\&lt;add-on name&gt;.chm under the EAP folder; a failure is only logged, as 020's Help does.</summary>
        public void OpenHelp()
        {
            string help = Path.Combine(EAPEntry.Instance.CurrentSession.GetEAPPath(), "Help", EAPEntry.Instance.ApplicationName + ".chm");
            try
            {
                if (!File.Exists(help)) throw new FileNotFoundException("No help file.", help);
                Process.Start(help);
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.EAP.CommonLibrary", "OpenHelp::RaiseError", help + " " + ex.Message));
            }
        }

        public void ShowAbout()
        {
            MessageBox.Show(string.Format("{0}\n{1}", EAPEntry.Instance.ApplicationName, typeof(EAPApplication).Assembly.GetName().Version), EAPEntry.Instance.ApplicationName);
        }
    }

    /// <summary>The folders the add-on works in.</summary>
    public class EAPPathUtility
    {
        private static GalvazoSession Session { get { return EAPEntry.Instance.CurrentSession; } }

        public string EAPConfigurationPath { get { return Session.GetEAPConfigPath(); } }

        public string EAPTempPath { get { return Created(Path.Combine(Path.GetTempPath(), "EAP")); } }

        public string TempFilePath { get { return Created(Path.Combine(EAPTempPath, "Files")); } }

        public string CurrentAppImagePath { get { return Path.Combine(EAPConfigurationPath, "Images", EAPEntry.Instance.ApplicationName ?? string.Empty); } }

        private static string Created(string path)
        {
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>name, or name(1), name(2)... when a folder of that name is already in parent.</summary>
        public string GetNewFolderName(string parent, ref string name)
        {
            string candidate = name;
            for (int i = 1; Directory.Exists(Path.Combine(parent, candidate)); i++) candidate = string.Format("{0}({1})", name, i);
            name = candidate;
            return candidate;
        }

        public bool IsFileInWorkDirecotry(string path)
        {
            string work = Path.GetFullPath(Session.WorkDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(work, StringComparison.OrdinalIgnoreCase);
        }
    }
}
