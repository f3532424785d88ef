/*
 * Holds the static caches that the object store shares: class metadata by id, class names mapped
 * to ids, lookup classes, and object wrappers keyed by class id and object id. Object requests
 * check the wrapper cache first. On a miss they build a wrapper whose concrete type follows the
 * class type and document type, then cache it, so later requests for the same id pair return the
 * same instance. CreateClass fills the three class dictionaries together. ClearAllGalvazoClasses
 * and ClearAllGalvazoObjects reset them by swapping in new, empty containers.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    //全局缓存属性/关系/LookUp类
    internal static class SessionGlobal
    {
        /// <summary>
        /// Maps class names to class ids; created empty on first access and replaced, not cleared,
        /// by ClearAllGalvazoClasses.
        /// </summary>
        private static Dictionary<string, short> mNameIDPair = null;

        /// <summary>
        /// Created lazily on first read; CreateClass records each new class's name against its id
        /// here.
        /// </summary>
        internal static Dictionary<string, short> ClassNameIDPair
        {
            get
            {
                if (mNameIDPair == null)
                    mNameIDPair = new Dictionary<string, short>();
                return mNameIDPair;
            }
        }

        private static Dictionary<short, MetaInfo.IGalvazoLookUpClass> mLookupClasses = null;

        /// <summary>
        /// CreateClass adds each CLASS_LOOKUP class here under its class id.
        /// </summary>
        internal static Dictionary<short, MetaInfo.IGalvazoLookUpClass> LookupClasses
        {
            get
            {
                if (mLookupClasses == null)
                    mLookupClasses = new Dictionary<short, MetaInfo.IGalvazoLookUpClass>();

                return mLookupClasses;
            }
        }
        private static Dictionary<short, IGalvazoClassBase> mAllClassesByID = null;
        /// <summary>
        /// CreateClass checks this cache first, so each class id gets one metadata object until
        /// ClearAllGalvazoClasses swaps in a new dictionary.
        /// </summary>
        internal static Dictionary<short, IGalvazoClassBase> AllClassesByID
        {
            get
            {
                if (null == mAllClassesByID)
                {
                    mAllClassesByID = new Dictionary<short, IGalvazoClassBase>();
                }
                return mAllClassesByID;
            }
        }
        /// <summary>
        /// Created lazily. ClearAllGalvazoObjects replaces it rather than emptying it, so a
        /// reference taken before the clear keeps the old contents.
        /// </summary>
        internal static GalvazoReadOnlyCollection<IGalvazoObjectBase> AllGalvazoObjects
        {
            get
            {
                if (null == mAllGalvazoObjects)
                {
                    mAllGalvazoObjects = new GalvazoReadOnlyCollection<IGalvazoObjectBase>();
                }
                return mAllGalvazoObjects;
            }
        }

        /// <summary>
        /// These three lookups go to the current session's metadata, not to AllClassesByID or the
        /// other dictionaries held here.
        /// </summary>
        internal static IGalvazoClassBase GetClassByID(short ClassID)
        {
            return EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByID(ClassID);
        }
        internal static IGalvazoClassBase GetClassByName(string ClassName)
        {
            return EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByName(ClassName);
        }
        internal static IGalvazoLookUpClass GetLookUpClassByID(short LookUpClassID)
        {
            return EAPLibEngine.Instance.CurSession.MetaInfo.GetLookUpClassByID(LookUpClassID);
        }
        /// <summary>
        /// Wrappers already handed out stay alive, but later requests for the same id pair build
        /// and cache new instances.
        /// </summary>
        internal static void ClearAllGalvazoObjects()
        {
            mAllGalvazoObjects = new GalvazoReadOnlyCollection<IGalvazoObjectBase>();
        }
        internal static void AddGalvazoObject(IGalvazoObjectBase CurGalvazoObject)
        {
            AllGalvazoObjects.Add(CurGalvazoObject.ObjectKey, CurGalvazoObject);
        }
        internal static void DeleteGalvazoObject(IGalvazoObjectBase CurGalvazoObject)
        {
            AllGalvazoObjects.RemoveByKey(CurGalvazoObject.ObjectKey);
        }

        /// <summary>
        /// Returns the cached wrapper for the id pair or builds one. The lookup key is class id,
        /// "|", object id, so class 12 and object 345 give "12|345". A new wrapper is stored under
        /// its ObjectKey, so a later call hits the cache only when ObjectKey has that same form.
        /// </summary>
        internal static IGalvazoObjectBase GetGalvazoObject(short ClassID, int ObjectID)
        {
            IGalvazoObjectBase CurGalvazoObject = null;
            if (AllGalvazoObjects.ContainsKey(ClassID.ToString() + "|" + ObjectID.ToString()))
            {
                CurGalvazoObject = AllGalvazoObjects.GetItemByKey(ClassID.ToString() + "|" + ObjectID.ToString());
            }
            else
            {
                IGalvazoClassBase curClass = GetClassByID(ClassID);
                // An unknown class id returns null and caches nothing.
                if (null == curClass) return null;
                // Normal and super classes get a document wrapper chosen by DocumentType; every
                // other class type, lookup and knowledge included, becomes a GalvazoLinkObject.
                if (curClass.ClassType == EnumClassTypes.CLASS_NORMAL||curClass.ClassType==EnumClassTypes.CLASS_SUPER)
                {
                    switch (curClass.DocumentType)
                    {
                        case EnumDocumentType.Master:
                            CurGalvazoObject = new Implement.GalvazoMaster(ClassID, ObjectID);
                            break;
                        case EnumDocumentType.Revision:
                            CurGalvazoObject = new Implement.GalvazoRevision(ClassID, ObjectID);
                            break;
                        case EnumDocumentType.Iteration:
                            CurGalvazoObject = new Implement.GalvazoIterator(ClassID, ObjectID);
                            break;
                        case EnumDocumentType.None:
                        // None and any unlisted document type fall back to a plain GalvazoObject.
                        default:
                            CurGalvazoObject = new Implement.GalvazoObject(ClassID, ObjectID);
                            break;
                    }
                }
                else
                {
                    CurGalvazoObject = new Implement.GalvazoLinkObject(ClassID, ObjectID);
                }
                AllGalvazoObjects.Add(CurGalvazoObject.ObjectKey, CurGalvazoObject);
            }
            return CurGalvazoObject;
        }
        /// <summary>
        /// A cached object is reloaded with Retrieve and stored again under the same key. An
        /// uncached one is only built and cached through GetGalvazoObject, with no Retrieve call.
        /// </summary>
        internal static IGalvazoObjectBase RetrieveGalvazoObject(short ClassID, int ObjectID)
        {
            IGalvazoObjectBase CurGalvazoObject = null;
            if (AllGalvazoObjects.ContainsKey(ClassID.ToString() + "|" + ObjectID.ToString()))
            {
                CurGalvazoObject = AllGalvazoObjects.GetItemByKey(ClassID.ToString() + "|" + ObjectID.ToString());
                CurGalvazoObject.Retrieve();
                AllGalvazoObjects.Add(ClassID.ToString() + "|" + ObjectID.ToString(), CurGalvazoObject);
            }
            else
            {
                CurGalvazoObject = GetGalvazoObject(ClassID, ObjectID);
            }
            return CurGalvazoObject;
        }
        /// <summary>
        /// Same as RetrieveGalvazoObject but calls Refresh on a cached object.
        /// </summary>
        internal static IGalvazoObjectBase RefreshGalvazoObject(short ClassID, int ObjectID)
        {
            IGalvazoObjectBase CurGalvazoObject = null;
            if (AllGalvazoObjects.ContainsKey(ClassID.ToString() + "|" + ObjectID.ToString()))
            {
                CurGalvazoObject = AllGalvazoObjects.GetItemByKey(ClassID.ToString() + "|" + ObjectID.ToString());
                CurGalvazoObject.Refresh();
                AllGalvazoObjects.Add(ClassID.ToString() + "|" + ObjectID.ToString(), CurGalvazoObject);
            }
            else
            {
                // A miss builds and caches a new wrapper without calling Refresh on it.
                CurGalvazoObject = GetGalvazoObject(ClassID, ObjectID);
            }
            return CurGalvazoObject;
        }

        /// <summary>
        /// Registers an existing wrapper. On a hit it returns the instance already cached under the
        /// argument's ObjectKey, which may be a different object. On a miss it caches the argument
        /// and returns null rather than the argument.
        /// </summary>
        internal static IGalvazoObjectBase GetGalvazoObject(IGalvazoObjectBase CurObjectBase)
        {
            IGalvazoObjectBase CurGalvazoObject = null;
            if (AllGalvazoObjects.ContainsKey(CurObjectBase.ObjectKey))
            {
                CurGalvazoObject = AllGalvazoObjects.GetItemByKey(CurObjectBase.ObjectKey);
            }
            else
            {
                AllGalvazoObjects.Add(CurObjectBase.ObjectKey, CurObjectBase);
            }
            return CurGalvazoObject;
        }
        /// <summary>
        /// The class is found by the identifier's class name, so that name must resolve before
        /// ClassId is read. The id is cast to int to build the same "class|object" key used by the
        /// other overloads.
        /// </summary>
        internal static IGalvazoObjectBase GetGalvazoObject(Interop.EAPLib.ICxOtlIdentifierObject _IdentifierObject)
        {
            IGalvazoObjectBase CurGalvazoObject = null;
            IGalvazoClassBase CurClass = SessionGlobal.GetClassByName(_IdentifierObject.get_class_name());
            short ClassID = CurClass.ClassId;
            int ObjectID = (int)_IdentifierObject.get_id();

            if (AllGalvazoObjects.ContainsKey(ClassID.ToString() + "|" + ObjectID.ToString()))
            {
                CurGalvazoObject = AllGalvazoObjects.GetItemByKey(ClassID.ToString() + "|" + ObjectID.ToString());
            }
            else
            {
                // Unlike the id-based overload, only CLASS_LINK becomes a link object here, and
                // lookup and knowledge classes go through the document-type switch. The identifier
                // is cast to the link or object interface that the chosen wrapper's constructor
                // takes.
                if (CurClass.ClassType == EnumClassTypes.CLASS_LINK)
                {
                    CurGalvazoObject = new Implement.GalvazoLinkObject((Interop.EAPLib.ICxOtlLink)_IdentifierObject);
                }
                else
                {
                    switch (CurClass.DocumentType)
                    {
                        case EnumDocumentType.Master:
                            CurGalvazoObject = new Implement.GalvazoMaster((Interop.EAPLib.ICxOtlObject)_IdentifierObject);
                            break;
                        case EnumDocumentType.Revision:
                            CurGalvazoObject = new Implement.GalvazoRevision((Interop.EAPLib.ICxOtlObject)_IdentifierObject);
                            break;
                        case EnumDocumentType.Iteration:
                            CurGalvazoObject = new Implement.GalvazoIterator((Interop.EAPLib.ICxOtlObject)_IdentifierObject);
                            break;
                        case EnumDocumentType.None:
                        default:
                            CurGalvazoObject = new Implement.GalvazoObject((Interop.EAPLib.ICxOtlObject)_IdentifierObject);
                            break;
                    }
                }
                // Stored under the composed key rather than ObjectKey, so lookups through these
                // overloads find it again.
                AllGalvazoObjects.Add(ClassID.ToString() + "|" + ObjectID.ToString(), CurGalvazoObject);
            }
            return CurGalvazoObject;
        }

        /// <summary>
        /// Returns the cached class for the server class, or builds and caches the link, lookup or
        /// plain class that its class type calls for.
        /// </summary>
        internal static IGalvazoClass CreateClass(Interop.EAPLib.ICxMetaClass MetaClass)
        {
            // Null input returns null before any cache is touched.
            if (MetaClass == null) return null;
            IGalvazoClassBase cached;
            // An id already cached returns the existing object without updating the name or lookup
            // dictionaries. The cast assumes every cached entry implements IGalvazoClass.
            if (AllClassesByID.TryGetValue(MetaClass.class_id, out cached)) return (IGalvazoClass)cached;
            MetaInfo.Implement.GalvazoClass created;
            switch ((EnumClassTypes)MetaClass.class_type)
            {
                case EnumClassTypes.CLASS_LINK:
                    created = new MetaInfo.Implement.GalvazoLinkClass(MetaClass);
                    break;
                case EnumClassTypes.CLASS_LOOKUP:
                    created = new MetaInfo.Implement.GalvazoLookUpClass(MetaClass);
                    // Lookup classes are also registered here so they can be found by id as
                    // IGalvazoLookUpClass.
                    LookupClasses[MetaClass.class_id] = (IGalvazoLookUpClass)created;
                    break;
                default:
                    created = new MetaInfo.Implement.GalvazoClass(MetaClass);
                    break;
            }
            // Indexer assignment overwrites instead of throwing on a repeated key, so two classes
            // sharing a name leave ClassNameIDPair pointing at the one created last.
            AllClassesByID[MetaClass.class_id] = created;
            ClassNameIDPair[created.ClassName] = created.ClassId;
            return created;
        }

        internal static IGalvazoClass CreateClass(Interop.EAPLib.ICxMetaElement MetaElement)
        {
            // The as cast yields null for an element that is not a class, and the other overload
            // then returns null.
            return CreateClass(MetaElement as Interop.EAPLib.ICxMetaClass);
        }

        internal static void ClearAllGalvazoClasses()
        {
            // AllGalvazoObjects is not touched here; ClearAllGalvazoObjects resets it separately.
            mAllClassesByID = new Dictionary<short, IGalvazoClassBase>();
            mNameIDPair = new Dictionary<string, short>();
            mLookupClasses = new Dictionary<short, IGalvazoLookUpClass>();
        }

        /// <summary>
        /// Null until AllGalvazoObjects is first read or ClearAllGalvazoObjects runs.
        /// </summary>
        private static GalvazoReadOnlyCollection<IGalvazoObjectBase> mAllGalvazoObjects = null;

    }//end class
}//end namespace
