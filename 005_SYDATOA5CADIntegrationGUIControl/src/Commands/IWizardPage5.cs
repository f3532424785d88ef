using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class CADFileContainerAutoCompleteCondition : AutoCompleteCondition
    {
        #region AutoCompleteCondition 成员

        /// <summary>
        /// Returns the owner's CAD file container, or null when the caller does not provide one.
        /// </summary>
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
    }
}
