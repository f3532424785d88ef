/*
 * Evaluates the "call" property on the caller's entity container; a caller without a non-null
 * container yields null and so a false condition.
 */
using System.Windows.Forms;
using ICSharpCode.Core;
namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class EntityContainerAutoCompleteCondition : AbstractAutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            if (caller is IHasEntityContainer && (caller as IHasEntityContainer).EntityContainer != null)
            {
                return (caller as IHasEntityContainer).EntityContainer;
            }
            return null;
        }
    }
}
