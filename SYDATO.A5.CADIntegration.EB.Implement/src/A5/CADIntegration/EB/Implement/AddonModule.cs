using System;
using System.IO;
using System.Runtime.InteropServices;
using SYDATO.A5.CAD.Common;
using SYDATO.EB.Interop;

namespace SYDATO.A5.CADIntegration.EB.Implement
{
    /// <summary>
    /// The older add-on's module, which the host creates and calls: Initialize hands the host's
    /// server to AddOnHelper; Load inserts the add-on's menu file for the module's template and
    /// activates AddOnHelper's CADInterface (host reactors and command states), then starts the
    /// integration (AddOnHelper.StartIntegration); UnLoad deactivates it. The CLSID was made here
    /// (the tree names none for this class).
    /// </summary>
    [Guid("4D1C7E2A-6B35-4F0E-9A82-3E5F1B7C9D40")]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class AddonModule : ICxAddonModule
    {
        private ICxDraftModuleAPI api;

        public void Initialize(ICxDraftModuleAPI i_pAPI)
        {
            api = i_pAPI;
            AddOnHelper.Instance.CADServer = i_pAPI.ApiGetCxServer();
        }

        public void UnInitialize()
        {
        }

        /// <summary>
        /// The menu file is %CommonProgramFiles%\SYDATO Shared\SYDATO CAD\Modules\EAP\zh-CN\&lt;template ID&gt;.xml.
        /// </summary>
        public void Load()
        {
            string menu = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)
                + "\\SYDATO Shared\\SYDATO CAD\\Modules\\EAP\\zh-CN\\" + api.ApiGetDefautTmpID() + ".xml";
            if (File.Exists(menu))
                api.ApiUIInsertByXML(menu);
            AddOnHelper.Instance.CADInterface.Active(true);
            AddOnHelper.Instance.StartIntegration();
        }

        public void UnLoad()
        {
            AddOnHelper.Instance.StopAutoSave();
            AddOnHelper.Instance.CADInterface.Active(false);
        }

        public void OnFireInitDB()
        {
        }

        public void OnFireInitPaper(ICxDbPaper i_pCxDbPaper)
        {
        }

        public void OnFireInitDBEx(ICxDbObjColl i_pCxDbObjColl)
        {
        }
    }
}
