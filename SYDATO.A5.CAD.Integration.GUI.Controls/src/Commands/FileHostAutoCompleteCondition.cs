/*
 * Pairs a condition and a command that both target the entity container of the hosting control.
 */
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;


namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class FileHostAutoCompleteCondition : AutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            // A null container is returned as is, and the base check turns it into false.
            if (caller is IHasEntityContainer)
            {
                return (caller as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }

    class FileHostAutoCompleteCommand : AbstractAutoCompleteCommand
    {
        public override object GetCaller(object caller)
        {
            // Reads this.Owner and ignores the caller argument.
            if (this.Owner is IHasEntityContainer && (this.Owner as IHasEntityContainer).EntityContainer != null)
            {
                return (this.Owner as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }
}
