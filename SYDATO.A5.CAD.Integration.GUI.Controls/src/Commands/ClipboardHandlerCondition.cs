/*
 * Base for conditions that depend on a clipboard handler. IsValid resolves the handler from the
 * caller, either directly or through its entity container, returns false when none is found, and
 * otherwise defers to CanExcute.
 */
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Interface;


namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public abstract class ClipboardHandlerCondition : IConditionEvaluator
    {
        public abstract bool CanExcute(IClipboardHandler handler);

        public bool IsValid(object caller, Condition condition)
        {
            IClipboardHandler handler = null;
            if (caller is IClipboardHandler)
                handler = caller as IClipboardHandler;
            else if (caller is IHasEntityContainer)
                handler = (caller as IHasEntityContainer).EntityContainer;

            if (handler == null)
                return false;

            return CanExcute(handler);
        }
    }

    /// <summary>
    /// Accepts any resolved handler, so it is true exactly when the caller is or has a clipboard
    /// handler.
    /// </summary>
    public class IsIClipboardHandlerCondition : ClipboardHandlerCondition
    {
        public override bool CanExcute(IClipboardHandler handler)
        {
            return true;
        }
    }
}
