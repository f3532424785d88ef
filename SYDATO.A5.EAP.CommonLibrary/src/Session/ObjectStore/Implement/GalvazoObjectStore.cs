/*
 * Holds the object operations of one session. It turns class names or ids from the session
 * metadata into new wrappers of the matching kind, builds links after checking that both ends fit
 * the link class, and finds objects through the session registry or by queries. It also maps
 * operation start, end and fail onto SQL transaction statements, and reads lookup lists. Files are
 * copied to and from the server's vault folder, with optional labels kept in an XML file beside
 * each data file. One empty object per class name is cached for shared use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>Creates, finds, links and queries the objects of one session, and moves files to and from the vault.</summary>
    internal class GalvazoObjectStore : IGalvazoObjectStore
    {
        private readonly GalvazoSession mSession;
        /// <summary>
        /// Cache for GetSingletonEmptyObject; its keys use the default comparer, so class names are
        /// case-sensitive here.
        /// </summary>
        private readonly Dictionary<string, IGalvazoObject> mEmptyObjects = new Dictionary<string, IGalvazoObject>();

        public GalvazoObjectStore(GalvazoSession session) { mSession = session; }

        public IGalvazoSession CurSession { get { return mSession; } }

        private IGalvazoClassBase ClassOf(string className)
        {
            var cls = mSession.MetaInfo.GetClassByName(className);
            // Every by-name entry point goes through this check, so an unknown class name always
            // throws instead of returning null.
            if (cls == null) throw new GalvazoException("Unknown class " + className);
            return cls;
        }

        /// <summary>A new, unsaved object of the class, wrapped by its kind (link, master, revision, iteration or plain).</summary>
        private IGalvazoObjectBase New(IGalvazoClassBase cls)
        {
            ICxOtlObject raw = ((ICxOtlObjectFactory)mSession.PlmSession).raw_create(cls.ClassName);
            // The link check comes first, so a link class is wrapped as a link whatever its
            // document type.
            if (cls.ClassType == EnumClassTypes.CLASS_LINK) return new GalvazoLinkObject((ICxOtlLink)raw);
            switch (cls.DocumentType)
            {
                case EnumDocumentType.Master: return new GalvazoMaster(raw);
                case EnumDocumentType.Revision: return new GalvazoRevision(raw);
                case EnumDocumentType.Iteration: return new GalvazoIterator(raw);
                default: return new GalvazoObject(raw);
            }
        }

        public IGalvazoObjectBase NewObject(short ClassID)
        {
            var cls = mSession.MetaInfo.GetClassByID(ClassID);
            // By-id lookups throw for an unknown id here, while RetrieveObject returns null for
            // one.
            if (cls == null) throw new GalvazoException("Unknown class id " + ClassID);
            return New(cls);
        }

        public IGalvazoObjectBase NewObject(string classname) { return New(ClassOf(classname)); }

        /// <summary>The object of that class and id, not read from the server until used.</summary>
        public IGalvazoObjectBase NewObject(string classname, int objectid) { return SessionGlobal.GetGalvazoObject(ClassOf(classname).ClassId, objectid); }

        /// <summary>
        /// This always throws.
        /// </summary>
        public IGalvazoFile NewFile(IGalvazoObjectBase _ObjectBase) { throw new NotSupportedException("Files are stored as document iterations."); }

        public IGalvazoLinkObject NewOneLevelLink(short LinkClassId, short ClassIdA, int ObjectIdA, short ClassIdB, int ObjectIdB)
        {
            // RetrieveObject gives null for an object that no longer exists, so the overload below
            // then throws for a missing end.
            return NewOneLevelLink(LinkClassId, (IGalvazoObject)RetrieveObject(ClassIdA, ObjectIdA), (IGalvazoObject)RetrieveObject(ClassIdB, ObjectIdB), null);
        }

        /// <summary>Builds (does not store) a link of the class between the two objects.</summary>
        public IGalvazoLinkObject NewOneLevelLink(short LinkClassId, IGalvazoObject RoleAObject, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> ObjectProperties)
        {
            // A class that is not a link class gives null from the cast and is reported below.
            var link = NewObject(LinkClassId) as IGalvazoLinkObject;
            if (link == null) throw new GalvazoException("Class " + LinkClassId + " is not a link class.");
            if (RoleAObject == null || RoleBObject == null) throw new GalvazoException("A link needs an object at each end.");
            // Each end may be of the link's class or a class derived from it; the order matters,
            // so swapping A and B can fail.
            if (!RoleAObject.RefClass.ChildOf(link.RefLinkClass.ClassA.ClassId) || !RoleBObject.RefClass.ChildOf(link.RefLinkClass.ClassB.ClassId))
                throw new GalvazoException(string.Format("{0} does not link {1} to {2}.", link.ClassName, RoleAObject.ClassName, RoleBObject.ClassName));
            link.RoleAObject = RoleAObject;
            link.RoleBObject = RoleBObject;
            if (ObjectProperties != null)
                foreach (var property in ObjectProperties) link.SetValue(property.PropertyName, property.PropertyValue);
            return link;
        }

        public IGalvazoLinkObject NewOneLevelLink(string LinkClassName, IGalvazoObject RoleAObject, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> ObjectProperties)
        {
            return NewOneLevelLink(ClassOf(LinkClassName).ClassId, RoleAObject, RoleBObject, ObjectProperties);
        }

        public IGalvazoQuery NewQuery() { return new GalvazoQuery(); }
        public IGalvazoQuery NewQuery(string queryString) { return new GalvazoQuery(queryString); }
        public IGalvazoQuery NewQuery(List<string> queryString) { return new GalvazoQuery(queryString); }
        public IGalvazoQueryCondition NewQueryCondition() { return new GalvazoQueryCondition(); }
        public IGalvazoQueryCondition NewQueryCondition(string queryString) { return new GalvazoQueryCondition(queryString); }
        public IGalvazoQueryWhere NewQueryWhere() { return new GalvazoQueryWhere(); }
        public IGalvazoObjectProperty NewObjectProperty(IGalvazoClassAttribute RefClassAttribute) { return new GalvazoObjectProperty(RefClassAttribute); }

        /// <summary>The stored object, read again from the server; null when it does not exist.</summary>
        public IGalvazoObjectBase RetrieveObject(short ClassId, int ObjectId)
        {
            // An unknown class id returns null instead of throwing.
            if (mSession.MetaInfo.GetClassByID(ClassId) == null) return null;
            var found = SessionGlobal.GetGalvazoObject(ClassId, ObjectId);
            // If the object still exists, it is read again, so server values overwrite values that
            // were set but not yet updated.
            if (found.Exists())
            {
                found.Retrieve();
                return found;
            }
            // A wrapper for an object that no longer exists is dropped from the session so it is
            // not handed out again.
            SessionGlobal.DeleteGalvazoObject(found);
            return null;
        }

        public IGalvazoObjectBase RetrieveObject(string className, int ObjectId) { return RetrieveObject(ClassOf(className).ClassId, ObjectId); }

        public IGalvazoObjectBase RetrieveObject(string className, int classvalue, int typevalue)
        {
            // This always throws.
            throw new NotSupportedException("Objects are found by class and id.");
        }

        public IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinks(IGalvazoObject objectA, IGalvazoObject objectB)
        {
            var links = new GalvazoReadOnlyCollection<IGalvazoLinkObject>();
            // Objects are compared by class|id key, not by instance, so different wrappers of the
            // same object B match; each link is stored under its own key.
            foreach (var c in objectA.RetrieveRelationAndLinks(null).Where(c => c.RelatedOject.ObjectKey == objectB.ObjectKey)) links.Add(c.LinkObject.ObjectKey, c.LinkObject);
            return links;
        }

        /// <summary>
        /// This gives null when the two objects have no link.
        /// </summary>
        public IGalvazoLinkObject RetrieveLink(IGalvazoObject objectA, IGalvazoObject objectB) { return RetrieveAllLinks(objectA, objectB).FirstOrDefault(); }

        public IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinksOfObject(IGalvazoObject currentObject) { return currentObject.RetrieveAllLinks(); }

        /// <summary>An operation is a database transaction on the server: ended commits it, failed rolls it back.</summary>
        private static void Sql(string statement)
        {
            var query = new SQLQuery(statement);
            // A failed statement throws, naming the statement.
            if (!query.Query()) throw new GalvazoException(statement + " failed on the server.");
        }

        /// <summary>
        /// Every StartOperation needs a matching EndOperation or FailOperation, or the server
        /// transaction stays open.
        /// </summary>
        public void StartOperation() { Sql("BEGIN TRANSACTION"); }
        public void EndOperation() { Sql("COMMIT"); }
        public void FailOperation() { Sql("ROLLBACK"); }

        public Dictionary<int, IGalvazoLookUpValue> GetLookUpList(short LookUpClassId)
        {
            var lookup = mSession.MetaInfo.GetLookUpClassByID(LookUpClassId);
            if (lookup == null) throw new GalvazoException("Class " + LookUpClassId + " is not a lookup class.");
            // The list is keyed by lookup id; ToDictionary throws if two values share an id.
            return lookup.LookUpValues.ToDictionary(v => v.ID);
        }

        public IGalvazoLookUpValue GetLookUpValue(short LookUpClassId, int LookUpId)
        {
            IGalvazoLookUpValue value;
            // The whole list is built on each call, and an unknown id gives null.
            return GetLookUpList(LookUpClassId).TryGetValue(LookUpId, out value) ? value : null;
        }

        /// <summary>The first object of the class whose identity attributes equal the given values.</summary>
        public IGalvazoObject RetrieveObjectByPrimaryIdentity(short ClassID, Dictionary<string, IGalvazoObjectProperty> IdentityProperties)
        {
            var query = NewQuery();
            query.QueryCondition.QueriedClassID = ClassID;
            // One equality condition is added per identity attribute; an empty dictionary queries
            // the whole class.
            foreach (var property in IdentityProperties)
            {
                var where = NewQueryWhere();
                where.PropertyName = property.Key;
                where.OperatorType = EnumWhereOperatorTypes.OP_Equal;
                where.OperatorValue = property.Value.PropertyValue;
                query.QueryCondition.AddWhere(where);
            }
            if (!query.Run()) return null;
            // A failed query or no match gives null, as does a first result that is not an
            // IGalvazoObject.
            return query.QueryResult.GetAllObjectBases().FirstOrDefault() as IGalvazoObject;
        }

        public void RefreshAllObjects()
        {
            // The list is copied before refreshing so the registry can change during Refresh;
            // unstored objects (id 0) are skipped.
            foreach (var o in SessionGlobal.AllGalvazoObjects.Where(o => o.ObjectId != 0).ToList()) o.Refresh();
        }

        public IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectsByClassName(string calsssname)
        {
            var query = NewQuery();
            query.QueryCondition.QueriedClassID = ClassOf(calsssname).ClassId;
            // The result of Run is not checked, so whatever QueryResult holds is returned.
            query.Run();
            return query.QueryResult.GetAllObjectBases();
        }

        /// <summary>
        /// The vault folder is asked from the server session on each use.
        /// </summary>
        private string VaultPath { get { return mSession.PlmSession.get_vault().vault_path; } }

        /// <summary>Copies the vault file FileName into the folder FilePath.</summary>
        public bool DownloadVaultFile(string FilePath, string FileName)
        {
            // FileName is relative to the vault folder; a missing file gives false and nothing is
            // copied.
            string source = Path.Combine(VaultPath, FileName);
            if (!File.Exists(source)) return false;
            Directory.CreateDirectory(FilePath);
            // An existing file of the same name in the target folder is overwritten.
            File.Copy(source, Path.Combine(FilePath, FileName), true);
            return true;
        }

        /// <summary>
        /// Copies the vault file FileName into the folder FilePath when its labels hold each label given with a value; the
        /// file's labels come back in _FileProperties.
        /// </summary>
        public bool DownloadVaultFile(string FilePath, string FileName, ref Dictionary<string, string> _FileProperties)
        {
            string labelFile = Path.Combine(VaultPath, FileName + ".labels");
            if (!File.Exists(labelFile)) return false;
            // The label file is XML with Label elements carrying name and value attributes; a
            // repeated name makes ToDictionary throw.
            var labels = XElement.Load(labelFile).Elements("Label").ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("value"));
            // Only requested labels with a value are checked; for example,
            // {"status":"released","owner":""} requires status to be "released" and ignores owner.
            if (_FileProperties.Any(l => !string.IsNullOrEmpty(l.Value) && (!labels.ContainsKey(l.Key) || labels[l.Key] != l.Value))) return false;
            // On a match, the caller's dictionary is replaced by all of the file's labels, even if
            // the copy below then finds no data file.
            _FileProperties = labels;
            return DownloadVaultFile(FilePath, FileName);
        }

        public bool PutVaultFile(string DataFileFullPath)
        {
            if (!File.Exists(DataFileFullPath)) return false;
            Directory.CreateDirectory(VaultPath);
            // The file goes into the vault under its bare name, so a same-named file there is
            // overwritten.
            File.Copy(DataFileFullPath, Path.Combine(VaultPath, Path.GetFileName(DataFileFullPath)), true);
            return true;
        }

        /// <summary>Copies the file into the vault with its labels beside it (FILE.labels).</summary>
        public bool PutVaultFile(string DataFileFullPath, Dictionary<string, string> _FileProperties)
        {
            if (!PutVaultFile(DataFileFullPath)) return false;
            // Labels are written only after the data copy succeeds, and a null value is saved as
            // an empty string.
            new XElement("Labels", _FileProperties.Select(l => new XElement("Label", new XAttribute("name", l.Key), new XAttribute("value", l.Value ?? ""))))
                .Save(Path.Combine(VaultPath, Path.GetFileName(DataFileFullPath) + ".labels"));
            return true;
        }

        /// <summary>The objects of the class that no link holds at its end B from an object of the same class family.</summary>
        public List<IGalvazoObject> GetRootObject(string className)
        {
            var cls = (IGalvazoClass)ClassOf(className);
            return GetAllObjectsByClassName(className).OfType<IGalvazoObject>()
                .Where(o => !o.RetrieveRoleBRelations(null).Any(parent => parent.RefClass.ChildOf(cls.ClassId))).ToList();
        }

        /// <summary>One unsaved object per class name, shared by all callers.</summary>
        public IGalvazoObject GetSingletonEmptyObject(string className)
        {
            IGalvazoObject empty;
            // The first call creates and caches the object; later calls get the same instance, so
            // a change made by one caller is seen by all.
            if (!mEmptyObjects.TryGetValue(className, out empty)) mEmptyObjects[className] = empty = (IGalvazoObject)NewObject(className);
            return empty;
        }
    }
}
