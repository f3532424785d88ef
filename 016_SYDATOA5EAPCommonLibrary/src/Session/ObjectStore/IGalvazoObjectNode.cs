namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>A node of an object graph: the object and the link that leads to it.</summary>
    public interface IGalvazoObjectNode
    {
        IGalvazoObject Entity { get; }
        IGalvazoLinkObject Link { get; }
    }
}
