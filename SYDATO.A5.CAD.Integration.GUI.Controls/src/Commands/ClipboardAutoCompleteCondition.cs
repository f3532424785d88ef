/*
 * Resolves the clipboard handler for a condition: the caller itself when it is one, otherwise the
 * entity container of a caller that has one, else null, which makes the inherited check return
 * false.
 */
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.CAD.Integration.GUI.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class ClipboardAutoCompleteCondition : AbstractAutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            IClipboardHandler handler = null;
            if (caller is IClipboardHandler)
                handler = caller as IClipboardHandler;
            else if (caller is IHasEntityContainer)
                handler = (caller as IHasEntityContainer).EntityContainer;

            return handler;
        }
    }
}
