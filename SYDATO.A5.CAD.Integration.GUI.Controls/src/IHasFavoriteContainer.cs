/*
 * Read-only access to the favorites container held by the implementer.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IHasFavoriteContainer
    {
        IFavoriteContainer FavoriteContainer { get;}
    }
}
