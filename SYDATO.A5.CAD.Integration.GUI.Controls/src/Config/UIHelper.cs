/*
 * Holds one shared instance that gives tree configuration lookup, an icon manager, and a refresh
 * routine for the workbench after an object changes. Callers reach everything through Instance.
 * RefreshActiveElement looks at the workbench's active pad and active view content, then calls the
 * matching reload or refresh method on each.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.UI.CustomDialog;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.DAO.ModelFactory;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Config
{
    public class UIHelper
    {
        class Nested
        {
            /// <summary>
            /// The holder's static initializer sets this field, and the runtime runs that
            /// initializer once, so every Instance call returns the same object.
            /// </summary>
            internal static readonly UIHelper instance = new UIHelper();
        }

        /// <summary>
        /// A private constructor together with the nested holder gives a single lazily created
        /// instance per application domain.
        /// </summary>
        UIHelper() { IconManager = new IconManager(null); }

        public static UIHelper Instance { get { return Nested.instance; } }


        /// <summary>
        /// Passes the name straight to EntityTreeConfigHelper's shared instance; nothing is cached
        /// here.
        /// </summary>
        public TreeConfig GetTreeConfig(string treeName)
        {
            return EntityTreeConfigHelper.Instance.GetConfig(treeName);
        }

        /// <summary>
        /// It is set only in the private constructor, so every caller of Instance shares one
        /// IconManager.
        /// </summary>
        public IconManager IconManager { get; private set; }

        /// <summary>
        /// Reloads the product tree for key "1013|0" and the document tree for key "3278|0" or the
        /// standard parts library name, then refreshes whichever view or pad is active. Every error
        /// is ignored; a tree is reloaded only when its pad is the active one.
        /// </summary>
        public void RefreshActiveElement(string objectKey, string objectName)
        {
            // An exception from any step skips every step after it, so one failing reload or
            // refresh stops the rest.
            try
            {

                // For "1013|0" the product pad is fully reloaded here and then also gets
                // RefreshSelectedElement further down, in that order.
                if (objectKey == "1013|0" && SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is ProdcutBrowserPad)
                {
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as ProdcutBrowserPad).tree.ReloadProductTree();
                }

                if ((objectKey == "3278|0" || objectName == "标准件库") && SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is DocumentBrowserPad)
                {
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as DocumentBrowserPad).tree.ReloadDocumentTree();
                }

                // View content and pad are checked independently, so one call can refresh both an
                // active view and an active pad.
                if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is FileDisplayWrapper)
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as FileDisplayWrapper).RefreshSelectedElement();
                if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent is CheckoutListDisplayWrapper)
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveViewContent as CheckoutListDisplayWrapper).ReloadCheckedOutFiles();

                // An active search pad reruns its search whatever key or name was passed.
                if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is UltraSearchPad)
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as UltraSearchPad).Run();
                if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is ProdcutBrowserPad)
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as ProdcutBrowserPad).RefreshSelectedElement();
                if (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad is DocumentBrowserPad)
                    (SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActivePad as DocumentBrowserPad).RefreshSelectedElement();
            }
            catch (Exception)
            {
            }
        }
    }
}
