/*
 * Extends the Infragistics tree so nodes that implement ITreeNode load their children when first
 * expanded, and so each parent keeps expand, selection and text state for its children in its
 * ChildrenState dictionary. On right-click the code finds the node under the cursor and picks the
 * context menu registered for the node's type or a base type. It lets the node adjust each menu
 * item through GetMenuState, then shows the menu; item clicks go back to the active node by item
 * name. Selecting a node whose entity no longer exists can cancel the selection and remove the
 * node. Search and path-location helpers walk the node collections recursively, and the
 * constructor wires a drag-drop manager over this tree through WinTreeDragSource.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using System.Drawing;
using Infragistics.Win;
using System.Collections.Generic;
using System.Xml.Serialization;
using SYDATO.A5.LanguageHelper;

namespace SYDATO.A5.EAP.ObjectTree
{
    public class EAPObjectTree : UltraTree
    {
        /// <summary>
        /// Used by LocateNode to decide whether a node matches one segment of a split path; the
        /// string is that segment.
        /// </summary>
        public delegate bool CheckNodeIsMatchDelegate(UltraTreeNode node, string condition);

        /// <summary>
        /// Assigned once in the constructor and not read again in this class; the field keeps the
        /// manager referenced for the tree's lifetime.
        /// </summary>
        private DragDropManager dragManager = null;

        public EAPObjectTree()
        {
            InitializeComponent();
            // HighlightNode reads SearchText through the typed DrawFilter property below, so that
            // property depends on this filter being a TreeNodesDrawFilter.
            this.DrawFilter = new TreeNodesDrawFilter();
            this.CreationFilter = new ToolTipItemCreationFilter();
            this.BorderStyle = UIElementBorderStyle.None;
            this.DisplayStyle = UltraTreeDisplayStyle.WindowsVista;
            this.Override.SelectionType = SelectType.None;
            // 统一增加拖拽功能
            dragManager = new DragDropManager(new WinTreeDragSource(this));
        }

        /// <summary>
        /// Hides the base property with a typed one; the getter yields null if the base filter is
        /// of any other type.
        /// </summary>
        public TreeNodesDrawFilter DrawFilter
        {
            get { return base.DrawFilter as TreeNodesDrawFilter;}
            set { base.DrawFilter = value; }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
        }

        protected override void OnAfterDataNodesCollectionPopulated(AfterDataNodesCollectionPopulatedEventArgs e)
        {
            base.OnAfterDataNodesCollectionPopulated(e);
        }

        /// <summary>
        /// 装载下级
        /// </summary>
        protected override void OnBeforeExpand(CancelableNodeEventArgs e)
        {
            // Only ITreeNode nodes get loading, text and error handling; any other node goes
            // straight to the base handler.
            ITreeNode node = e.TreeNode as ITreeNode;
            if (null != node)
            {
                try
                {
                    node.IsError = false;
                    node.IsLoding = true;
                    e.TreeNode.Enabled = false;
                    // The text is kept in one field shared by all nodes, so it always holds the
                    // text of the node that started expanding most recently; OnAfterExpand and the
                    // failure paths restore from it.
                    prevnodetext = e.TreeNode.Text;
                    e.TreeNode.Text = prevnodetext + " (正在展开...)";
                    e.TreeNode.Enabled = false;
                    // A false return from LoadChildren is handled like an exception below: text
                    // restored, error flag set and the expand cancelled. On success the text keeps
                    // its loading suffix until OnAfterExpand puts it back.
                    if (!node.LoadChildren(false))
                    {
                        e.TreeNode.Text = prevnodetext;
                        node.IsLoding = false;
                        node.IsError = true;
                        e.Cancel = true;
                    }
                    e.TreeNode.Enabled = true;
                }
                catch
                {

                    e.TreeNode.Text = prevnodetext;
                    e.TreeNode.Enabled = true;
                    node.IsLoding = false;
                    node.IsError = true;
                    e.Cancel = true;
                }
            }

            // The base handler runs even when e.Cancel was set above, so it sees the cancellation.
            base.OnBeforeExpand(e);
        }

        private string prevnodetext;

        /// <summary>
        /// 展开节点
        /// </summary>
        protected override void OnAfterExpand(NodeEventArgs e)
        {
            ITreeNode node = e.TreeNode as ITreeNode;
            if (null != node)
            {
                node.IsLoding = false;
                // The text is restored before it is stored in the NodeState below, so the saved
                // Text never carries the loading suffix.
                e.TreeNode.Text = prevnodetext;
                e.TreeNode.Enabled = true;
                ITreeNode parentnode = e.TreeNode.Parent as ITreeNode;
                ITreeNode childnode = e.TreeNode as ITreeNode;
                if (parentnode != null && null != childnode)
                {
                    // Dictionary.Add throws on an existing key, so the old entry is removed first;
                    // together the two steps replace this child's state.
                    if (parentnode.ChildrenState.ContainsKey(childnode.ObjectKey))
                    {
                        parentnode.ChildrenState.Remove(childnode.ObjectKey);
                    }
                    NodeState ns = new NodeState();
                    ns.Expanded = e.TreeNode.Expanded;
                    ns.Selected = e.TreeNode.Selected;
                    ns.Text = e.TreeNode.Text;
                    parentnode.ChildrenState.Add(childnode.ObjectKey, ns);
                }
            }

            base.OnAfterExpand(e);
        }

        protected override void OnAfterCollapse(NodeEventArgs e)
        {
            ITreeNode node = e.TreeNode as ITreeNode;
            if (null != node)
            {
                ITreeNode parentnode = e.TreeNode.Parent as ITreeNode;
                ITreeNode childnode = e.TreeNode as ITreeNode;
                if (parentnode != null && null != childnode)
                {
                    if (parentnode.ChildrenState.ContainsKey(childnode.ObjectKey))
                    {
                        parentnode.ChildrenState.Remove(childnode.ObjectKey);
                    }
                    NodeState ns = new NodeState();
                    // Expanded is written as false outright rather than read from the node, since
                    // the node has just collapsed.
                    ns.Expanded = false;
                    ns.Selected = e.TreeNode.Selected;
                    ns.Text = e.TreeNode.Text;
                    parentnode.ChildrenState.Add(childnode.ObjectKey, ns);
                }
            }

            base.OnAfterCollapse(e);
        }

        protected override void OnAfterActivate(NodeEventArgs e)
        {
            ITreeNode node = e.TreeNode as ITreeNode;
            if (null != node)
            {
                ITreeNode parentnode = e.TreeNode.Parent as ITreeNode;
                ITreeNode childnode = e.TreeNode as ITreeNode;
                if (parentnode != null && null != childnode)
                {
                    // The loop clears Selected on each existing sibling entry and changes only
                    // NodeState values, not the dictionary, so enumerating Keys stays valid; the
                    // entry for this child is replaced only after the loop.
                    foreach (string key in parentnode.ChildrenState.Keys)
                    {
                        NodeState ns = parentnode.ChildrenState[key];
                        ns.Selected = false;
                    }
                    if (parentnode.ChildrenState.ContainsKey(childnode.ObjectKey))
                    {
                        parentnode.ChildrenState.Remove(childnode.ObjectKey);
                    }
                    NodeState state = new NodeState();
                    state.Expanded = e.TreeNode.Expanded;
                    // The activated child becomes the selected entry among its parent's recorded
                    // children.
                    state.Selected = true;
                    state.Text = e.TreeNode.Text;
                    parentnode.ChildrenState.Add(childnode.ObjectKey, state);
                }
            }
            base.OnAfterActivate(e);

        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            if (e.Button == MouseButtons.Right)
            {
                UIElement CurElement = base.UIElement.ElementFromPoint(e.Location);
                NodeSelectableAreaUIElement Nodeelement = null;
                // Walks up from the element under the cursor until it reaches the node's
                // selectable area. If the click was not on a node, the walk runs out at a null
                // parent and no menu is shown.
                while (Nodeelement == null)
                {
                    Nodeelement = CurElement as NodeSelectableAreaUIElement;
                    if (Nodeelement != null)
                        break;
                    if (CurElement == null)
                        break;
                    CurElement = CurElement.Parent;
                }
                if (Nodeelement != null)
                {
                    if ((Nodeelement.Node is TreeNodeBase) == true)
                    {
                        TreeNodeBase tn = Nodeelement.Node as TreeNodeBase;
                        // An entity that no longer exists and has a non-zero ObjectID gets a
                        // message and no menu; ObjectID 0 skips this check.
                        if ((tn != null) && (tn.Entity != null) && (tn.Entity.Exists() == false) && (tn.Entity.ObjectID != 0))
                        {
                            // 提示错误       
                            MessageBox.Show(LangHelper.GetString("UINoExitsObj"), LangHelper.GetString("GlobalEAP"));
                            return;         
                        }
                    }

                    ITreeNode inode = Nodeelement.Node as ITreeNode;
                    if (inode != null)
                    {
                        try
                        {
                            Nodeelement.Node.Selected = true;
                            base.ActiveNode = Nodeelement.Node;
                            Type T = null;
                            // An exact type match wins. Otherwise the first registered type the
                            // node's type can be assigned to is used, so when several base types
                            // are registered the choice follows dictionary enumeration order.
                            if (Menus.ContainsKey(inode.GetType()))
                            {
                                T = inode.GetType();
                            }
                            else
                            {
                                foreach (Type t in Menus.Keys)
                                {
                                    if (t.IsAssignableFrom(inode.GetType()))
                                    {
                                        T = t;
                                        break;
                                    }
                                }
                            }
                            if (null != T)
                            {
                                ContextMenuStrip m = Menus[T];
                                // Setting ActiveNode above matters: OnMenuItemClicked sends clicks
                                // to ActiveNode, not to this Tag.
                                m.Tag = inode;
                                RefreshMenuState(m.Items, ref inode);
                                // Converts the mouse position from tree client coordinates to
                                // screen coordinates, which Show expects.
                                Point pp = base.PointToScreen(new Point(e.X, e.Y));
                                m.Show(pp);
                            }
                        }
                        catch
                        {
                            // 异常暂不处理
                        }
                    }
                }
            }



        }

        private UltraTreeNode currentNode;

        private UltraTreeNode CurrentNode
        {
            get { return currentNode; }
            set { currentNode = value; }
        }

        protected override void OnBeforeSelect(BeforeSelectEventArgs e)
        {
            bool cancel = false;
            // Only the first new selection whose entity is gone and whose ObjectID is non-zero is
            // acted on, because of the break below.
            foreach (UltraTreeNode n in e.NewSelections)
            {
                TreeNodeBase tn = n as TreeNodeBase;

                if ((null != tn) && (null != tn.Entity))                
                {

                    bool isExists = tn.Entity.Exists();

                    if ((isExists == false) && (tn.Entity.ObjectID != 0))
                    {
                        // In a control named "ObjectTree" the stale node stays and the selection
                        // proceeds; in any other tree it is removed and the selection cancelled.
                        if (((Control)tn.Control).Name != "ObjectTree")
                        {
                            cancel = true;
                            tn.Remove();
                        }
                        break;
                    }
                }
            }
            e.Cancel = cancel;
            base.OnBeforeSelect(e);
        }

        protected override void OnAfterSelect(SelectEventArgs e)
        {
            // The base selection runs first, then each newly selected TreeNodeBase is told it was
            // selected.
            base.OnAfterSelect(e);
            foreach (UltraTreeNode n in e.NewSelections)
            {
                TreeNodeBase node = n as TreeNodeBase;
                if (null != node)
                {
                    node.OnAfterNodeSelect();
                }
            }
        }

        /// <summary>
        /// Recursive: for each item, the node receives the current text, enabled and visible values
        /// by reference and may change them or the item itself. The results are written back, and
        /// the same is then done for the drop-down items of each ToolStripMenuItem.
        /// </summary>
        private void RefreshMenuState(ToolStripItemCollection items, ref ITreeNode node)
        {
            foreach (object o in items)
            {
                ToolStripItem m = o as ToolStripItem;
                string text = m.Text;
                bool isenable = m.Enabled;
                bool isvisible = m.Visible;
                try
                {
                    node.GetMenuState(m.Name, ref text, ref isenable, ref isvisible, ref m);
                }
                catch (Exception ex)
                {
                    // A throwing GetMenuState disables the item, colours it red and shows the
                    // exception message as its tooltip. Any text or visibility it had already
                    // changed through the ref arguments is still applied below.
                    isenable = false;
                    m.ForeColor = Color.Red;
                    m.ToolTipText = ex.Message;
                }
                m.Text = text;
                m.Enabled = isenable;
                m.Visible = isvisible;

                if (o is ToolStripMenuItem)
                {
                    RefreshMenuState((o as ToolStripMenuItem).DropDownItems, ref node);
                }
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            UIElement CurElement = base.UIElement.ElementFromPoint(e.Location);
            NodeSelectableAreaUIElement Nodeelement = null;
            // The node can set this to false in DoubleClickNode to suppress the base double-click
            // handling; a double-click that is not over a node always gets the default.
            bool fordefault = true;
            while (Nodeelement == null)
            {
                Nodeelement = CurElement as NodeSelectableAreaUIElement;
                if (Nodeelement != null)
                    break;
                if (CurElement == null)
                    break;
                CurElement = CurElement.Parent;
            }
            if (Nodeelement != null)
            {
                ITreeNode inode = Nodeelement.Node as ITreeNode;
                if (inode != null)
                {
                    inode.DoubleClickNode(ref fordefault);
                }
            }
            if (fordefault)
            {
                base.OnMouseDoubleClick(e);
            }
        }

        private void OnMenuItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ITreeNode inode = base.ActiveNode as ITreeNode;

            if (null != inode)
            {
                ToolStripMenuItem menu = e.ClickedItem as ToolStripMenuItem;
                // A leaf item closes the whole menu chain before the command runs; a click on an
                // item with a submenu leaves the menu open. The item Name identifies the command
                // here, as it does in GetMenuState.
                if (null != menu && !menu.HasDropDownItems)
                {
                    HideItemOwner(menu);
                }
                inode.ClickMenuItem(e.ClickedItem.Name);
            }
        }

        /// <summary>
        /// Climbs OwnerItem links to the top-level item and hides the strip that owns it. For
        /// example, for Edit &gt; Copy: Copy's owner item is Edit, Edit has no owner item, so
        /// Edit.Owner, the context strip, is hidden.
        /// </summary>
        private void HideItemOwner(ToolStripItem item)
        {
            if (item.OwnerItem == null)
            {
                item.Owner.Hide();
            }
            else
            {
                HideItemOwner(item.OwnerItem);
            }
        }

        /// <summary>
        /// Created on first use. Keys are node types; OnMouseUp looks up exact types first, then
        /// base types.
        /// </summary>
        private Dictionary<Type, ContextMenuStrip> Menus
        {
            get
            {
                if (null == mMenus)
                {
                    mMenus = new Dictionary<Type, ContextMenuStrip>();
                }
                return mMenus;
            }
        }

        private Dictionary<Type, ContextMenuStrip> mMenus = null;

        protected override void OnMouseEnterElement(UIElementEventArgs e)
        {
            try
            {
                // Any exception from the base hover handling is swallowed, so moving the mouse
                // over the tree never raises one.
                base.OnMouseEnterElement(e);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Registering a type again replaces its menu; each registration removes and re-adds the
        /// handlers so one strip registered for several types is hooked once at every level.
        /// </summary>
        public void RegisterContextMenu<TNodeType>(ContextMenuStrip menu)
        {
            if (Menus.ContainsKey(typeof(TNodeType)))
            {
                Menus.Remove(typeof(TNodeType));
            }
            menu.ItemClicked -= OnMenuItemClicked;
            menu.ItemClicked += OnMenuItemClicked;
            // Only items present at registration are hooked; items added to the strip later do not
            // reach OnMenuItemClicked unless the menu is registered again.
            foreach (ToolStripItem item in menu.Items)
            {
                RegisterMenuClickEventHandler(item);
            }
            Menus.Add(typeof(TNodeType), menu);
        }

        private void RegisterMenuClickEventHandler(ToolStripItem menu)
        {
            // Items that are not ToolStripMenuItem, such as separators, have no drop-downs and are
            // skipped.
            ToolStripMenuItem m = menu as ToolStripMenuItem;
            if (null != m)
            {
                m.DropDownItemClicked -= OnMenuItemClicked;
                m.DropDownItemClicked += OnMenuItemClicked;
                foreach (ToolStripItem item in m.DropDownItems)
                {
                    RegisterMenuClickEventHandler(item);
                }
            }
        }

        public void HighlightNode(string text)
        {
            // Sets the text the draw filter highlights; Invalidate forces a repaint so the change
            // shows at once.
            DrawFilter.SearchText = text;
            Invalidate();
        }

        /// <summary>
        /// Splits the path on the separator and, level by level, takes the first node the delegate
        /// accepts. For example, "A/B" with "/" matches A among the roots, expands A, then matches
        /// B among A's children, then selects B and scrolls it into view. Returns false as soon as
        /// a segment has no match.
        /// </summary>
        public bool LocateNode(string path, string split, CheckNodeIsMatchDelegate dlg)
        {
            string[] paths = path.Split(new string[] { split }, StringSplitOptions.None);
            TreeNodesCollection nodes = Nodes;
            for (int i = 0; i < paths.Length; i++)
            {
                bool ismatchfind = false;
                foreach (UltraTreeNode node in nodes)
                {
                    if (dlg(node, paths[i]))
                    {
                        ismatchfind = true;
                        if (i == paths.Length - 1)
                        {
                            node.Selected = true;
                            node.BringIntoView();
                            return true;
                        }
                        else
                        {
                            // Expanding before reading node.Nodes lets OnBeforeExpand load the
                            // children; if that expand is cancelled, the next segment searches
                            // whatever children the node already has.
                            node.Expanded = true;
                            nodes = node.Nodes;
                            break;
                        }
                    }
                }
                if (!ismatchfind)
                {
                    return false;
                }
            }
            return false;
        }

        public ITreeNode[] SearchNode(string condition, bool searchall, bool autoexpand, bool findanythenstop)
        {
            List<ITreeNode> nodes = new List<ITreeNode>();
            // Becomes true at the first match, so only the first match found is selected and
            // scrolled into view.
            bool searched = false;
            TreeNodesCollection children = Nodes;
            SearchNodes(ref nodes, ref children, ref searched, condition, searchall, autoexpand, findanythenstop);
            return nodes.ToArray();
        }

        /// <summary>
        /// Depth-first. A node is tested before its children, and children are visited only if the
        /// node is expanded or searchall is set.
        /// </summary>
        private void SearchNodes(ref List<ITreeNode> result, ref TreeNodesCollection children, ref bool searched, string condition, bool searchall, bool autoexpand, bool findanythenstop)
        {
            for (int i = 0; i < children.Count; ++i)
            {
                UltraTreeNode node = children[i];
                TreeNodesCollection c = node.Nodes;
                ITreeNode n = node as ITreeNode;
                if (null != n)
                {
                    if (n.IsMatch(condition))
                    {
                        if (!searched)
                        {
                            searched = true;
                            node.Selected = true;
                            node.BringIntoView();
                        }
                        result.Add(n);
                        // This break only ends the loop at the current level: the matching node's
                        // own children are skipped, but callers higher up keep visiting their
                        // remaining siblings.
                        if (findanythenstop)
                        {
                            break;
                        }
                    }
                }
                if (node.Expanded || searchall)
                {
                    bool old = node.Expanded;
                    if (autoexpand && !old)
                    {
                        node.Expanded = true;
                    }
                    this.SearchNodes(ref result, ref c, ref searched, condition, searchall, autoexpand, findanythenstop);
                    node.Expanded = old;
                }
            }
        }

        public void AddRootNode(UltraTreeNode node)
        {
            Nodes.Add(node);
        }

        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ToolTipManager;

        /// <summary>
        /// Creates a tooltip manager bound to this control with a 1000 ms delay before tooltips
        /// show; the constructor runs this before setting the filters.
        /// </summary>
        private void InitializeComponent()
        {
            this.ToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolTipManager
            // 
            this.ToolTipManager.ContainingControl = this;
            this.ToolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Office2007;
            this.ToolTipManager.InitialDelay = 1000;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        protected override void OnAfterLabelEdit(NodeEventArgs e)
        {
            // The node is notified of the edited text before the base handler runs.
            if ((e.TreeNode != null) &&(e.TreeNode is TreeNodeBase))
            {
                (e.TreeNode as TreeNodeBase).OnAfterNodeTextEdit();
            }
            base.OnAfterLabelEdit(e);
        }
    }
}
