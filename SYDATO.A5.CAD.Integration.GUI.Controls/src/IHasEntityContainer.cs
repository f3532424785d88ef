/*
 * Read-only access to the EntityContainer held by the implementing object.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IHasEntityContainer
    {
        EntityContainer EntityContainer { get;}
    }
}
