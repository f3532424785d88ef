/*
 * Exposes an ICADFileContainer read-only, for objects that own a file container.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IHasCADFileContainer
    {
        ICADFileContainer FileContainer { get;}
    }
}
