using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using SYDATO.A5.CAD.EB.AddOn;
using SYDATO.A5.EAP.Service;
using SYDATO.A5.EventSupport;
using SYDATO.A5.Integration.CAD2D;
using SYDATO.A5.Integration.Common;
using SYDATO.EB.Interop;

namespace SYDATO.A5.CAD.Common
{
    /// <summary>
    /// What the older add-on shares: the host's server and the CADInterface made over it, the
    /// command classes (each registers here on Initialize) and the handler their events go to,
    /// the window the integration side docks, and the auto-save timer.
    /// </summary>
    public class AddOnHelper
    {
        private static readonly AddOnHelper instance = new AddOnHelper();
        public static AddOnHelper Instance { get { return instance; } }

        private SYDATO.A5.CADIntegration.EB.Implement.CADInterface cadInterface;
        private ICADCommandEvent commandEventHandler;
        private readonly List<EventSupport<ICADCommandEvent>> commandEventSenders = new List<EventSupport<ICADCommandEvent>>();
        private FormWaiting formWaiting;

        private AddOnHelper()
        {
        }

        /// <summary>
        /// The host's server, handed over by the add-on's module.
        /// </summary>
        public ICxServer CADServer { get; set; }

        /// <summary>
        /// Made over CADServer on first use.
        /// </summary>
        public ICAD2DInterface CADInterface
        {
            get
            {
                if (cadInterface == null && CADServer != null)
                    cadInterface = new SYDATO.A5.CADIntegration.EB.Implement.CADInterface(CADServer);
                return cadInterface;
            }
        }

        /// <summary>
        /// Raises the login and help events on the thread it was made on.
        /// </summary>
        public FormWaiting FormWaiting
        {
            get
            {
                if (formWaiting == null)
                    formWaiting = new FormWaiting();
                return formWaiting;
            }
        }

        private IIntegration2DFacade integrationFacade;

        /// <summary>
        /// 2D应用集成门户, made by StartIntegration.
        /// </summary>
        public IIntegration2DFacade IntegrationFacade
        {
            get { return integrationFacade; }
        }

        /// <summary>
        /// The start of the integration (the module's Load, after CADInterface is active): the 2D
        /// facade gets an EAPService and the CAD interface (which registers it for the interface and
        /// command events), and posts its commands to the load-manager window, FormWaiting.
        /// </summary>
        public void StartIntegration()
        {
            integrationFacade = new Integration2DFacade();
            integrationFacade.SetEAPService(new EAPService());
            integrationFacade.SetCADInterface(CADInterface);
            integrationFacade.WindowHandler = FormWaiting.Handle;
            // 桌面控件: the desktop panel gets the facade's save, option and open events and is
            // docked in the host's panel through SetParent (SwitchChildWnd).
            DesktopControl = new SYDATO.A5.DesktopManager.DesktopControl();
            DesktopControl.SetDesktopContainer(integrationFacade);
            integrationFacade.SetParent(DesktopControl.Handle);
            integrationFacade.PassStartShellResult(true);
        }

        /// <summary>
        /// 桌面控件, made by StartIntegration.
        /// </summary>
        public SYDATO.A5.DesktopManager.DesktopControl DesktopControl { get; private set; }

        /// <summary>
        /// The handler of the command events (the integration facade), set through
        /// CADInterface.SetCommandEventHandler.
        /// </summary>
        public ICADCommandEvent CommandEventHandler
        {
            get { return commandEventHandler; }
        }

        /// <summary>
        /// A command class registers on Initialize; its events go to the handler.
        /// </summary>
        public void AddCommandEventSender(EventSupport<ICADCommandEvent> sender)
        {
            if (!commandEventSenders.Contains(sender))
                commandEventSenders.Add(sender);
            sender.AddEventHandler(commandEventHandler);
        }

        public void SetCommandEventHandler(object sender)
        {
            foreach (var s in commandEventSenders)
                s.RemoveEventHandler(commandEventHandler);
            commandEventHandler = sender as ICADCommandEvent;
            foreach (var s in commandEventSenders)
                s.AddEventHandler(commandEventHandler);
        }

        /// <summary>
        /// The integration side's window (CADInterface.SetChildWndHandle).
        /// </summary>
        public IntPtr ChildWnd { get; private set; }

        public void SwitchChildWnd(IntPtr childWndHandle)
        {
            ChildWnd = childWndHandle;
        }

        /// <summary>
        /// Whether the integration shell started (CADInterface.PassStartShellResult).
        /// </summary>
        public bool ShellStarted { get; private set; }

        public void StartShellResult(bool bSuccess)
        {
            ShellStarted = bSuccess;
        }

        #region 自动保存
        private System.Timers.Timer timer = null;
        private int interval = -1;
        private int notifyInterval = -1;
        private SaveNotifyDialog saveNofityDialog;
        private bool isshow = false;

        /// <summary>
        /// 启动自动保存服务: the timer is made once, from AutoSave.xml; an interval of 0 keeps it off.
        /// </summary>
        public void StartAutoSave()
        {
            if (interval < 0)
            {
                interval = GetAutoSaveInterval(out notifyInterval);
                timer = new System.Timers.Timer();
                timer.Interval = Math.Max(interval, 1);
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
            if (timer != null && timer.Enabled)
                timer.Enabled = false;
        }

        /// <summary>
        /// The add-on's configuration folder is two levels above the Profile_PATH of its key under
        /// the newest PLM version, HKLM\SOFTWARE\SYDATO\SYDATO PLM\&lt;version&gt;\&lt;application&gt;;
        /// Config\AutoSave.xml there holds SaveInterval and NotifyInterval in minutes. No file or
        /// Enable="false" gives 0; an unreadable file 30 minutes.
        /// </summary>
        int GetAutoSaveInterval(out int notifyInterval)
        {
            notifyInterval = 0;
            try
            {
                RegistryKey plm = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SYDATO\\SYDATO PLM");
                string[] versions = plm.GetSubKeyNames();
                RegistryKey app = plm.OpenSubKey(versions[versions.Length - 1] + "\\" + CADInterface.ApplicationName);
                string addonPath = Directory.GetParent(app.GetValue("Profile_PATH").ToString()).Parent.FullName;
                string path = Path.Combine(addonPath + @"\Config", "AutoSave.xml");
                if (!File.Exists(path))
                    return 0;
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(path);
                System.Xml.XmlNode node = doc.SelectSingleNode("AutoSave/Config");
                if (!bool.Parse(node.Attributes["Enable"].Value))
                    return 0;
                notifyInterval = int.Parse(node.Attributes["NotifyInterval"].Value) * 60 * 1000;
                return int.Parse(node.Attributes["SaveInterval"].Value) * 60 * 1000;
            }
            catch
            {
                return 30 * 60 * 1000;
            }
        }

        /// <summary>
        /// Asks for each new or changed open drawing whether to save it now; a tick that comes
        /// while the prompts of the one before are open returns at once.
        /// </summary>
        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (isshow) return;
            isshow = true;
            try
            {
                foreach (ICADFile file in CADInterface.GetOpenedFile())
                {
                    if (file.IsOpen && (file.IsNew || file.Changed))
                    {
                        saveNofityDialog.filename = file.Name;
                        if (saveNofityDialog.ShowDialog() == DialogResult.Yes)
                        {
                            file.Save();
                            timer.Interval = interval;
                        }
                    }
                }
            }
            finally
            {
                isshow = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// The command events that the login and help commands raise through AddOnHelper.FormWaiting:
    /// made on the add-on's thread, it hands each event to the command event handler there.
    /// </summary>
    public class FormWaiting : Form, ICADCommandEvent
    {
        public FormWaiting()
        {
            Text = "请稍候";
            CreateHandle();
        }

        /// <summary>
        /// The CAD load manager: its handle is the facade's WindowHandler, and each command message
        /// the facade posts here runs the facade's work for it.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == Integration2DFacade.W_TEXT && m.WParam.ToInt32() == 10)
            {
                IIntegration2DFacade facade = AddOnHelper.Instance.IntegrationFacade;
                switch (m.LParam.ToInt32())
                {
                    case 1: facade.Logout(); break;
                    case 2: facade.Option(); break;
                    case 3: facade.CheckinCurFile(); break;
                    case 4: facade.CheckoutCurFile(); break;
                    case 5: facade.CancelCheckoutCurFile(); break;
                    case 6: facade.SaveCurrentFile(); break;
                    case 7:
                        // The EAP service shows its login dialog; once logged in, the facade's login
                        // joins the CAD side (INIT, current user, command states) and docks the desktop
                        // panel again, as the start does (a logout handed the CAD program a zero window).
                        if (facade.LoginWithUI() && facade.IsLogin)
                        {
                            string user = facade.EAPService.CurSysUser.UserName, password = null;
                            facade.Login(ref user, ref password, null, 0);
                            facade.SetParent(AddOnHelper.Instance.DesktopControl.Handle);
                        }
                        break;
                    case 10: facade.DragObjectToCurrentFile(); break;
                    case 11: facade.Help(); break;
                }
                return;
            }
            base.WndProc(ref m);
        }

        private void Raise(Action<ICADCommandEvent> e)
        {
            ICADCommandEvent handler = AddOnHelper.Instance.CommandEventHandler;
            if (handler == null) return;
            if (InvokeRequired)
                Invoke(e, handler);
            else
                e(handler);
        }

        public void OnLogin() { Raise(h => h.OnLogin()); }
        public void OnLogout() { Raise(h => h.OnLogout()); }
        public void OnSave() { Raise(h => h.OnSave()); }
        public void OnCancelCheckOut() { Raise(h => h.OnCancelCheckOut()); }
        public void OnCheckOut() { Raise(h => h.OnCheckOut()); }
        public void OnCheckIn() { Raise(h => h.OnCheckIn()); }
        public void OnHelp() { Raise(h => h.OnHelp()); }
        public void OnOption() { Raise(h => h.OnOption()); }
        public void OnAbout() { Raise(h => h.OnAbout()); }
        public void OnDragDrop() { Raise(h => h.OnDragDrop()); }
        public void OnSaveAs() { Raise(h => h.OnSaveAs()); }
    }
}
