/*
 * Targets an auto-complete command at a favorite container: the caller itself if it implements
 * IFavoriteContainer, otherwise the container exposed by a caller that has one, else null.
 */
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;


namespace SYDATO.A5.CAD.Integration.GUI.Controls.Commands
{
    class FavoriteContainerAutoCompleteCommand : AbstractAutoCompleteCommand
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
