using System;
using System.Diagnostics;
using System.IO;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    /// <summary>
    /// The shell's process-wide state: the communicator it shares with the CAD add-on, and the
    /// add-in tree it loads once.
    /// </summary>
    internal class MainService
    {
        private static readonly MainService instance = new MainService();
        private bool addInsLoaded;

        private MainService() { }

        public static MainService Instance { get { return instance; } }

        /// <summary>
        /// The add-on's side: the one it registered in the running-object table when the shell
        /// runs as its own process, or one made for the CAD process the shell was loaded into.
        /// </summary>
        public IAsynAddOnCommunicator Conmunicator { get; set; }

        /// <summary>Loads every .addin file beside the shell, once per process.</summary>
        public void LoadAddIns()
        {
            if (addInsLoaded)
            {
                return;
            }
            addInsLoaded = true;
            string folder = Path.GetDirectoryName(typeof(MainService).Assembly.Location);
            foreach (string file in Directory.GetFiles(folder, "*.addin"))
            {
                AddInTree.Load(file);
            }
        }
    }

    /// <summary>Finds the main window of a process.</summary>
    internal class MyProcess
    {
        public IntPtr GetMainWindowHandle(int processId)
        {
            return Process.GetProcessById(processId).MainWindowHandle;
        }
    }
}
