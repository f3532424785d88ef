/*
 * Opposite pair of conditions on an ObjectViewDisplayWrapper's mode: read-only means View mode,
 * and every other mode counts as not read-only.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class IsReadonlyModeCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            // The caller must be an ObjectViewDisplayWrapper; any other caller becomes null here
            // and throws on CurrentMode.
            return (caller as ObjectViewDisplayWrapper).CurrentMode == EnumMode.View;
        }
    }
    public class IsNotReadonlyModeCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            return (caller as ObjectViewDisplayWrapper).CurrentMode != EnumMode.View;
        }
    }
}
