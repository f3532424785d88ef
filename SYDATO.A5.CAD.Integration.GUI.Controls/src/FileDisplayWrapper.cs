/*
 * Two workbench grid views. FileDisplayWrapper follows the entity container of the last tree pad
 * that became active content. Each change of that container's selected object lists again the
 * links from the object to documents (masters). Selecting a row puts the link and its RoleB
 * document into the view's own EntityContainer, so commands see both. ResultsViewDisplayWrapper
 * shows the objects passed as its second argument, with columns taken from the first object's
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// The "Files" view: the documents linked below the object selected in a tree pad (its
    /// ParentContainer, the pad that was active last). The selected document goes to its own
    /// entity container, so the document commands act on it.
    /// </summary>
    public class FileDisplayWrapper : AbstractViewContent, IHasEntityContainer, IHasParentContainer
    {
        private MetaDataGrid grid = new MetaDataGrid();
        private EntityContainer parent;

        public FileDisplayWrapper()
        {
            TitleName = "文件";
            EntityContainer = new EntityContainer();
            grid.InitializeColumns(ListViewColumnMetaDataEx.CreateFileListColumns(), false);
            grid.GetItemContextMenu = GetMainContextMenu;
            grid.GetBlankContextMenu = GetBlankContextMenu;
            // A link row selects its RoleB document, and any other row selects itself if it is an
            // IGalvazoObject. The parent container is copied along so commands can also reach the
            // tree's selection.
            grid.SelectedObjectChanged += (s, e) =>
            {
                IGalvazoLinkObject link = grid.SelectedObject as IGalvazoLinkObject;
                EntityContainer.SelectedLink = link;
                EntityContainer.SelectedObject = link == null ? grid.SelectedObject as IGalvazoObject : link.RoleBObject;
                EntityContainer.ParentContainer = ParentContainer;
            };
            // The workbench's event holds this view until Dispose removes the handler. After
            // disposal grid is null, and the handler returns early on that check.
            WorkbenchSingleton.Workbench.ActiveContentChanged += WorkbenchActiveContentChanged;
        }

        public override string Category { get { return "Files"; } }

        public override Control Control { get { return grid; } }

        public override string ContentContextMenu { get { return "/CM/Workbench/Contents/Files/ContextMenu"; } }

        public EntityContainer EntityContainer { get; private set; }

        /// <summary>The container of the tree pad whose selected object this view lists.</summary>
        public EntityContainer ParentContainer
        {
            get { return parent; }
            set
            {
                // Reassigning the same container neither re-subscribes nor refreshes.
                if (parent == value) return;
                // The handler moves from the old container to the new one, so only one parent
                // drives the list. Setting null detaches it and empties the grid, because the
                // refresh then finds no parent.
                if (parent != null) parent.SelectedObjectChanged -= Parent_SelectedObjectChanged;
                parent = value;
                if (parent != null) parent.SelectedObjectChanged += Parent_SelectedObjectChanged;
                RefreshSelectedElement();
            }
        }

        private void WorkbenchActiveContentChanged(object sender, EventArgs e)
        {
            if (grid == null) return;
            IHasEntityContainer pad = WorkbenchSingleton.Workbench.ActivePad as IHasEntityContainer;
            // This only reacts when the active content is the pad itself. Activating another view,
            // such as this one, keeps the current parent.
            if (pad != null && WorkbenchSingleton.Workbench.ActiveContent == pad) ParentContainer = pad.EntityContainer;
        }

        private void Parent_SelectedObjectChanged(object sender, EventArgs e) { RefreshSelectedElement(); }

        public override void InitializeUIAfterCreated()
        {
            // The initial parent is the active pad, if that pad has an entity container.
            IHasEntityContainer pad = WorkbenchSingleton.Workbench.ActivePad as IHasEntityContainer;
            if (pad != null) ParentContainer = pad.EntityContainer;
        }

        public override void PopulateDataWhenLoad() { RefreshSelectedElement(); }

        /// <summary>Lists again the document links of the parent's selected object.</summary>
        public void RefreshSelectedElement()
        {
            if (grid == null) return;
            List<IGalvazoLinkObject> links = new List<IGalvazoLinkObject>();
            // Only links whose RoleB is a master and whose RoleA is the selected object itself
            // (compared by ObjectKey) are kept. An object that no longer exists lists nothing.
            if (parent != null && parent.SelectedObject != null && parent.SelectedObject.Exists())
                links.AddRange(parent.SelectedObject.RetrieveAllLinks().Where(l => l.RoleBObject is IGalvazoMaster && l.RoleAObject.ObjectKey == parent.SelectedObject.ObjectKey));
            grid.SetObjects(links);
            // The old rows are gone, so the view's selection is cleared.
            EntityContainer.SelectedObject = null;
        }

        public override void Dispose()
        {
            WorkbenchSingleton.Workbench.ActiveContentChanged -= WorkbenchActiveContentChanged;
            // Setting the parent to null unsubscribes from its event and empties the grid while
            // the grid still exists.
            ParentContainer = null;
            grid.Dispose();
            grid = null;
        }
    }

    /// <summary>The "SearchResults" view: the objects found by a search (Arguments[1]).</summary>
    public class ResultsViewDisplayWrapper : AbstractViewContent, IHasEntityContainer
    {
        private MetaDataGrid grid = new MetaDataGrid();

        public ResultsViewDisplayWrapper()
        {
            TitleName = "查询结果";
            EntityContainer = new EntityContainer();
            grid.GetItemContextMenu = GetMainContextMenu;
            // Unlike the Files view, a row is taken as the object itself, with no link handling
            // and no blank-area menu.
            grid.SelectedObjectChanged += (s, e) => EntityContainer.SelectedObject = grid.SelectedObject as IGalvazoObject;
        }

        public override string Category { get { return "SearchResults"; } }

        public override Control Control { get { return grid; } }

        public override string ContentContextMenu { get { return "/CM/Workbench/Contents/SearchResults/ContextMenu"; } }

        public EntityContainer EntityContainer { get; private set; }

        public IList<IGalvazoObjectBase> Results { get; private set; }

        public override void InitializeUIAfterCreated() { }

        public override void PopulateDataWhenLoad()
        {
            // Fewer than two arguments gives an empty list. Elements that are not
            // IGalvazoObjectBase are dropped.
            Results = Arguments.Count > 1 ? ((System.Collections.IEnumerable)Arguments[1]).OfType<IGalvazoObjectBase>().ToList() : new List<IGalvazoObjectBase>();
            // Columns follow the first result's class only, so mixed results all share its
            // columns. An empty result uses "Document".
            string className = Results.Count > 0 ? Results[0].ClassName : "Document";
            grid.InitializeColumns(ListViewColumnMetaDataEx.CreateSearchResultsColmns(className), false);
            grid.SetObjects(Results);
        }

        public override void Dispose()
        {
            grid.Dispose();
            grid = null;
        }
    }
}
