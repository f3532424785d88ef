/*
 * Evaluates the "call" property on a favorite container, taken from the caller directly or through
 * its FavoriteContainer property; when neither applies, the condition is false.
 */
using System.Windows.Forms;
using ICSharpCode.Core;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class FavoriteContainerAutoCompleteCondition : AbstractAutoCompleteCondition
    {
        public override object GetCaller(object caller)
        {
            IFavoriteContainer container = null;
            if (caller is IFavoriteContainer)
                container = caller as IFavoriteContainer;
            else if (caller is IHasFavoriteContainer)
                container = (caller as IHasFavoriteContainer).FavoriteContainer;

            return container;
        }
    }
}
