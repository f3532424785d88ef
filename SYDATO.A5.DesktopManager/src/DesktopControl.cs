/*
 * Hosts a two-tab desktop panel inside a CAD integration, holding the desktop page and a
 * connection-state page, and passes integration and service events on to them. SetDesktopContainer
 * must run first. It stores this control and the facade on the DesktopMain singleton, subscribes
 * to both event sources, initialises every page and then enables the control. Page changes go
 * through Switch, which matches a page's SwitchPageType to a tab key. Save requests open either
 * the server-save dialog or a drawing-name dialog, and lost connections force the Connect page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using SYDATO.A5.Collection;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.UIControl;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.Integration.Common;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.DesktopManager
{
    public partial class DesktopControl : System.Windows.Forms.UserControl, IIntegrationEvent, IEAPServiceEvent
    {
        #region Fields

        /// <summary>
        /// Page type shown after setup. It starts as Login and is overwritten in
        /// SetDesktopContainer by the last page whose CanSwitch is true, so it stays Login if no
        /// page reports it.
        /// </summary>
        private PageTypeEnum pagetype = PageTypeEnum.Login;
        /// <summary>
        /// Guards the AutoLogin call in Switch; once AutoLogin clears it, later switches to a Login
        /// page skip that call.
        /// </summary>
        private bool mIsFirstLogin = true;

        #endregion

        #region Properties

        /// <summary>
        /// Every switchable page this control can show. It is filled once in the constructor and
        /// searched in order by both Switch overloads.
        /// </summary>
        private List<ISwitchable> AllPages { get; set; }

        #endregion

        #region Methods

        #region Constructors

        public DesktopControl()
        {
            InitializeComponent();

            // Stays disabled until SetDesktopContainer has wired the facade and shown a page, so
            // no input reaches the pages before their Init.
            Enabled = false;

            AllPages = new List<ISwitchable>();
            // Order matters: Switch() takes the first switchable page and SetDesktopContainer the
            // last, so DesktopCtrl is tried first, and connectStateControl, whose CanSwitch is
            // always false, never wins.
            AllPages.Add(DesktopCtrl);
            AllPages.Add(connectStateControl);
        }

        /// <summary>
        /// 设置桌面控件与集成平台集成的参数
        /// </summary>
        public bool SetDesktopContainer(EnumCADIntegrationType itgtype, IIntegrationFacade itgfacade)
        {
            // A null facade returns false with nothing changed and the control left disabled.
            if (null == itgfacade)
                return false;

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "DesktopControl::SetDesktopContainer", DateTime.Now.ToString()));

            DesktopMain.Instance.OwnerParent = this;
            DesktopMain.Instance.CADIntegrationType = itgtype;
            // Only the Export integration maps to the export-wizard application type; every other
            // value maps to Cad.
            DesktopMain.Instance.OwnerApplicationType = itgtype == EnumCADIntegrationType.Export ? EnumDesktopApplicationType.ExportWizard : EnumDesktopApplicationType.Cad;
            DesktopMain.Instance.IntegrationFacade = itgfacade;
            // Registers for both integration and EAP service events, which arrive at the explicit
            // interface members below.
            itgfacade.AddEventHandler(this);
            itgfacade.EAPService.AddEventHandler(this);

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "DesktopControl::InitPage", DateTime.Now.ToString()));

            // Each page is initialised in list order. When several report CanSwitch, the later one
            // overwrites pagetype.
            foreach (ISwitchable ss in AllPages)
            {
                ss.Init();
                if (ss.CanSwitch)
                {
                    pagetype = ss.SwitchPageType;
                }
            }

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "DesktopControl::SwitchPage", DateTime.Now.ToString()));

            Switch(pagetype);

            Debug.WriteLine(string.Format("{0}:  {1} {2}", "SYDATO.A5.DesktopManager", "DesktopControl::FinishSetDesktopContainer", DateTime.Now.ToString()));

            Enabled = true;

            return true;
        }

        public bool SetDesktopContainer(object itgfacade)
        {
            // Overload for untyped callers that reads the integration type from the facade itself.
            return this.SetDesktopContainer((itgfacade as IIntegrationFacade).CADIntegrationType, itgfacade as IIntegrationFacade);
        }

        #endregion

        /// <summary>
        /// Clears the first-login flag when the configuration asks for auto-login or the current
        /// page type is Login. Otherwise the flag stays set, and the next switch to the Login page
        /// calls here again.
        /// </summary>
        public void AutoLogin()
        {
            if (DesktopMain.Instance.CurDesktopController.Configuration.IsAutoLogin)
            {
                mIsFirstLogin = false;
            }
            else if (pagetype == PageTypeEnum.Login)
            {
                mIsFirstLogin = false;
            }
        }

        #region Method Utils
        /// <summary>
        /// Selects the tab whose key equals the enum name for the first page reporting this type;
        /// the designer keys are "Container" and "Connect". The tab is disabled while the page's
        /// Active runs and re-enabled afterwards. Any exception is swallowed, in which case the tab
        /// may stay disabled. A type no page reports does nothing.
        /// </summary>
        public void Switch(PageTypeEnum type)
        {
            foreach (ISwitchable ss in AllPages)
            {
                if (ss.SwitchPageType == type)
                {
                    try
                    {
                        MainContainer.Tabs[type.ToString()].Selected = true;
                        MainContainer.Tabs[type.ToString()].Enabled = false;
                        ss.Active();
                        MainContainer.Tabs[type.ToString()].Enabled = true;

                        // Only a switch to a Login page made while mIsFirstLogin is still set
                        // triggers the auto-login check.
                        if (ss.SwitchPageType == PageTypeEnum.Login && mIsFirstLogin)
                        {
                            AutoLogin();
                        }
                    }
                    catch
                    {
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 切换到可切换页面
        /// </summary>
        public void Switch()
        {
            // Goes to the first page in AllPages order that reports CanSwitch; if none does,
            // nothing changes.
            foreach (ISwitchable ss in AllPages)
            {
                if (ss.CanSwitch)
                {
                    Switch(ss.SwitchPageType);
                    break;
                }
            }
        }

        #endregion

        #region IIntegrationEvent 成员

        void IIntegrationEvent.OnInitializedCADInterface()
        {

        }

        void IIntegrationEvent.OnOpenFile()
        {

        }

        void IIntegrationEvent.OnSaveFile(ref IEAPEntityBase target, ref string filename, ref bool bAsChild, ref bool cancel, ref int extType, ref int SaveType)
        {
            // A null target means no server entity is chosen yet, so the user picks one in the
            // save-to-server dialog. A non-null target only needs a drawing name.
            if (null == target)
            {
                // If the dialog is already open, the method returns at once and leaves all ref
                // arguments as the caller passed them.
                if (DesktopMain.Instance.SaveToServerDialog.Visible)
                    return;

                DesktopMain.Instance.SaveToServerDialog.DialogType = CADUI.Global.DialogTypeEnum.SaveOption;
                DesktopMain.Instance.SaveToServerDialog.FileName = filename;
                DesktopMain.Instance.SaveToServerDialog.SaveType = SaveType;

                // Modal to the CAD window supplied by the facade.
                System.Windows.Forms.DialogResult ret = DesktopMain.Instance.SaveToServerDialog.ShowDialog(new SYDATO.A5.Collection.WindowWrapper(GlobalController.CurDesktopController.IntegrationFacade.WindowHandler));

                if (ret == System.Windows.Forms.DialogResult.OK)
                {
                    target = DesktopMain.Instance.SaveToServerDialog.TargetEntity;
                    cancel = false;

                    // Only a new document is saved as a child; any other choice in the dialog is
                    // not.
                    if (DesktopMain.Instance.SaveToServerDialog.AddDocmentType == AddDocmentTypeEnum.NewDocment)
                        bAsChild = true;
                    else
                        bAsChild = false;

                    filename = DesktopMain.Instance.SaveToServerDialog.FileName;
                    extType = DesktopMain.Instance.SaveToServerDialog.extType;
                    SaveType = DesktopMain.Instance.SaveToServerDialog.SaveType;
                }
                else
                {
                    // Cancelling also clears the target entity.
                    target = null;
                    cancel = true;
                }



            }
            else
            {
                UIControl.frmDrawingName drw = new SYDATO.A5.DesktopManager.UIControl.frmDrawingName(filename);
                drw.SaveType = SaveType;
                System.Windows.Forms.DialogResult ret = drw.ShowDialog(new SYDATO.A5.Collection.WindowWrapper(GlobalController.CurDesktopController.IntegrationFacade.WindowHandler));

                if (ret == System.Windows.Forms.DialogResult.OK)
                {
                    cancel = false;
                    filename = drw.FileName;
                    SaveType = drw.SaveType;
                }
                else
                {
                    cancel = true;
                }

                // Saving to an existing entity never saves as a child, whether the dialog was
                // confirmed or cancelled.
                bAsChild = false;
            }
        }

        /// <summary>
        /// Win32 call that sets a window's title bar text.
        /// </summary>
        [DllImport("user32")]
        private extern static int SetWindowText(IntPtr hwnd, string lpString);
        void IIntegrationEvent.OnSetWindowHandlerOfCAD()
        {
            try
            {
                // No title is written until the CAD window handle is known. Any exception from the
                // facade or the call is swallowed.
                if (DesktopMain.Instance.CurDesktopController.IntegrationFacade.WindowHandlerOfCAD != IntPtr.Zero)
                {
                    if (DesktopMain.Instance.CurDesktopController.EAPService.HasLogin)
                    {

                        // The title is the localised current-user prefix, then the last login
                        // name, then a closing bracket.
                        SetWindowText(DesktopMain.Instance.CurDesktopController.IntegrationFacade.WindowHandlerOfCAD, LangHelper.GetString("DMCurrentUser")
                            + DesktopMain.Instance.CurDesktopController.EAPService.LastLoginUser
                            + "]");

                    }
                    else
                    {
                        SetWindowText(DesktopMain.Instance.CurDesktopController.IntegrationFacade.WindowHandlerOfCAD, LangHelper.GetString("DMNoUser"));
                    }
                }
            }
            catch
            {
            }
        }

        void IIntegrationEvent.OnShowOption()
        {
            DesktopMain.Instance.ConfigDialog.UpdateInitConfiguration();
            DesktopMain.Instance.ConfigDialog.ShowConfigurationInfo();


        }
        #endregion

        #region IEAPServiceEvent 成员

        /// <summary>
        /// Login, failed login and logout all re-run the page choice through Switch(). Fault exit
        /// and both server-down events mark the facade disconnected, refresh its menus and force
        /// the Connect page. Any other event is ignored.
        /// </summary>
        void IEAPServiceEvent.OnIntegrationEvent(EnumIntegrationEventTypes e)
        {
            if (e == EnumIntegrationEventTypes.EventLogin || e == EnumIntegrationEventTypes.EventLoginFail)
            {
                Switch();
                return;
            }

            if (e == EnumIntegrationEventTypes.EventLogout)
            {
                Switch();
                return;
            }

            if (e == EnumIntegrationEventTypes.EventFaultExit || e == EnumIntegrationEventTypes.EventServerDown)
            {
                DesktopMain.Instance.IntegrationFacade.IsConnect = false;
                DesktopMain.Instance.IntegrationFacade.RefreshMenus(null);

                Switch(PageTypeEnum.Connect);
                return;
            }
            if (e == EnumIntegrationEventTypes.EventDbServerDown)
            {
                DesktopMain.Instance.IntegrationFacade.IsConnect = false;
                DesktopMain.Instance.IntegrationFacade.RefreshMenus(null);


                Switch(PageTypeEnum.Connect);
                return;
            }
        }

        #endregion

        #region others
        /// <summary>
        /// Forwards to the desktop page whichever tab is selected.
        /// </summary>
        public void ActivePage(EnumDesktopControlType ctrltype)
        {
            DesktopCtrl.ActivePage(ctrltype);
        }

        #endregion

        private void MainContainer_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
        {
        }

        #endregion
    }
}
