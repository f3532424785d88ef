using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;

namespace SYDATO.A5.CAD.Integration.GUI.Core.Common
{
    public static class EAPObjectService
    {
        /// <summary>
        /// Opens the items in the workbench: items[0] is the view key, the rest its arguments.
        /// Returns the view that shows them, or null when no display binding takes them.
        /// </summary>
        public static IViewContent OpenItems(ArrayList items)
        {
            return ((DefaultWorkbench)WorkbenchSingleton.Workbench).OpenItems(items);
        }
    }
}
