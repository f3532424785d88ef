using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Workbench;

namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench
{
    /// <summary>
    /// The one workbench of the process. It is created on first use from the add-in tree, so the
    /// .addin files must be loaded (AddInTree.Load) before it is first asked for.
    /// </summary>
    public static class WorkbenchSingleton
    {
        private static DefaultWorkbench workbench;

        static WorkbenchSingleton()
        {
            AddInTree.Doozers["Pad"] = new PadDoozer();
        }

        public static IWorkbench Workbench
        {
            get
            {
                if (workbench == null)
                {
                    workbench = new DefaultWorkbench();
                    workbench.InitializeWorkspace();
                }
                return workbench;
            }
        }

        public static Form MainForm
        {
            get { return (Form)Workbench; }
        }

        /// <summary>Closes every view and pad of the session that ends; the window itself stays.</summary>
        public static void Termination()
        {
            if (workbench != null)
                workbench.CloseWorkspace();
        }

        /// <summary>Builds menus, toolbar and pads again from the add-in tree for a new session.</summary>
        public static void ReInitializeWorkbench()
        {
            if (workbench == null)
                return;
            workbench.CloseWorkspace();
            workbench.InitializeWorkspace();
        }
    }
}
