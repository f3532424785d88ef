using System;
using System.Reflection;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    /// <summary>
    /// Base of the menu commands whose codon names, in "call", a method without arguments on a
    /// target; subclasses pick that target from the owner (the view, pad or workbench).
    /// </summary>
    abstract class AbstractAutoCompleteCommand : AbstractMenuCommand
    {
        public abstract object GetCaller(object caller);

        public override void Run()
        {
            object target = GetCaller(Owner);
            if (target == null)
                return;
            MethodInfo method = target.GetType().GetMethod(Codon["call"], Type.EmptyTypes);
            if (method == null)
                throw new MissingMethodException(target.GetType().FullName, Codon["call"]);
            Invoke(target, method);
        }

        /// <summary>
        /// Runs the method on the target once the permission checks on it pass (each
        /// EAPAuthorityttribute on the method, against the target's authority object); a failed
        /// check or an error in the method is shown to the user.
        /// </summary>
        public static void Invoke(object target, MethodInfo method)
        {
            IEAPAuthoorityObjectHandler handler = target as IEAPAuthoorityObjectHandler;
            if (handler != null)
            {
                foreach (EAPAuthorityttribute authority in method.GetCustomAttributes(typeof(EAPAuthorityttribute), true))
                {
                    if (!authority.CheckAuthority(handler.AuthorityObject))
                    {
                        ExMessage.Warn(authority.GetDisplayTextWhenAuthorityFailded());
                        return;
                    }
                }
            }
            try
            {
                method.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExMessage.Error(e.InnerException ?? e);
            }
        }
    }
}
