using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>
    /// The shell's start for one CAD application, and the engine calls the other part leaves out.
    /// </summary>
    partial class FacadeWorkHelper
    {
        /// <summary>
        /// Called by the engine's in-process path (and by Main): names the application for
        /// EAPEntry and loads the add-in tree the workbench is built from.
        /// </summary>
        public FacadeWorkHelper(string applicationName)
        {
            bool inProcess = MainService.Instance.Conmunicator == null;
            if (inProcess)
            {
                MainService.Instance.Conmunicator = new AsynAddOnCommunicator(applicationName, false);
            }
            MainService.Instance.LoadAddIns();
            EAPUIEngine.Instance.Initilize(applicationName);
            if (inProcess)
            {
                WorkbenchSingleton.MainForm.FormClosing += InProcessExit;
            }
        }

        /// <summary>
        /// The workbench's 注销 ends the shell run as its own process (Application.Exit, then Main
        /// logs off). In the CAD program's process it ends only the session: the program's windows
        /// stay, the workbench is built again for the next login (its conditions still ask the
        /// session) and closes, the session is logged off, and the engine and the add-on are told.
        /// </summary>
        private void InProcessExit(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (e.CloseReason != System.Windows.Forms.CloseReason.ApplicationExitCall)
            {
                return;
            }
            e.Cancel = true;
            WorkbenchSingleton.ReInitializeWorkbench();
            WorkbenchSingleton.MainForm.Hide();
            Logout();
            ApplicationService.Instance.OnLoggedOff();
        }

        /// <summary>
        /// 重新登录：注销当前会话，关闭工作台中的内容，再登录并重建工作台。
        /// </summary>
        public bool ReLogin()
        {
            EAPEntry.Instance.CurrentSession.UserLogoff();
            WorkbenchSingleton.Termination();
            if (!EAPEntry.Instance.CurrentSession.LoginWithUI(true))
            {
                return false;
            }
            WorkbenchSingleton.ReInitializeWorkbench();
            return true;
        }

        /// <summary>
        /// 从查询打开：返回用户在查询面板中打开到CAD中的文件。
        /// </summary>
        public string[] OpenFromSearch()
        {
            return OpenedWhile(ShowSearch);
        }

        public string[] OpenFromFullTextSearch()
        {
            return OpenedWhile(ShowFullTextSearch);
        }

        public string[] OpenFromDesktop()
        {
            return OpenedWhile(ShowDesktop);
        }

        public string[] OpenFromCheckoutList()
        {
            return OpenedWhile(ShowCheckoutList);
        }

        /// <summary>
        /// The files the user opens into the CAD program while the view is shown: the full names
        /// open afterwards that were not open before.
        /// </summary>
        private string[] OpenedWhile(Func<bool> show)
        {
            List<string> before = OpenedFileNames();
            show();
            return OpenedFileNames().Where(each => !before.Contains(each, StringComparer.OrdinalIgnoreCase)).ToArray();
        }

        private List<string> OpenedFileNames()
        {
            List<string> names = new List<string>();
            if (EAPEntry.Instance.RetrieveEngine == null)
            {
                return names;
            }
            foreach (ICxCADFile file in EAPEntry.Instance.RetrieveEngine.OpendFiles ?? new ICxCADFile[0])
            {
                if (file != null && !string.IsNullOrEmpty(file.FullName))
                {
                    names.Add(file.FullName);
                }
            }
            return names;
        }

        /// <summary>
        /// 重命名文件：打开的文件先关闭，改名后再打开。
        /// </summary>
        public bool RenameFile(string oldFullName, string newName)
        {
            if (string.IsNullOrEmpty(oldFullName) || string.IsNullOrEmpty(newName) || !File.Exists(oldFullName))
            {
                return false;
            }
            string newFullName = Path.Combine(Path.GetDirectoryName(oldFullName), Path.GetFileName(newName));
            if (File.Exists(newFullName))
            {
                ExMessage.Information(string.Format("文件{0}已存在。", newFullName));
                return false;
            }
            ICxCADRetrieveEngine engine = EAPEntry.Instance.RetrieveEngine;
            bool opened = engine != null && engine.IsFileOpened(oldFullName);
            if (opened && !engine.GetFile(oldFullName).Close(false))
            {
                return false;
            }
            File.Move(oldFullName, newFullName);
            if (opened)
            {
                engine.OpenFile(newFullName);
            }
            return true;
        }

        /// <summary>
        /// 临时文件目录 (the platform's temp~~ folder, tempFileDir).
        /// </summary>
        public string TempPath
        {
            get { return tempFileDir; }
        }
    }
}
