/*
 * Condition that holds only when the caller implements IListViewContainer, so a null caller fails.
 */
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    class IsListViewContainerCondition : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            return caller is IListViewContainer;
        }
    }
}
