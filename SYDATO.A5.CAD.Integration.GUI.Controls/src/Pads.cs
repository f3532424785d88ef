/*
 * Supplies workbench pads built around object selection and search. Browser pads load a named tree
 * and write the chosen node's entity, link and reference flag into their own EntityContainer.
 * Follower pads listen for active content changes and attach to that content's container, or to
 * the one another follower pad is attached to. They refill their grid whenever its selected object
 * changes. The search pad filters every object of a chosen class in memory against per-attribute
 * conditions, opens the matches as a view, and keeps personal searches in an XML file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.Core;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.SerachSetting;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.Pad;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// A pad showing a configured object tree: the selected node's object goes to its entity
    /// container, a right click opens the node's context menu.
    /// </summary>
    public abstract class BrowserPad<T> : IPadContent, IHasEntityContainer where T : CommonTree, new()
    {
        /// <summary>
        /// Null until InitializeUI creates it; Control, PopulateData and the refresh methods expect
        /// InitializeUI to have run first.
        /// </summary>
        public T tree;

        protected BrowserPad()
        {
            EntityContainer = new EntityContainer();
        }

        protected abstract string TreeName { get; }

        public EntityContainer EntityContainer { get; private set; }

        public Control Control { get { return tree; } }

        public bool InitializeUI()
        {
            tree = new T();
            // Nodes are dragged onto the CAD drawing through the tree's drag source.
            new Infragistics.Win.UltraWinTree.DragDropManager(new SYDATO.A5.CAD.Integration.GUI.Controls.Controls.Tree.DragDrop.WinTreeDragSource(tree));
            tree.SelectedNodeChanged += (s, e) => OnSelectedNodeChanged();
            tree.MouseUp += Tree_MouseUp;
            // A container refresh reloads the root nodes only when no node is selected; with a
            // selection, the tree is left as it is.
            EntityContainer.RefreshContainer += (s, e) => { if (EntityContainer.select_node == null) tree.RefreshRootNodes(); };
            return true;
        }

        public bool PopulateData()
        {
            tree.LoadTree(TreeName);
            return true;
        }

        private void OnSelectedNodeChanged()
        {
            TreeNodeBase node = tree.SelectedNode;
            EntityContainer.select_node = node;
            // Every container field is cleared when the selection is cleared, so followers see no
            // values left over from a previous node.
            EntityContainer.isref_node = node != null && node.isRefNode;
            EntityContainer.SelectedLink = node == null ? null : node.Link;
            // An entity that no longer exists in the store is published as null, as is a node
            // without entity; the node's link is published in either case.
            EntityContainer.SelectedObject = node == null || (node.Entity != null && !node.Entity.Exists()) ? null : node.Entity;
            // DataSourceChanged is raised only after all container fields are set, so its handlers
            // read a consistent selection.
            if (DataSourceChanged != null) DataSourceChanged(this, EventArgs.Empty);
        }

        private void Tree_MouseUp(object sender, MouseEventArgs e)
        {
            // The menu belongs to the selected node, not necessarily the node under the pointer; a
            // node without a ContextMenuPath gets no menu.
            if (e.Button != MouseButtons.Right || tree.SelectedNode == null) return;
            string path = tree.SelectedNode.ContextMenuPath;
            if (string.IsNullOrEmpty(path)) return;
            ContextMenuStrip menu = MenuService.CreateContextMenu(this, path);
            if (menu != null) menu.Show(tree, e.Location);
        }

        public void RefreshSelectedElement() { tree.RefreshSelectedElement(); }

        public void RefreshRootNodes() { tree.RefreshRootNodes(); }

        public void RedrawContent() { tree.Refresh(); }

        /// <summary>
        /// True only once the tree exists and has at least one root node.
        /// </summary>
        public bool GetTreeState() { return tree != null && tree.Nodes.Count > 0; }

        public event EventHandler DataSourceChanged;

        public void Dispose()
        {
            if (tree != null) tree.Dispose();
        }
    }

    /// <summary>The product structure pad ("ProductStructureTree").</summary>
    public class ProdcutBrowserPad : BrowserPad<ProductStructureTree>
    {
        protected override string TreeName { get { return "ProductStructureTree"; } }
    }

    /// <summary>The document structure pad ("DocumentStructureTree").</summary>
    public class DocumentBrowserPad : BrowserPad<DocumentStructureTree>
    {
        protected override string TreeName { get { return "DocumentStructureTree"; } }
    }

    /// <summary>
    /// A pad following the selection of the tree or view the user selects in: the content made
    /// active, or the content that one follows when it is such a pad too (the revisions pad and
    /// the file links pad each become the active pad when opened).
    /// </summary>
    public abstract class FollowerPad : MetaDataGrid, IPadContent, IHasEntityContainer
    {
        /// <summary>
        /// The container being followed; null until the first Follow finds one, and the only
        /// container whose SelectedObjectChanged this pad listens to.
        /// </summary>
        protected EntityContainer source;

        protected FollowerPad()
        {
            EntityContainer = new EntityContainer();
        }

        public EntityContainer EntityContainer { get; private set; }

        public Control Control { get { return this; } }

        public virtual bool InitializeUI()
        {
            // Only content exposing an EntityContainer is followed; activating anything else
            // passes null, and Follow then keeps the current source.
            WorkbenchSingleton.Workbench.ActiveContentChanged += (s, e) => Follow(WorkbenchSingleton.Workbench.ActiveContent as IHasEntityContainer);
            return true;
        }

        private void Follow(IHasEntityContainer active)
        {
            // For another follower pad, the container it follows is taken instead of its own.
            // Opening the revisions pad and then the links pad therefore keeps both on the tree's
            // container rather than on each other.
            EntityContainer followed = active is FollowerPad ? ((FollowerPad)active).source : active == null ? null : active.EntityContainer;
            if (followed == null || followed == source) return;
            // Detaching from the old source stops it from triggering refills; together with the
            // equality check above, this prevents the same handler being attached twice.
            if (source != null) source.SelectedObjectChanged -= Source_SelectedObjectChanged;
            source = followed;
            source.SelectedObjectChanged += Source_SelectedObjectChanged;
            PopulateData();
        }

        private void Source_SelectedObjectChanged(object sender, EventArgs e) { PopulateData(); }

        public bool PopulateData()
        {
            // With no source yet, the active pad is tried first and then the active view content.
            if (source == null)
                Follow((WorkbenchSingleton.Workbench.ActivePad as IHasEntityContainer) ?? (WorkbenchSingleton.Workbench.ActiveViewContent as IHasEntityContainer));
            // Without a source, Fill gets null, which each Fill turns into an empty grid.
            Fill(source == null ? null : source.SelectedMaster);
            return true;
        }

        /// <summary>Shows the rows of the followed content's selected document (none when null).</summary>
        protected abstract void Fill(IGalvazoMaster master);

        public void RedrawContent() { PopulateData(); }

        public bool GetTreeState() { return false; }

        public event EventHandler DataSourceChanged;
    }

    /// <summary>
    /// The revisions of the document selected in the tree or view the user selects in: a row per
    /// revision, followed by its iterations.
    /// </summary>
    public class FileRevisionPad : FollowerPad
    {
        public IGalvazoMaster Master { get { return source == null ? null : source.SelectedMaster; } }

        /// <summary>The user may set the current revision (the document is not checked out).</summary>
        public bool EnableSetCurrent
        {
            get { return Master != null && !Master.IsCheckOut; }
        }

        /// <summary>The selected row is the document's current iteration.</summary>
        public bool IsCurrentIterator
        {
            get
            {
                RevisionMetaData row = SelectedObject as RevisionMetaData;
                // Revision rows and rows without a master give false; otherwise the row's
                // iteration and the master's current iteration are matched by ObjectId.
                return row != null && Master != null && row.Entity is IGalvazoIterator && (row.Entity as IGalvazoIterator).ObjectId == Master.CurrentIterator.ObjectId;
            }
        }

        public override bool InitializeUI()
        {
            InitializeColumns(RevisionMetaData.CreateColumns(), false);
            SelectedObjectChanged += (s, e) =>
            {
                RevisionMetaData row = SelectedObject as RevisionMetaData;
                // The grid's selected row is republished as this pad's own selected object, so
                // commands on the pad act on that revision or iteration.
                EntityContainer.SelectedObject = row == null ? null : row.Entity;
            };
            GetItemContextMenu = () => MenuService.CreateContextMenu(this, "/CM/Workbench/Pads/FileRevision/ContextMenu");
            // The base call comes last so columns and handlers exist before any Fill caused by an
            // active content change.
            return base.InitializeUI();
        }

        protected override void Fill(IGalvazoMaster master)
        {
            List<RevisionMetaData> rows = new List<RevisionMetaData>();
            // Only revisions become top rows; their iterations appear as children through
            // RevisionMetaData.GetChildObjects.
            if (master != null)
                foreach (IGalvazoRevision revision in master.Revisions)
                    rows.Add(new RevisionMetaData(revision));
            SetObjects(rows);
        }
    }

    /// <summary>
    /// The file links of the document selected in the tree or view the user selects in (what
    /// EntityContainer.ViewFileLinks shows): the documents it references through the link class
    /// DocumentExternRef, in that link's columns.
    /// </summary>
    public class FileLinksPad : FollowerPad
    {
        private const string LinkClassName = "DocumentExternRef";

        public override bool InitializeUI()
        {
            SelectedObjectChanged += (s, e) => EntityContainer.SelectedObject = SelectedObject as IGalvazoObject;
            GetItemContextMenu = () => MenuService.CreateContextMenu(this, "/CM/Workbench/Pads/FileLinks/ContextMenu");
            return base.InitializeUI();
        }

        protected override void Fill(IGalvazoMaster master)
        {
            IGalvazoLinkClass link = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(LinkClassName) as IGalvazoLinkClass;
            // Columns are rebuilt from the link class on every fill, including fills with a null
            // master.
            InitializeColumns(ListViewColumnMetaDataEx.CreateLinkColmns(link), false);
            // A null master gives an empty list; otherwise the objects associated through the
            // link's RoleAName are listed.
            SetObjects(master == null ? new List<IGalvazoObject>() : master.RetrieveAssociatedObjects(link.RoleAName, "").ToList());
        }
    }

    /// <summary>
    /// The search pad: a class, a condition per attribute (operator, value, logic) and the
    /// personal searches saved under a name. Run lists the matching objects in the
    /// "SearchResults" view.
    /// </summary>
    public class UltraSearchPad : Panel, IPadContent, ISearchConditionHanlder
    {
        /// <summary>
        /// A file name only; PersonalSearchPath combines it with the configuration folder.
        /// </summary>
        public const string PersonalSearchFile = "PersonalSearch.xml";

        private readonly ComboBox classes = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly MetaDataGrid conditions = new MetaDataGrid();
        private readonly Button run = new Button { Dock = DockStyle.Bottom, Text = "查询" };
        private IGalvazoClassBase searchClass;

        public UltraSearchPad()
        {
            // The static Instance refers to the most recently constructed search pad.
            Instance = this;
        }

        public static UltraSearchPad Instance { get; private set; }

        public Control Control { get { return this; } }

        public IGalvazoClassBase SearchClass { get { return searchClass; } }

        public List<SearchAttributeItem> Conditions { get; private set; }

        public bool InitializeUI()
        {
            conditions.InitializeColumns(ListViewColumnMetaDataEx.CreateSearchConditionColumns(), false);
            conditions.EditMode = DataGridViewEditMode.EditOnEnter;
            conditions.GetBlankContextMenu = () => MenuService.CreateContextMenu(this, "/CM/Workbench/Pads/UltraSearch/ContextMenu");
            Controls.Add(conditions);
            Controls.Add(classes);
            Controls.Add(run);
            classes.SelectedIndexChanged += (s, e) => { if (classes.SelectedItem != null) InitUI(((ClassItem)classes.SelectedItem).Class); };
            run.Click += (s, e) => Run();
            return true;
        }

        public bool PopulateData()
        {
            classes.Items.Clear();
            // When no search classes are configured, "Document" is used instead; names the
            // metadata does not know are skipped.
            foreach (string name in SearchConfigUtility.Instance.GetSearchClasses().DefaultIfEmpty("Document"))
            {
                IGalvazoClassBase cls = EAPEntry.Instance.CurrentSession.MetaInfo.GetClassByName(name);
                if (cls != null) classes.Items.Add(new ClassItem(cls));
            }
            InitByDefaultClass();
            return true;
        }

        public void InitByDefaultClass()
        {
            // Selecting the first class raises SelectedIndexChanged, whose handler calls InitUI.
            // With no classes, the shown conditions are left unchanged.
            if (classes.Items.Count > 0) classes.SelectedIndex = 0;
        }

        /// <summary>Shows one empty condition per attribute of the class.</summary>
        public void InitUI(IGalvazoClassBase cls)
        {
            searchClass = cls;
            // Each new condition starts with operator "like", which Compare treats as
            // case-insensitive containment, and an empty Value, which Search skips until the user
            // enters one.
            Conditions = cls.Attributes.Select(a => new SearchAttributeItem { Name = a.Name, ExternalName = a.ExternalName, Operate = "like", Logic = "And", Value = string.Empty }).ToList();
            conditions.SetObjects(Conditions);
        }

        /// <summary>Shows a saved search: its class and conditions.</summary>
        public void InitCondition(MetaData setting)
        {
            searchClass = setting.GetSearchClass();
            // Replaces both class and conditions; values kept in the saved search take part in the
            // next Search.
            Conditions = setting.GetDetails().ToList();
            conditions.SetObjects(Conditions);
        }

        public void InitByFavoriteCondition()
        {
            // Uses whichever saved search the settings enumerate first; with none, the pad stays
            // unchanged.
            MetaData first = SearchConfigUtility.Instance.SerachConfigs.Values.OfType<MetaData>().FirstOrDefault();
            if (first != null) InitCondition(first);
        }

        public void Edit() { conditions.Focus(); }

        /// <summary>Saves the shown conditions as a personal search named after the class and time.</summary>
        public void SaveCondition()
        {
            if (searchClass == null) return;
            MetaData setting = new MetaData();
            // The name is the class's external name plus the current time to the second, so two
            // saves of one class within the same second get the same name.
            setting.SetName(string.Format("{0} {1:yyyy-MM-dd HH:mm:ss}", searchClass.ExternalName, DateTime.Now));
            setting.SetClass(searchClass.ClassName);
            setting.SetDetails(Conditions);
            SearchConfigUtility.Instance.SerachConfigs.AddValue(setting.GetName(), setting);
            // The whole set of saved searches, not only the new one, is written back to the file.
            SavePersonalSearchToLocal();
        }

        private static string PersonalSearchPath
        {
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, PersonalSearchFile); }
        }

        /// <summary>Reads the saved personal searches into the user's search settings.</summary>
        public void LoadPersonalSearchFromLocal()
        {
            if (!File.Exists(PersonalSearchPath)) return;
            XmlDocument doc = new XmlDocument();
            doc.Load(PersonalSearchPath);
            // Expected layout: a Searches root holding Search elements with name and class, each
            // containing Item elements with name, externalName, operate, value and logic. This is
            // the same layout SavePersonalSearchToLocal writes.
            foreach (XmlElement search in doc.SelectNodes("/Searches/Search"))
            {
                MetaData setting = new MetaData();
                setting.SetName(search.GetAttribute("name"));
                setting.SetClass(search.GetAttribute("class"));
                setting.SetDetails(search.SelectNodes("Item").Cast<XmlElement>().Select(i => new SearchAttributeItem
                {
                    Name = i.GetAttribute("name"),
                    ExternalName = i.GetAttribute("externalName"),
                    Operate = i.GetAttribute("operate"),
                    Value = i.GetAttribute("value"),
                    Logic = i.GetAttribute("logic")
                }).ToList());
                SearchConfigUtility.Instance.SerachConfigs.AddValue(setting.GetName(), setting);
            }
        }

        private void SavePersonalSearchToLocal()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Searches");
            doc.AppendChild(root);
            // Only MetaData entries are written, and the document is built from scratch, so the
            // saved file replaces the previous one entirely.
            foreach (MetaData setting in SearchConfigUtility.Instance.SerachConfigs.Values.OfType<MetaData>())
            {
                XmlElement search = doc.CreateElement("Search");
                search.SetAttribute("name", setting.GetName());
                search.SetAttribute("class", setting.GetSearchClass().ClassName);
                foreach (SearchAttributeItem item in setting.GetDetails())
                {
                    XmlElement element = doc.CreateElement("Item");
                    element.SetAttribute("name", item.Name);
                    element.SetAttribute("externalName", item.ExternalName);
                    element.SetAttribute("operate", item.Operate);
                    element.SetAttribute("value", item.Value);
                    element.SetAttribute("logic", item.Logic);
                    search.AppendChild(element);
                }
                root.AppendChild(search);
            }
            // Creates the configuration folder when it is missing, so the first save does not fail
            // on a missing directory.
            Directory.CreateDirectory(Path.GetDirectoryName(PersonalSearchPath));
            doc.Save(PersonalSearchPath);
        }

        /// <summary>The objects of the class that meet the conditions with a value, joined by their logic.</summary>
        public List<IGalvazoObjectBase> Search()
        {
            // EndEdit commits the cell still being edited, so a value the user is typing counts in
            // the search.
            conditions.EndEdit();
            // Conditions without a value are dropped; if none remain, Meets returns true for every
            // object and the whole class is listed.
            List<SearchAttributeItem> given = (Conditions ?? new List<SearchAttributeItem>()).Where(c => !string.IsNullOrEmpty(c.Value)).ToList();
            // Every object of the class is loaded and then filtered here in memory.
            return EAPEntry.Instance.CurrentSession.ObjectStore.GetAllObjectsByClassName(searchClass.ClassName)
                .Where(o => Meets(o, given)).ToList();
        }

        private static bool Meets(IGalvazoObjectBase entity, List<SearchAttributeItem> given)
        {
            bool result = true;
            for (int i = 0; i < given.Count; i++)
            {
                bool one = Compare(entity.GetValueAsString(given[i].Name), given[i].Operate, given[i].Value);
                // Logic applies strictly left to right with no precedence, and the first
                // condition's Logic is ignored. For example, A, then B with Or, then C with And
                // gives (A || B) && C.
                result = i == 0 ? one : (given[i].Logic == "Or" ? result || one : result && one);
            }
            return result;
        }

        private static bool Compare(string actual, string operate, string expected)
        {
            actual = actual ?? string.Empty;
            double a, b;
            // The non-short-circuit & runs both parses, so a and b are both assigned. Numeric
            // order is used only when both sides parse as numbers.
            bool numbers = double.TryParse(actual, out a) & double.TryParse(expected, out b);
            // For example, "10" against "9" compares as numbers, 10 > 9, so ">" holds; compared as
            // strings, "10" would sort before "9".
            int order = numbers ? a.CompareTo(b) : string.Compare(actual, expected, StringComparison.CurrentCultureIgnoreCase);
            // The operator is trimmed. Anything not listed, including "like", an empty or a null
            // operator, means case-insensitive containment of expected in actual.
            switch ((operate ?? string.Empty).Trim())
            {
                case "=": return order == 0;
                case "<>": return order != 0;
                case ">": return order > 0;
                case ">=": return order >= 0;
                case "<": return order < 0;
                case "<=": return order <= 0;
                default: return actual.IndexOf(expected, StringComparison.CurrentCultureIgnoreCase) >= 0;
            }
        }

        public void Run()
        {
            if (searchClass == null) return;
            // The first item, "SearchResults", is what display bindings test to choose the view;
            // the second carries the found objects.
            EAPObjectService.OpenItems(new System.Collections.ArrayList { "SearchResults", Search() });
        }

        public void RedrawContent() { }

        public bool GetTreeState() { return false; }

        public event EventHandler DataSourceChanged;

        private class ClassItem
        {
            public ClassItem(IGalvazoClassBase cls) { Class = cls; }

            public IGalvazoClassBase Class { get; private set; }

            /// <summary>
            /// The combo box shows each class by its external name through this override.
            /// </summary>
            public override string ToString() { return Class.ExternalName; }
        }
    }

    /// <summary>A row of the revisions pad: a revision (with its iterations as children) or an iteration.</summary>
    public class RevisionMetaData : IDisplayObject
    {
        public RevisionMetaData(IGalvazoObject entity)
        {
            Entity = entity;
        }

        public IGalvazoObject Entity { get; private set; }

        public static List<MetaData> CreateColumns()
        {
            List<MetaData> columns = new List<MetaData>();
            // Each pair gives the column name, which is the key GetValue receives, and the header
            // text; all four columns hold strings.
            foreach (string[] column in new[] { new[] { "revision", "版本" }, new[] { "iterator", "流水号" }, new[] { "size", "大小" }, new[] { "createtime", "创建时间" } })
            {
                MetaData md = new MetaData();
                md.SetColumnName(column[0]);
                md.SetColumnText(column[1]);
                md.SetColumnDataType(typeof(string));
                columns.Add(md);
            }
            return columns;
        }

        public object GetValue(string name)
        {
            IGalvazoRevision revision = Entity as IGalvazoRevision;
            IGalvazoIterator iterator = Entity as IGalvazoIterator;
            switch (name)
            {
                // A column that does not fit the row's kind gives an empty string: revision rows
                // have no iteration number or size, and iteration rows have no revision number.
                case "revision": return revision != null ? revision.RevisionNo : string.Empty;
                case "iterator": return iterator != null ? iterator.IteratorNo : string.Empty;
                case "size": return iterator != null ? iterator.Size.ToString() : string.Empty;
                case "createtime": return Entity.GetValueAsString("createtime");
                // Any other column name is read as an attribute of the entity.
                default: return Entity.GetValueAsString(name);
            }
        }

        /// <summary>
        /// Rows are read-only; values set through the grid are ignored.
        /// </summary>
        public void SetValue(string name, object value) { }

        /// <summary>
        /// Every name is reported present, because GetValue falls back to the entity's attributes
        /// for names it does not list.
        /// </summary>
        public bool ContainsKey(string name) { return true; }

        public List<IDisplayObject> GetChildObjects()
        {
            IGalvazoRevision revision = Entity as IGalvazoRevision;
            // Iteration rows return null and so are leaves; each revision row gets one child row
            // per iteration.
            return revision == null ? null : revision.Iterators.Select(i => (IDisplayObject)new RevisionMetaData(i)).ToList();
        }

        public void Refresh() { Entity.Refresh(); }

        public event EventHandler Deleted;

        public event EventHandler PropertiesChanged;
    }
}
