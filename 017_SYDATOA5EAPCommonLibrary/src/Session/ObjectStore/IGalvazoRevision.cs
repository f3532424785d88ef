/*
 * Extends IGalvazoObject as a revision. It has a number, a back reference to its master, and its
 * iterators, with one of them held as the settable current iterator. It also carries a lock flag
 * that Lock and UnLock change for a given user, and it can create the next revision.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoRevision : IGalvazoObject
    {
        String RevisionNo
        {
            get;
        }

        IGalvazoIterator CurrentIterator
        {
            get;
            set;
        }

        Boolean IsLock
        {
            get;
        }

        IGalvazoReadOnlyCollection<IGalvazoIterator> Iterators
        {
            get;
        }

        IGalvazoMaster Master
        {
            get;
        }

        IGalvazoRevision CreateNextRevision(ref Object properties, IGalvazoMaster master);

        void Lock(IGalvazoUserInfo user, String reason, ref Object nproperties);

        void UnLock(IGalvazoUserInfo person);
    }
}
