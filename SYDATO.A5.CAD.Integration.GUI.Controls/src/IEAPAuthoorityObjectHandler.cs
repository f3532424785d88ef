using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// Read-only. Exposes one IGalvazoObject as the authority object.
    /// </summary>
    public interface IEAPAuthoorityObjectHandler
    {
        IGalvazoObject AuthorityObject { get; }
    }
}
