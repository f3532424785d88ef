/*
 * Represents a revision object and reaches its master and iterations through link classes whose
 * names are derived from its own class name. Master and Iterators look up a link class in
 * GalvazoMetaInfo and read direct children by one of its role names. CurrentIterator picks from
 * Iterators the iteration whose ID matches the revision's cur_iteration value, and IsLock reads
 * the master's check-out state. The CurrentIterator setter, CreateNextRevision, Lock and UnLock
 * throw NotSupportedException.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    [System.Serializable]
    public class GalvazoRevision : GalvazoObject, IGalvazoRevision
{
    string mRevisionNo = string.Empty;
    Interop.EAPLib.ICxOtlObject mRawRevision = null;

    public GalvazoRevision(Interop.EAPLib.ICxOtlObject revision)
        : base(revision)
{
}

public GalvazoRevision(short calsssID, int objectID)
    : base(calsssID, objectID)
{
}

#region IGalvazoRevision 成员

public string RevisionNo
{
    get
    {
        // An empty value is not cached, so an empty REVISION_NO is read again on every access.
        if (string.IsNullOrEmpty(mRevisionNo))
        {
            mRevisionNo = GetValueAsString("REVISION_NO");
        }

        return mRevisionNo;
    }
}
public Interop.EAPLib.ICxOtlObject RawObject
{
    get
    {
        if (mRawRevision == null)
        {
            // Built on first access from this object's ClassName and ObjectId, then reused.
            mRawRevision = new Interop.EAPLib.CxOtlRevision() as Interop.EAPLib.ICxOtlObject;
            ((Interop.EAPLib.ICxOtlIdentifierObject)mRawRevision).set_class_name(this.ClassName);
            ((Interop.EAPLib.ICxOtlIdentifierObject)mRawRevision).set_id((uint)this.ObjectId);
        }
        return mRawRevision;
    }
}


public IGalvazoMaster Master
{
    get
    {
        IGalvazoMaster master = null;
        // The link class name drops the last three characters of ClassName and appends "Mascmp":
        // "PartRev" gives "PartMascmp". A ClassName shorter than three characters makes Substring
        // throw.
        MetaInfo.IGalvazoLinkClass linkclass = (SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLinkClass)SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement.GalvazoMetaInfo.Instance.GetClassByName(string.Format("{0}Mascmp", this.ClassName.Substring(0, this.ClassName.Length - 3)));
        if (linkclass != null)
        {
            IGalvazoReadOnlyCollection<IGalvazoObject> objects = this.RetrieveDirectChildren(linkclass.RoleBName);
            foreach (IGalvazoObject item in objects)
            {
                // Each child overwrites master, so the last child decides; if that child is not an
                // IGalvazoMaster, the result is null.
                master = item as IGalvazoMaster;
            }
        }

        return master;
    }
}

SYDATO.A5.EAP.CommonLibrary.IGalvazoReadOnlyCollection<IGalvazoIterator> mIterators = null;
public IGalvazoReadOnlyCollection<Session.ObjectStore.IGalvazoIterator> Iterators
{
    get
    {
        GalvazoReadOnlyCollection<IGalvazoIterator> iterators = new GalvazoReadOnlyCollection<Session.ObjectStore.IGalvazoIterator>();
        // The link class name is ClassName plus "cmp", so "PartRev" gives "PartRevcmp". The
        // collection is rebuilt on every read, with keys like "12|345" built from ClassId and
        // ObjectId.
        MetaInfo.IGalvazoLinkClass linkclass = (SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLinkClass)SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement.GalvazoMetaInfo.Instance.GetClassByName(string.Format("{0}cmp", this.ClassName));
        if (linkclass != null)
        {
            IGalvazoReadOnlyCollection<IGalvazoObject> iterations = this.RetrieveDirectChildren(linkclass.RoleAName);
            foreach (IGalvazoObject item in iterations)
            {
                iterators.Add(item.ClassId + "|" + item.ObjectId, item as IGalvazoIterator);
            }
        }
        mIterators = iterators;

        return mIterators;
    }
}
public IGalvazoIterator CurrentIterator
{
    get
    {
        // The server keeps the revision's latest iteration in cur_iteration.
        int id = System.Convert.ToInt32(GetValue("cur_iteration") ?? 0);
        foreach (IGalvazoIterator item in Iterators)
        {
            // Only ObjectId is compared. A null cur_iteration counts as 0, and null is returned
            // when nothing matches.
            if (item.ObjectId == id) return item;
        }
        return null;
    }
    set { throw new System.NotSupportedException("The server sets the current iteration at check-in."); }
}

public bool IsLock
{
    // Master is resolved again on each read, so a revision that has a master runs two lookups
    // here.
    get { return Master != null && Master.IsCheckOut; }
}

public IGalvazoRevision CreateNextRevision(ref object properties, IGalvazoMaster master)
{
    throw new System.NotSupportedException("New revisions are made by ILifecycleControl.NewRelease.");
}

public void Lock(IGalvazoUserInfo user, string reason, ref object nproperties)
{
    throw new System.NotSupportedException("Revisions are locked by checking their master out.");
}

public void UnLock(IGalvazoUserInfo person)
{
    throw new System.NotSupportedException("Revisions are unlocked by checking their master in.");
}
#endregion
}
}
