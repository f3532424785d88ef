/*
 * Wraps one server object as a client object whose attribute values live in property objects until
 * Insert or Update writes them back. The attribute dictionary is built lazily from the class
 * metadata, and a stored object (non-zero id) is read from the server the first time it is needed.
 * Retrieve fills both that dictionary and a raw copy of every server value, turning lookup and
 * reference ids into server identifier objects. PutValues does the reverse just before store or
 * update. Insert, Update and Delete raise before and after events around the server call and keep
 * the session's object registry in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>
    /// Base of every stored object: wraps the server object and keeps its attribute values on the
    /// client until Insert or Update sends them. Values are read from the server on first use.
    /// </summary>
    [Serializable]
    public class GalvazoObjectBase : IGalvazoObjectBase, ISerializable
    {
        /// <summary>An object is saved (e.g. in the desktop's favourites) as its class and id, and read back from the server.</summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Deserializing creates a GalvazoObjectKey instead of this class, and that key
            // resolves itself back into a live object from the server.
            info.SetType(typeof(GalvazoObjectKey));
            // These value names must match the GalvazoObjectKey field names, because that key is
            // filled by default field deserialization.
            info.AddValue("ClassId", ClassId);
            info.AddValue("ObjectId", ObjectId);
        }

        private readonly ICxOtlIdentifierObject mRawObject;
        private readonly IGalvazoClassBase mClass;
        private Dictionary<string, IGalvazoObjectProperty> mAttributes = null;
        private Dictionary<string, object> mServerValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private bool mLoaded = false;
        private bool mChanged = false;

        public GalvazoObjectBase(ICxOtlLink RawObject) : this((ICxOtlIdentifierObject)RawObject, false) { }

        public GalvazoObjectBase(ICxOtlObject RawObject) : this(RawObject, false) { }

        private GalvazoObjectBase(ICxOtlIdentifierObject RawObject, bool unused)
        {
            mRawObject = RawObject;
            // The metadata class is found by the server object's own class name, so the wrapper
            // always matches the server's class.
            mClass = SessionGlobal.GetClassByName(RawObject.get_class_name());
        }

        /// <summary>Wraps the object of that class and id; Retrieve reads it from the server now, otherwise on first use.</summary>
        public GalvazoObjectBase(short ClassID, int ObjectID, bool Retrieve)
        {
            mClass = SessionGlobal.GetClassByID(ClassID);
            // A new server object of the class is created, and only its id is set, so nothing is
            // read until Retrieve is called or Attributes is first used.
            mRawObject = ((ICxOtlObjectFactory)((GalvazoSession)EAPLibEngine.Instance.CurSession).PlmSession).raw_create(mClass.ClassName);
            mRawObject.set_id((uint)ObjectID);
            if (Retrieve) this.Retrieve();
        }

        public ICxOtlIdentifierObject RawObject { get { return mRawObject; } }

        public IGalvazoClassBase RawClass { get { return mClass; } }

        public short ClassId { get { return mClass.ClassId; } }

        public string ClassName { get { return mClass.ClassName; } }

        /// <summary>
        /// The server id is unsigned; it is cast to int here and back to uint wherever an id is
        /// set.
        /// </summary>
        public int ObjectId { get { return (int)mRawObject.get_id(); } }

        /// <summary>
        /// For example, class 12 and id 345 give "12|345"; this key is used to compare wrappers of
        /// the same object.
        /// </summary>
        public string ObjectKey { get { return ClassId + "|" + ObjectId; } }

        /// <summary>
        /// This is looked up on the current session on every call, not stored in the object.
        /// </summary>
        public IGalvazoObjectStore ObjectStore { get { return EAPLibEngine.Instance.CurSession.ObjectStore; } }

        public Dictionary<string, IGalvazoObjectProperty> Attributes
        {
            get
            {
                if (mAttributes == null)
                {
                    // The dictionary is created before Retrieve runs, so Retrieve's own call to
                    // Attributes finds it filled and does not build it again.
                    mAttributes = new Dictionary<string, IGalvazoObjectProperty>(StringComparer.OrdinalIgnoreCase);
                    foreach (var attribute in mClass.Attributes) mAttributes[attribute.Name] = new GalvazoObjectProperty(attribute);
                    // An id of 0 means the object has never been stored, so a new object keeps
                    // empty properties and the server is not asked.
                    if (ObjectId != 0 && !mLoaded) Retrieve();
                }
                return mAttributes;
            }
        }

        public IGalvazoReadOnlyCollection<string> PrimaryIdentifierNames
        {
            get
            {
                var names = new GalvazoReadOnlyCollection<string>();
                foreach (var attribute in mClass.PrimaryIdentifier) names.Add(attribute.Name, attribute.Name);
                return names;
            }
        }

        public bool IsChanged { get { return mChanged; } }

        public event GalvazoObjectEvent OnObjectEvent;

        public void RaiseEvent(EnumObjectEventTypes eventtype) { TriggerEvent(new GalvazoObjectEventArgs(this, eventtype)); }

        public string Name { get { return GetValueAsString("name"); } }

        /// <summary>Raised when the object is deleted (as a display object of the views).</summary>
        public event EventHandler Deleted;

        /// <summary>Raised when the object's attributes are updated.</summary>
        public event EventHandler PropertiesChanged;

        /// <summary>The object has an attribute of that name.</summary>
        public bool ContainsKey(string name) { return mClass.AttributeExists(name); }

        /// <summary>Objects show no child objects in the list views; the trees follow their links.</summary>
        public List<SYDATO.A5.CAD.Integration.Common.IDisplayObject> GetChildObjects() { return null; }

        public void TriggerEvent(GalvazoObjectEventArgs e)
        {
            // General handlers run first; the specific Deleted and PropertiesChanged events follow
            // only for DeleteAfter and UpdateAfter.
            if (OnObjectEvent != null) OnObjectEvent(this, e);
            if (e.EventType == EnumObjectEventTypes.DeleteAfter && Deleted != null) Deleted(this, EventArgs.Empty);
            if (e.EventType == EnumObjectEventTypes.UpdateAfter && PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        public string PrimaryAttributesAsString(string Seperator)
        {
            // For example, primary attributes number and name holding "A-1" and "Bolt", joined
            // with " ", give "A-1 Bolt".
            return string.Join(Seperator, PrimaryIdentifierNames.Select(GetValueAsString));
        }

        public override string ToString()
        {
            string text = PrimaryAttributesAsString(" ");
            // If the primary attributes give empty text, the class|id key is shown instead.
            return string.IsNullOrEmpty(text) ? ObjectKey : text;
        }

        /// <summary>Reads the server's values into the attributes; a lookup or object reference (stored as an id) is handed to its property as the server object it names.</summary>
        public void Retrieve()
        {
            try
            {
                ((ICxOtlPersistObject)mRawObject).restore();
                CxPropertySet info = ((ICxOtlAttribute)mRawObject).get_info();
                CxStringArray names = info.get_names();
                // A fresh dictionary replaces the old one, so values the server no longer returns
                // are not kept.
                mServerValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                // Every server field is kept, including ones that are not class attributes;
                // GetValue falls back to these.
                for (uint i = 0; i < names.size(); i++) mServerValues[names.get_element(i)] = info.get_value(names.get_element(i));
                // This is set before Attributes is touched; otherwise building the attributes on
                // first use would run a second full Retrieve.
                mLoaded = true;
                foreach (var property in Attributes.Values)
                {
                    object value;
                    // An attribute that is missing or null on the server keeps its current
                    // property value.
                    if (!mServerValues.TryGetValue(property.RefClassAttribute.Name, out value) || value == null) continue;
                    var attribute = property.RefClassAttribute;
                    // A lookup takes precedence over a reference; any other attribute keeps the
                    // raw server value.
                    string referenced = attribute.IsLookUp ? attribute.LookupClass.ClassName : attribute.ReferencedClass != null ? attribute.ReferencedClass.ClassName : null;
                    if (referenced != null)
                    {
                        var identifier = ((ICxOtlObjectFactory)((GalvazoSession)EAPLibEngine.Instance.CurSession).PlmSession).raw_create(referenced);
                        // The server stores the reference as a number, which becomes the id of a
                        // new identifier object of the referenced class.
                        identifier.set_id(Convert.ToUInt32(value));
                        value = identifier;
                    }
                    property.PropertyValue = value;
                }
                // Values are assigned straight to the properties, not through SetValue, so a fresh
                // read leaves the object unchanged.
                mChanged = false;
            }
            catch (Exception ex)
            {
                // The original error is logged, then rethrown in the session's exception form;
                // Insert, Update and Delete handle failures the same way.
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public void Refresh() { Retrieve(); }

        /// <summary>
        /// For an id of 0 the check stops here, without a call to the server.
        /// </summary>
        public bool Exists() { return ObjectId != 0 && ((ICxOtlPersistObject)mRawObject).is_exist(); }

        public void FillDefaults()
        {
            // Only attributes with a non-null default are overwritten, and IsChanged is not set.
            foreach (var property in Attributes.Values)
                if (property.RefClassAttribute.DefaultValue != null) property.PropertyValue = property.RefClassAttribute.DefaultValue;
        }

        /// <summary>Hands the attribute values to the server object, lookups and references by id.</summary>
        private void PutValues()
        {
            var info = ((ICxOtlAttribute)mRawObject).get_info();
            foreach (var property in Attributes.Values)
            {
                object value = property.PropertyValue;
                // This reverses Retrieve: a lookup value is sent as its ID and an object reference
                // as its ObjectId.
                if (value is IGalvazoLookUpValue) value = ((IGalvazoLookUpValue)value).ID;
                else if (value is IGalvazoObjectBase) value = ((IGalvazoObjectBase)value).ObjectId;
                // Every attribute is written, nulls included, under its property name.
                info.set_value(property.PropertyName, value);
            }
            ((ICxOtlAttribute)mRawObject).set_info(info);
        }

        public virtual bool Insert()
        {
            try
            {
                // Values must be put on the server object before store, or the stored record would
                // lack them.
                PutValues();
                ((ICxOtlPersistObject)mRawObject).store();
                mLoaded = true;
                mChanged = false;
                // The object is registered in the session only after a successful store, so
                // lookups by class and id find this same wrapper.
                SessionGlobal.AddGalvazoObject(this);
                // InsertAfter is raised only on success; on failure the catch below rethrows and
                // no event follows.
                RaiseEvent(EnumObjectEventTypes.InsertAfter);
                return true;
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public void Update()
        {
            try
            {
                // UpdateBefore runs before PutValues, so a handler that calls SetValue still has
                // its value sent to the server.
                RaiseEvent(EnumObjectEventTypes.UpdateBefore);
                PutValues();
                ((ICxOtlPersistObject)mRawObject).update();
                mChanged = false;
                RaiseEvent(EnumObjectEventTypes.UpdateAfter);
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public void Delete()
        {
            try
            {
                // If erase fails, the object stays registered and neither DeleteAfter nor Deleted
                // is raised.
                RaiseEvent(EnumObjectEventTypes.DeleteBefore);
                ((ICxOtlPersistObject)mRawObject).erase();
                SessionGlobal.DeleteGalvazoObject(this);
                // DeleteAfter also raises Deleted through TriggerEvent.
                RaiseEvent(EnumObjectEventTypes.DeleteAfter);
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        /// <summary>An attribute's value; other names read the server's own fields (e.g. revision_no).</summary>
        public object GetValue(string AttributeName)
        {
            IGalvazoObjectProperty property;
            // Reading Attributes here can trigger the first server read.
            if (Attributes.TryGetValue(AttributeName, out property)) return property.PropertyValue;
            object value;
            // Any name that is not a class attribute is answered from the raw server fields, and
            // unknown names give null.
            return mServerValues.TryGetValue(AttributeName, out value) ? value : null;
        }

        public string GetValueAsString(string AttributeName)
        {
            IGalvazoObjectProperty property;
            // Attributes use their property's own text form; other names fall back to the raw
            // value's ToString, with "" for null.
            if (Attributes.TryGetValue(AttributeName, out property)) return property.PropertyValueToString;
            object value = GetValue(AttributeName);
            return value == null ? string.Empty : value.ToString();
        }

        public void SetValue(string AttributeName, object AttributeValue)
        {
            IGalvazoObjectProperty property;
            // An unknown name throws rather than being added, so only class attributes can be set.
            if (!Attributes.TryGetValue(AttributeName, out property))
                throw new GalvazoException(string.Format("{0} has no attribute {1}.", ClassName, AttributeName));
            property.PropertyValue = AttributeValue;
            // Only SetValue marks the object as changed; Retrieve, Insert and Update clear the
            // mark.
            mChanged = true;
        }

        /// <summary>A new, unsaved object of the same class with the same attribute values.</summary>
        public IGalvazoObjectBase Clone()
        {
            // The copy is a new object built by the store, so it has no server record until Insert
            // is called on it.
            var clone = ObjectStore.NewObject(ClassName);
            // SetValue is used, so the clone is marked changed.
            foreach (var property in Attributes.Values) clone.SetValue(property.PropertyName, property.PropertyValue);
            return clone;
        }
    }

    /// <summary>A saved object: its class and id; reading it back retrieves the object from the server.</summary>
    [Serializable]
    internal class GalvazoObjectKey : IObjectReference
    {
        /// <summary>
        /// The field names match the value names written by GetObjectData.
        /// </summary>
        public short ClassId;
        public int ObjectId;

        public object GetRealObject(StreamingContext context)
        {
            // The object store returns null when the object no longer exists, so the deserialized
            // reference can be null.
            return EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveObject(ClassId, ObjectId);
        }
    }
}
