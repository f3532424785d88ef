/*
 * Reloads the root nodes of the owning product or document browser pad; for any other owner the
 * command does nothing.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{ 
    public class RefreshRootNodes : AbstractMenuCommand
    {
        public override void Run()
        {
            if (this.Owner is ProdcutBrowserPad)
            {
                (this.Owner as ProdcutBrowserPad).RefreshRootNodes();
            }
            else if (this.Owner is DocumentBrowserPad)
            {
                (this.Owner as DocumentBrowserPad).RefreshRootNodes();
            }
        }
    }
}
