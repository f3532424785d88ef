/*
 * Wraps a raw object-store object (IGalvazoObjectBase) that Init binds once, and exposes its id,
 * key, primary identifiers, attribute values and display names, along with pass-through
 * persistence calls such as Refresh, Retrieve, Insert, Update and Delete. Class metadata is
 * fetched lazily from the current session by ClassID. It is used to convert lookup attributes
 * between lookup value objects and integer IDs, and to gather lookup and enum option tables while
 * Attributes or DisplayAttributes are built. Several results are cached in fields and reset by
 * Refresh, Retrieve or Insert, and most members dereference RawObject directly, so Init must run
 * first. The generic subclass subscribes to the raw object's events in Init and forwards delete,
 * update, insert and link events to registered handlers through a proxy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.Collection;
using SYDATO.A5.LanguageHelper;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.ComException;

namespace SYDATO.A5.EAP.Service
{
    /// <summary>
    /// 扩展的属性
    /// </summary>
    public abstract class EAPEntityBase : IEAPEntityBase
    {
        /// <summary>
        /// 外部对象的ClassID，如果存在，子类必须重载此属性
        /// </summary>
        public abstract short ClassID { get; }
        /// <summary>
        /// Implemented by EAPEntityBase&lt;T&gt;, which casts the handler to its own event
        /// interface before registering it.
        /// </summary>
        public abstract void AddEventHandler(IEAPEntityBaseEvent handler);
        public abstract void RemoveEventHandler(IEAPEntityBaseEvent handler);

        /// <summary>
        /// Backing field for RawObject; Init sets it only while it is still null.
        /// </summary>
        private SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase _RawObject;
        /// <summary>
        /// 对象的实例对象
        /// </summary>
        internal SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase RawObject
        {
            get { return _RawObject; }
            set { _RawObject = value; }
        }
        public virtual void Init(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase obj)
        {
            // Binding happens once: after an object is bound, later calls leave it in place, even
            // when they pass a different object.
            if (null == RawObject)
            {
                RawObject = obj;
            }
        }
        public void Init(object obj)
        {
            // Any object that is not an IGalvazoObjectBase arrives as null and therefore binds
            // nothing.
            Init(obj as SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase);
        }

        /// <summary>
        /// Cached class metadata, resolved from ClassID on first use; Refresh clears it so the next
        /// read resolves it again.
        /// </summary>
        private IGalvazoClassBase mRawGalvazoClass = null;
        protected IGalvazoClassBase RawGalvazoClass
        {
            get
            {
                // If the session returns null for this ClassID, nothing is cached and the lookup
                // is retried on every read.
                if (null == mRawGalvazoClass)
                    mRawGalvazoClass = SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByID(this.ClassID);
                return mRawGalvazoClass;
            }
        }

        /// <summary>
        /// 对象的ID
        /// </summary>
        public int ObjectID
		{
			get
			{
				// Reads the bound object directly, so this needs Init to have bound a non-null
				// object first.
				return RawObject.ObjectId;
			}
        }
        /// <summary>
        /// Cache of attribute name to value, built on first read of Attributes; Refresh and
        /// Retrieve set it back to null so the next read rebuilds it from the raw object.
        /// </summary>
        private IDictionary mAttributes = null;
        /// <summary>
        /// 外部对象的属性集合
        /// </summary>
        public IDictionary Attributes
        {
            get
            {
                // Built at most once per cache lifetime; while no raw object is bound, the cache
                // stays null and the getter returns null.
                if (null == mAttributes && null != RawObject)
                {
                    mAttributes = new SYDATO.A5.Collection.Dictionary();
                    // Building Attributes also replaces the display-name table, so whatever
                    // DisplayAttributes held before is discarded here.
                    mDisplayAttributes = new SYDATO.A5.Collection.Dictionary();

                    #region 版本1.4.0.11及其后的版本修复BUG“对象的未绑定属性无法显示”



                    // sc holds the raw object's bound properties, keyed by attribute name.
                    System.Collections.Generic.Dictionary<string, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectProperty> sc = RawObject.Attributes;
                    // With no bound properties, display names come from class metadata (Name to
                    // ExternalName), and mAttributes is left empty.
                    if (null == sc || sc.Count == 0)
                    {
                        // 说明该属性是未绑定属性
                        foreach (SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassAttribute ca in RawGalvazoClass.Attributes)
                        {
                            mDisplayAttributes.Add(ca.Name, ca.ExternalName);
                        }
                    }

                    // A null sc skips this loop entirely; an empty one leaves only the metadata
                    // names added just above.
                    if (null != sc)
                    foreach (KeyValuePair<string, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectProperty> sd in sc)
                    {
                        {

                            string key = sd.Key;
                            object val = sd.Value.PropertyValue;
                            // The display name and the value are stored under the same key, so
                            // both tables line up by attribute name.
                            mDisplayAttributes.Add(key, sd.Value.DisplayName);
                            mAttributes.Add(key, val);

                            //hardcode for lookup enum attr
                            SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassAttribute attr = RawGalvazoClass.Attributes.GetItemByKey(sd.Key);
                            // Metadata for the key decides whether the attribute is a lookup or an
                            // enum; a key with no metadata entry gets neither table.
                            string[] enumvalues = null;
                            if (null != attr)
                            {
                                enumvalues = attr.EnumValues;
                            }

                            // Lookup takes precedence: an attribute that is a lookup and also has
                            // enum values goes only into LookupAttrs.
                            if (null != attr && attr.IsLookUp)
                            {
                                #region 查找属性

                                // hardcode for lookup class
                                SYDATO.A5.EAP.CommonLibrary.IGalvazoReadOnlyCollection<SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue> lkups =
                                    RawGalvazoClass.Attributes.GetItemByKey(sd.Key).LookupClass.LookUpValues;

                                // Maps each lookup ID, as text, to its name; for example, a lookup
                                // value with ID 3 and name "Open" becomes the entry "3" → "Open".
                                SYDATO.A5.Collection.IDictionary lkup = new SYDATO.A5.Collection.Dictionary();
                                foreach (var lkv in lkups)
                                {
                                    lkup.Add(lkv.ID.ToString(), lkv.Name);
                                }

                                string lkpkey = key;
                                // Created on first need and never cleared by Refresh or Retrieve,
                                // so a later rebuild adds entries under keys that may already be
                                // present.
                                if (null == LookupAttrs)
                                {
                                    LookupAttrs = new SYDATO.A5.Collection.Dictionary();
                                }

                                LookupAttrs.Add(lkpkey, lkup);
                                #endregion
                            }
                            else if (null != enumvalues && enumvalues.Length > 0)
                            {
                                #region 枚举属性
                                string enumkey = key;
                                // Created on first need and, like LookupAttrs, kept across
                                // rebuilds.
                                if (null == EnumAttrs)
                                {
                                    EnumAttrs = new SYDATO.A5.Collection.Dictionary();
                                }
                                EnumAttrs.Add(enumkey, enumvalues);
                                #endregion
                            }
                        }
                    }

                    #endregion
                }
                // Null when no raw object was bound; otherwise the cached table, which is empty
                // for an object with no bound properties.
                return mAttributes;
            }
        }

        private IDictionary _LookupAttrs;
        /// <summary>
        /// Attribute name to a table of lookup ID text to lookup name; filled by the Attributes and
        /// DisplayAttributes getters and also settable from outside.
        /// </summary>
        public IDictionary LookupAttrs
        {
            get { return _LookupAttrs; }
            set { _LookupAttrs = value; }
        }

        private IDictionary _EnumAttrs;
        /// <summary>
        /// Attribute name to its string[] of enum values; only non-lookup attributes with at least
        /// one enum value are added.
        /// </summary>
        public IDictionary EnumAttrs
        {
            get { return _EnumAttrs; }
            set { _EnumAttrs = value; }
        }

        /// <summary>
        /// Display-name table shared with the Attributes getter, which also replaces it.
        /// </summary>
        private IDictionary mDisplayAttributes = null;
        /// <summary>
        /// 对象的属性的显示名称
        /// </summary>
        public IDictionary DisplayAttributes
        {
            get
            {
                // The table is rebuilt whenever it is missing or holds two entries or fewer, so a
                // table filled earlier by Attributes is replaced here whenever it stays that
                // small. Rebuilding also adds lookup and enum entries again; the collection's Add
                // keeps an entry whose key is already there.
                if ((null == mDisplayAttributes || mDisplayAttributes.Count <= 2) && null != RawObject)
                {
                    #region 版本1.4.0.11及其后的版本修复BUG“对象的未绑定属性无法显示”
                    // A new table is made on each rebuild; LookupAttrs and EnumAttrs are not
                    // recreated and keep their earlier entries.
                    mDisplayAttributes = new SYDATO.A5.Collection.Dictionary();
                    System.Collections.Generic.Dictionary<string, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectProperty> sc = RawObject.Attributes;
                    // Unlike the Attributes getter, the unbound case here also gathers lookup and
                    // enum tables from class metadata.
                    if (null == sc || sc.Count == 0)
                    {
                        // 说明该属性是未绑定属性,需要使用classattr接口获取枚举值和Lookup属性
                        foreach (SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassAttribute ca in RawGalvazoClass.Attributes)
                        {
                            string[] enumvalues = ca.EnumValues;

                            mDisplayAttributes.Add(ca.Name, ca.ExternalName);
                            // As in Attributes, lookup takes precedence, and only attributes with
                            // at least one enum value reach EnumAttrs.
                            if (ca.IsLookUp)
                            {
                                // hardcode for lookup class
                                SYDATO.A5.EAP.CommonLibrary.IGalvazoReadOnlyCollection<SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue> lkups = ca.LookupClass.LookUpValues;

                                SYDATO.A5.Collection.IDictionary lkup = new SYDATO.A5.Collection.Dictionary();
                                foreach (var lkv in lkups)
                                {
                                    lkup.Add(lkv.ID.ToString(), lkv.Name);
                                }

                                string lkpkey = ca.Name;
                                if (null == LookupAttrs)
                                {
                                    LookupAttrs = new SYDATO.A5.Collection.Dictionary();
                                }

                                LookupAttrs.Add(lkpkey, lkup);

                            }
                            else if (null != enumvalues && enumvalues.Length > 0)  // 枚举
                            {
                                if (null == EnumAttrs)
                                {
                                    EnumAttrs = new SYDATO.A5.Collection.Dictionary();
                                }
                                EnumAttrs.Add(ca.Name, enumvalues);
                            }
                        }
                    }

                    // For bound properties, only lookup tables are gathered here; enum values for
                    // bound properties are gathered only by the Attributes getter.
                    if (null != sc)
                    foreach (KeyValuePair<string, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectProperty> sd in sc)
                    {
                        string key = sd.Key;
                        mDisplayAttributes.Add(key, sd.Value.DisplayName);
                        // lookup属性的处理
                        SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassAttribute attr = RawGalvazoClass.Attributes.GetItemByKey(sd.Key);

                        if (null != attr && attr.IsLookUp)
                        {
                            // hardcode for lookup class
                            SYDATO.A5.EAP.CommonLibrary.IGalvazoReadOnlyCollection<SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue> lkups =
                                RawGalvazoClass.Attributes.GetItemByKey(sd.Key).LookupClass.LookUpValues;

                            SYDATO.A5.Collection.IDictionary lkup = new SYDATO.A5.Collection.Dictionary();
                            foreach (var lkv in lkups)
                            {
                                lkup.Add(lkv.ID.ToString(), lkv.Name);
                            }

                            string lkpkey = key;
                            if (null == LookupAttrs)
                            {
                                LookupAttrs = new SYDATO.A5.Collection.Dictionary();
                            }

                            LookupAttrs.Add(lkpkey, lkup);
                        }
                    }
                    #endregion
                }
                return mDisplayAttributes;
            }
        }

        /// <summary>
        /// The unique key of the object
        /// </summary>
        string _ObjectKey = "";
        /// <summary>
        /// Cached key, where the empty string marks it as not yet read. The first read with a bound
        /// object copies RawObject.ObjectKey; if that key is itself empty, each read asks the raw
        /// object again. Refresh and a successful Insert reset it, and the setter can override it.
        /// </summary>
        public string ObjectKey
        {
            get
            {
                if (_ObjectKey != "")
                    return _ObjectKey;
                else if (null != RawObject)
                {
                    _ObjectKey = RawObject.ObjectKey;
                    return _ObjectKey;
                }
                else
                    return "";
            }
            set { _ObjectKey = value; }
        }

        string[] mPrimaryIdentifierNames = null;

        /// <summary>
        /// the names of primary attributes
        /// </summary>
        public string[] PrimaryIdentifierNames
        {
            get
            {
                // Copied once into an array owned by this entity; Refresh clears the copy so the
                // next read copies again.
                if (mPrimaryIdentifierNames == null)
                {
                    List<string> names = new List<string>();
                    foreach (string s in RawObject.PrimaryIdentifierNames)
                    {
                        names.Add(s);
                    }
                    mPrimaryIdentifierNames = names.ToArray();
                }
                return mPrimaryIdentifierNames;
            }
        }

        /// <summary>
        /// Return all the primary identifiers as one string, delimitered by seperator
        /// </summary>
        /// <param name="Seperator">a delimiter</param>
        /// <returns>String that is concatenation of all the primary identifiers with delimiter</returns>
        public string GetPrimaryAttributesAsString(string Seperator)
        {
            // Delegates to the raw object, which builds the joined string with the given
            // separator.
            return RawObject.PrimaryAttributesAsString(Seperator);
        }

        /// <summary>
        /// Everytime this operation gets called, the system will use the value
        /// for the ObjectId attribute to find the corresponding object in the database and then set all the properties
        /// for this IGalvazoObject instance with the corresponding attributes from this object. 
        /// All the attributes that could be found in the Common Model will be loaded.
        /// </summary>
        public virtual void Refresh()
        {
            // After the raw reload, every cache this class resets is dropped: values, key, primary
            // identifiers and class metadata. The display names, LookupAttrs and EnumAttrs are
            // kept.
            RawObject.Refresh();
            mAttributes = null;
            _ObjectKey = "";
            mPrimaryIdentifierNames = null;
            mRawGalvazoClass = null;
        }

        /// <summary>
        /// retrieve the properties into this Galvazo Object
        /// </summary>
        public virtual void Retrieve()
        {
            // Only the value cache is dropped, so the next Attributes read picks up the retrieved
            // values.
            RawObject.Retrieve();
            mAttributes = null;
        }

        /// <summary>
        /// Check if this particular GalvazoObject instance already exists in the database
        /// </summary>
        /// <returns>Returns true if the object already exists in the database</returns>
        public bool Exists()
        {
            return RawObject.Exists();
        }

        /// <summary>
        /// Enumerates through the attributes that are collected in this GalvazoObject instance, 
        /// looks up defaults values from the database and sets the default values on the raw 
        /// </summary>
        public virtual void FillDefaults()
        {
            RawObject.FillDefaults();
        }

        /// <summary>
        /// Inserts the Raw object instance represented by its attribute collection into the database. 
        /// If the object already exists in the database, the only attributes, that are saved are the keys in this
        /// instance.
        /// </summary>
        /// <returns>true if the insert succeeds, false if there is a problem</returns>
        public virtual bool Insert()
        {
            // On success, the key cache is cleared so the next ObjectKey read fetches it from the
            // raw object again.
            bool result = RawObject.Insert();
            if (result)
            {
                _ObjectKey = "";
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// runs an in-place update of properties of this object in the database.
        /// This operation uses the value of the keys to find the object and sets all attributes into the database, 
        /// that are stored in this instance.
        /// </summary>
        public virtual void Update()
        {
            // No cache is reset here, so Attributes keeps returning the values read before the
            // update until Refresh or Retrieve.
            RawObject.Update();
        }

        /// <summary>
        /// Destroys the object in the database.
        /// </summary>
        public virtual void Delete()
        {
            //for project
            if (RawGalvazoClass.ClassType != SYDATO.A5.EAP.CommonLibrary.MetaInfo.EnumClassTypes.NVO_PROJECT
                && SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.LifecycleControl.IsValid(RawGalvazoClass.ClassId))
            {
                {
                    // For classes other than NVO_PROJECT that lifecycle control reports valid,
                    // deletion needs confirmation in a Windows Forms Yes/No dialog, and answering
                    // No deletes nothing. Project classes and classes that lifecycle control does
                    // not report valid are deleted directly on the raw object without asking.
                    if (System.Windows.Forms.MessageBox.Show(LangHelper.GetString("EAPServiceComfirmDel"),
                        LangHelper.GetString("GlobalEAP"),
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        // Removal goes through lifecycle control in WITHEVENTS mode instead of
                        // calling the raw Delete.
                        SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.LifecycleControl.Remove(RawObject, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumTransactionMode.WITHEVENTS);
                    }
                }
            }
            else
                RawObject.Delete();
        }

        public object GetValue(string AttributeName)
        {
            // The name is lower-cased before the metadata lookup and the raw read; for example,
            // "State" is read as "state".
            AttributeName = AttributeName.ToLower();
            if (null == RawGalvazoClass.Attributes.GetItemByKey(AttributeName))
                return null;
            else if (RawGalvazoClass.Attributes.GetItemByKey(AttributeName).IsLookUp)
            {
                // For a lookup attribute, the raw value is a lookup value object; the caller gets
                // its integer ID, or -1 when none is set.
                SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue lkp = (SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoLookUpValue)RawObject.GetValue(AttributeName);
               
                if (null == lkp) return -1;
                return lkp.ID;
            }
            else
                return RawObject.GetValue(AttributeName);
        }

        public string GetValueAsString(string AttributeName)
        {
            // Unlike GetValue, the name is passed through as given and lookup attributes get no ID
            // conversion.
            return RawObject.GetValueAsString(AttributeName);
        }

        public void SetValue(string AttributeName, object AttributeValue)
        {
            // Metadata is found by the lower-cased name, but the raw write below uses
            // AttributeValue's name exactly as given.
            SYDATO.A5.EAP.CommonLibrary.MetaInfo.IGalvazoClassAttribute ca = RawGalvazoClass.Attributes.GetItemByKey(AttributeName.ToLower());
            object val = AttributeValue;
            if (null != ca && ca.IsLookUp)
            {
                // This mirrors GetValue: the incoming ID is turned into text and parsed, so 5 or
                // "5" both select the lookup value with ID 5. Non-numeric text makes int.Parse
                // throw, and a null value throws on ToString.
                val = ca.LookupClass.GetValue(int.Parse(AttributeValue.ToString()));
            }
            RawObject.SetValue(AttributeName, val);
        }

        /// <summary>
        /// 将用SubEntity表示的二级对象与LinkEntity表示的库对象一起添加到数据库中
        /// </summary>
        /// <param name="SubEntity">一级或二级对象实体</param>
        /// <param name="LinkEntity">对象实体连接</param>
        public bool SaveLinkToObject(IEAPEntityBase SubEntity,ref IEAPEntityBase LinkEntity)
        {
            // Creates a one-level link of LinkEntity's class between this object and SubEntity's
            // raw object; SubEntity must be an EAPEntityBase for the cast to succeed.
            SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoLinkObject link = SYDATO.A5.EAP.CommonLibrary.EAPLibEngine.Instance.CurSession.ObjectStore.NewOneLevelLink(
                                                                            LinkEntity.ClassID,
                                                                           (SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject)this.RawObject,
                                                                           (SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObject)((EAPEntityBase)SubEntity).RawObject, /*part*/
                                                                           null);
            // If the insert fails, false is returned and LinkEntity is left unchanged.
            if (link.Insert())
            {
                // Attributes are copied only after the link is stored; null values are skipped,
                // and one Update writes all copied values together.
                IDictionary attrs = LinkEntity.Attributes;
                string[] addattrs = attrs.Keys;

                foreach (string ky in addattrs)
                {
                    if (null != attrs.ValueByKey(ky))
                    {
                        link.SetValue(ky, attrs.ValueByKey(ky));
                    }
                }
                link.Update();
                // For these two class IDs, LinkEntity is replaced through ref with an entity
                // wrapping the stored link; for any other class, the caller keeps its original
                // LinkEntity.
                if (link.ClassId == 1037)
                {
                    LinkEntity = SYDATO.A5.EAP.Service.EAPEntityFactory<SYDATO.A5.EAP.Service.EAPPart2PartEntity>.GetEntity(link);
                }
                else if (link.ClassId == 1036)
                {
                    LinkEntity = SYDATO.A5.EAP.Service.EAPEntityFactory<SYDATO.A5.EAP.Service.EAPPart2PartEntity>.GetEntity(link);
                }
                return true;
            }
            else
                return false;
        }

        #region EAP_EXT

        /// <summary>
        /// 可复制属性
        /// 如状态, 值:整数
        /// </summary>
        public int State
        {
            get
            {
                // GetValue returns null when the class has no "state" attribute, which gives -1
                // here; any other value is unboxed as int.
                object val = GetValue("state");
                return val == null ? -1 : (int)val;
            }
        }

        /// <summary>
        /// 可复制属性
        /// 如状态, 值:字符串
        /// </summary>
        public string StateExt
        {
            get
            {
                // Reads the string form of the bound "state" property, or an empty string when the
                // raw object has no such bound property.
                if (RawObject.Attributes.ContainsKey("state"))
                    return RawObject.Attributes["state"].PropertyValueToString;
                return string.Empty;
            }
        }

        /// <summary>
        /// 创建人
        /// </summary>
        public string Creator
        {
            get
            {
                // This audit property and the three below read the raw string form of a fixed
                // lower-case attribute name, without the metadata check that GetValue makes.
                return RawObject.GetValueAsString("creator");
            }
        }

        /// <summary>
        /// 创建日期
        /// </summary>
        public string CreationDate
        {
            get
            {
                return RawObject.GetValueAsString("creationdate");
            }
        }

        /// <summary>
        /// 修改者
        /// </summary>
        public string LastModifier
        {
            get
            {
                return RawObject.GetValueAsString("lastmodifier");
            }
        }

        /// <summary>
        /// 修改日期
        /// </summary>
        public string LastModifyDate
        {
            get
            {
                return RawObject.GetValueAsString("lastmodifydate");
            }
        }
        #endregion
    }

    /// <summary>
    /// 实体的基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class EAPEntityBase<T> : EAPEntityBase where T : class, IEAPEntityBaseEvent
    {
        /// <summary>
        /// Handler registry created on first use by any add, remove or proxy request.
        /// </summary>
        private SYDATO.A5.EventSupport.EventSupport<T> Supporter
        {
            get
            {
                if (null == mSupporter)
                {
                    mSupporter = new SYDATO.A5.EventSupport.EventSupport<T>();
                }
                return mSupporter;
            }
        }

        private SYDATO.A5.EventSupport.EventSupport<T> mSupporter = null;
        /// <summary>
        /// Cached proxy whose methods OnRawObjectEvent calls to notify registered handlers.
        /// </summary>
        private T mEventSender = default(T);

        /// <summary>
        /// These typed overloads register handlers without a cast.
        /// </summary>
        public void AddEventHandler(T handler)
        {
            Supporter.AddEventHandler(handler);
        }

        public void RemoveEventHandler(T handler)
        {
            Supporter.RemoveEventHandler(handler);
        }

        public override void AddEventHandler(IEAPEntityBaseEvent handler)
        {
            // A handler that does not implement T reaches the registry as null because of the as
            // cast.
            Supporter.AddEventHandler(handler as T);
        }

        public override void RemoveEventHandler(IEAPEntityBaseEvent handler)
        {
            Supporter.RemoveEventHandler(handler as T);
        }

        internal T EventSender
        {
            get
            {
                if (null == mEventSender)
                {
                    // Created once, on the first raw event that needs forwarding.
                    mEventSender = Supporter.CreateProxy();
                }
                return mEventSender;
            }
        }

        #region Event From _RawObject
        /// <summary>
        /// 绑定COM对象事件
        /// </summary>
        /// <param name="obj"></param>
        public override void Init(SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectBase obj)
        {
            base.Init(obj);
            if (null != obj)
            {
                // Removing before adding keeps a single subscription when Init runs again with the
                // same object, so one raw event does not notify handlers twice.
                obj.OnObjectEvent -= new SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.GalvazoObjectEvent(
                    OnRawObjectEvent);
                obj.OnObjectEvent += new SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.GalvazoObjectEvent(
                    OnRawObjectEvent);
            }
        }
        private void OnRawObjectEvent(object sender, SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.IGalvazoObjectEventArgs e)
        {
            // Only the first matching event type is forwarded. Insert, link and multi-row
            // after-events are all reported as UpdateAfter, and any other event type is ignored.
            if (e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.DELETE_AFTER)
            {
                EventSender.DeleteAfter();
                return;
            }
            if (e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.DELETE_BEFORE)
            {
                EventSender.DeleteBefore();
                return;
            }
            if (e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.UPDATE_AFTER)
            {
                EventSender.UpdateAfter();
                return;
            }
            if (e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.UPDATE_BEFORE)
            {
                EventSender.UpdateBefore();
                return;
            }
            if (e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.INSERT_AFTER
                || e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.LINKINSERT_AFTER
                || e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.LINKUPDATE_AFTER
                || e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.LINKDELETE_AFTER
                || e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.MULTIROWDELETE_AFTER
                || e.EventType == SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.EnumObjectEventTypes.MULTIROWUPDATE_AFTER)
            {
                EventSender.UpdateAfter();
                return;
            }
        }
        #endregion
    }
}
