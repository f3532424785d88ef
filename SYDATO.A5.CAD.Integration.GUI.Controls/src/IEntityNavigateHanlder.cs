/*
 * Navigation along an object-node path, with a bool result.
 */
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    public interface IEntityNavigateHanlder
    {
        bool NavigateBy(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectNode path);
    }
}
