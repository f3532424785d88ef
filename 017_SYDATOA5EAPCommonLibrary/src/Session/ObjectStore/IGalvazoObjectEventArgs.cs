/*
 * Carries the object and event type that GalvazoObjectEvent handlers receive.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoObjectEventArgs
    {
        IGalvazoObjectBase CurGalvazoObject { get; }
        EnumObjectEventTypes EventType { get; }
    }
}
