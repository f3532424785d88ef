/*
 * Deletes through the owner's entity container when the owner exposes one; for any other owner the
 * command does nothing.
 */
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class DeleteEntity : AbstractMenuCommand
    {
		public override void Run()
		{
            if (this.Owner is IHasEntityContainer)
            {
                (this.Owner as IHasEntityContainer).EntityContainer.Delete();
            }
		}

    }
}
