/*
 * Exposes the logged-on server's schema as typed collections and lookups, and wraps behaviors and
 * lookup values. Class lists come from the wrapped CxMetaDictionary through
 * SessionGlobal.CreateClass and are split by interface type. Domains accumulate in a static
 * collection shared by every GalvazoMetaInfo, and Reset clears it together with SessionGlobal's
 * class store. GetClassByID relies on enumerating AllClasses to fill that store, and most other
 * lookups scan the whole class list on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>The schema of the logged-on server: domains, classes, links, lookups and behaviors.</summary>
    public class GalvazoMetaInfo : IGalvazoMetaInfo
    {
        /// <summary>
        /// Static, so it outlives any one instance; after Reset sets it to null, the next read
        /// starts a fresh empty collection.
        /// </summary>
        private static GalvazoReadOnlyCollection<IGalvazoDomain> mGlobalAllDomains = null;
        private readonly CxMetaDictionary mDictionary;

        internal GalvazoMetaInfo(CxMetaDictionary dictionary) { mDictionary = dictionary; }

        /// <summary>The schema of the current session; built again after each login.</summary>
        public static GalvazoMetaInfo Instance
        {
            // Not cached here; the cast throws InvalidCastException if the session's metadata is
            // some other IGalvazoMetaInfo.
            get { return (GalvazoMetaInfo)EAPLibEngine.Instance.CurSession.MetaInfo; }
        }

        public static GalvazoReadOnlyCollection<IGalvazoDomain> GlobalAllDomains
        {
            get { return mGlobalAllDomains ?? (mGlobalAllDomains = new GalvazoReadOnlyCollection<IGalvazoDomain>()); }
        }

        /// <summary>
        /// Called by the session when a user logs on and when it closes, so the next reads rebuild
        /// domains and classes from the current server.
        /// </summary>
        internal static void Reset()
        {
            mGlobalAllDomains = null;
            SessionGlobal.ClearAllGalvazoClasses();
        }

        internal IEnumerable<IGalvazoClassBase> AllClasses
        {
            // Lazy: each enumeration asks the server for its classes again and passes each one to
            // SessionGlobal.CreateClass.
            get { return ((object[])mDictionary.get_all_classes()).Select(c => (IGalvazoClassBase)SessionGlobal.CreateClass((ICxMetaClass)c)); }
        }

        private static GalvazoReadOnlyCollection<T> Collect<T>(IEnumerable<T> items, Func<T, string> key)
        {
            var collection = new GalvazoReadOnlyCollection<T>();
            foreach (var item in items) collection.Add(key(item), item);
            return collection;
        }

        public IGalvazoReadOnlyCollection<IGalvazoDomain> AllDomains
        {
            get
            {
                // Adds only domains whose internal_name is not yet present, so repeated reads add
                // no duplicates, and domains seen earlier stay until Reset.
                foreach (ICxMetaDomain domain in (object[])mDictionary.get_all_domains())
                    if (!GlobalAllDomains.ContainsKey(((ICxMetaElement)domain).internal_name))
                        GlobalAllDomains.Add(((ICxMetaElement)domain).internal_name, new GalvazoDomain(domain));
                return GlobalAllDomains;
            }
        }

        public List<string> AllDomainNames { get { return AllDomains.Select(d => d.Name).ToList(); } }
        public IGalvazoReadOnlyCollection<IGalvazoClass> AllSuperClasses { get { return Collect(AllClasses.OfType<IGalvazoClass>().Where(c => c.ClassType == EnumClassTypes.CLASS_SUPER), c => c.ClassName); } }

        /// <summary>The root classes: normal or super classes without a parent.</summary>
        public IGalvazoReadOnlyCollection<IGalvazoClass> AllCommonSuperClasses
        {
            // Keeps only normal or super classes with no parent; e.g. a lookup class without a
            // parent is left out.
            get { return Collect(AllClasses.OfType<IGalvazoClass>().Where(c => (c.ClassType == EnumClassTypes.CLASS_NORMAL || c.ClassType == EnumClassTypes.CLASS_SUPER) && c.ParentClass == null), c => c.ClassName); }
        }

        public IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllLookUpClasses { get { return Collect(AllClasses.OfType<IGalvazoLookUpClass>(), c => c.ClassName); } }
        /// <summary>
        /// Returns AllLookUpClasses unchanged; no separate common set is built.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllCommonLookUpClasses { get { return AllLookUpClasses; } }
        public IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllRelationClasses { get { return Collect(AllClasses.OfType<IGalvazoLinkClass>(), c => c.ClassName); } }
        /// <summary>
        /// Returns AllRelationClasses unchanged.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllCommonRelationClasses { get { return AllRelationClasses; } }
        /// <summary>
        /// Behaviors of every domain, gathered into one collection keyed by Name.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> AllCommonClassBehaviors { get { return Collect(AllDomains.SelectMany(d => d.AllClassBehaviors), b => b.Name); } }
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> AllCommonDomainBehaviors { get { return Collect(AllDomains.SelectMany(d => d.AllDomainBehaviors), b => b.Name); } }

        public IGalvazoClassBase GetClassByID(short ClassId)
        {
            // ToList forces the lazy AllClasses so that CreateClass runs for each server class;
            // the store is then checked again, and an id still absent gives null.
            if (!SessionGlobal.AllClassesByID.ContainsKey(ClassId)) AllClasses.ToList();
            IGalvazoClassBase found;
            return SessionGlobal.AllClassesByID.TryGetValue(ClassId, out found) ? found : null;
        }

        public IGalvazoClassBase GetClassByName(string ClassName)
        {
            // Case-insensitive, and the first match wins in the order the dictionary returns
            // classes; e.g. "part" finds Part.
            return AllClasses.FirstOrDefault(c => string.Equals(c.ClassName, ClassName, StringComparison.OrdinalIgnoreCase));
        }

        public IGalvazoClassBase GetClassByTableName(string TableName)
        {
            return AllClasses.FirstOrDefault(c => string.Equals(c.TableName, TableName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The link class whose ends are the two classes (or their ancestors).</summary>
        public IGalvazoLinkClass GetLinkClass(short classAID, short classBID)
        {
            var a = GetClassByID(classAID) as IGalvazoClass;
            var b = GetClassByID(classBID) as IGalvazoClass;
            if (a == null || b == null) return null;
            // Argument order matters: a must be or derive from ClassA and b from ClassB, so
            // (Folder, Document) can find a link that (Document, Folder) misses. The first
            // matching link wins.
            return AllRelationClasses.FirstOrDefault(l => a.ChildOf(l.ClassA.ClassId) && b.ChildOf(l.ClassB.ClassId));
        }

        public IGalvazoLookUpClass GetLookUpClassByID(short ClassId) { return GetClassByID(ClassId) as IGalvazoLookUpClass; }
        public IGalvazoLookUpClass GetLookUpClassByName(string className) { return GetClassByName(className) as IGalvazoLookUpClass; }
        /// <summary>
        /// Exact, case-sensitive match, unlike GetClassByName.
        /// </summary>
        public IGalvazoDomain GetDomainByName(string DomainName) { return AllDomains.FirstOrDefault(d => d.Name == DomainName); }
        /// <summary>
        /// Exact, case-sensitive match on the display name; the first matching domain wins.
        /// </summary>
        public IGalvazoDomain GetDomainsByExtName(string DomainExtName) { return AllDomains.FirstOrDefault(d => d.ExternalName == DomainExtName); }
    }

    /// <summary>A behavior (class or domain) with its methods.</summary>
    internal class GalvazoBehavior : IGalvazoBehavior
    {
        private readonly ICxMetaElement mMetaElement;

        public GalvazoBehavior(ICxMetaElement metaElement) { mMetaElement = metaElement; }

        private class Method : IGalvazoBehaviorMethod
        {
            public string Name { get; set; }
            public string ExternalName { get { return Name; } }
            public string Description { get { return string.Empty; } }
        }

        public string Name { get { return mMetaElement.internal_name; } }
        public string ExternalName { get { return mMetaElement.display_name; } }
        public string Description { get { return mMetaElement.description; } }
        /// <summary>
        /// The cast throws InvalidCastException when the element is not a behavior.
        /// </summary>
        public EnumBehaviorTypes BehaviorTypes { get { return (EnumBehaviorTypes)((ICxMetaBehavior)mMetaElement).behavior_type; } }
        public bool InnerBehavior { get { return false; } }
        public EnumBehaviorApplyTypes BehaviorApplyTypes { get { return EnumBehaviorApplyTypes.APPLY_CLASS; } }

        public IGalvazoReadOnlyCollection<IGalvazoBehaviorMethod> RelationAllMethods
        {
            get
            {
                var methods = new GalvazoReadOnlyCollection<IGalvazoBehaviorMethod>();
                // Gives method names only; each Method repeats its name as ExternalName and has an
                // empty description.
                foreach (string name in (string[])((ICxMetaBehavior)mMetaElement).get_all_methods()) methods.Add(name, new Method { Name = name });
                return methods;
            }
        }

        /// <summary>
        /// Returns a new empty collection on every read, as do the two properties below.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoClassAttribute> Attributes { get { return new GalvazoReadOnlyCollection<IGalvazoClassAttribute>(); } }
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> ReliantBehaviors { get { return new GalvazoReadOnlyCollection<IGalvazoBehavior>(); } }
        public IGalvazoReadOnlyCollection<IGalvazoBehavior> RepellentBehaviors { get { return new GalvazoReadOnlyCollection<IGalvazoBehavior>(); } }
    }

    /// <summary>One value of a lookup class.</summary>
    internal class GalvazoLookupValue : IGalvazoLookUpValue
    {
        private readonly ICxMetaLookupItem mItem;

        public GalvazoLookupValue(ICxMetaLookupItem item, GalvazoLookUpClass owner)
        {
            mItem = item;
            OwnerLookUpClass = owner;
        }

        public int ID { get { return mItem.index; } }
        public string Name { get { return Convert.ToString(mItem.lookup_value); } }
        public string Description { get { return mItem.description; } }
        public string Image { get { return string.Empty; } }
        /// <summary>
        /// Set once, by the constructor.
        /// </summary>
        public IGalvazoLookUpClass OwnerLookUpClass { get; }
        public override string ToString() { return Name; }
    }
}
