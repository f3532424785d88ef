/*
 * Exposes a read-only local-file container for objects that carry one.
 */
namespace SYDATO.A5.CAD.Integration.GUI.Controls.Common
{
    public interface IHasLocalFileContainer
    {
        ILocalFileContainer LocalFile { get; }
    }
}
