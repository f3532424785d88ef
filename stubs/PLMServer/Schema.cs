// Stand-in for the PLM server's metadata dictionary: reads the schema (users, domains, classes,
// attributes, links, lookups) from schema.xml in the data folder and hands it out as ICxMeta* objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Interop.EAPLib
{
    internal class StringArray : CxStringArray
    {
        private readonly string[] items;
        public StringArray(IEnumerable<string> items) { this.items = items.ToArray(); }
        public uint size() { return (uint)items.Length; }
        public string get_element(uint index) { return items[index]; }
    }

    internal class MetaElement : ICxMetaElement
    {
        public string internal_name { get; set; }
        public string display_name { get; set; }
        public string description { get; set; }

        protected void Read(XmlElement e)
        {
            internal_name = e.GetAttribute("name");
            display_name = e.HasAttribute("display") ? e.GetAttribute("display") : internal_name;
            description = e.GetAttribute("description");
        }
    }

    internal class MetaProperty : MetaElement, ICxMetaProperty, CxMetaReferenceClassDescriptor
    {
        public MetaProperty(XmlElement e)
        {
            Read(e);
            field_name = e.HasAttribute("field") ? e.GetAttribute("field") : internal_name;
            type = (METAPROPERTYTYPE)Enum.Parse(typeof(METAPROPERTYTYPE), "PROPERTY_" + e.GetAttribute("type").ToUpperInvariant());
            length = e.HasAttribute("length") ? int.Parse(e.GetAttribute("length")) : 0;
            if (e.GetAttribute("mandatory") == "true") mandatory_type |= METAPROPERTYMASK.PROPERTY_NOEMPTY;
            if (e.GetAttribute("readonly") == "true") mandatory_type |= METAPROPERTYMASK.PROPERTY_READONLY;
            if (e.GetAttribute("hide") == "true") mandatory_type |= METAPROPERTYMASK.PROPERTY_HIDE;
            if (e.HasAttribute("default")) default_value = e.GetAttribute("default");
            refclass_name = e.GetAttribute("refclass");
            refclass_lookup_flag = e.GetAttribute("lookup") == "true";
            enumValues = e.HasAttribute("enum") ? e.GetAttribute("enum").Split('|') : new string[0];
            Identity = e.GetAttribute("identity") == "true";
        }

        private readonly string[] enumValues;
        public bool Identity { get; }
        public METAPROPERTYTYPE type { get; set; }
        public string field_name { get; set; }
        public int length { get; set; }
        public METAPROPERTYMASK mandatory_type { get; set; }
        public object default_value { get; set; }
        public CxMetaReferenceClassDescriptor get_refclass_descriptor() { return string.IsNullOrEmpty(refclass_name) ? null : this; }
        public CxStringArray get_enum_value() { return new StringArray(enumValues); }
        public string refclass_name { get; set; }
        public bool refclass_lookup_flag { get; set; }
        public bool ref_by_value_flag { get; set; }

        public string SqlType
        {
            get
            {
                switch (type)
                {
                    case METAPROPERTYTYPE.PROPERTY_BOOL:
                    case METAPROPERTYTYPE.PROPERTY_BYTE:
                    case METAPROPERTYTYPE.PROPERTY_SHORT:
                    case METAPROPERTYTYPE.PROPERTY_LONG:
                    case METAPROPERTYTYPE.PROPERTY_REFCLASS: return "INTEGER";
                    case METAPROPERTYTYPE.PROPERTY_FLOAT:
                    case METAPROPERTYTYPE.PROPERTY_DOUBLE:
                    case METAPROPERTYTYPE.PROPERTY_MONEY: return "REAL";
                    case METAPROPERTYTYPE.PROPERTY_BLOB: return "BLOB";
                    default: return "TEXT";
                }
            }
        }
    }

    internal class MetaLookupItem : ICxMetaLookupItem
    {
        public object lookup_value { get; set; }
        public string description { get; set; }
        public int index { get; set; }
    }

    internal class MetaBehavior : MetaElement, ICxMetaBehavior
    {
        public MetaBehavior(XmlElement e)
        {
            Read(e);
            behavior_type = e.GetAttribute("type") == "domain" ? 1 : 0;
            methods = e.GetElementsByTagName("Method").Cast<XmlElement>().Select(m => m.GetAttribute("name")).ToArray();
        }
        private readonly string[] methods;
        public int behavior_type { get; }
        public object get_all_methods() { return methods; }
    }

    /// <summary>A class, link or lookup of the schema; links add the two roles.</summary>
    internal class MetaClass : MetaElement, ICxMetaLink, ICxMetaLookup, ICxMetaRelationship
    {
        internal readonly List<MetaProperty> OwnProperties = new List<MetaProperty>();
        internal string ParentName, RevisionClass, IterationClass, ClassAName, ClassBName;
        private readonly Schema schema;

        public MetaClass(Schema schema, XmlElement e)
        {
            this.schema = schema;
            Read(e);
            class_id = short.Parse(e.GetAttribute("id"));
            table_name = e.HasAttribute("table") ? e.GetAttribute("table") : internal_name;
            switch (e.LocalName)
            {
                case "Link": class_type = 4; break;
                case "Lookup": class_type = 1; break;
                default: class_type = e.GetAttribute("super") == "true" ? 3 : 0; break;
            }
            document_type = Array.IndexOf(new[] { "", "Master", "Revision", "Iteration" }, e.GetAttribute("document"));
            if (document_type < 0) document_type = 0;
            ParentName = e.GetAttribute("parent");
            IsRoot = e.GetAttribute("root") == "true";
            RevisionClass = e.GetAttribute("revision");
            IterationClass = e.GetAttribute("iteration");
            ClassAName = e.GetAttribute("classA");
            ClassBName = e.GetAttribute("classB");
            file_extensions = e.GetAttribute("extensions");
            roleA = e.GetAttribute("roleA");
            roleB = e.GetAttribute("roleB");
            roleA_display_name = roleA;
            roleB_display_name = roleB;
            applied_to_child_class_flag = true;
            foreach (XmlElement p in e.GetElementsByTagName("Attribute")) OwnProperties.Add(new MetaProperty(p));
            foreach (XmlElement v in e.GetElementsByTagName("Value"))
                LookupItems.Add(new MetaLookupItem { index = int.Parse(v.GetAttribute("id")), lookup_value = v.InnerText, description = v.InnerText });
            foreach (XmlElement b in e.GetElementsByTagName("Behavior")) Behaviors.Add(new MetaBehavior(b));
        }

        internal readonly List<MetaLookupItem> LookupItems = new List<MetaLookupItem>();
        internal readonly List<MetaBehavior> Behaviors = new List<MetaBehavior>();
        internal bool IsLink { get { return class_type == 4; } }
        /// <summary>An unsaved object (id 0) of the class is a root: links to it are stored, and it reaches the objects linked to it.</summary>
        internal readonly bool IsRoot;
        internal bool IsLookup { get { return class_type == 1; } }
        internal MetaClass Parent { get { return string.IsNullOrEmpty(ParentName) ? null : schema.ClassByName(ParentName); } }

        /// <summary>Own and inherited attributes, the parent's first.</summary>
        internal List<MetaProperty> AllProperties
        {
            get
            {
                var list = Parent == null ? new List<MetaProperty>() : Parent.AllProperties;
                list.AddRange(OwnProperties);
                return list;
            }
        }

        internal bool IsA(MetaClass ancestor)
        {
            for (var c = this; c != null; c = c.Parent)
                if (c == ancestor) return true;
            return false;
        }

        public short class_id { get; }
        public string table_name { get; }
        public int class_type { get; }
        public int document_type { get; }
        public ICxMetaClass parent_class { get { return Parent; } }
        public string file_extensions { get; private set; }
        public object get_all_properties() { return AllProperties.Cast<object>().ToArray(); }
        public CxStringArray get_primary_identifier() { return new StringArray(AllProperties.Where(p => p.Identity).Select(p => p.internal_name)); }
        public object get_all_behaviors() { return Behaviors.Cast<object>().ToArray(); }
        public object get_all_lookup_values() { return LookupItems.Cast<object>().ToArray(); }

        public ICxMetaClass classA { get { return schema.ClassByName(ClassAName); } set { } }
        public string roleA { get; set; }
        public string roleA_display_name { get; set; }
        public ICxMetaClass classB { get { return schema.ClassByName(ClassBName); } set { } }
        public string roleB { get; set; }
        public string roleB_display_name { get; set; }
        public bool applied_to_child_class_flag { get; set; }
    }

    internal class MetaDomain : MetaElement, ICxMetaDomain
    {
        internal readonly List<MetaClass> Classes = new List<MetaClass>();
        internal readonly List<MetaBehavior> Behaviors = new List<MetaBehavior>();

        public MetaDomain(XmlElement e) { Read(e); use_license_flag = e.GetAttribute("license") == "true"; }

        public bool use_license_flag { get; }
        public bool internal_flag { get { return false; } }
        public object get_all_links() { return Classes.Where(c => c.IsLink).Cast<object>().ToArray(); }
        public object get_all_self_classes() { return Classes.Where(c => !c.IsLink).Cast<object>().ToArray(); }
        public object get_all_self_behaviors() { return Behaviors.Cast<object>().ToArray(); }
        public object get_self_dependence_domain() { return new object[0]; }
        public object get_self_exclusive_domain() { return new object[0]; }
        public object all_self_tree_composite_links { get { return null; } }
    }

    internal class SchemaUser
    {
        public string Name, Password, ExtName, Description;
        public uint Id;
    }

    /// <summary>The whole schema file: users, domains and their classes.</summary>
    internal class Schema : CxMetaDictionary
    {
        internal readonly List<MetaDomain> Domains = new List<MetaDomain>();
        internal readonly List<MetaClass> Classes = new List<MetaClass>();
        internal readonly List<SchemaUser> Users = new List<SchemaUser>();
        internal readonly List<XmlElement> EncryptOptions = new List<XmlElement>();

        public Schema(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            uint userId = 1;
            foreach (XmlElement u in doc.DocumentElement.GetElementsByTagName("User"))
                Users.Add(new SchemaUser { Id = userId++, Name = u.GetAttribute("name"), Password = u.GetAttribute("password"), ExtName = u.GetAttribute("display"), Description = u.GetAttribute("description") });
            EncryptOptions.AddRange(doc.DocumentElement.GetElementsByTagName("EncryptOption").Cast<XmlElement>());
            foreach (XmlElement d in doc.DocumentElement.GetElementsByTagName("Domain"))
            {
                var domain = new MetaDomain(d);
                Domains.Add(domain);
                foreach (XmlElement c in d.ChildNodes.OfType<XmlElement>())
                {
                    if (c.LocalName == "Behavior") { domain.Behaviors.Add(new MetaBehavior(c)); continue; }
                    var cls = new MetaClass(this, c);
                    domain.Classes.Add(cls);
                    Classes.Add(cls);
                }
            }
        }

        public MetaClass ClassByName(string name)
        {
            return Classes.FirstOrDefault(c => string.Equals(c.internal_name, name, StringComparison.OrdinalIgnoreCase));
        }

        public MetaClass ClassById(short id)
        {
            return Classes.FirstOrDefault(c => c.class_id == id);
        }

        public IEnumerable<MetaClass> SelfAndDescendants(MetaClass cls)
        {
            return Classes.Where(c => c.IsA(cls));
        }

        public object get_all_domains() { return Domains.Cast<object>().ToArray(); }
        public object get_all_classes() { return Classes.Cast<object>().ToArray(); }
    }
}
