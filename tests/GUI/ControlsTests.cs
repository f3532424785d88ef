/*
 * Loads an add-in description into the workbench once, then drives the PLM pads, views and
 * context-menu commands in process. The lazy Bench writes the add-in XML to a temp file, loads it
 * into the AddInTree, and shows a reinitialized workbench the first time it is used. All tests
 * share that workbench, and Dispose closes every open view so the next test starts with none. Each
 * test logs in through EAPEntry, creates its objects in the session's object store, opens pads by
 * their Pad id, selects tree nodes by their text, and clicks menu items built from the add-in
 * paths with their conditions applied.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.Commands;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.CAD.Integration.GUI.Workbench;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using Xunit;

namespace SYDATO.Tests.GUI
{
    /// <summary>
    /// These tests run one at a time because the workbench, the AddInTree and the EAPEntry session
    /// are process-wide and shared by every test.
    /// </summary>
    [CollectionDefinition("GUI", DisableParallelization = true)]
    public class GuiCollection { }

    /// <summary>
    /// The PLM panel (005) in the workbench over the PLM server stand-in: its views and pads by
    /// key, and its commands and conditions run from their menus through the entity container.
    /// </summary>
    [Collection("GUI")]
    public class ControlsTests : IDisposable
    {
        private const string Controls = "SYDATO.A5.CAD.Integration.GUI.Controls.";

        /// <summary>
        /// The runtime section imports the controls assembly and registers the EntityAuto and
        /// ImportCurrentFile condition evaluators and the OptionPage doozer. The display bindings
        /// are keyed by the ids that EAPObjectService.OpenItems receives first. The pads are keyed
        /// by the ids that Pad&lt;T&gt; shows. Each context-menu item sits inside a Condition whose
        /// action is Disable, and Item finds items by these ids or labels.
        /// </summary>
        private const string AddIn = @"<AddIn name='ControlsTest'>
  <Runtime><Import assembly='SYDATO.A5.CAD.Integration.GUI.Controls.dll'>
    <ConditionEvaluator name='EntityAuto' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCondition'/>
    <ConditionEvaluator name='ImportCurrentFile' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.ImportCurrentFileCondition'/>
    <Doozer name='OptionPage' class='SYDATO.A5.CAD.Integration.GUI.Controls.OptionPageDoozer'/>
  </Import></Runtime>
  <Path name='/CM/Workbench/DisplayBindings'>
    <Class id='Desktop' class='SYDATO.A5.CAD.Integration.GUI.Controls.DesktopDisplayBinding'/>
    <Class id='CheckoutList' class='SYDATO.A5.CAD.Integration.GUI.Controls.CheckoutListDisplayBinding'/>
    <Class id='DesignCopy' class='SYDATO.A5.CAD.Integration.GUI.Controls.DesignCopyDisplayBinding'/>
    <Class id='Link' class='SYDATO.A5.CAD.Integration.GUI.Controls.RelationViewDisplayBinding'/>
    <Class id='Object' class='SYDATO.A5.CAD.Integration.GUI.Controls.ObjectViewDisplayBinding'/>
    <Class id='ConectServer' class='SYDATO.A5.CAD.Integration.GUI.Controls.ConectServerContent'/>
    <Class id='Files' class='SYDATO.A5.CAD.Integration.GUI.Controls.FileDisplayBinding'/>
    <Class id='SearchResults' class='SYDATO.A5.CAD.Integration.GUI.Controls.ResultsViewDisplayBinding'/>
    <Class id='Options' class='SYDATO.A5.CAD.Integration.GUI.Controls.OptionsDisplayBinding'/>
  </Path>
  <Path name='/CM/Workbench/OptionPages'>
    <OptionPage id='Personal' title='个人设置' class='SYDATO.A5.CAD.Integration.GUI.Controls.PersonalOptionPage'/>
  </Path>
  <Path name='/CM/Workbench/Pads/UltraSearch/ContextMenu'>
    <MenuItem id='ByClass' type='Builder' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.SearchByClassBuilder'/>
    <MenuItem id='Personal' type='Builder' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.PersonalSearchBuilder'/>
  </Path>
  <Path name='/CM/Workbench/Pads'>
    <Pad id='ProductStructureTree' title='产品' class='SYDATO.A5.CAD.Integration.GUI.Controls.ProdcutBrowserPad' defaultPosition='Left'/>
    <Pad id='DocumentStructureTree' title='文档' class='SYDATO.A5.CAD.Integration.GUI.Controls.DocumentBrowserPad' defaultPosition='Left'/>
    <Pad id='UltraSearch' title='搜索' class='SYDATO.A5.CAD.Integration.GUI.Controls.UltraSearchPad' defaultPosition='Left'/>
    <Pad id='FileRevision' title='版本' class='SYDATO.A5.CAD.Integration.GUI.Controls.FileRevisionPad' defaultPosition='Bottom'/>
  </Path>
  <Path name='/CM/Workbench/Pads/DocumentStructureTree/ContextMenu/Folder'>
    <Condition name='EntityAuto' call='EnableEdit' action='Disable'>
      <MenuItem id='Edit' label='编辑' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='Edit'/>
    </Condition>
    <Condition name='EntityAuto' call='EnableCopy' action='Disable'>
      <MenuItem id='Copy' label='复制' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='Copy'/>
    </Condition>
    <Condition name='EntityAuto' call='EnablePaste' action='Disable'>
      <MenuItem id='Paste' label='粘贴' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='Paste'/>
    </Condition>
    <Condition name='ImportCurrentFile' action='Disable'>
      <MenuItem id='Import' label='导入当前文件' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.ImportCurrentFileCommand'/>
    </Condition>
    <Condition name='EntityAuto' call='EnableFolderCheckOut' action='Disable'>
      <MenuItem id='FolderCheckout' label='检出文件夹' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='FolderCheckout'/>
    </Condition>
  </Path>
  <Path name='/CM/Workbench/Pads/DocumentStructureTree/ContextMenu/Drawing'>
    <Condition name='EntityAuto' call='EnableCheckOut' action='Disable'>
      <MenuItem id='CheckOut' label='检出' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='Checkout'/>
    </Condition>
    <Condition name='EntityAuto' call='EnableCheckIn' action='Disable'>
      <MenuItem id='CheckIn' label='检入' class='SYDATO.A5.CAD.Integration.GUI.Controls.Commands.EntityContainerAutoCompleteCommand' call='CheckIn'/>
    </Condition>
  </Path>
</AddIn>";

        /// <summary>
        /// Lazy runs this once per process, on the first access to Value, so the add-in is loaded
        /// and the workbench shown only once for all tests.
        /// </summary>
        private static readonly Lazy<IWorkbench> Bench = new Lazy<IWorkbench>(() =>
        {
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".addin");
            File.WriteAllText(file, AddIn);
            AddInTree.Load(file);
            WorkbenchSingleton.ReInitializeWorkbench();
            WorkbenchSingleton.Workbench.Show();
            return WorkbenchSingleton.Workbench;
        });

        private readonly string folder = Path.Combine(Path.GetTempPath(), "gui-" + Guid.NewGuid().ToString("N"));

        [System.Runtime.InteropServices.DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        /// <summary>
        /// The test runner loads assemblies from shadow copies, beside which Mono does not find the
        /// native stand-ins; loaded once by path, they are found again by name (as beside the program).
        /// </summary>
        static ControlsTests()
        {
            // Runs in the static constructor, so the library is loaded before any test of the
            // class reaches a native call. The returned handle is not kept.
            dlopen(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libkernel32.so"), 0x102);
        }

        /// <summary>
        /// Runs before each test: the variables point the session at this test's folder, admin logs
        /// in, and then the entry is initialized with the add-on's name.
        /// </summary>
        public ControlsTests()
        {
            Environment.SetEnvironmentVariable("PLMDataFolder", Path.Combine(folder, "data"));
            Environment.SetEnvironmentVariable("EAPWorkDirectory", Path.Combine(folder, "work"));
            Environment.SetEnvironmentVariable("EAPPath", Path.Combine(folder, "eap"));
            string user = "admin", password = "admin";
            Assert.True(EAPEntry.Instance.CurrentSession.UserLogin(ref user, ref password, "localhost", 0));
            EAPEntry.Instance.Initialize("New SYDATO EB AddOn", false);
        }

        public void Dispose()
        {
            // ToList copies the views first, because closing a window removes its view from the
            // collection being enumerated.
            foreach (IViewContent view in Bench.Value.ViewContentCollection.ToList())
                view.WorkbenchWindow.CloseWindow(true);
            // Logging off here pairs with the login in the constructor, so each test starts from a
            // fresh login.
            EAPEntry.Instance.CurrentSession.UserLogoff();
            Environment.SetEnvironmentVariable("EAPPath", null);
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Creates an object of the given class, sets its name and inserts it. The assert fails on
        /// a refused insert. The cast throws InvalidCastException if the object does not implement
        /// T.
        /// </summary>
        private static T New<T>(string className, string name) where T : class, IGalvazoObjectBase
        {
            IGalvazoObjectBase entity = EAPEntry.Instance.CurrentSession.ObjectStore.NewObject(className);
            entity.SetValue("name", name);
            Assert.True(entity.Insert());
            return (T)entity;
        }

        /// <summary>
        /// Writes a file whose content is its own name into the test folder, then inputs it under
        /// host as class Drawing with no transaction. The returned master is the stored document.
        /// </summary>
        private IGalvazoMaster Drawing(IGalvazoObject host, string name)
        {
            string file = Path.Combine(folder, name);
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, name);
            return EAPEntry.Instance.CurrentSession.DocumentManager.InputFile(host, "Drawing", file, false, EnumTransactionMode.None);
        }

        /// <summary>
        /// ShowPad makes the pad active, so ActivePad is the one just shown. The cast throws if the
        /// key opens a pad of another type.
        /// </summary>
        private static T Pad<T>(string key) where T : class
        {
            Bench.Value.ShowPad(key);
            return (T)Bench.Value.ActivePad;
        }

        /// <summary>
        /// Walks the path from the tree's root nodes. Before a level is searched, the current
        /// node's children are loaded, and Single throws on a missing or duplicated name. The path
        /// must not be empty, since the last node is then selected through a null reference.
        /// </summary>
        private static void Select(CommonTree tree, params string[] path)
        {
            TreeNodeBase node = null;
            foreach (string name in path)
            {
                var nodes = node == null ? tree.Nodes : node.Nodes;
                if (node != null) node.LoadChildren(false);
                node = nodes.Cast<TreeNodeBase>().Single(n => n.Text == name);
            }
            node.Selected = true;
        }

        [Fact]
        public void PadsShowTheTreesAndTheViewsOpenByKey()
        {
            IGalvazoObject products = New<IGalvazoObject>("ProductFolder", "产品库");
            IGalvazoObject product = New<IGalvazoObject>("Product", "P1");
            product.LinkToRoleAObject(products, null);
            IGalvazoObject docs = New<IGalvazoObject>("Folder", "图纸");
            IGalvazoMaster drawing = Drawing(docs, "a.dwg");

            var productPad = Pad<ProdcutBrowserPad>("ProductStructureTree");
            productPad.RefreshRootNodes();
            // 产品树 and 文档树 are the pads' root nodes. Selecting P1 makes it the product pad's
            // selected object.
            Select(productPad.tree, "产品树", "产品库", "P1");
            Assert.Equal(product.ObjectId, productPad.EntityContainer.SelectedObject.ObjectId);

            var documentPad = Pad<DocumentBrowserPad>("DocumentStructureTree");
            documentPad.RefreshRootNodes();
            Select(documentPad.tree, "文档树", "图纸");
            // The first element is the binding id. The Files view takes its parent container from
            // the active document pad and lists the documents of the selected folder 图纸.
            var files = (FileDisplayWrapper)EAPObjectService.OpenItems(new ArrayList { "Files" });
            Assert.Same(documentPad.EntityContainer, files.ParentContainer);
            Assert.Equal("a.dwg", ((DataGridView)files.Control).Rows[0].Cells["B.name"].Value);

            documentPad.EntityContainer.SelectedObject = drawing;
            // A check-out of the selected drawing is what makes one row in the CheckoutList view
            // opened next.
            Assert.True(documentPad.EntityContainer.Checkout());
            var checkout = EAPObjectService.OpenItems(new ArrayList { "CheckoutList" });
            Assert.Equal(1, ((DataGridView)checkout.Control).Rows.Count);

            // The shortcut puts the selected drawing in the favourites, shown under 收藏夹 in the
            // first folder node of the desktop board's tree.
            documentPad.EntityContainer.CreateShortcut();
            var desktop = (DesktopBoard)EAPObjectService.OpenItems(new ArrayList { "Desktop" }).Control;
            TreeView folders = desktop.Panel1.Controls.OfType<TreeView>().Single();
            folders.Nodes[0].Expand();
            folders.SelectedNode = folders.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "收藏夹");
            Assert.Equal("a.dwg", desktop.ListView.Items[0].Text);
            Assert.IsType<ObjectViewDisplayWrapper>(EAPObjectService.OpenItems(new ArrayList { "Object", "ForView", drawing, null, false }));
            Assert.NotNull(EAPObjectService.OpenItems(new ArrayList { "ConectServer" }));
            // The link view of the product library over the ProductInFolder relation class lists
            // P1, which was linked to the library at the start of the test.
            var links = EAPObjectService.OpenItems(new ArrayList { "Link", products, EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("ProductInFolder") });
            Assert.Equal("P1", ((DataGridView)links.Control).Rows[0].Cells["B.name"].Value);
            var copy = EAPObjectService.OpenItems(new ArrayList { "DesignCopy", new System.Collections.Generic.List<IGalvazoMaster> { drawing } });
            Assert.Equal(1, ((DataGridView)copy.Control).Rows.Count);

            var search = Pad<UltraSearchPad>("UltraSearch");
            search.InitUI(EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("Product"));
            // The only product is P1, so a name condition of P gives a single result, shown in the
            // results view the search opens.
            search.Conditions.Single(c => c.Name == "name").Value = "P";
            search.Run();
            Assert.Equal(product.ObjectId, ((ResultsViewDisplayWrapper)Bench.Value.ActiveViewContent).Results.Single().ObjectId);

            // The document pad is shown again before its selection is set, and the revision pad
            // then reads its rows for that drawing.
            Bench.Value.ShowPad("DocumentStructureTree");
            documentPad.EntityContainer.SelectedObject = drawing;
            var revisions = Pad<FileRevisionPad>("FileRevision");
            revisions.PopulateData();
            Assert.Equal(2, revisions.Rows.Count);
        }

        /// <summary>The node's context menu as the pad builds it on a right click, with its items' conditions applied.</summary>
        private static ToolStripItem Item(DocumentBrowserPad pad, string id)
        {
            // The menu is built fresh on each call, and UpdateStatus applies the conditions.
            // Enabled therefore reflects the current selection and check-out state at that moment.
            ContextMenuStrip menu = MenuService.CreateContextMenu(pad, pad.tree.SelectedNode.ContextMenuPath);
            MenuService.UpdateStatus(menu.Items);
            return menu.Items.Cast<ToolStripItem>().Single(i => i.Name == id || i.Text == id);
        }

        [Fact]
        public void EntityAndClipboardCommandsRunFromTheFolderMenu()
        {
            IGalvazoObject a = New<IGalvazoObject>("Folder", "A");
            IGalvazoObject b = New<IGalvazoObject>("Folder", "B");
            var pad = Pad<DocumentBrowserPad>("DocumentStructureTree");
            pad.RefreshRootNodes();

            Select(pad.tree, "文档树", "A");
            // Nothing has been copied yet, so Paste starts out disabled.
            Assert.False(Item(pad, "粘贴").Enabled);
            Item(pad, "编辑").PerformClick();
            var editor = Assert.IsType<ObjectViewDisplayWrapper>(Bench.Value.ActiveViewContent);
            // Edit opens the object view for the selected folder in Update mode.
            Assert.Equal(EnumMode.Update, editor.CurrentMode);

            Item(pad, "复制").PerformClick();
            Select(pad.tree, "文档树", "B");
            Item(pad, "粘贴").PerformClick();
            // After copying A and pasting with B selected, B's ParentFolder relation holds A as
            // its only entry.
            Assert.Equal("A", b.RetrieveRelationsByRoleName("ParentFolder", null).Single().Name);
        }

        [Fact]
        public void LifecycleAndFolderCommandsFollowTheCheckOutState()
        {
            IGalvazoObject docs = New<IGalvazoObject>("Folder", "图纸");
            Drawing(docs, "b.dwg");
            var pad = Pad<DocumentBrowserPad>("DocumentStructureTree");
            pad.RefreshRootNodes();

            Select(pad.tree, "文档树", "图纸", "b.dwg");
            // Check-in stays disabled until the drawing is checked out, and check-out becomes
            // disabled once it is.
            Assert.False(Item(pad, "检入").Enabled);
            Item(pad, "检出").PerformClick();
            Assert.True(((IGalvazoMaster)pad.EntityContainer.SelectedObject).IsCheckOut);
            Assert.False(Item(pad, "检出").Enabled);
            Item(pad, "检入").PerformClick();
            Assert.False(((IGalvazoMaster)pad.EntityContainer.SelectedObject).IsCheckOut);

            Select(pad.tree, "文档树", "图纸");
            Item(pad, "检出文件夹").PerformClick();
            // The folder check-out writes the folder's files into the path the document manager
            // gives for that folder, so b.dwg appears there.
            Assert.True(File.Exists(Path.Combine(EAPEntry.Instance.CurrentSession.DocumentManager.GetCheckOutPathOfFolder(docs), "b.dwg")));
        }

        /// <summary>The CAD program with one saved file open: ActiveFile and OpendFiles give it.</summary>
        private static ICxCADRetrieveEngine OneFileOpen(string path)
        {
            // The proxies have no target, so every call goes to Answers, which picks a value by
            // method name. Property getters arrive as get_ plus the property name.
            var proxies = new Castle.DynamicProxy.ProxyGenerator();
            var file = proxies.CreateInterfaceProxyWithoutTarget<ICxCADFile>(new Answers(m =>
                m == "get_FullName" ? path : m == "get_Name" ? Path.GetFileName(path) : m == "Save" ? (object)true : null));
            return proxies.CreateInterfaceProxyWithoutTarget<ICxCADRetrieveEngine>(new Answers(m =>
                m == "get_ActiveFile" ? file : m == "get_OpendFiles" ? new[] { file } : null));
        }

        private class Answers : Castle.DynamicProxy.IInterceptor
        {
            private readonly Func<string, object> answer;

            public Answers(Func<string, object> answer) { this.answer = answer; }

            public void Intercept(Castle.DynamicProxy.IInvocation invocation)
            {
                Type type = invocation.Method.ReturnType;
                // Unanswered methods return null, or a default instance for value-type results, so
                // calls the map doesn't cover still return. Void methods get null.
                invocation.ReturnValue = answer(invocation.Method.Name) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
            }
        }

        [Fact]
        public void ImportCommandStoresTheActiveCadFileInTheFolder()
        {
            IGalvazoObject docs = New<IGalvazoObject>("Folder", "导入");
            var pad = Pad<DocumentBrowserPad>("DocumentStructureTree");
            pad.RefreshRootNodes();
            Select(pad.tree, "文档树", "导入");
            // The import item is disabled until a retrieve engine reports an open file.
            Assert.False(Item(pad, "导入当前文件").Enabled);

            Directory.CreateDirectory(folder);
            string drawing = Path.Combine(folder, "c.exb");
            File.WriteAllText(drawing, "c");
            // The engine is an EAPEntry-wide setting, so it is reset in finally even if the click
            // throws. Otherwise later tests would see this file open.
            EAPEntry.Instance.RetrieveEngine = OneFileOpen(drawing);
            try
            {
                Item(pad, "导入当前文件").PerformClick();
            }
            finally
            {
                EAPEntry.Instance.RetrieveEngine = null;
            }
            // The imported file is linked to the folder through FolderWithDocuments. It is stored
            // as class 2DDrawing and keeps its file name.
            IGalvazoObject stored = docs.RetrieveRelationsByRoleName("FolderWithDocuments", null).Single();
            Assert.Equal("2DDrawing", stored.ClassName);
            Assert.Equal("c.exb", ((IGalvazoMaster)stored).FileName);
        }

        /// <summary>A file of the EAP configuration folder (EAPPath/Config/Config).</summary>
        private static void Config(string name, string content)
        {
            // Creates the folder if it is missing and overwrites any earlier file of that name.
            string file = Path.Combine(EAPEntry.Instance.EAPApplication.ConfigDirectory, "Config", name);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, content);
        }

        [Fact]
        public void SearchMenusOfferTheConfiguredClassesAndTheSavedSearches()
        {
            New<IGalvazoObject>("Part", "轴");
            New<IGalvazoObject>("Part", "齿轮");
            // Only Part is configured, so the by-class builder offers a menu item whose text
            // starts with [Part].
            Config("SearchConfig.xml", "<SearchConfig><Classes><Class Name='Part'/></Classes></SearchConfig>");
            var pad = Pad<UltraSearchPad>("UltraSearch");
            ContextMenuStrip menu = MenuService.CreateContextMenu(pad, "/CM/Workbench/Pads/UltraSearch/ContextMenu");
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("[Part]")).PerformClick();
            pad.Conditions.Single(c => c.Name == "name").Value = "轴";
            // The condition is saved before the run. After the class is switched to Folder, the
            // personal-search builder offers it as an item starting with "Part ".
            pad.SaveCondition();
            pad.Run();
            Assert.Equal("轴", ((ResultsViewDisplayWrapper)Bench.Value.ActiveViewContent).Results.Single().Name);

            pad.InitUI(EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName("Folder"));
            menu = MenuService.CreateContextMenu(pad, "/CM/Workbench/Pads/UltraSearch/ContextMenu");
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text.StartsWith("Part ")).PerformClick();
            Assert.Equal("Part", pad.SearchClass.ClassName);
            // Clicking the saved search restores class Part and the name condition 轴, so the
            // search finds 轴 but not 齿轮.
            Assert.Equal("轴", pad.Search().Single().GetValueAsString("name"));
        }

        [Fact]
        public void ConditionTextShowsTheLabelAndKeepsTheCode()
        {
            var item = new SearchAttributeItem { ExternalName = "文档密级", Operate = "=", Value = "2" };
            // ToString joins the label, the operator shown as 等于, and the label of value 2 in
            // angle brackets, while Value keeps the code 2.
            Assert.Equal("文档密级等于<秘密>", item.ToString());
            Assert.Equal("2", item.Value);
        }

        [Fact]
        public void OptionsViewSavesThePersonalSettingsAndShowsThemAgain()
        {
            // The personal settings start from a file with AutoLogin false for admin.
            Config("UserConfigs.xml", "<Configs><Users><User UserName='admin' AutoLogin='false'/></Users></Configs>");
            new ShowOptionsContent { Owner = Bench.Value }.Run();
            var options = Assert.IsType<OptionsDisplayWrapper>(Bench.Value.ActiveViewContent);
            CheckBox create = options.Control.Controls.Find("chkCreate3DXML", true).Cast<CheckBox>().Single();
            Assert.False(create.Checked);
            create.Checked = true;
            options.Control.Controls.Find("chkAutoLogin", true).Cast<CheckBox>().Single().Checked = true;
            // Save returns true once the settings are written. The window is then closed, and a
            // new options view is opened to read them back.
            Assert.True(options.Save());
            options.WorkbenchWindow.CloseWindow(true);

            new ShowOptionsContent { Owner = Bench.Value }.Run();
            options = (OptionsDisplayWrapper)Bench.Value.ActiveViewContent;
            // Both boxes show checked in the new view, so both settings were stored and read
            // again.
            Assert.True(options.Control.Controls.Find("chkCreate3DXML", true).Cast<CheckBox>().Single().Checked);
            Assert.True(options.Control.Controls.Find("chkAutoLogin", true).Cast<CheckBox>().Single().Checked);
        }
    }
}
