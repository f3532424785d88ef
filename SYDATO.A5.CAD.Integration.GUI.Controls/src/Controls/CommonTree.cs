using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Controls
{
    /// <summary>
    /// A tree node that shows one object (reached through Link, if any). Its children are loaded
    /// when it is first expanded.
    /// </summary>
    public class TreeNodeBase : UltraTreeNode
    {
        private bool loaded;

        public TreeNodeBase(IGalvazoObject entity, IGalvazoLinkObject link)
        {
            Entity = entity;
            Link = link;
            CanDragDrop = true;
            // The entity container's Delete raises LinkDeleteAfter on the deleted node's link and then refreshes the parent it left.
            if (link != null) link.OnObjectEvent += (s, e) => { if (e.EventType == EnumObjectEventTypes.LinkDeleteAfter) Remove(); };
            // A node without a link (a root folder) leaves on the DeleteAfter that the entity's Delete raises.
            else if (entity != null) entity.OnObjectEvent += (s, e) => { if (e.EventType == EnumObjectEventTypes.DeleteAfter) Remove(); };
        }

        public IGalvazoObject Entity { get; protected set; }

        public IGalvazoLinkObject Link { get; protected set; }

        public bool isRefNode { get; set; }

        /// <summary>The node may be dragged into the CAD program.</summary>
        public bool CanDragDrop { get; set; }

        public bool IsLoaded { get { return loaded; } }

        public virtual string LoadDisplayText() { return Entity == null ? string.Empty : Entity.Name; }

        public virtual Image LoadClassIcon() { return null; }

        public virtual string ClassInfo { get { return Entity == null ? string.Empty : Entity.ClassName; } }

        public virtual string ContextMenuPath { get { return string.Empty; } }

        /// <summary>The child nodes under this one; none by default.</summary>
        protected virtual IEnumerable<TreeNodeBase> CreateChildNodes() { return new TreeNodeBase[0]; }

        /// <summary>Shows the text and icon, and a placeholder child so the node can be expanded.</summary>
        public virtual void Display()
        {
            Text = LoadDisplayText();
            LeftImages.Clear();
            Image icon = null;
            try { icon = LoadClassIcon(); } catch { }
            if (icon != null) LeftImages.Add(icon);
            if (!loaded && Nodes.Count == 0 && HasChildren()) Nodes.Add(new UltraTreeNode());
        }

        protected virtual bool HasChildren() { return true; }

        /// <summary>Loads the child nodes (again when reload is true).</summary>
        public bool LoadChildren(bool reload)
        {
            if (loaded && !reload) return true;
            Nodes.Clear();
            foreach (TreeNodeBase child in CreateChildNodes())
            {
                Nodes.Add(child);
                child.Display();
            }
            loaded = true;
            return true;
        }

        /// <summary>Reads the object again and shows it and its loaded children anew.</summary>
        public virtual void Refresh()
        {
            if (Entity != null && Entity.Exists()) Entity.Refresh();
            Display();
            if (loaded) LoadChildren(true);
        }
    }

    /// <summary>A node of a configured tree: its children follow its NodeConfig's child nodes.</summary>
    public class CommonTreeNode : TreeNodeBase, IComparable<CommonTreeNode>
    {
        public CommonTreeNode(IGalvazoObject entity) : this(entity, null) { }

        public CommonTreeNode(IGalvazoObject entity, IGalvazoLinkObject link) : base(entity, link) { }

        public NodeConfig NodeConfig { get; set; }

        public CommonTree CommonTree { get { return Control as CommonTree; } }

        /// <summary>The node is reached through a reference link.</summary>
        public bool IsReference { get { return isRefNode || (Link != null && Link.IsReferenceLink() > 0); } }

        public override Image LoadClassIcon()
        {
            return CommonTree == null ? null : CommonTree.LoadClassIcon(this);
        }

        public override string ContextMenuPath
        {
            get { return CommonTree == null ? string.Empty : string.Format("/CM/Workbench/Pads/{0}/ContextMenu/{1}", CommonTree.TreeConfig.TreeName, Entity.ClassName); }
        }

        protected override bool HasChildren()
        {
            return NodeConfig != null && NodeConfig.Children.Count > 0 && (!IsReference || CommonTree == null || CommonTree.ExpandReferenceNode);
        }

        /// <summary>
        /// A root node (an object not yet stored) lists the stored objects of its class that have no
        /// parent; any other node lists the objects linked below it by each child node's link class.
        /// </summary>
        protected override IEnumerable<TreeNodeBase> CreateChildNodes()
        {
            List<TreeNodeBase> children = new List<TreeNodeBase>();
            if (NodeConfig == null) return children;
            if (Entity != null && !Entity.Exists())
            {
                foreach (IGalvazoObject root in EAPEntry.Instance.CurrentSession.ObjectStore.GetRootObject(NodeConfig.ClassName))
                    children.Add(new CommonTreeNode(root) { NodeConfig = NodeConfig });
                return children;
            }
            if (!HasChildren()) return children;
            IGalvazoReadOnlyCollection<IGalvazoLinkObject> links = Entity.RetrieveAllLinks();
            foreach (NodeConfig child in NodeConfig.Children)
            {
                foreach (IGalvazoLinkObject link in links)
                {
                    if (link.ClassName == child.LinkClassName && link.RoleAObject.ObjectKey == Entity.ObjectKey)
                        children.Add(new CommonTreeNode(link.RoleBObject, link) { NodeConfig = child.Target });
                }
            }
            children.Sort((a, b) => (a as CommonTreeNode).CompareTo(b as CommonTreeNode));
            return children;
        }

        public int CompareTo(CommonTreeNode other)
        {
            if (other == null) return -1;
            int byClass = string.Compare(Entity.ClassName, other.Entity.ClassName, StringComparison.Ordinal);
            return byClass != 0 ? byClass : string.Compare(Text ?? string.Empty, other.Text ?? string.Empty, StringComparison.CurrentCulture);
        }
    }

    /// <summary>
    /// A tree of objects laid out by a TreeConfig: its root nodes, then each node's children by
    /// the node configuration. Children load when a node is expanded; the selected node's object
    /// is handed on through SelectedNodeChanged.
    /// </summary>
    public class CommonTree : UltraTree
    {
        public CommonTree()
        {
            ExpandReferenceNode = true;
        }

        public TreeConfig TreeConfig { get; private set; }

        /// <summary>Nodes reached through a reference link may be expanded.</summary>
        public bool ExpandReferenceNode { get; set; }

        public TreeNodeBase SelectedNode { get { return SelectedNodes.Count > 0 ? SelectedNodes[0] as TreeNodeBase : null; } }

        public event EventHandler SelectedNodeChanged;

        /// <summary>The icon of a node's class.</summary>
        public virtual Image LoadClassIcon(CommonTreeNode node)
        {
            return UIHelper.Instance.IconManager.GetImage(node.Entity.ClassName);
        }

        /// <summary>Shows the roots of the named tree configuration.</summary>
        public void LoadTree(string treeName)
        {
            TreeConfig = UIHelper.Instance.GetTreeConfig(treeName);
            RefreshRootNodes();
        }

        public void RefreshRootNodes()
        {
            Nodes.Clear();
            if (TreeConfig == null) return;
            foreach (NodeConfig root in TreeConfig.Roots)
            {
                CommonTreeNode node = string.IsNullOrEmpty(root.Value) ? (CommonTreeNode)new SingleRootNode(root) : new RootNode(root, root.Value);
                Nodes.Add(node);
                node.Display();
            }
        }

        public void ReloadProductTree() { RefreshRootNodes(); }

        public void ReloadDocumentTree() { RefreshRootNodes(); }

        /// <summary>Reloads the selected node (or, with none, the roots).</summary>
        public void RefreshSelectedElement()
        {
            if (SelectedNode != null) SelectedNode.Refresh();
            else RefreshRootNodes();
        }

        protected override void OnBeforeExpand(CancelableNodeEventArgs e)
        {
            base.OnBeforeExpand(e);
            TreeNodeBase node = e.TreeNode as TreeNodeBase;
            if (node != null) node.LoadChildren(false);
        }

        protected override void OnAfterSelect(SelectEventArgs e)
        {
            base.OnAfterSelect(e);
            if (SelectedNodeChanged != null) SelectedNodeChanged(this, EventArgs.Empty);
        }
    }
}
