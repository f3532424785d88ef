using System;

namespace SYDATO.A5.EAP.CommonLibrary.ObjectStore
{
    /// <summary>
    /// Internal twin of the public ILifecycleControl. Here Release and Remove take IGalvazoObject
    /// rather than IGalvazoObjectBase, and IsValid takes IGalvazoClass rather than IGalvazoClassBase, so the
    /// two cannot share one implementation without adapting.
    /// </summary>
    internal interface IGalvazoLifecycleControl
    {
        void Copy(Session.ObjectStore.IGalvazoObject targetObj, string role, Session.ObjectStore.IGalvazoObject sourceObj, Session.ObjectStore.EnumTransactionMode mode);

        Session.IGalvazoSession CurSession{ get;}

        short GetLifecycleState(Session.ObjectStore.IGalvazoObject obj);

        bool IsValid(MetaInfo.IGalvazoClass _class);

        bool IsValid(short classID);

        bool IsValid(string className);

        /// <summary>
        /// Unlike Copy and Reference, Move also takes the source link that ties sourceObj to its
        /// current place.
        /// </summary>
        void Move(Session.ObjectStore.IGalvazoObject targetObj, string role, Session.ObjectStore.IGalvazoObject sourceObj, Session.ObjectStore.IGalvazoLinkObject sourceLink, Session.ObjectStore.EnumTransactionMode mode);

        void NewRelease(Session.ObjectStore.IGalvazoObject enterObj, Session.ObjectStore.EnumTransactionMode mode);

        void Obsolete(Session.ObjectStore.IGalvazoObject enterObj, Session.ObjectStore.EnumTransactionMode mode);

        void Reference(Session.ObjectStore.IGalvazoObject targetObj, string role, Session.ObjectStore.IGalvazoObject sourceObj, Session.ObjectStore.EnumTransactionMode mode);

        void Release(Session.ObjectStore.IGalvazoObject enterObj, Session.ObjectStore.EnumTransactionMode mode);

        void Remove(Session.ObjectStore.IGalvazoObject enterObj, Session.ObjectStore.EnumTransactionMode mode);
    }
}
