/*
 * Wraps the server's class metadata for client code. GalvazoClassBase reads names, ids,
 * attributes, identifiers and behaviors from the wrapped ICxMetaClass, GalvazoClass adds the
 * inheritance tree, and ClassExtendConfig supplies per-class attribute settings from an XML file.
 * Inheritance queries walk ParentClass upward one level at a time. Descendant and link queries
 * scan every class in the current session's metadata, so they need a live session. Only Attributes
 * and ExtendConfig are cached per instance; most other collections are rebuilt on each read and
 * give the caller a snapshot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.Config;
using SYDATO.A5.EAP.CommonLibrary.Session;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>Class metadata read from the server's ICxMetaClass.</summary>
    public abstract class GalvazoClassBase : IGalvazoClassBase
    {
        /// <summary>
        /// Set by the derived class's constructor (see GalvazoClass); every getter below reads
        /// through it.
        /// </summary>
        protected ICxMetaClass mMetaClass = null;
        /// <summary>
        /// Built on the first read of Attributes and kept for the life of this instance, so later
        /// server-side changes to the class are not seen here.
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoClassAttribute> mAttributes = null;
        private ClassExtendConfig mExtendConfig = null;

        public short ClassId { get { return mMetaClass.class_id; } }
        public string ClassName { get { return mMetaClass.internal_name; } }
        public string ExternalName { get { return mMetaClass.display_name; } }
        public string Description { get { return mMetaClass.description; } }
        public string TableName { get { return mMetaClass.table_name; } }
        public EnumClassTypes ClassType { get { return (EnumClassTypes)mMetaClass.class_type; } }
        public EnumDocumentType DocumentType { get { return (EnumDocumentType)mMetaClass.document_type; } }
        public bool IsMaster { get { return DocumentType == EnumDocumentType.Master; } }

        public IGalvazoReadOnlyCollection<IGalvazoClassAttribute> Attributes
        {
            get
            {
                if (mAttributes == null)
                {
                    mAttributes = new GalvazoReadOnlyCollection<IGalvazoClassAttribute>();
                    // Keyed by each property's internal_name, which is the key that
                    // AttributeExists and GetAttribute look up.
                    foreach (ICxMetaElement property in (object[])mMetaClass.get_all_properties())
                        mAttributes.Add(property.internal_name, new GalvazoClassAttribute(property, this));
                }
                return mAttributes;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoClassAttribute> PrimaryIdentifier
        {
            get
            {
                // Rebuilt on every read from the server's identifier names, each resolved through
                // GetAttribute, so an entry is the same object that Attributes holds.
                var identifier = new GalvazoReadOnlyCollection<IGalvazoClassAttribute>();
                CxStringArray names = mMetaClass.get_primary_identifier();
                for (uint i = 0; i < names.size(); i++) identifier.Add(names.get_element(i), GetAttribute(names.get_element(i)));
                return identifier;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoClassAttribute> DefaultDisplayAttributes { get { return Attributes; } }

        /// <summary>
        /// Builds the whole identifier collection just to count it; true when the server lists at
        /// least one identifier name.
        /// </summary>
        public bool ExistIdentifier { get { return PrimaryIdentifier.Count > 0; } }

        public IGalvazoReadOnlyCollection<IGalvazoBehavior> RefClassBehaviors
        {
            get
            {
                var behaviors = new GalvazoReadOnlyCollection<IGalvazoBehavior>();
                // Only this class's own behaviors, with a new GalvazoBehavior per behavior on each
                // read, keyed by internal_name.
                foreach (ICxMetaElement behavior in (object[])mMetaClass.get_all_behaviors()) behaviors.Add(behavior.internal_name, new GalvazoBehavior(behavior));
                return behaviors;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoLinkClass> ChildLinks
        {
            get
            {
                var links = new GalvazoReadOnlyCollection<IGalvazoLinkClass>();
                // Null for classes that are not IGalvazoClass; the filter below then rejects every
                // link, so the collection is empty.
                var own = this as IGalvazoClass;
                // A link qualifies when this class is its ClassA end or derives from it; e.g. with
                // Part deriving from Item, a link whose ClassA is Item is a child link of Part,
                // while ClassB ends are ignored.
                foreach (var link in EAPLibEngine.Instance.CurSession.MetaInfo.AllRelationClasses.Where(l => own != null && own.ChildOf(l.ClassA.ClassId)))
                    links.Add(link.ClassName, link);
                return links;
            }
        }

        public bool AttributeExists(string AttributeName) { return Attributes.ContainsKey(AttributeName); }

        public IGalvazoClassAttribute GetAttribute(string AttributeName) { return Attributes.GetItemByKey(AttributeName); }

        /// <summary>The client's attribute settings for this class, from AttributeConfig.xml in the EAP config folder.</summary>
        internal ClassExtendConfig ExtendConfig
        {
            // Loaded once per instance on first use; Load reads the file again for each class
            // instance that asks.
            get { return mExtendConfig ?? (mExtendConfig = ClassExtendConfig.Load(ClassName)); }
        }

        public override string ToString() { return ExternalName; }
    }

    /// <summary>The attribute settings of one class; an absent file or class gives no settings.</summary>
    internal class ClassExtendConfig
    {
        /// <summary>
        /// Attribute name to its settings; when a name repeats, the last one read wins.
        /// </summary>
        private readonly Dictionary<string, MetaAttributeConfig> mConfigs = new Dictionary<string, MetaAttributeConfig>();

        /// <summary>
        /// One ClassEntry element with a Name attribute under the root Classes element; its
        /// Attribute children sit directly inside it, with no wrapper element.
        /// </summary>
        public class ClassEntry
        {
            [XmlAttribute] public string Name { get; set; }
            [XmlElement("Attribute")] public List<MetaAttributeConfig> Attributes { get; set; }
        }

        internal static ClassExtendConfig Load(string className)
        {
            var config = new ClassExtendConfig();
            string file = Path.Combine(EAPLibEngine.Instance.CurSession.GetEAPConfigPath(), "AttributeConfig.xml");
            // A missing file is not an error: the empty config answers null to every lookup.
            if (!File.Exists(file)) return config;
            using (var stream = File.OpenRead(file))
            {
                var entries = (List<ClassEntry>)new XmlSerializer(typeof(List<ClassEntry>), new XmlRootAttribute("Classes")).Deserialize(stream);
                // Class names match case-sensitively, and several entries for one class are
                // merged; e.g. two Part entries that both list Weight keep only the later Weight.
                foreach (var attribute in entries.Where(e => e.Name == className).SelectMany(e => e.Attributes))
                    config.mConfigs[attribute.Name] = attribute;
            }
            return config;
        }

        public MetaAttributeConfig GetAttributeConfig(string attributeName)
        {
            MetaAttributeConfig config;
            // Null when the attribute has no settings, including when the file is absent.
            return mConfigs.TryGetValue(attributeName, out config) ? config : null;
        }
    }

    /// <summary>A normal or super class; lookups and links derive from it.</summary>
    public class GalvazoClass : GalvazoClassBase, IGalvazoClass
    {
        /// <summary>
        /// The cast throws InvalidCastException when the element is not a class.
        /// </summary>
        public GalvazoClass(ICxMetaElement metaElement) { mMetaClass = (ICxMetaClass)metaElement; }

        public GalvazoClass(ICxMetaClass metaClass) { mMetaClass = metaClass; }

        /// <summary>
        /// Reads the current session's metadata on each access; a link or lookup class appears here
        /// only if it also implements IGalvazoClass.
        /// </summary>
        private static IEnumerable<IGalvazoClass> AllClasses
        {
            get { return ((GalvazoMetaInfo)EAPLibEngine.Instance.CurSession.MetaInfo).AllClasses.OfType<IGalvazoClass>(); }
        }

        private static GalvazoReadOnlyCollection<T> Collect<T>(IEnumerable<T> items) where T : IGalvazoClassBase
        {
            var collection = new GalvazoReadOnlyCollection<T>();
            foreach (var item in items) collection.Add(item.ClassName, item);
            return collection;
        }

        public IGalvazoClass ParentClass
        {
            // Requests a wrapper from SessionGlobal on every read, so each upward walk below calls
            // this once per level.
            get { return mMetaClass.parent_class == null ? null : SessionGlobal.CreateClass(mMetaClass.parent_class); }
        }

        /// <summary>The nearest ancestor that is a super class.</summary>
        public IGalvazoClass SuperClass
        {
            get
            {
                // Starts at the parent, so a super class never returns itself; e.g. for C under B
                // under super class A, C and B give A, and A gives null unless it has a super
                // ancestor.
                for (var c = ParentClass; c != null; c = c.ParentClass)
                    if (c.ClassType == EnumClassTypes.CLASS_SUPER) return c;
                return null;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoClass> AllParentClasses
        {
            get
            {
                var parents = new List<IGalvazoClass>();
                // Ordered from the nearest parent to the root.
                for (var c = ParentClass; c != null; c = c.ParentClass) parents.Add(c);
                return Collect(parents);
            }
        }

        /// <summary>
        /// Descendants at every depth, found by asking each class of the session whether it derives
        /// from this one; this class itself is excluded.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoClass> AllChildClasses { get { return Collect(AllClasses.Where(c => c.SubClassOf(ClassId))); } }
        public IGalvazoReadOnlyCollection<IGalvazoClass> DirectChildClasses { get { return Collect(AllClasses.Where(c => c.ParentClass != null && c.ParentClass.ClassId == ClassId)); } }
        /// <summary>
        /// Descendants with no direct children, so a class without children is not its own leaf;
        /// each check rescans all classes.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoClass> LeafClasses { get { return Collect(AllChildClasses.Where(c => !c.HasChildren)); } }
        public bool HasChildren { get { return DirectChildClasses.Count > 0; } }

        public IGalvazoReadOnlyCollection<IGalvazoLinkClass> DirectRelationClasses
        {
            // Matches exact ends only, so a link that ends at an ancestor of this class is left
            // out.
            get { return Collect(AllClasses.OfType<IGalvazoLinkClass>().Where(l => l.ClassA.ClassId == ClassId || l.ClassB.ClassId == ClassId)); }
        }

        public IGalvazoReadOnlyCollection<IGalvazoClassAttribute> SpecificAttributes
        {
            get
            {
                var own = new GalvazoReadOnlyCollection<IGalvazoClassAttribute>();
                // An attribute is specific when the direct parent has no attribute of the same
                // name; for a root class every attribute is specific.
                foreach (var attribute in Attributes.Where(a => ParentClass == null || !ParentClass.AttributeExists(a.Name))) own.Add(attribute.Name, attribute);
                return own;
            }
        }

        /// <summary>True when this class is the given class or derives from it.</summary>
        public bool ChildOf(short ClassId) { return this.ClassId == ClassId || SubClassOf(ClassId); }

        /// <summary>
        /// Strictly below, so a class is not a subclass of itself, unlike ChildOf.
        /// </summary>
        public bool SubClassOf(short ParentClassID)
        {
            for (var c = ParentClass; c != null; c = c.ParentClass)
                if (c.ClassId == ParentClassID) return true;
            return false;
        }

        public bool ParentOf(short SubClassID)
        {
            // False when the id is unknown or names a class that is not IGalvazoClass.
            var sub = SessionGlobal.GetClassByID(SubClassID) as IGalvazoClass;
            return sub != null && sub.SubClassOf(ClassId);
        }

        /// <summary>The file extensions a document class takes.</summary>
        internal string[] FileExtensions
        {
            // A null value from the server gives an empty array; e.g. "dwg|dxf||" gives dwg and
            // dxf, because empty pieces are dropped.
            get { return (mMetaClass.file_extensions ?? string.Empty).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries); }
        }

        /// <summary>
        /// Throws on every call, whatever the arguments.
        /// </summary>
        public void GetIcons(Image IconOpen, Image IconClose) { throw new NotSupportedException("The server keeps no class icons."); }
    }
}
