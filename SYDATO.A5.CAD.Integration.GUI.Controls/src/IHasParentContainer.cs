/*
 * Gives read-only access to the parent EntityContainer.
 */
using SYDATO.A5.CAD.Integration.GUI.Interface;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IHasParentContainer
    {
        EntityContainer ParentContainer { get;}
    }
}
