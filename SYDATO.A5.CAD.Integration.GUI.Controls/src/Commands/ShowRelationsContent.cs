/*
 * Passes the owner, expected to be an ArrayList, unchanged to EAPObjectService.OpenItems, like the
 * lists the relation builders pass, such as "Link", object, link class. A non-list owner shows a
 * message instead.
 */
using ICSharpCode.Core;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.Common;
using System.Collections;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using System.Windows.Forms;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    public class ShowRelationsContent : AbstractCommand
    {
        public override void Run()
        {
            ArrayList args = Owner as ArrayList;
            if (args == null)
            {
                ExMessage.Information("Invalid argument.");
                return;
            }

            EAPObjectService.OpenItems(args);
        }

    }
}
