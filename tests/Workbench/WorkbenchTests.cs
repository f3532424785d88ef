/*
 * Tests load a small add-in XML into the AddInTree, show the workbench singleton once, and then
 * check how views and pads are hosted and how the menus and toolbar are wired. The classes after
 * the tests are the types that XML names: a condition that compares the active view's category,
 * commands that open a view by key or close the active one, a binding for item lists starting with
 * "Notes", a text-box view, and a tree pad that counts its initializations. Both tests share one
 * workbench through Bench, so views opened or closed by one test remain visible to the other.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using Xunit;

namespace SYDATO.Tests.Workbench
{
    /// <summary>The workbench built from an .addin file: views and pads by key, menus and toolbar with conditions.</summary>
    public class WorkbenchTests
    {
        /// <summary>
        /// The Disable condition leaves Close in the menu but greyed out, while the Exclude
        /// condition hides the toolbar button; the tests check these through Enabled and Available.
        /// </summary>
        private const string AddIn = @"<AddIn name='WorkbenchTest'>
  <Runtime><Import assembly='SYDATO.Tests.dll'>
    <ConditionEvaluator name='ActiveCategory' class='SYDATO.Tests.Workbench.ActiveCategoryCondition'/>
  </Import></Runtime>
  <Path name='/CM/Workbench/DisplayBindings'><Class id='Notes' class='SYDATO.Tests.Workbench.NotesBinding'/></Path>
  <Path name='/CM/Workbench/Pads'><Pad id='Tree' title='${res:Tree}' class='SYDATO.Tests.Workbench.TreePad' defaultPosition='Left'/></Path>
  <Path name='/CM/Workbench/MainMenu'>
    <MenuItem id='View' label='View' type='Menu'>
      <MenuItem id='Open' label='Open notes' class='SYDATO.Tests.Workbench.ShowViewCommand' key='Notes'/>
      <Condition name='ActiveCategory' category='Notes' action='Disable'>
        <MenuItem id='Close' label='Close' class='SYDATO.Tests.Workbench.CloseViewCommand'/>
      </Condition>
    </MenuItem>
  </Path>
  <Path name='/CM/Workbench/ToolBar'>
    <Condition name='ActiveCategory' category='Notes' action='Exclude'>
      <ToolbarItem id='Close' label='Close' class='SYDATO.Tests.Workbench.CloseViewCommand'/>
    </Condition>
  </Path>
</AddIn>";

        /// <summary>
        /// Lazy loads the add-in and shows the workbench only once, however many tests read Bench.
        /// AddInTree.Load runs before WorkbenchSingleton.Workbench is first touched.
        /// </summary>
        private static readonly Lazy<IWorkbench> Bench = new Lazy<IWorkbench>(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".addin");
            File.WriteAllText(file, AddIn);
            AddInTree.Load(file);
            WorkbenchSingleton.Workbench.Show();
            return WorkbenchSingleton.Workbench;
        });

        [Fact]
        public void ViewsAndPadsAreHostedByKeyAndReused()
        {
            IWorkbench bench = Bench.Value;

            bench.ShowPad("Tree");
            // Showing the pad a second time must leave Initialized at 1, so the pad is created
            // once and then reused.
            bench.ShowPad("Tree");
            TreePad pad = Assert.IsType<TreePad>(bench.ActivePad);
            Assert.Equal(1, pad.Initialized);
            Assert.True(pad.Control.Visible);
            // The tab reads "Tree" although the add-in title is ${res:Tree}, so the title is
            // expanded before it is shown.
            Assert.Equal("Tree", ((TabPage)pad.Control.Parent).Text);
            Assert.Throws<System.Collections.Generic.KeyNotFoundException>(() => bench.ShowPad("Nothing"));

            IViewContent first = EAPObjectService.OpenItems(new ArrayList { "Notes", "a" });
            IViewContent second = EAPObjectService.OpenItems(new ArrayList { "Notes", "b" });
            // Opening the same items again returns the existing view and makes it active, so the
            // count stays at 2.
            Assert.Same(first, EAPObjectService.OpenItems(new ArrayList { "Notes", "a" }));
            Assert.Same(first, bench.ActiveViewContent);
            Assert.Equal(2, bench.ViewContentCollection.Count);
            // NotesView joins its Arguments with a space, so the items "Notes", "a" produce the
            // tab title "Notes a".
            Assert.Equal("Notes a", ((TabPage)first.WorkbenchWindow).Text);
            // NotesBinding only accepts lists whose first item is "Notes", so no view is created
            // here.
            Assert.Null(EAPObjectService.OpenItems(new ArrayList { "Unknown" }));

            first.WorkbenchWindow.CloseWindow(false);
            second.WorkbenchWindow.CloseWindow(true);
            Assert.Empty(bench.ViewContentCollection);
            Assert.True(((NotesView)first).Disposed);
            Assert.Null(bench.ActiveViewContent);
        }

        [Fact]
        public void MenuCommandsRunOnTheWorkbenchAndFollowTheirConditions()
        {
            Form form = (Form)Bench.Value;
            ToolStripMenuItem view = (ToolStripMenuItem)form.MainMenuStrip.Items[0];
            ToolStripItem open = view.DropDownItems[0];
            ToolStripItem close = view.DropDownItems[1];
            // The toolbar is picked out as the only ToolStrip that is not the MenuStrip.
            ToolStripItem closeButton = form.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip)).Items[0];
            Assert.Equal("Open notes", open.Text);
            // No view is active yet, so ActiveCategoryCondition is false: Close is disabled in the
            // menu and hidden on the toolbar.
            Assert.False(close.Enabled);
            Assert.False(closeButton.Available);

            // Open runs ShowViewCommand with key Notes, which makes a Notes view active and turns
            // both conditions true.
            open.PerformClick();
            Assert.Equal("Notes", Bench.Value.ActiveViewContent.Category);
            Assert.True(close.Enabled);
            Assert.True(closeButton.Available);

            closeButton.PerformClick();
            Assert.Null(Bench.Value.ActiveViewContent);
            Assert.False(close.Enabled);
            Assert.False(closeButton.Available);
        }
    }

    public class ActiveCategoryCondition : IConditionEvaluator
    {
        /// <summary>
        /// The caller is cast to IWorkbench. With no active view the result is false, otherwise the
        /// view's Category is compared with the condition's category attribute.
        /// </summary>
        public bool IsValid(object caller, Condition condition)
        {
            IViewContent view = ((IWorkbench)caller).ActiveViewContent;
            return view != null && view.Category == condition["category"];
        }
    }

    public class ShowViewCommand : AbstractMenuCommand
    {
        /// <summary>
        /// Codon["key"] is the key attribute from the add-in item, which is "Notes" for the Open
        /// menu item.
        /// </summary>
        public override void Run()
        {
            ((IWorkbench)Owner).ShowView(Codon["key"]);
        }
    }

    public class CloseViewCommand : AbstractMenuCommand
    {
        /// <summary>
        /// Needs an active view, because ActiveViewContent is dereferenced. The add-in's conditions
        /// disable or hide the items that run this command when no Notes view is active.
        /// </summary>
        public override void Run()
        {
            ((IWorkbench)Owner).ActiveViewContent.WorkbenchWindow.CloseWindow(true);
        }
    }

    public class NotesBinding : IDisplayBinding
    {
        public bool CanCreateContentForFile(string fileName) { return false; }

        public IViewContent CreateContentForFile(string fileName) { return null; }

        /// <summary>
        /// Reads items[0], so the list must hold at least one element.
        /// </summary>
        public bool CanCreateContentForItems(ArrayList items) { return items[0].Equals("Notes"); }

        /// <summary>
        /// The items are not handed to the view here.
        /// </summary>
        public IViewContent CreateContectForItems(ArrayList items) { return new NotesView(); }
    }

    public class NotesView : AbstractViewContent
    {
        private readonly TextBox box = new TextBox();

        /// <summary>
        /// Set by Dispose so the tests can check that closing a window disposes its view.
        /// </summary>
        public bool Disposed;

        public override Control Control { get { return box; } }

        public override string Category { get { return "Notes"; } }

        public override void InitializeUIAfterCreated() { TitleName = string.Join(" ", Arguments.ToArray()); }

        /// <summary>
        /// Shows the joined arguments only if it runs after InitializeUIAfterCreated has set
        /// TitleName.
        /// </summary>
        public override void PopulateDataWhenLoad() { box.Text = TitleName; }

        public override void Dispose() { Disposed = true; box.Dispose(); }
    }

    public class TreePad : IPadContent
    {
        /// <summary>
        /// Counts calls to InitializeUI; the reuse test expects 1 after two ShowPad calls.
        /// </summary>
        public int Initialized;

        public Control Control { get; } = new TreeView();

        public void RedrawContent() { }

        public bool InitializeUI() { Initialized++; return true; }

        public bool PopulateData() { return true; }

        public bool GetTreeState() { return false; }

        /// <summary>
        /// Never raised by this pad.
        /// </summary>
        public event EventHandler DataSourceChanged;

        public void Dispose() { Control.Dispose(); }
    }
}
