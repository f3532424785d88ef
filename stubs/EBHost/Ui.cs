// Stand-in for the user's mouse on the windows the add-on opens (see Program.cs): while a dialog
// such as the integration shell's workbench is up, an input line can act on it instead of
// answering it. "select A/B/C" clicks the tree node at that path (expanding A and B), or the list
// item or grid row showing that text; "menu X[/Y]" right-clicks the selected item and clicks X of
// its context menu (Y of X's submenu); "click X[/Y]" clicks a main menu or toolbar item; "press X"
// clicks the button X ("press Enter", with no such button, presses Enter in the field typed into last); "tab X" brings a
// tab forward; "type L=TEXT" types TEXT into the cell of column L of the selected grid row, else into the field beside
// the label L (or the field named L); "drop" drops the selected tree node onto the active drawing (the host is
// the drop target: the tree's drag source is asked for its data and told it was dropped); "label TEXT" types TEXT
// into the tree label being edited and ends the edit (Enter); "look" prints the tabs, tree nodes, list items, grid
// rows and text boxes that are shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SYDATO.Stubs.EBHost
{
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        static Control selected;
        static Point selectedAt;

        /// <summary>Runs the line on the form, later on its thread, then calls done; false when the line is no action.</summary>
        public static bool Act(Form form, string line, Action done)
        {
            string[] w = (line ?? "").Trim().Split(new[] { ' ' }, 2);
            string rest = w.Length > 1 ? w[1].Trim() : "";
            Action action;
            switch (w[0])
            {
                case "select": action = () => Select(form, rest); break;
                case "menu": action = () => Menu(rest); break;
                case "click": action = () => ClickMenu(form, rest); break;
                case "tab": action = () => Tab(form, rest); break;
                case "press": action = () => Press(form, rest); break;
                case "type": action = () => Type(form, rest); break;
                case "drop": action = Drop; break;
                case "label": action = () => EditLabel(form, rest); break;
                case "look": action = () => Look(form); break;
                default: return false;
            }
            form.BeginInvoke((Action)(() =>
            {
                try { action(); }
                catch (Exception ex)
                {
                    if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                    Console.WriteLine("error: {0}: {1}", ex.GetType().Name, ex.Message);
                }
                finally { done(); }
            }));
            return true;
        }

        static IEnumerable<Control> Shown(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                if (!c.Visible) continue;
                yield return c;
                foreach (var d in Shown(c)) yield return d;
            }
        }

        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (var d in All(n.Nodes)) yield return d;
            }
        }

        static bool Expanded(TreeNode n) { return n.Parent == null || (n.Parent.IsExpanded && Expanded(n.Parent)); }

        static string PathOf(TreeNode n) { return n.Parent == null ? n.Text : PathOf(n.Parent) + "/" + n.Text; }

        static void Mouse(Control c, string name, MouseButtons button, Point p)
        {
            c.GetType().GetMethod(name, Any, null, new[] { typeof(MouseEventArgs) }, null).Invoke(c, new object[] { new MouseEventArgs(button, 1, p.X, p.Y, 0) });
        }

        static void ClickAt(Control c, Point p, MouseButtons button)
        {
            selected = c;
            selectedAt = p;
            Mouse(c, "OnMouseDown", button, p);
            Mouse(c, "OnMouseUp", button, p);
        }

        static Point Middle(Rectangle r) { return new Point(r.X + Math.Min(r.Width / 2, 10), r.Y + r.Height / 2); }

        /// <summary>A tree path (with '/') is looked for in the trees first, a single text in the lists and grids first.</summary>
        static void Select(Form form, string path)
        {
            if (path.Contains("/") ? SelectNode(form, path) || SelectItem(form, path) : SelectItem(form, path) || SelectNode(form, path)) return;
            Console.WriteLine("nothing shows {0}", path);
        }

        static bool SelectNode(Form form, string path)
        {
            string[] parts = path.Split('/');
            foreach (var tree in Shown(form).OfType<TreeView>())
            {
                TreeNode node = null;
                TreeNodeCollection level = tree.Nodes;
                for (int i = 0; i < parts.Length; i++)
                {
                    node = level.Cast<TreeNode>().FirstOrDefault(n => n.Text == parts[i]) ?? (i == 0 ? All(tree.Nodes).FirstOrDefault(n => n.Text == parts[i]) : null);
                    if (node == null) break;
                    if (i < parts.Length - 1) node.Expand();
                    level = node.Nodes;
                }
                if (node == null) continue;
                node.EnsureVisible();
                ClickAt(tree, Middle(node.Bounds), MouseButtons.Left);
                Console.WriteLine("selected {0}", PathOf(node));
                return true;
            }
            return false;
        }

        static bool SelectItem(Form form, string path)
        {
            foreach (var list in Shown(form).OfType<ListView>())
            {
                var item = list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(s => s.Text == path));
                if (item == null) continue;
                item.EnsureVisible();
                // Mono's ListView takes clicks in an inner control, so the click selects the item itself.
                list.SelectedItems.Clear();
                item.Selected = item.Focused = true;
                ClickAt(list, Middle(item.Bounds), MouseButtons.Left);
                Console.WriteLine("selected {0}", item.Text);
                return true;
            }
            foreach (var grid in Shown(form).OfType<DataGridView>())
            {
                var row = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.Cells.Cast<DataGridViewCell>().Any(c => Convert.ToString(c.FormattedValue) == path));
                if (row == null) continue;
                grid.FirstDisplayedScrollingRowIndex = row.Index;
                ClickAt(grid, Middle(grid.GetRowDisplayRectangle(row.Index, true)), MouseButtons.Left);
                Console.WriteLine("selected {0}", path);
                return true;
            }
            return false;
        }

        /// <summary>The context menu strips shown now (Mono keeps every tool strip in ToolStripManager).</summary>
        static List<ToolStripDropDown> ShownMenus()
        {
            var strips = (IEnumerable)typeof(ToolStripManager).GetField("toolstrips", Any).GetValue(null);
            lock (strips)
                return strips.Cast<WeakReference>().Select(r => r.Target).OfType<ContextMenuStrip>().Where(m => m.Visible).Cast<ToolStripDropDown>().ToList();
        }

        static void Menu(string path)
        {
            if (selected == null) { Console.WriteLine("nothing selected"); return; }
            var before = ShownMenus();
            Mouse(selected, "OnMouseDown", MouseButtons.Right, selectedAt);
            Mouse(selected, "OnMouseUp", MouseButtons.Right, selectedAt);
            var menu = ShownMenus().Except(before).FirstOrDefault();
            if (menu == null)
            {
                // The menu a control names is shown by the window system on a right click.
                for (Control c = selected; c != null && menu == null; c = c.Parent)
                    menu = c.ContextMenuStrip;
                if (menu == null) { Console.WriteLine("no context menu"); return; }
                menu.Show(selected, selectedAt);
            }
            try { ClickItem(menu.Items, path); }
            finally { menu.Close(); }
        }

        static void ClickMenu(Form form, string path)
        {
            var strips = Shown(form).OfType<ToolStrip>().Where(s => !(s is ToolStripDropDown)).ToList();
            string first = path.Split('/')[0];
            var strip = strips.FirstOrDefault(s => s.Items.Cast<ToolStripItem>().Any(i => Label(i) == first));
            if (strip == null) { Console.WriteLine("no menu item {0}", first); return; }
            ClickItem(strip.Items, path);
        }

        static string Label(ToolStripItem item) { return (item.Text ?? "").Replace("&", ""); }

        static void ClickItem(ToolStripItemCollection items, string path)
        {
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length; i++)
            {
                var item = items.Cast<ToolStripItem>().FirstOrDefault(t => Label(t) == parts[i]);
                if (item == null) { Console.WriteLine("no menu item {0} (items: {1})", parts[i], string.Join(", ", items.Cast<ToolStripItem>().Select(Label))); return; }
                if (!item.Enabled) { Console.WriteLine("menu item {0} is disabled", parts[i]); return; }
                var drop = item as ToolStripDropDownItem;
                if (i < parts.Length - 1)
                {
                    drop.ShowDropDown();
                    items = drop.DropDownItems;
                    continue;
                }
                Console.WriteLine("clicked {0}", path);
                Click(item);
            }
        }

        /// <summary>
        /// Clicks the item as the mouse does: the item hears of it (Click), and so does its strip
        /// (ItemClicked), which Mono's PerformClick leaves out.
        /// </summary>
        static void Click(ToolStripItem item)
        {
            ToolStrip owner = item.Owner;
            item.PerformClick();
            if (owner != null)
                typeof(ToolStrip).GetMethod("OnItemClicked", Any).Invoke(owner, new object[] { new ToolStripItemClickedEventArgs(item) });
        }

        static void Press(Form form, string text)
        {
            var button = Shown(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == text);
            if (button == null && text == "Enter" && selected != null)
            {
                Console.WriteLine("pressed Enter");
                typeof(Control).GetMethod("OnKeyPress", Any).Invoke(selected, new object[] { new KeyPressEventArgs('\r') });
                return;
            }
            if (button == null) { Console.WriteLine("no button {0}", text); return; }
            Console.WriteLine("pressed {0}", text);
            button.PerformClick();
        }

        static void Tab(Form form, string text)
        {
            foreach (var tabs in Shown(form).OfType<TabControl>())
            {
                var page = tabs.TabPages.Cast<TabPage>().FirstOrDefault(p => p.Text == text);
                if (page == null) continue;
                tabs.SelectedTab = page;
                Console.WriteLine("tab {0}", text);
                return;
            }
            Console.WriteLine("no tab {0}", text);
        }

        /// <summary>Types into a cell of the selected grid row (column by header), else into the field beside a label.</summary>
        static void Type(Form form, string line)
        {
            int eq = line.IndexOf('=');
            string label = eq < 0 ? line : line.Substring(0, eq), text = eq < 0 ? "" : line.Substring(eq + 1);
            var grid = selected as DataGridView;
            var column = grid == null ? null : grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.HeaderText == label);
            if (column != null && grid.CurrentRow != null)
            {
                grid.CurrentCell = grid.CurrentRow.Cells[column.Index];
                if (!grid.IsCurrentCellInEditMode && !grid.BeginEdit(true)) { Console.WriteLine("cell {0} is read-only", label); return; }
                grid.EditingControl.Text = text;
                grid.EndEdit();
                Console.WriteLine("typed {0}={1}", label, text);
                return;
            }
            var caption = Shown(form).OfType<Label>().FirstOrDefault(l => l.Text == label);
            Control field = null;
            if (caption != null && caption.Parent is TableLayoutPanel)
            {
                var table = (TableLayoutPanel)caption.Parent;
                var at = table.GetPositionFromControl(caption);
                field = table.GetControlFromPosition(at.Column + 1, at.Row);
            }
            else if (caption != null)
                field = caption.Parent.Controls.Cast<Control>().SkipWhile(c => c != caption).Skip(1).FirstOrDefault();
            if (field == null) field = Shown(form).FirstOrDefault(c => c.Name == label);
            if (field == null) { Console.WriteLine("no field {0}", label); return; }
            field.Focus();
            field.Text = text;
            selected = field;
            selectedAt = Point.Empty;
            Console.WriteLine("typed {0}={1}", label, text);
        }

        /// <summary>Types the text into the label of the tree node being edited and ends the edit, as Enter does.</summary>
        static void EditLabel(Form form, string text)
        {
            foreach (var tree in Shown(form).OfType<TreeView>())
            {
                var node = All(tree.Nodes).FirstOrDefault(n => n.IsEditing);
                if (node == null) continue;
                Shown(tree).OfType<TextBox>().First().Text = text;
                node.EndEdit(false);
                Console.WriteLine("labelled {0}", PathOf(node));
                return;
            }
            Console.WriteLine("no label is edited");
        }

        /// <summary>
        /// The drawing window takes the drop: the drag manager on the selected tree's control gives
        /// its drag source, which is asked to start (its data) and told the data was dropped.
        /// </summary>
        static void Drop()
        {
            for (Control c = selected; c != null; c = c.Parent)
            {
                var events = (EventHandlerList)typeof(Component).GetProperty("Events", Any).GetValue(c);
                var handlers = events[typeof(Control).GetField("MouseDownEvent", Any).GetValue(null)];
                var manager = handlers == null ? null : handlers.GetInvocationList().Select(d => d.Target).FirstOrDefault(t => t != null && t.GetType().Name == "DragDropManager");
                if (manager == null) continue;
                object source = manager.GetType().GetField("source", Any).GetValue(manager);
                Type type = manager.GetType();
                object starting = Activator.CreateInstance(type.GetNestedType("DragOperationStartingInfo"));
                Call(source, "OnDragOperationStarting", starting);
                object data = starting.GetType().GetProperty("Data").GetValue(starting);
                if ((bool)starting.GetType().GetProperty("Cancel").GetValue(starting) || data == null) { Console.WriteLine("the drag was refused"); return; }
                Console.WriteLine("dropped {0}", data);
                Call(source, "OnDragOperationCompleting", Activator.CreateInstance(type.GetNestedType("DragOperationCompletingInfo"), Any, null, new object[] { data, DragDropEffects.Copy }, null));
                return;
            }
            Console.WriteLine("nothing to drag");
        }

        static void Call(object source, string name, object info)
        {
            var method = source.GetType().GetInterfaces().SelectMany(i => i.GetMethods()).First(m => m.Name == name);
            method.Invoke(source, new[] { info });
        }

        static void Look(Form form)
        {
            foreach (var c in Shown(form))
            {
                if (c is TabControl)
                    Console.WriteLine("tabs: " + string.Join(" | ", ((TabControl)c).TabPages.Cast<TabPage>().Select(p => p == ((TabControl)c).SelectedTab ? "[" + p.Text + "]" : p.Text)));
                else if (c is TreeView)
                    foreach (var n in All(((TreeView)c).Nodes).Where(Expanded))
                        Console.WriteLine("node " + PathOf(n));
                else if (c is ListView)
                    foreach (ListViewItem i in ((ListView)c).Items)
                        Console.WriteLine("item " + string.Join(" | ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
                else if (c is TextBox)
                    Console.WriteLine("text " + c.Text);
                else if (c is DataGridView)
                    foreach (DataGridViewRow r in ((DataGridView)c).Rows)
                        Console.WriteLine("row " + string.Join(" | ", r.Cells.Cast<DataGridViewCell>().Select(x => Convert.ToString(x.FormattedValue))));
            }
        }
    }
}
