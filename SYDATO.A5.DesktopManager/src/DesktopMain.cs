/*
 * Process-wide singleton that holds the current desktop controller, the owning application type,
 * the CAD integration facade, and lazily created configuration and save dialogs. Page requests go
 * to OwnerParent. OwnerParent must be set before ActivePage or either Switch overload is called,
 * or those calls throw NullReferenceException.
 */
using System.Windows.Forms;
using SYDATO.A5.DesktopManager.Common;
using SYDATO.A5.DesktopManager.Common.Interface;
using SYDATO.A5.DesktopManager.CADUI.Global;
using SYDATO.A5.DesktopManager.Helper;

namespace SYDATO.A5.DesktopManager
{
    /// <summary>
    /// 文档管理的主程序
    /// </summary>
    internal class DesktopMain
    {
        /// <summary>
        /// Created together with the singleton and exposed only as IDesktopController, so every
        /// caller shares this one controller.
        /// </summary>
        private DesktopController mDesktopController = new DesktopController();
        private FrmConfiguration mConfigDialog = null;  
        private OpenSaveDialog mOpenSaveDialog = null;

        /// <summary>
        /// The instance is created on the first access; each later access returns that same object.
        /// </summary>
        public static DesktopMain Instance
        {
            get
            {
                if (null == mInstance)
                {
                    mInstance = new DesktopMain();
                }
                return mInstance;
            }
        }

        internal IDesktopController CurDesktopController
        {
            get { return mDesktopController; }
        }

        /// <summary>
        /// PlugInHelper compares this value with each plug-in's attribute. Set it before plug-ins
        /// are loaded, or every plug-in will be skipped unless it declares the default value.
        /// </summary>
        private EnumDesktopApplicationType mOwnerApplicationType;
        public EnumDesktopApplicationType OwnerApplicationType
        {
            get { return mOwnerApplicationType; }
            set { mOwnerApplicationType = value; }
        }


        private DesktopControl mOwnerParent;
        internal DesktopControl OwnerParent
        {
            get { return mOwnerParent; }
            set { mOwnerParent = value; }
        }

        internal FrmConfiguration ConfigDialog
        {
            get
            {
                if (null == mConfigDialog)
                {
                    mConfigDialog = new FrmConfiguration();
                }
                return mConfigDialog;
            }
        }

        /// <summary>
        /// The setter accepts null. The next get then creates a fresh dialog, which is how
        /// DesktopContainer.Active discards the old one after a user change.
        /// </summary>
        internal OpenSaveDialog SaveToServerDialog
        {
            get
            {
                if (null == mOpenSaveDialog)
                {
                    mOpenSaveDialog = new OpenSaveDialog();
                }
                return mOpenSaveDialog;
            }
            set
            {
                mOpenSaveDialog = value;
            }
        }


        private static DesktopMain mInstance = null;
      
        public void ActivePage(EnumDesktopControlType ctrltype)
        {
            this.OwnerParent.ActivePage(ctrltype);
        }

        public void Switch(PageTypeEnum type)
        {
            this.OwnerParent.Switch(type);
        }

        public void Switch()
        {
            this.OwnerParent.Switch();
        }


        private SYDATO.A5.Collection.EnumCADIntegrationType mCADIntegrationType;
        internal SYDATO.A5.Collection.EnumCADIntegrationType CADIntegrationType
        {
            get { return mCADIntegrationType; }
            set { mCADIntegrationType = value; }
        }

        /// <summary>
        /// DesktopContainer tests this for null before loading any page. With null, tab changes
        /// load no page data.
        /// </summary>
        private SYDATO.A5.Integration.Common.IIntegrationFacade mIntegrationFacade;
        public SYDATO.A5.Integration.Common.IIntegrationFacade IntegrationFacade
        {
            get { return mIntegrationFacade; }
            set { mIntegrationFacade = value; }
        }

        public void OnOpenDrawingInCAD()
        {
        }

        public void OnSaveCurCADActiveDrawing()
        {
        }

    }
}
