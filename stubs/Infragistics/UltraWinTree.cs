// Stand-in for the Infragistics WinForms controls (Infragistics.Win.UltraWinTree): a tree built on
// the WinForms TreeView. Each UltraTreeNode keeps a WinForms TreeNode that the hosted TreeView
// shows; hidden nodes are taken out of the TreeView and put back at their place; a node that must
// show an expansion sign without children gets an empty placeholder child until it is expanded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
    public enum ShowExpansionIndicator
    {
        Default,
        Always,
        Never,
        CheckOnExpand
    }

    public enum SelectType
    {
        Default,
        None,
        Single,
        Extended
    }

    public enum NodeDoubleClickAction
    {
        Default,
        ToggleExpansion,
        None
    }

    public enum UltraTreeDisplayStyle
    {
        Default,
        WindowsVista
    }

    /// <summary>Settings of the tree or of one node; a node's Default values follow the tree's.</summary>
    public class Override
    {
        private readonly Appearance nodeAppearance = new Appearance();
        private ShowExpansionIndicator showExpansionIndicator;

        internal event EventHandler Changed;

        public Override()
        {
            nodeAppearance.Changed += delegate { OnChanged(); };
        }

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }

        public ShowExpansionIndicator ShowExpansionIndicator
        {
            get { return showExpansionIndicator; }
            set { showExpansionIndicator = value; OnChanged(); }
        }

        public SelectType SelectionType { get; set; }

        /// <summary>
        /// Only stored and read nowhere in this stub, so the TreeView keeps its own double-click
        /// expand and collapse for every value; the library's tree follows this setting, and None
        /// stops a double click from changing expansion.
        /// </summary>
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }

        public Appearance NodeAppearance
        {
            get { return nodeAppearance; }
        }

        /// <summary>
        /// Only stored in this stub, so no extra space is added above a node; the library's tree
        /// puts this many pixels before the node.
        /// </summary>
        public int NodeSpacingBefore { get; set; }

        /// <summary>
        /// Only stored in this stub, so nodes are not highlighted under the mouse; the library's
        /// tree does this when the setting is True.
        /// </summary>
        public DefaultableBoolean HotTracking { get; set; }

        /// <summary>The editor for the node text; stored, the TreeView edits plain text.</summary>
        public object Editor { get; set; }

        public UIElementBorderStyle BorderStyleNode { get; set; }

        /// <summary>Stored; the TreeView shows node text on one line.</summary>
        public DefaultableBoolean Multiline { get; set; }

        /// <summary>The row height; only the tree's own setting reaches the TreeView.</summary>
        public int ItemHeight { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node)
        {
            TreeNode = node;
        }

        public UltraTreeNode TreeNode { get; private set; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections)
        {
            NewSelections = newSelections;
        }

        public SelectedNodesCollection NewSelections { get; private set; }
    }

    /// <summary>Raised after bound data filled a node collection; the tree here is never data bound.</summary>
    public class AfterDataNodesCollectionPopulatedEventArgs : EventArgs
    {
    }

    public class SelectedNodesCollection : IEnumerable
    {
        private readonly List<UltraTreeNode> nodes;

        internal SelectedNodesCollection(IEnumerable<UltraTreeNode> nodes)
        {
            this.nodes = new List<UltraTreeNode>(nodes);
        }

        internal List<UltraTreeNode> Nodes
        {
            get { return nodes; }
        }

        public int Count
        {
            get { return nodes.Count; }
        }

        public UltraTreeNode this[int index]
        {
            get { return nodes[index]; }
        }

        public void CopyTo(UltraTreeNode[] array, int index)
        {
            nodes.CopyTo(array, index);
        }

        public IEnumerator GetEnumerator()
        {
            return nodes.GetEnumerator();
        }
    }

    /// <summary>The whole row of a node.</summary>
    public class TreeNodeUIElement : UIElement
    {
        public TreeNodeUIElement(UIElement parent, Rectangle rect, UltraTreeNode node) : base(parent, rect, node)
        {
            Node = node;
        }

        public UltraTreeNode Node { get; private set; }
    }

    /// <summary>The part of a node's row that selects it when clicked: its image and text.</summary>
    public class NodeSelectableAreaUIElement : UIElement
    {
        public NodeSelectableAreaUIElement(UIElement parent, Rectangle rect, UltraTreeNode node) : base(parent, rect, node)
        {
            Node = node;
        }

        public UltraTreeNode Node { get; private set; }
    }

    public class NodeTextUIElement : UIElement
    {
        public NodeTextUIElement(UIElement parent, Rectangle rect) : base(parent, rect, null)
        {
        }
    }

    public class TreeNodesCollection : KeyedSubObjectsCollectionBase
    {
        private readonly UltraTree tree;
        private readonly UltraTreeNode parentNode;

        internal TreeNodesCollection(UltraTree tree, UltraTreeNode parentNode)
        {
            this.tree = tree;
            this.parentNode = parentNode;
        }

        internal UltraTree Tree
        {
            get { return parentNode != null ? parentNode.Control : tree; }
        }

        internal UltraTreeNode ParentNode
        {
            get { return parentNode; }
        }

        internal TreeNodeCollection InnerNodes
        {
            get { return parentNode != null ? parentNode.Inner.Nodes : tree.InnerTree.Nodes; }
        }

        public UltraTreeNode this[int index]
        {
            get { return (UltraTreeNode)List[index]; }
        }

        public UltraTreeNode this[string key]
        {
            get { return (UltraTreeNode)ItemByKey(key); }
        }

        public UltraTreeNode GetItem(int index)
        {
            return this[index];
        }

        /// <summary>The nodes in order, typed (a copy, so the loop may remove them).</summary>
        public new IEnumerator<UltraTreeNode> GetEnumerator()
        {
            return List.Cast<UltraTreeNode>().ToList().GetEnumerator();
        }

        public bool Contains(UltraTreeNode node)
        {
            return List.Contains(node);
        }

        public int IndexOf(UltraTreeNode node)
        {
            return List.IndexOf(node);
        }

        public UltraTreeNode Add(string key, string text)
        {
            UltraTreeNode node = new UltraTreeNode(key, text);
            Add(node);
            return node;
        }

        public UltraTreeNode Add(string text)
        {
            return Add(null, text);
        }

        public void Add(UltraTreeNode node)
        {
            Insert(Count, node);
        }

        public void AddRange(UltraTreeNode[] nodes)
        {
            foreach (UltraTreeNode node in nodes)
                Add(node);
        }

        public void Insert(int index, UltraTreeNode node)
        {
            if (node.ParentCollection != null)
                node.ParentCollection.Remove(node);
            node.ParentCollection = this;
            if (parentNode != null)
                parentNode.RemovePlaceholder();
            InternalInsert(index, node);
            node.ShowInner();
            node.Apply();
        }

        public void Remove(UltraTreeNode node)
        {
            if (!List.Contains(node))
                return;
            node.HideInner();
            node.ParentCollection = null;
            InternalRemove(node);
            if (parentNode != null)
                parentNode.UpdatePlaceholder();
        }

        public void RemoveAt(int index)
        {
            Remove(this[index]);
        }

        public void Clear()
        {
            foreach (UltraTreeNode node in List.ToArray())
                Remove((UltraTreeNode)node);
        }

        /// <summary>The place of the node among its siblings that the TreeView shows.</summary>
        internal int VisibleIndexOf(UltraTreeNode node)
        {
            int index = 0;
            foreach (UltraTreeNode each in List)
            {
                if (each == node)
                    break;
                if (each.Visible)
                    index++;
            }
            return index;
        }
    }

    public class UltraTreeNode : KeyedSubObjectBase
    {
        private readonly Override nodeOverride = new Override();
        private readonly TreeNodesCollection nodes;
        private readonly List<object> leftImages = new List<object>();
        private readonly ArrayList rightImages = new ArrayList();
        private bool visible = true;
        private bool selected;
        private bool expandedOnce;
        private TreeNode placeholder;

        public UltraTreeNode()
        {
            Inner = new TreeNode();
            Inner.Tag = this;
            nodes = new TreeNodesCollection(null, this);
            nodeOverride.Changed += delegate { Apply(); };
        }

        public UltraTreeNode(string key, string text) : this()
        {
            Key = key;
            Text = text;
        }

        internal TreeNode Inner { get; private set; }

        internal TreeNodesCollection ParentCollection { get; set; }

        /// <summary>The collection the node is in; null while it is in none.</summary>
        public TreeNodesCollection ParentNodesCollection
        {
            get { return ParentCollection; }
        }

        public bool HasNodes
        {
            get { return nodes.Count > 0; }
        }

        /// <summary>Whether the node shows an expansion indicator: it has children, or its setting asks for one.</summary>
        public bool HasExpansionIndicator
        {
            get { return nodes.Count > 0 || placeholder != null; }
        }

        /// <summary>Whether the node sits in the tree's own Nodes.</summary>
        public bool IsRootLevelNode
        {
            get { return ParentCollection != null && ParentCollection.ParentNode == null; }
        }

        public string Text
        {
            get { return Inner.Text; }
            set { Inner.Text = value; }
        }

        public object DataKey { get; set; }

        public TreeNodesCollection Nodes
        {
            get { return nodes; }
        }

        public UltraTreeNode Parent
        {
            get { return ParentCollection == null ? null : ParentCollection.ParentNode; }
        }

        public UltraTreeNode RootNode
        {
            get
            {
                UltraTreeNode node = this;
                while (node.Parent != null)
                    node = node.Parent;
                return node;
            }
        }

        /// <summary>The tree that shows the node; null while it is in no tree.</summary>
        public UltraTree Control
        {
            get { return ParentCollection == null ? null : ParentCollection.Tree; }
        }

        public int Index
        {
            get { return ParentCollection == null ? -1 : ParentCollection.IndexOf(this); }
        }

        public Override Override
        {
            get { return nodeOverride; }
        }

        /// <summary>Further images shown before the text; the first is shown when NodeAppearance has none.</summary>
        public IList LeftImages
        {
            get { return new ImageList(this, leftImages); }
        }

        /// <summary>Images after the text; kept, the TreeView shows one image per node.</summary>
        public IList RightImages
        {
            get { return rightImages; }
        }

        public bool Expanded
        {
            get { return Inner.IsExpanded; }
            set
            {
                UltraTree tree = Control;
                // A node with nothing under it yet is expanded too: the tree hears of it, as it
                // would of any expansion, and may load the node's children then.
                if (value && tree != null && Inner.Nodes.Count == 0 && !Inner.IsExpanded)
                    tree.ExpandEmpty(this);
                else if (value)
                    Inner.Expand();
                else
                    Inner.Collapse();
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value)
                    return;
                visible = value;
                if (value)
                    ShowInner();
                else
                    HideInner();
            }
        }

        /// <summary>
        /// Only stored in this stub, so a node set to false still looks and acts enabled; the
        /// library's tree draws a disabled node as disabled.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public bool Selected
        {
            get { return selected; }
            set
            {
                UltraTree tree = Control;
                if (tree == null)
                    selected = value;
                else
                    tree.SetSelected(this, value, tree.SelectTypeOf(this) == SelectType.Extended);
            }
        }

        internal void MarkSelected(bool value)
        {
            selected = value;
            Inner.BackColor = value ? SystemColors.Highlight : nodeOverride.NodeAppearance.BackColor;
            Inner.ForeColor = value ? SystemColors.HighlightText : nodeOverride.NodeAppearance.ForeColor;
        }

        /// <summary>The node's row and its parts while the node is on screen; null otherwise.</summary>
        public TreeNodeUIElement UIElement
        {
            get
            {
                UltraTree tree = Control;
                return tree == null ? null : tree.ElementOf(this);
            }
        }

        public void BringIntoView()
        {
            Inner.EnsureVisible();
        }

        public void Remove()
        {
            if (ParentCollection != null)
                ParentCollection.Remove(this);
        }

        public void BeginEdit()
        {
            UltraTree tree = Control;
            if (tree == null)
                return;
            tree.InnerTree.LabelEdit = true;
            Inner.BeginEdit();
        }

        /// <summary>Fills in the appearance values the node, then the tree, set.</summary>
        public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
        {
            nodeOverride.NodeAppearance.MergeInto(ref appearance);
            UltraTree tree = Control;
            if (tree != null)
                tree.Override.NodeAppearance.MergeInto(ref appearance);
        }

        internal ShowExpansionIndicator ExpansionIndicator
        {
            get
            {
                UltraTree tree = Control;
                if (nodeOverride.ShowExpansionIndicator != ShowExpansionIndicator.Default || tree == null)
                    return nodeOverride.ShowExpansionIndicator;
                return tree.Override.ShowExpansionIndicator;
            }
        }

        internal void ShowInner()
        {
            if (!visible || ParentCollection == null || Inner.TreeView != null || Inner.Parent != null)
                return;
            ParentCollection.InnerNodes.Insert(ParentCollection.VisibleIndexOf(this), Inner);
        }

        internal void HideInner()
        {
            if (Inner.Parent != null || Inner.TreeView != null)
                Inner.Remove();
        }

        /// <summary>Puts the node's colours, font and image on the TreeView node and its placeholder in order.</summary>
        internal void Apply()
        {
            Appearance appearance = nodeOverride.NodeAppearance;
            if (!selected)
            {
                Inner.ForeColor = appearance.ForeColor;
                Inner.BackColor = appearance.BackColor;
            }
            UltraTree tree = Control;
            if (tree != null)
            {
                object image = appearance.Image ?? (leftImages.Count > 0 ? leftImages[0] : null);
                string key = tree.ImageKeyOf(image as Image);
                Inner.ImageKey = key;
                Inner.SelectedImageKey = key;
            }
            UpdatePlaceholder();
        }

        internal void UpdatePlaceholder()
        {
            ShowExpansionIndicator indicator = ExpansionIndicator;
            bool wanted = nodes.Count == 0 && !Inner.IsExpanded
                && (indicator == ShowExpansionIndicator.Always || (indicator == ShowExpansionIndicator.CheckOnExpand && !expandedOnce));
            if (wanted && placeholder == null)
            {
                placeholder = new TreeNode();
                Inner.Nodes.Add(placeholder);
            }
            else if (!wanted)
            {
                RemovePlaceholder();
            }
        }

        internal void RemovePlaceholder()
        {
            if (placeholder != null)
            {
                placeholder.Remove();
                placeholder = null;
            }
        }

        internal void OnExpanding()
        {
            expandedOnce = true;
        }

        /// <summary>The left images; changing them shows the change.</summary>
        private class ImageList : CollectionBase
        {
            private readonly UltraTreeNode node;

            public ImageList(UltraTreeNode node, List<object> images)
            {
                this.node = node;
                foreach (object image in images)
                    InnerList.Add(image);
            }

            protected override void OnClearComplete()
            {
                node.leftImages.Clear();
                node.Apply();
            }

            protected override void OnInsertComplete(int index, object value)
            {
                node.leftImages.Insert(index, value);
                node.Apply();
            }

            protected override void OnRemoveComplete(int index, object value)
            {
                node.leftImages.RemoveAt(index);
                node.Apply();
            }
        }
    }

    /// <summary>The TreeView the UltraTree shows its nodes in; draws node text itself when the tree has a draw filter.</summary>
    internal class HostTreeView : TreeView
    {
        public HostTreeView()
        {
            HideSelection = false;
        }
    }

    public class UltraTree : UltraControlBase
    {
        private readonly HostTreeView tree;
        private readonly TreeNodesCollection nodes;
        private Override treeOverride;
        private readonly List<UltraTreeNode> selectedNodes = new List<UltraTreeNode>();
        private readonly ConditionalWeakTable<Image, string> imageKeys = new ConditionalWeakTable<Image, string>();
        private IUIElementDrawFilter drawFilter;
        private UIElement lastElement;

        public UltraTree() : this(new HostTreeView())
        {
        }

        private UltraTree(HostTreeView tree) : base(tree)
        {
            this.tree = tree;
            nodes = new TreeNodesCollection(this, null);
            Override = new Override();
            tree.BeforeExpand += OnInnerBeforeExpand;
            tree.AfterExpand += (s, e) => { if (e.Node.Tag is UltraTreeNode && !expandingEmpty) OnAfterExpand(new NodeEventArgs((UltraTreeNode)e.Node.Tag)); };
            tree.AfterCollapse += (s, e) =>
            {
                UltraTreeNode node = e.Node.Tag as UltraTreeNode;
                if (node == null)
                    return;
                node.UpdatePlaceholder();
                OnAfterCollapse(new NodeEventArgs(node));
            };
            tree.BeforeSelect += OnInnerBeforeSelect;
            tree.AfterSelect += OnInnerAfterSelect;
            tree.AfterLabelEdit += (s, e) =>
            {
                UltraTreeNode node = e.Node.Tag as UltraTreeNode;
                tree.LabelEdit = false;
                if (node == null || e.Label == null)
                    return;
                e.CancelEdit = true;
                node.Text = e.Label;
                OnAfterLabelEdit(new NodeEventArgs(node));
            };
            tree.DrawNode += OnInnerDrawNode;
        }

        internal TreeView InnerTree
        {
            get { return tree; }
        }

        public TreeNodesCollection Nodes
        {
            get { return nodes; }
        }

        /// <summary>The tree's settings; the nodes follow them where their own are Default.</summary>
        public Override Override
        {
            get { return treeOverride; }
            set
            {
                treeOverride = value;
                value.Changed += delegate { ApplyOverride(); };
                ApplyOverride();
            }
        }

        private void ApplyOverride()
        {
            if (treeOverride.ItemHeight > 0)
                tree.ItemHeight = treeOverride.ItemHeight;
            ApplyAll(nodes);
        }

        /// <summary>
        /// Only stored in this stub, so WindowsVista changes nothing on screen; the library's tree
        /// draws in that style when it is set.
        /// </summary>
        public UltraTreeDisplayStyle DisplayStyle { get; set; }

        public bool FullRowSelect
        {
            get { return tree.FullRowSelect; }
            set { tree.FullRowSelect = value; }
        }

        public bool HideSelection
        {
            get { return tree.HideSelection; }
            set { tree.HideSelection = value; }
        }

        public int Indent
        {
            get { return tree.Indent; }
            set { tree.Indent = value; }
        }

        /// <summary>
        /// Only stored in this stub, so this colour is not made transparent in node images; the
        /// library's tree does make it transparent.
        /// </summary>
        public Color ImageTransparentColor { get; set; }

        public Color NodeConnectorColor
        {
            get { return tree.LineColor; }
            set { tree.LineColor = value; }
        }

        /// <summary>With a draw filter the tree draws the node text itself and lets the filter draw over it.</summary>
        public IUIElementDrawFilter DrawFilter
        {
            get { return drawFilter; }
            set
            {
                drawFilter = value;
                tree.DrawMode = value == null ? TreeViewDrawMode.Normal : TreeViewDrawMode.OwnerDrawText;
            }
        }

        /// <summary>Stored; the TreeView lays out its own nodes.</summary>
        public IUIElementCreationFilter CreationFilter { get; set; }

        /// <summary>The node that has the focus (the TreeView's selected node).</summary>
        public UltraTreeNode ActiveNode
        {
            get { return tree.SelectedNode == null ? null : tree.SelectedNode.Tag as UltraTreeNode; }
            set { tree.SelectedNode = value == null ? null : value.Inner; }
        }

        public SelectedNodesCollection SelectedNodes
        {
            get { return new SelectedNodesCollection(selectedNodes); }
        }

        public void BeginUpdate()
        {
            tree.BeginUpdate();
        }

        public void EndUpdate()
        {
            tree.EndUpdate();
        }

        public void ExpandAll()
        {
            tree.ExpandAll();
        }

        internal SelectType SelectTypeOf(UltraTreeNode node)
        {
            SelectType type = node.Override.SelectionType != SelectType.Default ? node.Override.SelectionType : treeOverride.SelectionType;
            return type == SelectType.Default ? SelectType.Single : type;
        }

        /// <summary>Selects or unselects the node, keeping the other selected nodes when add is true.</summary>
        internal void SetSelected(UltraTreeNode node, bool value, bool add)
        {
            List<UltraTreeNode> selection = add || !value ? new List<UltraTreeNode>(selectedNodes) : new List<UltraTreeNode>();
            if (value && !selection.Contains(node))
                selection.Add(node);
            if (!value)
                selection.Remove(node);
            ChangeSelection(selection);
        }

        private bool ChangeSelection(List<UltraTreeNode> selection)
        {
            SelectedNodesCollection newSelections = new SelectedNodesCollection(selection);
            BeforeSelectEventArgs before = new BeforeSelectEventArgs(newSelections);
            OnBeforeSelect(before);
            if (before.Cancel)
                return false;
            foreach (UltraTreeNode old in selectedNodes)
                old.MarkSelected(false);
            selectedNodes.Clear();
            selectedNodes.AddRange(selection);
            foreach (UltraTreeNode node in selectedNodes)
                node.MarkSelected(true);
            OnAfterSelect(new SelectEventArgs(newSelections));
            return true;
        }

        private bool expandingEmpty;

        /// <summary>Expands a node that has no child nodes: BeforeExpand, then AfterExpand, around the inner expansion.</summary>
        internal void ExpandEmpty(UltraTreeNode node)
        {
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(node);
            OnBeforeExpand(args);
            if (args.Cancel)
                return;
            node.OnExpanding();
            node.RemovePlaceholder();
            expandingEmpty = true;
            try { node.Inner.Expand(); }
            finally { expandingEmpty = false; }
            OnAfterExpand(new NodeEventArgs(node));
        }

        private void OnInnerBeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            UltraTreeNode node = e.Node.Tag as UltraTreeNode;
            if (node == null || expandingEmpty)
                return;
            CancelableNodeEventArgs args = new CancelableNodeEventArgs(node);
            OnBeforeExpand(args);
            e.Cancel = args.Cancel;
            if (!args.Cancel)
            {
                node.OnExpanding();
                node.RemovePlaceholder();
            }
        }

        private void OnInnerBeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            if (!(e.Node.Tag is UltraTreeNode))
                e.Cancel = true;
        }

        /// <summary>A click makes the node active, and selects it unless its selection type is None (Ctrl adds with Extended).</summary>
        private void OnInnerAfterSelect(object sender, TreeViewEventArgs e)
        {
            UltraTreeNode node = e.Node.Tag as UltraTreeNode;
            if (node == null)
                return;
            if (e.Action != TreeViewAction.Unknown)
            {
                SelectType type = SelectTypeOf(node);
                if (type != SelectType.None)
                    SetSelected(node, true, type == SelectType.Extended && (ModifierKeys & Keys.Control) != 0);
            }
            OnAfterActivate(new NodeEventArgs(node));
        }

        private void OnInnerDrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            UltraTreeNode node = e.Node.Tag as UltraTreeNode;
            if (node == null || drawFilter == null || e.Bounds.IsEmpty)
            {
                e.DrawDefault = true;
                return;
            }
            Color back = node.Selected ? SystemColors.Highlight : e.Node.BackColor;
            Color fore = node.Selected ? SystemColors.HighlightText : (e.Node.ForeColor.IsEmpty ? ForeColor : e.Node.ForeColor);
            if (!back.IsEmpty)
            {
                using (Brush brush = new SolidBrush(back))
                    e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TreeNodeUIElement row = ElementOf(node, e.Bounds);
            List<UIElementDrawParams> parts = new List<UIElementDrawParams>();
            List<DrawPhase> partPhases = new List<DrawPhase>();
            foreach (UIElement part in new UIElement[] { row.ChildElements[0], row.ChildElements[0].ChildElements[0], row.ChildElements[0].ChildElements.Count > 1 ? row.ChildElements[0].ChildElements[1] : null })
            {
                if (part == null)
                    continue;
                UIElementDrawParams drawParams = new UIElementDrawParams(part, e.Graphics, part.Rect);
                DrawPhase phases = drawFilter.GetPhasesToFilter(ref drawParams);
                if ((phases & DrawPhase.BeforeDrawForeground) != 0)
                    drawFilter.DrawElement(DrawPhase.BeforeDrawForeground, ref drawParams);
                parts.Add(drawParams);
                partPhases.Add(phases);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, e.Node.NodeFont ?? Font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            for (int i = 0; i < parts.Count; i++)
            {
                UIElementDrawParams drawParams = parts[i];
                DrawPhase phases = partPhases[i];
                if ((phases & DrawPhase.AfterDrawForeground) != 0)
                    drawFilter.DrawElement(DrawPhase.AfterDrawForeground, ref drawParams);
                if ((phases & DrawPhase.AfterDrawElement) != 0)
                    drawFilter.DrawElement(DrawPhase.AfterDrawElement, ref drawParams);
            }
        }

        /// <summary>The element of the whole tree, with one TreeNodeUIElement for each node on screen.</summary>
        public override UIElement UIElement
        {
            get
            {
                UIElement root = new UIElement(null, ClientRectangle, this);
                for (TreeNode each = tree.TopNode; each != null && each.Bounds.Top < tree.ClientSize.Height; each = each.NextVisibleNode)
                {
                    if (each.Tag is UltraTreeNode)
                        BuildElement(root, (UltraTreeNode)each.Tag, each.Bounds);
                }
                return root;
            }
        }

        internal TreeNodeUIElement ElementOf(UltraTreeNode node)
        {
            if (node.Inner.TreeView != tree || !node.Inner.IsVisible)
                return null;
            return ElementOf(node, node.Inner.Bounds);
        }

        private TreeNodeUIElement ElementOf(UltraTreeNode node, Rectangle textBounds)
        {
            return BuildElement(new UIElement(null, ClientRectangle, this), node, textBounds);
        }

        /// <summary>Row, then selectable area (image and text), then text and image.</summary>
        private TreeNodeUIElement BuildElement(UIElement parent, UltraTreeNode node, Rectangle textBounds)
        {
            int imageWidth = tree.ImageList == null || string.IsNullOrEmpty(node.Inner.ImageKey) ? 0 : tree.ImageList.ImageSize.Width + 3;
            Rectangle row = new Rectangle(0, textBounds.Top, tree.ClientSize.Width, textBounds.Height);
            TreeNodeUIElement element = new TreeNodeUIElement(parent, row, node);
            Rectangle selectable = Rectangle.FromLTRB(textBounds.Left - imageWidth, textBounds.Top, textBounds.Right, textBounds.Bottom);
            NodeSelectableAreaUIElement area = new NodeSelectableAreaUIElement(element, selectable, node);
            new NodeTextUIElement(area, textBounds);
            if (imageWidth > 0)
                new ImageUIElement(area, new Rectangle(selectable.Left, textBounds.Top, imageWidth - 3, textBounds.Height));
            return element;
        }

        /// <summary>The ImageList key of the image, adding it the first time.</summary>
        internal string ImageKeyOf(Image image)
        {
            if (image == null)
                return null;
            string key;
            if (!imageKeys.TryGetValue(image, out key))
            {
                if (tree.ImageList == null)
                {
                    tree.ImageList = new System.Windows.Forms.ImageList();
                    tree.ImageList.ColorDepth = ColorDepth.Depth32Bit;
                }
                key = "i" + RuntimeHelpers.GetHashCode(image);
                imageKeys.Add(image, key);
                tree.ImageList.Images.Add(key, image);
            }
            return key;
        }

        private static void ApplyAll(TreeNodesCollection collection)
        {
            foreach (UltraTreeNode node in collection)
            {
                node.Apply();
                ApplyAll(node.Nodes);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            UIElement element = UIElement.ElementFromPoint(e.Location);
            if (element != null && (lastElement == null || element.GetType() != lastElement.GetType() || element.Context != lastElement.Context || element.Rect != lastElement.Rect))
                OnMouseEnterElement(new UIElementEventArgs(element));
            lastElement = element;
        }

        /// <summary>
        /// This method and the other On methods below have empty bodies in this stub and raise no
        /// events, so only a subclass that overrides them sees these moments; the library's tree
        /// raises its matching public events from them.
        /// </summary>
        protected virtual void OnAfterActivate(NodeEventArgs e)
        {
        }

        protected virtual void OnAfterExpand(NodeEventArgs e)
        {
        }

        protected virtual void OnAfterCollapse(NodeEventArgs e)
        {
        }

        protected virtual void OnBeforeExpand(CancelableNodeEventArgs e)
        {
        }

        protected virtual void OnAfterLabelEdit(NodeEventArgs e)
        {
        }

        protected virtual void OnBeforeSelect(BeforeSelectEventArgs e)
        {
        }

        protected virtual void OnAfterSelect(SelectEventArgs e)
        {
        }

        protected virtual void OnMouseEnterElement(UIElementEventArgs e)
        {
        }

        protected virtual void OnAfterDataNodesCollectionPopulated(AfterDataNodesCollectionPopulatedEventArgs e)
        {
        }
    }
}
