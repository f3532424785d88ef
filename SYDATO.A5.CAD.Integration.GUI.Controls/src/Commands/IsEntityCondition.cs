/*
 * True only when the caller has an entity container whose selected object exists and has an
 * ObjectId above zero; an ObjectId of 0 gives false.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
	public class IsEntityCondition : IConditionEvaluator
	{
        public bool IsValid(object caller, Condition condition)
		{
            return caller is IHasEntityContainer && (caller as IHasEntityContainer).EntityContainer != null && (caller as IHasEntityContainer).EntityContainer.SelectedObject != null && (caller as IHasEntityContainer).EntityContainer.SelectedObject.ObjectId>0;
		}
	}
}
