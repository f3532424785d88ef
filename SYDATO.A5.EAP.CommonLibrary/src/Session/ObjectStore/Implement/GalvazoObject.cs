/*
 * Finds related objects by scanning every relation class in the session metadata and keeping those
 * whose A or B class this object's class is a ChildOf. For each match it asks the raw object for
 * its related objects under that role name, and keeps only links of that relation class. Every
 * public retrieval funnels into Related, then into a collection keyed by the related object's or
 * the link's ObjectKey. QueryDown walks the links breadth-first from this object's end A, building
 * a tree of GalvazoStructureNode. New links are made through ObjectStore and inserted at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Interop.EAPLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>A stored object that can be linked to others and asked for its related objects by role.</summary>
    [Serializable]
    public class GalvazoObject : GalvazoObjectBase, IGalvazoObject
    {
        public GalvazoObject(ICxOtlObject RawObject) : base(RawObject) { }

        public GalvazoObject(short ClassID, int ObjectID) : base(ClassID, ObjectID, false) { }

        /// <summary>
        /// This hides the base property and returns the same object typed as ICxOtlObject.
        /// </summary>
        public new ICxOtlObject RawObject { get { return (ICxOtlObject)base.RawObject; } }

        public IGalvazoClass RefClass { get { return RawClass as IGalvazoClass; } }

        /// <summary>
        /// This is null whenever RawClass is not an IGalvazoClass.
        /// </summary>
        IGalvazoClass IGalvazoObject.RawClass { get { return RefClass; } }

        /// <summary>
        /// Only links with the current node at end A are followed. The visited set starts with this
        /// object's key, so a path back to the root or a second link to a known object adds
        /// nothing. Nodes of the target class below the root stay in the tree but are not expanded.
        /// An unknown class name gives a null target, and then nothing stops expansion.
        /// </summary>
        public IGalvazoObjectNode QueryDown(string className, bool recursive, bool subClasses)
        {
            IGalvazoClassBase target = EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByName(className);
            GalvazoStructureNode root = new GalvazoStructureNode(this, null);
            HashSet<string> visited = new HashSet<string> { ObjectKey };
            Queue<GalvazoStructureNode> queue = new Queue<GalvazoStructureNode>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                GalvazoStructureNode node = queue.Dequeue();
                IGalvazoObject entity = node.Entity as IGalvazoObject;
                // The root is always expanded, even when it belongs to the target class itself.
                if (entity == null || (node != root && IsOfClass(entity, target, subClasses))) continue;
                foreach (IGalvazoLinkObject link in entity.RetrieveAllLinks())
                {
                    if (link.RoleAObject == null || link.RoleAObject.ObjectKey != entity.ObjectKey || link.RoleBObject == null || !visited.Add(link.RoleBObject.ObjectKey)) continue;
                    GalvazoStructureNode child = new GalvazoStructureNode(link.RoleBObject, link);
                    node.Children.Add(child);
                    // The root's children are always queued. With recursive false their own
                    // children are still attached but never expanded, so root→A→B→C yields the
                    // tree root, A, B.
                    if (recursive || node == root) queue.Enqueue(child);
                }
            }
            return root;
        }

        /// <summary>
        /// A null target never matches; an equal class id always does; with subClasses a ChildOf
        /// match also counts.
        /// </summary>
        private static bool IsOfClass(IGalvazoObject entity, IGalvazoClassBase target, bool subClasses)
        {
            if (target == null) return false;
            if (entity.ClassId == target.ClassId) return true;
            return subClasses && entity.RefClass != null && entity.RefClass.ChildOf(target.ClassId);
        }

        private IGalvazoLinkObject NewLink(short LinkClassId, IGalvazoObject RoleAObject, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> LinkAttributes)
        {
            // The link is inserted here, so it is already stored by the time the caller gets it.
            IGalvazoLinkObject link = ObjectStore.NewOneLevelLink((short)LinkClassId, RoleAObject, RoleBObject, LinkAttributes);
            link.Insert();
            return link;
        }

        /// <summary>Links the given object (end A) to this one (end B).</summary>
        public IGalvazoLinkObject LinkToRoleAObject(short LinkClassId, IGalvazoObject RoleAObject, List<IGalvazoObjectProperty> LinkAttributes)
        {
            return NewLink(LinkClassId, RoleAObject, this, LinkAttributes);
        }

        public IGalvazoLinkObject LinkToRoleAObject(IGalvazoObject RoleAObject, List<IGalvazoObjectProperty> LinkAttributes)
        {
            // The link class is looked up from the given object's class to this one; when no link
            // class joins them, a GalvazoException is thrown.
            var link = EAPLibEngine.Instance.CurSession.MetaInfo.GetLinkClass(RoleAObject.ClassId, ClassId);
            if (link == null) throw new GalvazoException(string.Format("No link class joins {0} to {1}.", RoleAObject.ClassName, ClassName));
            return LinkToRoleAObject(link.ClassId, RoleAObject, LinkAttributes);
        }

        /// <summary>Links this object (end A) to the given one (end B).</summary>
        public IGalvazoLinkObject LinkToRoleBObject(short LinkClassId, IGalvazoObject RoleBObject, List<IGalvazoObjectProperty> LinkAttributes)
        {
            return NewLink(LinkClassId, this, RoleBObject, LinkAttributes);
        }

        /// <summary>
        /// The objects related through links where this object is at end A (thisAtA true), end B
        /// (false) or either (null), optionally for one role name (the role of this object's end)
        /// and one related class with its subclasses.
        /// </summary>
        private List<IGalvazoCompositeObject> Related(bool? thisAtA, string roleName, IGalvazoQueryCondition condition)
        {
            var result = new List<IGalvazoCompositeObject>();
            var own = RefClass;
            foreach (var link in EAPLibEngine.Instance.CurSession.MetaInfo.AllRelationClasses)
            {
                // thisAtA != false covers both true and null. When a class is linked to itself
                // both checks below can match, so a call with null can report one link twice, once
                // per direction. roleName is compared with the role of this object's end.
                if (thisAtA != false && own.ChildOf(link.ClassA.ClassId) && (roleName == null || link.RoleAName == roleName))
                    result.AddRange(ByRole(link, link.RoleAName, EnumCompositeTypes.RoleAToRoleB));
                if (thisAtA != true && own.ChildOf(link.ClassB.ClassId) && (roleName == null || link.RoleBName == roleName))
                    result.AddRange(ByRole(link, link.RoleBName, EnumCompositeTypes.RoleBToRoleA));
            }
            // A QueriedClassID of 0 applies no class filter; otherwise the related object's class
            // must be ChildOf that id.
            if (condition != null && condition.QueriedClassID != 0)
                result = result.Where(c => ((IGalvazoClass)c.RelatedOject.RefClass).ChildOf(condition.QueriedClassID)).ToList();
            return result;
        }

        /// <summary>
        /// query_role returns two parallel arrays, a link and its related object at the same index.
        /// Rows whose link belongs to another link class are skipped, so each relation class yields
        /// only its own links. The method runs lazily when AddRange enumerates it.
        /// </summary>
        private IEnumerable<IGalvazoCompositeObject> ByRole(IGalvazoLinkClass link, string role, EnumCompositeTypes type)
        {
            object rels, objs;
            RawObject.query_role(role).get_related_object(out rels, out objs);
            var links = (object[])rels;
            var objects = (object[])objs;
            for (int i = 0; i < links.Length; i++)
            {
                var linkObject = (IGalvazoLinkObject)SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)links[i]);
                if (linkObject.ClassId != link.ClassId) continue;
                yield return new GalvazoCompositeObject(linkObject, (IGalvazoObject)SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)objects[i]), role, type);
            }
        }

        private static IGalvazoReadOnlyCollection<IGalvazoObject> Objects(IEnumerable<IGalvazoCompositeObject> composites)
        {
            var collection = new GalvazoReadOnlyCollection<IGalvazoObject>();
            // Objects keys entries by the related object and Composites by the link. One object
            // reached through two links therefore gives two composites but shares one key in
            // Objects.
            foreach (var c in composites) collection.Add(c.RelatedOject.ObjectKey, c.RelatedOject);
            return collection;
        }

        private static IGalvazoReadOnlyCollection<IGalvazoCompositeObject> Composites(IEnumerable<IGalvazoCompositeObject> composites)
        {
            var collection = new GalvazoReadOnlyCollection<IGalvazoCompositeObject>();
            foreach (var c in composites) collection.Add(c.LinkObject.ObjectKey, c);
            return collection;
        }

        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRelations(IGalvazoQueryCondition QueryCondition) { return Objects(Related(null, null, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRelationAndLinks(IGalvazoQueryCondition QueryCondition) { return Composites(Related(null, null, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRoleARelations(IGalvazoQueryCondition QueryCondition) { return Objects(Related(true, null, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleARelationAndLinks(IGalvazoQueryCondition QueryCondition) { return Composites(Related(true, null, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRoleBRelations(IGalvazoQueryCondition QueryCondition) { return Objects(Related(false, null, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleBRelationAndLinks(IGalvazoQueryCondition QueryCondition) { return Composites(Related(false, null, QueryCondition)); }
        /// <summary>
        /// This overload filters by role name in either direction, unlike the overload above, which
        /// fixes this object at end B.
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRoleBRelationAndLinks(string AsRoleName, IGalvazoQueryCondition QueryCondition) { return Composites(Related(null, AsRoleName, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveRelationsByRoleName(string RoleName, IGalvazoQueryCondition QueryCondition) { return Objects(Related(null, RoleName, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveRelationAndLinksByRoleName(string RoleName, IGalvazoQueryCondition QueryCondition) { return Composites(Related(null, RoleName, QueryCondition)); }
        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveDirectChildren(string rolename) { return Objects(Related(null, rolename, null)); }

        /// <summary>The condition, when given, names the class the related objects must belong to (as "@ROLEB_CLASS_NAME = Class" too).</summary>
        private IGalvazoQueryCondition ClassCondition(string condition)
        {
            if (string.IsNullOrEmpty(condition)) return null;
            // Only the text after the last '=' is used, so "@ROLEB_CLASS_NAME = Part" gives
            // "Part". Text with no '=' is used whole, after trimming.
            condition = condition.Substring(condition.LastIndexOf('=') + 1).Trim();
            var cls = EAPLibEngine.Instance.CurSession.MetaInfo.GetClassByName(condition);
            if (cls == null) throw new GalvazoException("Unknown class " + condition);
            var queryCondition = ObjectStore.NewQueryCondition();
            queryCondition.QueriedClassID = cls.ClassId;
            return queryCondition;
        }

        public IGalvazoReadOnlyCollection<IGalvazoObject> RetrieveAssociatedObjects(string rolename, string condition) { return Objects(Related(null, rolename, ClassCondition(condition))); }
        public IGalvazoReadOnlyCollection<IGalvazoCompositeObject> RetrieveAssociatedObjectsAndLinks(string rolename, string condition) { return Composites(Related(null, rolename, ClassCondition(condition))); }

        public IGalvazoReadOnlyCollection<IGalvazoLinkObject> RetrieveAllLinks()
        {
            var links = new GalvazoReadOnlyCollection<IGalvazoLinkObject>();
            // This collects every link in either direction, keyed by the link's ObjectKey.
            foreach (var c in Related(null, null, null)) links.Add(c.LinkObject.ObjectKey, c.LinkObject);
            return links;
        }

        public IGalvazoReadOnlyCollection<IGalvazoLinkObject> GetAllChildLinks()
        {
            var links = new GalvazoReadOnlyCollection<IGalvazoLinkObject>();
            // Only links with this object at end A are collected.
            foreach (var c in Related(true, null, null)) links.Add(c.LinkObject.ObjectKey, c.LinkObject);
            return links;
        }

        /// <summary>The server keeps no sign-offs (it has no workflow), so there is no signature to put on the file.</summary>
        public void DrawingSignature(string filename) { }
    }

    /// <summary>A link together with the object at its other end.</summary>
    internal class GalvazoCompositeObject : IGalvazoCompositeObject
    {
        /// <summary>
        /// The id and class properties below are read from the held link and object on each access.
        /// </summary>
        public GalvazoCompositeObject(IGalvazoLinkObject link, IGalvazoObject related, string role, EnumCompositeTypes type)
        {
            LinkObject = link;
            RelatedOject = related;
            RelatedRoleName = role;
            CompositeType = type;
        }

        public short LinkClassID { get { return LinkObject.ClassId; } }
        public int LinkObjectID { get { return LinkObject.ObjectId; } }
        public IGalvazoLinkObject LinkObject { get; }
        public short RelatedClassID { get { return RelatedOject.ClassId; } }
        public int RelatedObjectID { get { return RelatedOject.ObjectId; } }
        public string RelatedRoleName { get; }
        public IGalvazoObject RelatedOject { get; }
        public EnumCompositeTypes CompositeType { get; }
    }

    /// <summary>A node of an object graph from the server.</summary>
    internal class GalvazoObjectNode : IGalvazoObjectNode
    {
        public GalvazoObjectNode(CxOtlObjectGraphNode node)
        {
            // A null contained object or link, or one whose wrapper is not of the expected type,
            // becomes null.
            Entity = node.contained_object == null ? null : SessionGlobal.GetGalvazoObject(node.contained_object) as IGalvazoObject;
            Link = node.contained_link == null ? null : SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)node.contained_link) as IGalvazoLinkObject;
        }

        public IGalvazoObject Entity { get; }
        public IGalvazoLinkObject Link { get; }

        /// <summary>A node of a server graph carries no nodes below it.</summary>
        public IEnumerable<IGalvazoObjectNode> GetLeafNodes(Func<IGalvazoObjectNode, bool> condition) { return new IGalvazoObjectNode[0]; }
    }

    /// <summary>A node of the structure IGalvazoObject.QueryDown walks: the object, its link and the nodes below it.</summary>
    internal class GalvazoStructureNode : IGalvazoObjectNode
    {
        public GalvazoStructureNode(IGalvazoObject entity, IGalvazoLinkObject link)
        {
            Entity = entity;
            Link = link;
            Children = new List<GalvazoStructureNode>();
        }

        public IGalvazoObject Entity { get; }
        public IGalvazoLinkObject Link { get; }
        public List<GalvazoStructureNode> Children { get; }

        /// <summary>
        /// Depth-first and lazy. Only descendants with no children are tested against the
        /// condition, and neither this node nor inner nodes are ever returned. For children A (with
        /// B, C) and D, it yields B, C, D when all pass. A node with no children yields nothing.
        /// </summary>
        public IEnumerable<IGalvazoObjectNode> GetLeafNodes(Func<IGalvazoObjectNode, bool> condition)
        {
            foreach (GalvazoStructureNode child in Children)
            {
                if (child.Children.Count == 0)
                {
                    if (condition(child)) yield return child;
                }
                else
                {
                    foreach (IGalvazoObjectNode leaf in child.GetLeafNodes(condition)) yield return leaf;
                }
            }
        }
    }
}
