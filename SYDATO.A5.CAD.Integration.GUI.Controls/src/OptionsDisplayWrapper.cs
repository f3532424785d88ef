/*
 * Provides the "Options" view: the binding accepts item lists headed "Options" and creates the
 * wrapper. After creation, the wrapper collects option pages from the add-in tree, gives each a
 * tab, and routes its Save and Cancel buttons to every page. InitializeUIAfterCreated must run
 * before PopulateDataWhenLoad, Save or Cancel have any effect, because the page list starts empty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>The "Options" view (ShowOptionsContent): its option pages come from OptionPage codons under OptionPagesPath.</summary>
    public class OptionsDisplayBinding : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName)
        {
            return false;
        }

        public IViewContent CreateContentForFile(string fileName)
        {
            return null;
        }

        public bool CanCreateContentForItems(ArrayList items)
        {
            // Only the first item decides; the binding looks at no other item.
            return items[0].Equals("Options");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            return new OptionsDisplayWrapper();
        }
    }

    /// <summary>A tab per option page, with Save (every changed page saves) and Cancel (every page drops its changes).</summary>
    public class OptionsDisplayWrapper : AbstractViewContent
    {
        public const string OptionPagesPath = "/CM/Workbench/OptionPages";

        private readonly Panel panel = new Panel();
        private readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };
        private List<OptionPageDescriptor> pages = new List<OptionPageDescriptor>();

        public OptionsDisplayWrapper()
        {
            TitleName = ApplicationService.Instance.GetString(Category);
            // RightToLeft flow puts the first button added, Cancel, at the right edge and Save to
            // its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            Button cancel = new Button { Text = "取消" };
            Button save = new Button { Text = "保存" };
            cancel.Click += (s, e) => Cancel();
            save.Click += (s, e) => Save();
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(save);
            // Docked controls are laid out from the end of the Controls collection, so the bottom
            // button strip is placed first and the Fill tab control takes the remaining space.
            panel.Controls.Add(tabs);
            panel.Controls.Add(buttons);
        }

        public override string Category { get { return "Options"; } }

        public override Control Control { get { return panel; } }

        public override void InitializeUIAfterCreated()
        {
            // Descriptors whose Page is null are dropped here, so this loop and those in Save,
            // Cancel and PopulateDataWhenLoad use Page without checks.
            pages = AddInTree.BuildItems(OptionPagesPath, this, false).OfType<OptionPageDescriptor>().Where(d => d.Page != null).ToList();
            foreach (OptionPageDescriptor descriptor in pages)
            {
                TabPage tab = new TabPage(descriptor.Title);
                descriptor.Page.InitializeUI();
                descriptor.Page.Control.Dock = DockStyle.Fill;
                tab.Controls.Add(descriptor.Page.Control);
                tabs.TabPages.Add(tab);
            }
        }

        /// <summary>Each page shows its stored values again (a personal page: those of the user logged on now).</summary>
        public override void PopulateDataWhenLoad()
        {
            foreach (OptionPageDescriptor descriptor in pages) descriptor.Page.Refresh();
        }

        /// <summary>Saves the changed pages; false when one of them fails.</summary>
        public bool Save()
        {
            bool saved = true;
            foreach (OptionPageDescriptor descriptor in pages)
                if (descriptor.Page.Changed) saved &= descriptor.Page.Save();
            return saved;
        }

        public void Cancel()
        {
            foreach (OptionPageDescriptor descriptor in pages) descriptor.Page.Cancel();
        }

        public override void Dispose() { panel.Dispose(); }
    }
}
