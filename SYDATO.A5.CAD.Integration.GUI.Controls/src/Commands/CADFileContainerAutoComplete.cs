/*
 * Adapts views that expose a CAD file container. The condition and the command hand the container,
 * not the view, to their auto-complete bases as the caller, and a caller without a container maps
 * to null. After running, the command asks an owning view to repopulate.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class CADFileContainerAutoCompleteCondition : AutoCompleteCondition
    {
        #region AutoCompleteCondition 成员

        public override object GetCaller(object caller)
        {
            if (caller is IHasCADFileContainer)
            {
                return (caller as IHasCADFileContainer).FileContainer;
            }
            return null;
        }

        #endregion
    }

    class CADFileContainerAutoCompleteCommand : AutoCompleteCommand
    {
        #region AutoCompleteCommand 成员

        public override object GetCaller(object caller)
        {
            if (caller is IHasCADFileContainer)
            {
                return (caller as IHasCADFileContainer).FileContainer;
            }
            return null;
        }

        #endregion

        /// <summary>Runs the call on the view's files, then the view lists the files open again.</summary>
        public override void Run()
        {
            base.Run();
            if (Owner is IViewContent) (Owner as IViewContent).PopulateData();
        }
    }
}
