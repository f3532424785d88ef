namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>Watches the connection of the add-on's session with the server.</summary>
    public interface IEAPApplicationMonitor
    {
        bool ConnectedWithServer { get; }

        bool ReConnectServer();
    }

    /// <summary>The lifecycle states GetLifecycleState answers.</summary>
    public static class GalvazoLifecycleState
    {
        public const short UnderWorking = 1;
        public const short OnRelease = 2;
        public const short Obsolete = 3;
    }

    /// <summary>Class ids of the tree nodes' classes (schema ids).</summary>
    public enum ObjectNodeType
    {
        Folder = 1006,
        Product = 1012,
        ProductFolder = 1013,
        SubFolder = 3278
    }
}

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>A change of one property of an object: its name and the value before and after.</summary>
    public interface IGalvazoPropertyChangedEventArgs
    {
        string PropertyName { get; }

        object OldValue { get; }

        object NewValue { get; }
    }
}
