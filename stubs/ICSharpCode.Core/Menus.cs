// Stand-in for ICSharpCode.Core (the add-in tree library): menus, context menus and toolbars
// built from an add-in tree path, with their items enabled or hidden by the codons' conditions.
// Written from its callers in this tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>What a &lt;MenuItem&gt; or &lt;ToolbarItem&gt; codon builds; turned into controls by the services.</summary>
    public class MenuItemDescriptor
    {
        public MenuItemDescriptor(object caller, Codon codon, ArrayList subItems)
        {
            Caller = caller;
            Codon = codon;
            SubItems = subItems;
        }

        public object Caller { get; private set; }

        public Codon Codon { get; private set; }

        public ArrayList SubItems { get; private set; }
    }

    /// <summary>
    /// &lt;MenuItem id label icon shortcut class type="Item|Menu|Separator|Builder"/&gt;. The items keep
    /// their conditions and evaluate them whenever their status is updated.
    /// </summary>
    internal class MenuItemDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return true; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new MenuItemDescriptor(caller, codon, subItems);
        }
    }

    /// <summary>An item whose enabled and visible state follows its codon's conditions.</summary>
    internal interface IStatusUpdate
    {
        void UpdateStatus();
    }

    internal static class CodonStatus
    {
        public static void Update(ToolStripItem item, Codon codon, object caller)
        {
            ConditionFailedAction action = Condition.GetFailedAction(codon.Conditions, caller);
            item.Visible = action != ConditionFailedAction.Exclude;
            item.Enabled = action == ConditionFailedAction.Nothing;
        }

        /// <summary>Creates the codon's command, hands it its owner and codon, and runs it.</summary>
        public static void Run(Codon codon, object caller)
        {
            AbstractCommand command = codon.AddIn.CreateObject(codon["class"]) as AbstractCommand;
            if (command == null)
                throw new TypeLoadException("Command " + codon["class"] + " not found.");
            command.Owner = caller;
            command.Codon = codon;
            command.Run();
        }
    }

    /// <summary>A menu item that runs the command named by its codon's "class".</summary>
    public class MenuCommand : ToolStripMenuItem, IStatusUpdate
    {
        private readonly Codon codon;
        private readonly object caller;

        /// <summary>A null codon gives a plain item that the subclass fills in.</summary>
        public MenuCommand(Codon codon, object caller)
        {
            this.codon = codon;
            this.caller = caller;
            if (codon == null)
                return;
            Text = StringParser.Parse(codon["label"]);
            if (codon["icon"].Length > 0)
                Image = ResourceService.GetBitmap(codon["icon"]);
            if (codon["shortcut"].Length > 0)
                ShortcutKeys = ParseShortcut(codon["shortcut"]);
            UpdateStatus();
        }

        /// <summary>Parses "Control|Shift|S" into Keys.</summary>
        public static Keys ParseShortcut(string shortcut)
        {
            Keys keys = Keys.None;
            foreach (string part in shortcut.Split('|'))
                keys |= (Keys)Enum.Parse(typeof(Keys), part.Trim(), true);
            return keys;
        }

        public virtual void UpdateStatus()
        {
            if (codon != null)
                CodonStatus.Update(this, codon, caller);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (codon != null)
                CodonStatus.Run(codon, caller);
        }
    }

    /// <summary>A submenu; its items are built again each time it opens, so builders see the current state.</summary>
    public class Menu : ToolStripMenuItem, IStatusUpdate
    {
        private readonly Codon codon;
        private readonly object caller;
        private readonly ArrayList subItems;

        public Menu(Codon codon, object caller, ArrayList subItems)
        {
            this.codon = codon;
            this.caller = caller;
            this.subItems = subItems ?? new ArrayList();
            Text = StringParser.Parse(codon["label"]);
            CreateDropDownItems();
            UpdateStatus();
        }

        private void CreateDropDownItems()
        {
            DropDownItems.Clear();
            DropDownItems.AddRange(MenuService.CreateMenuItems(subItems));
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            CreateDropDownItems();
            base.OnDropDownShow(e);
        }

        public virtual void UpdateStatus()
        {
            CodonStatus.Update(this, codon, caller);
            MenuService.UpdateStatus(DropDownItems);
        }
    }

    public static class MenuService
    {
        /// <summary>The menu items of the path, for a main menu or a submenu.</summary>
        public static ToolStripItem[] CreateMenuItems(object owner, string addInTreePath)
        {
            return CreateMenuItems(AddInTree.BuildItems(addInTreePath, owner, false));
        }

        internal static ToolStripItem[] CreateMenuItems(ArrayList descriptors)
        {
            List<ToolStripItem> items = new List<ToolStripItem>();
            foreach (object each in descriptors)
            {
                MenuItemDescriptor descriptor = each as MenuItemDescriptor;
                if (descriptor == null)
                    continue;
                Codon codon = descriptor.Codon;
                switch (codon["type"])
                {
                    case "Separator":
                        items.Add(new ToolStripSeparator());
                        break;
                    case "Menu":
                        items.Add(new Menu(codon, descriptor.Caller, descriptor.SubItems));
                        break;
                    case "Builder":
                        if (Condition.GetFailedAction(codon.Conditions, descriptor.Caller) != ConditionFailedAction.Exclude)
                        {
                            ISubmenuBuilder builder = (ISubmenuBuilder)codon.AddIn.CreateObject(codon["class"]);
                            items.AddRange(builder.BuildSubmenu(codon, descriptor.Caller));
                        }
                        break;
                    default:
                        items.Add(new MenuCommand(codon, descriptor.Caller));
                        break;
                }
            }
            return items.ToArray();
        }

        /// <summary>A context menu of the path, built for the owner; its items are updated each time it opens.</summary>
        public static ContextMenuStrip CreateContextMenu(object owner, string addInTreePath)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange(CreateMenuItems(owner, addInTreePath));
            menu.Opening += delegate { UpdateStatus(menu.Items); };
            return menu;
        }

        public static void UpdateStatus(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item is IStatusUpdate)
                    ((IStatusUpdate)item).UpdateStatus();
            }
        }
    }

    /// <summary>A toolbar button that runs the command named by its codon's "class".</summary>
    public class ToolBarCommand : ToolStripButton, IStatusUpdate
    {
        private readonly Codon codon;
        private readonly object caller;

        public ToolBarCommand(Codon codon, object caller)
        {
            this.codon = codon;
            this.caller = caller;
            Text = StringParser.Parse(codon["label"]);
            ToolTipText = StringParser.Parse(codon["tooltip"]);
            if (codon["icon"].Length > 0)
                Image = ResourceService.GetBitmap(codon["icon"]);
            DisplayStyle = Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
            UpdateStatus();
        }

        public void UpdateStatus()
        {
            CodonStatus.Update(this, codon, caller);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            CodonStatus.Run(codon, caller);
        }
    }

    public static class ToolbarService
    {
        /// <summary>A toolbar of the &lt;ToolbarItem&gt; codons under the path.</summary>
        public static ToolStrip CreateToolStrip(object owner, string addInTreePath)
        {
            ToolStrip toolStrip = new ToolStrip();
            foreach (object each in AddInTree.BuildItems(addInTreePath, owner, false))
            {
                MenuItemDescriptor descriptor = each as MenuItemDescriptor;
                if (descriptor == null)
                    continue;
                if (descriptor.Codon["type"] == "Separator")
                    toolStrip.Items.Add(new ToolStripSeparator());
                else
                    toolStrip.Items.Add(new ToolBarCommand(descriptor.Codon, descriptor.Caller));
            }
            return toolStrip;
        }

        /// <summary>Evaluates the conditions of every item again.</summary>
        public static void UpdateToolbar(ToolStrip toolStrip)
        {
            MenuService.UpdateStatus(toolStrip.Items);
        }
    }
}
