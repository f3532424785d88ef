/*
 * Conditions for controls hosted inside a parent container. One is true when the caller has a
 * non-null ParentContainer. The other evaluates the "call" property on that ParentContainer and
 * gives false when there is none.
 */
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
	class IsHiddenFileHostAutoCompleteCondition : IConditionEvaluator
	{
        public bool IsValid(object caller, Condition condition)
		{
            return caller is IHasParentContainer && (caller as IHasParentContainer).ParentContainer != null;
		}
	}

    class HiddenFileHostAutoCompleteCondition : AutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            if (caller is IHasParentContainer)
            {
                return (caller as IHasParentContainer).ParentContainer;
            }
            return null;
        }
    }
}
