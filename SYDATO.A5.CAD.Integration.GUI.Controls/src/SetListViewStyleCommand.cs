/*
 * Passes the codon's "para" value to the owner's SetViewStyle when the owner is an
 * IListViewContainer, and otherwise does nothing.
 */
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    class SetListViewStyleCommand : AbstractCommand
    {
        public override void Run()
        {
            if (Owner is IListViewContainer)
            {
                (Owner as IListViewContainer).SetViewStyle(Codon["para"]);
            }
        }
    }
}
