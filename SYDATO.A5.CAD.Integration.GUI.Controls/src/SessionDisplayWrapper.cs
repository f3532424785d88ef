using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.ViewContent;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>The "Session" view (ShowSessionContent): the files open in the CAD program.</summary>
    public class SessionDisplayBinding : IDisplayBinding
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
            return items[0].Equals("Session");
        }

        public IViewContent CreateContectForItems(ArrayList items)
        {
            return new SessionDisplayWrapper();
        }
    }

    /// <summary>
    /// A row per file open in the CAD program (name, folder, changed); the selected file goes to the
    /// view's CAD file container and its document to its entity container, so the file and
    /// document commands act on them.
    /// </summary>
    public class SessionDisplayWrapper : AbstractViewContent, IHasCADFileContainer, IHasEntityContainer
    {
        private readonly ListView list = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, Dock = DockStyle.Fill };
        private readonly CADFileContainer files = new CADFileContainer();

        public SessionDisplayWrapper()
        {
            TitleName = ApplicationService.Instance.GetString(Category);
            EntityContainer = new EntityContainer();
            list.Columns.Add("文件", 160);
            list.Columns.Add("目录", 300);
            list.Columns.Add("已修改", 60);
            list.SelectedIndexChanged += (s, e) => OnSelectedFileChanged();
            list.MouseUp += (s, e) =>
            {
                // The item menu opens over a drawing only, as in the other lists.
                if (e.Button != MouseButtons.Right || list.GetItemAt(e.X, e.Y) == null) return;
                ContextMenuStrip menu = GetMainContextMenu();
                if (menu != null) menu.Show(list, e.Location);
            };
        }

        public override string Category { get { return "Session"; } }

        public override Control Control { get { return list; } }

        public override string ContentContextMenu { get { return "/CM/Workbench/Contents/Session/ContextMenu"; } }

        public ICADFileContainer FileContainer { get { return files; } }

        public EntityContainer EntityContainer { get; private set; }

        private void OnSelectedFileChanged()
        {
            files.SelectedFile = list.SelectedItems.Count == 0 ? null : (ICxCADFile)list.SelectedItems[0].Tag;
            IFileMasterContainer master = files.SelectedFileMaster;
            EntityContainer.SelectedObject = master == null ? null : master.SelectedMaster;
        }

        public override void InitializeUIAfterCreated() { }

        /// <summary>Lists the open files again.</summary>
        public override void PopulateDataWhenLoad()
        {
            list.Items.Clear();
            IEnumerable<ICxCADFile> opened = EAPEntry.Instance.RetrieveEngine == null ? new ICxCADFile[0] : EAPEntry.Instance.RetrieveEngine.OpendFiles ?? new ICxCADFile[0];
            foreach (ICxCADFile file in opened)
                list.Items.Add(new ListViewItem(new[] { file.Name, string.IsNullOrEmpty(file.FullName) ? string.Empty : Path.GetDirectoryName(file.FullName), file.Changed ? "是" : string.Empty }) { Tag = file });
            files.Clear();
        }

        public override void Dispose() { list.Dispose(); }
    }
}
