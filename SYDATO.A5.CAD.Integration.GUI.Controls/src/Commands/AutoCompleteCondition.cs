/*
 * Evaluates conditions by reflection. A subclass picks the target object from the caller, and the
 * condition's "call" attribute names a bool property on that target whose value becomes the
 * result. Methods named by PreMethod attributes on that property run before it is read.
 */
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    abstract class AbstractAutoCompleteCondition : IConditionEvaluator
    {
        public abstract object GetCaller(object caller);

        public bool IsValid(object caller, Condition condition)
        {
            object target = GetCaller(caller);
            if (target == null)
                return false;

            return AutoValid(target, condition["call"]);
        }

        /// <summary>
        /// Example: call="CanSave" with one PreMethod naming Update runs target.Update() and then
        /// returns target.CanSave. An unknown property name gives false, a PreMethod with no
        /// matching public method is skipped, and a non-bool property value makes the cast throw.
        /// </summary>
        private bool AutoValid(object caller, string preMethod)
        {
            PropertyInfo property = caller.GetType().GetProperty(preMethod);
            if (property == null)
                return false;

            PreMethodAttribute[] preAttrs = property.GetCustomAttributes(typeof(PreMethodAttribute), false) as PreMethodAttribute[];
            foreach (PreMethodAttribute preAttr in preAttrs)
            {
                MethodInfo method = caller.GetType().GetMethod(preAttr.MethodName);
                if (method != null)
                    method.Invoke(caller, null);
            }

            return (bool)property.GetValue(caller, null);
        }
    }

    class AutoCompleteCondition : AbstractAutoCompleteCondition
    {
        public override object  GetCaller(object caller)
        {
            return caller;
        }
    }
}
