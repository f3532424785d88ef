// Stand-in for the Infragistics WinForms controls (Infragistics.Win.UltraWinTabControl and
// UltraWinTabs): a tab control whose pages are panels added to it (as the designer code does) and
// joined to tabs through UltraTab.TabPage; a tool strip above them shows one button per tab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Shows tabs as checked buttons on a ToolStrip docked above their pages; the selected tab's
    /// page is shown and the rest are hidden. Infragistics draws its own tab row, and most style
    /// and behaviour settings here are only stored.
    /// </summary>
    public enum TabScrollButtons
    {
        Default,
        None
    }

    public enum TabCloseButtonLocation
    {
        Default,
        None
    }

    public enum ScrollArrowStyle
    {
        Default,
        VisualStudio
    }
}

namespace Infragistics.Win.UltraWinTabControl
{
    using Infragistics.Win.UltraWinTabs;

    public enum UltraTabControlStyle
    {
        Default,
        VisualStudio2005,
        Office2007Ribbon
    }

    /// <summary>The page of one tab.</summary>
    public class UltraTabPageControl : Panel
    {
        public UltraTab Tab { get; internal set; }
    }

    /// <summary>The page whose controls every tab shares; kept, the tabs here show their own pages only.</summary>
    public class UltraTabSharedControlsPage : UltraTabPageControl
    {
    }

    public class UltraTab
    {
        private string text;
        private bool enabled = true;
        private bool visible = true;

        public UltraTab()
        {
        }

        public UltraTab(string key, string text)
        {
            Key = key;
            this.text = text;
        }

        internal ToolStripButton Button { get; set; }

        public string Key { get; set; }

        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                if (Button != null)
                    Button.Text = value;
            }
        }

        public UltraTabPageControl TabPage { get; set; }

        public Appearance Appearance { get; set; }

        public UltraTabControl TabControl { get; internal set; }

        public int Index
        {
            get { return TabControl == null ? -1 : TabControl.Tabs.IndexOf(this); }
        }

        public bool Enabled
        {
            get { return enabled; }
            set
            {
                enabled = value;
                if (Button != null)
                    Button.Enabled = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Button != null)
                    Button.Visible = value;
            }
        }

        public bool Selected
        {
            get { return TabControl != null && TabControl.SelectedTab == this; }
            set
            {
                if (value && TabControl != null)
                    TabControl.SelectedTab = this;
            }
        }
    }

    public class UltraTabsCollection : IEnumerable
    {
        private readonly List<UltraTab> tabs = new List<UltraTab>();
        private readonly UltraTabControl owner;

        internal UltraTabsCollection(UltraTabControl owner)
        {
            this.owner = owner;
        }

        public int Count
        {
            get { return tabs.Count; }
        }

        public UltraTab this[int index]
        {
            get { return tabs[index]; }
        }

        public UltraTab this[string key]
        {
            get { return tabs.Find(t => t.Key == key); }
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        public int IndexOf(UltraTab tab)
        {
            return tabs.IndexOf(tab);
        }

        public UltraTab Add(string key, string text)
        {
            UltraTab tab = new UltraTab(key, text);
            tab.TabPage = new UltraTabPageControl();
            owner.Controls.Add(tab.TabPage);
            Add(tab);
            return tab;
        }

        public void Add(UltraTab tab)
        {
            tabs.Add(tab);
            owner.Attach(tab);
        }

        public void AddRange(UltraTab[] range)
        {
            foreach (UltraTab tab in range)
                Add(tab);
        }

        public IEnumerator GetEnumerator()
        {
            return tabs.GetEnumerator();
        }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    public class SelectedTabChangedEventArgs : EventArgs
    {
        public SelectedTabChangedEventArgs(UltraTab previousSelectedTab, UltraTab tab)
        {
            PreviousSelectedTab = previousSelectedTab;
            Tab = tab;
        }

        public UltraTab PreviousSelectedTab { get; private set; }

        public UltraTab Tab { get; private set; }
    }

    public class UltraTabControl : Control, ISupportInitialize
    {
        private readonly ToolStrip header = new ToolStrip();
        private readonly UltraTabsCollection tabs;
        private UltraTab selectedTab;

        public UltraTabControl()
        {
            tabs = new UltraTabsCollection(this);
            header.GripStyle = ToolStripGripStyle.Hidden;
            header.Dock = DockStyle.Top;
            Controls.Add(header);
        }

        public UltraTabsCollection Tabs
        {
            get { return tabs; }
        }

        public UltraTab SelectedTab
        {
            get { return selectedTab; }
            set
            {
                if (value == selectedTab)
                    return;
                UltraTab previous = selectedTab;
                selectedTab = value;
                foreach (UltraTab tab in tabs)
                {
                    if (tab.TabPage != null)
                        tab.TabPage.Visible = tab == value;
                    if (tab.Button != null)
                        tab.Button.Checked = tab == value;
                }
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, new SelectedTabChangedEventArgs(previous, value));
            }
        }

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public UltraTabSharedControlsPage SharedControlsPage { get; set; }

        public UltraTabControlStyle Style { get; set; }

        public Size TabSize { get; set; }

        public DefaultableBoolean UseOsThemes { get; set; }

        /// <summary>
        /// Stored only: pointing at a tab never selects it here, while Infragistics selects it
        /// after AutoSelectDelay when AutoSelect is true.
        /// </summary>
        public bool AutoSelect { get; set; }

        public int AutoSelectDelay { get; set; }

        public TabCloseButtonLocation CloseButtonLocation { get; set; }

        public ScrollArrowStyle ScrollArrowStyle { get; set; }

        public UIElementButtonStyle ScrollButtonStyle { get; set; }

        public TabScrollButtons ScrollButtons { get; set; }

        public Appearance SelectedTabAppearance { get; set; }

        /// <summary>Gives the tab a header button and fills the control with its page; the first tab is selected.</summary>
        internal void Attach(UltraTab tab)
        {
            tab.TabControl = this;
            ToolStripButton button = new ToolStripButton(tab.Text);
            button.Enabled = tab.Enabled;
            button.Visible = tab.Visible;
            button.Click += delegate { SelectedTab = tab; };
            tab.Button = button;
            header.Items.Add(button);
            if (tab.TabPage != null)
            {
                tab.TabPage.Tab = tab;
                tab.TabPage.Dock = DockStyle.Fill;
                tab.TabPage.Visible = false;
                if (tab.TabPage.Parent != this)
                    Controls.Add(tab.TabPage);
            }
            if (selectedTab == null)
                SelectedTab = tab;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is UltraTabSharedControlsPage)
                e.Control.Visible = false;
            else if (e.Control is UltraTabPageControl)
                e.Control.Visible = selectedTab != null && selectedTab.TabPage == e.Control;
            header.SendToBack();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
