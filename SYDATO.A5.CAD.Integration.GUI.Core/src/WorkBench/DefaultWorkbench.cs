using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Core.WorkBench
{
    /// <summary>
    /// The workbench window: views as tabs in the middle, pads docked left, right or below them,
    /// the main menu and the toolbar on top. Everything comes from the add-in tree:
    /// /CM/Workbench/MainMenu (MenuItem codons), /CM/Workbench/ToolBar (ToolbarItem codons),
    /// /CM/Workbench/Pads (Pad codons) and /CM/Workbench/DisplayBindings (Class codons of
    /// IDisplayBinding). Menus, toolbar and pads are built for this workbench as their owner.
    /// </summary>
    public class DefaultWorkbench : Form, IWorkbench
    {
        public const string MainMenuPath = "/CM/Workbench/MainMenu";
        public const string ToolBarPath = "/CM/Workbench/ToolBar";
        public const string PadsPath = "/CM/Workbench/Pads";
        public const string DisplayBindingsPath = "/CM/Workbench/DisplayBindings";

        private readonly MenuStrip menu = new MenuStrip();
        private ToolStrip toolBar = new ToolStrip();
        private readonly TabControl views = new TabControl();
        private readonly Dictionary<DefaultPadPositions, TabControl> padDocks = new Dictionary<DefaultPadPositions, TabControl>();
        private readonly Dictionary<DefaultPadPositions, Splitter> padSplitters = new Dictionary<DefaultPadPositions, Splitter>();
        private readonly List<IViewContent> viewContents = new List<IViewContent>();
        private readonly List<PadDescriptor> pads = new List<PadDescriptor>();
        private IPadContent activePad;
        private object activeContent;
        private IViewContent activeViewContent;

        public DefaultWorkbench()
        {
            Text = "SYDATO";
            Size = new Size(1000, 700);
            views.Dock = DockStyle.Fill;
            views.SelectedIndexChanged += delegate { OnActiveViewChanged(); };
            Controls.Add(views);
            AddPadDock(DefaultPadPositions.Bottom, DockStyle.Bottom);
            AddPadDock(DefaultPadPositions.Right, DockStyle.Right);
            AddPadDock(DefaultPadPositions.Left, DockStyle.Left);
            Controls.Add(toolBar);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private void AddPadDock(DefaultPadPositions position, DockStyle dock)
        {
            Splitter splitter = new Splitter();
            splitter.Dock = dock;
            splitter.Visible = false;
            TabControl tabs = new TabControl();
            tabs.Dock = dock;
            tabs.Size = new Size(240, 200);
            tabs.Visible = false;
            tabs.SelectedIndexChanged += delegate
            {
                if (tabs.SelectedTab != null)
                    OnPadActivated((IPadContent)tabs.SelectedTab.Tag);
            };
            Controls.Add(splitter);
            Controls.Add(tabs);
            padDocks[position] = tabs;
            padSplitters[position] = splitter;
        }

        /// <summary>Builds the menu, the toolbar and the pad list from the add-in tree.</summary>
        internal void InitializeWorkspace()
        {
            menu.Items.Clear();
            menu.Items.AddRange(MenuService.CreateMenuItems(this, MainMenuPath));
            Controls.Remove(toolBar);
            toolBar.Dispose();
            toolBar = ToolbarService.CreateToolStrip(this, ToolBarPath);
            Controls.Add(toolBar);
            toolBar.SendToBack();
            menu.SendToBack();
            pads.Clear();
            foreach (object pad in AddInTree.BuildItems(PadsPath, this, false))
                pads.Add((PadDescriptor)pad);
        }

        /// <summary>Closes every view and disposes every pad that was shown.</summary>
        internal void CloseWorkspace()
        {
            foreach (IViewContent view in viewContents.ToArray())
                view.WorkbenchWindow.CloseWindow(true);
            foreach (TabControl dock in padDocks.Values)
            {
                foreach (TabPage page in dock.TabPages)
                    ((IPadContent)page.Tag).Dispose();
                dock.TabPages.Clear();
                dock.Visible = false;
            }
            foreach (Splitter splitter in padSplitters.Values)
                splitter.Visible = false;
            pads.Clear();
            activePad = null;
            activeContent = null;
        }

        public IList<IViewContent> ViewContentCollection
        {
            get { return viewContents.AsReadOnly(); }
        }

        public IList<PadDescriptor> PadContentCollection
        {
            get { return pads.AsReadOnly(); }
        }

        public IViewContent ActiveViewContent
        {
            get { return activeViewContent; }
        }

        public IPadContent ActivePad
        {
            get { return activePad; }
        }

        public object ActiveContent
        {
            get { return activeContent; }
        }

        public Scene Scene { get; set; }

        public bool IsAsyn { get; set; }

        public string OpenMode { get; set; }

        public string[] TwoID { get; set; }

        public bool IsCheckout { get; set; }

        public string[] CheckoutPath { get; set; }

        public event EventHandler ActiveViewContentChanged;

        public event EventHandler ActiveContentChanged;

        public void ShowView(string key)
        {
            OpenItems(new ArrayList { key });
        }

        /// <summary>
        /// Brings forward the open view whose Equals(items) is true, handing it the items again and
        /// having it fill itself again (it shows the current state); else creates one through the
        /// first display binding that takes the items. Null when none does.
        /// </summary>
        public IViewContent OpenItems(ArrayList items)
        {
            foreach (IViewContent open in viewContents)
            {
                if (open.Equals(items))
                {
                    open.Arguments = items;
                    open.PopulateData();
                    views.SelectedTab = (TabPage)open.WorkbenchWindow;
                    return open;
                }
            }
            foreach (object each in AddInTree.BuildItems(DisplayBindingsPath, this, false))
            {
                IDisplayBinding binding = each as IDisplayBinding;
                if (binding == null || !binding.CanCreateContentForItems(items))
                    continue;
                IViewContent view = binding.CreateContectForItems(items);
                if (view == null)
                    continue;
                view.Arguments = items;
                view.InitializeUI();
                view.PopulateData();
                ShowViewContent(view);
                return view;
            }
            return null;
        }

        private void ShowViewContent(IViewContent view)
        {
            WorkbenchWindow window = new WorkbenchWindow(this, view);
            view.WorkbenchWindow = window;
            viewContents.Add(view);
            views.TabPages.Add(window);
            views.SelectedTab = window;
            if (activeViewContent != view)
                OnActiveViewChanged();
        }

        /// <summary>
        /// Removes the view's tab. The tab control takes the focus first: focus left in a removed tab
        /// moves on to the tab control, which under Mono then reads its selected tab while that tab
        /// is already gone (ArgumentOutOfRangeException when it was the last).
        /// </summary>
        internal void CloseView(WorkbenchWindow window)
        {
            viewContents.Remove(window.ViewContent);
            ActiveControl = views;
            views.TabPages.Remove(window);
            window.ViewContent.Dispose();
            window.Dispose();
            if (activeViewContent == window.ViewContent)
                OnActiveViewChanged();
        }

        private void OnActiveViewChanged()
        {
            WorkbenchWindow window = views.SelectedTab as WorkbenchWindow;
            activeViewContent = window == null ? null : window.ViewContent;
            activeContent = activeViewContent;
            if (ActiveViewContentChanged != null)
                ActiveViewContentChanged(this, EventArgs.Empty);
            OnActiveContentChanged();
        }

        private void OnPadActivated(IPadContent pad)
        {
            activePad = pad;
            activeContent = pad;
            OnActiveContentChanged();
        }

        private void OnActiveContentChanged()
        {
            if (ActiveContentChanged != null)
                ActiveContentChanged(this, EventArgs.Empty);
            UpdateToolMenus();
        }

        /// <summary>
        /// Shows the pad registered under the key where its codon puts it, creating and filling it
        /// the first time, and brings it to the front.
        /// </summary>
        public void ShowPad(string key)
        {
            PadDescriptor descriptor = pads.Find(p => p.Id == key);
            if (descriptor == null)
                throw new KeyNotFoundException("No pad " + key + " under " + PadsPath + ".");
            bool created = !descriptor.HasPadContent;
            IPadContent pad = descriptor.PadContent;
            DefaultPadPositions position = padDocks.ContainsKey(descriptor.DefaultPosition) ? descriptor.DefaultPosition : DefaultPadPositions.Left;
            TabControl dock = padDocks[position];
            TabPage page = null;
            foreach (TabPage each in dock.TabPages)
            {
                if (each.Tag == pad)
                    page = each;
            }
            if (page == null)
            {
                if (created)
                {
                    pad.InitializeUI();
                    pad.PopulateData();
                }
                page = new TabPage(StringParser.Parse(descriptor.Title));
                page.Tag = pad;
                pad.Control.Dock = DockStyle.Fill;
                page.Controls.Add(pad.Control);
                dock.TabPages.Add(page);
                dock.Visible = true;
                padSplitters[position].Visible = true;
            }
            dock.SelectedTab = page;
            OnPadActivated(pad);
        }

        /// <summary>Enables the views and pads when true, disables them when false.</summary>
        public void Disable(bool enable)
        {
            views.Enabled = enable;
            foreach (TabControl dock in padDocks.Values)
                dock.Enabled = enable;
        }

        /// <summary>Evaluates the conditions of the main menu and toolbar items again.</summary>
        public void UpdateToolMenus()
        {
            MenuService.UpdateStatus(menu.Items);
            ToolbarService.UpdateToolbar(toolBar);
        }

        /// <summary>A workbench shown while the session has lost its server opens the lost-connection view.</summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            IEAPApplicationMonitor monitor = EAPEntry.Instance.EAPApplication as IEAPApplicationMonitor;
            if (Visible && monitor != null && !monitor.ConnectedWithServer)
                ShowView("ConectServer");
        }

        /// <summary>Closing by the user hides the window, so the shell can show it again.</summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing && !Modal)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }

    /// <summary>The tab that hosts one view content.</summary>
    internal class WorkbenchWindow : TabPage, IWorkbenchWindow
    {
        private readonly DefaultWorkbench workbench;

        public WorkbenchWindow(DefaultWorkbench workbench, IViewContent view)
        {
            this.workbench = workbench;
            ViewContent = view;
            Text = view.TitleName;
            view.TitleNameChanged += delegate { Text = view.TitleName; };
            view.Control.Dock = DockStyle.Fill;
            Controls.Add(view.Control);
            if (!string.IsNullOrEmpty(view.TabPageContextMenu))
                ContextMenuStrip = MenuService.CreateContextMenu(view, view.TabPageContextMenu);
        }

        public IViewContent ViewContent { get; private set; }

        public void CloseWindow(bool force)
        {
            workbench.CloseView(this);
        }
    }
}
