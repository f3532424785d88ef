/*
 * Offers a folder picker that keeps its accepted path between showings, a static list of objects,
 * and a form that lists documents in a one-column grid. The form's button builds a new
 * EntityContainer on each click, so selecting, checking out and opening the chosen document all go
 * through that container's methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Dialog
{
    /// <summary>A folder picker that starts at, and answers, DirectoryPath.</summary>
    public class ExFolderBrowserDialog
    {
        public string DirectoryPath { get; set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            // A null DirectoryPath is passed as an empty string, and the dialog is disposed when
            // the using block ends.
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = DirectoryPath ?? string.Empty })
            {
                // With no owner, the parameterless overload is used.
                DialogResult result = owner == null ? dialog.ShowDialog() : dialog.ShowDialog(owner);
                // Only OK writes the path back, so Cancel keeps the last accepted folder as the
                // next starting point.
                if (result == DialogResult.OK) DirectoryPath = dialog.SelectedPath;
                return result;
            }
        }
    }
}

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>The parts chosen to update file properties: each update of a file uses up the last one.</summary>
    internal class UpdateFilePropertyDialog : Form
    {
        /// <summary>
        /// Static and mutable: every caller in the process shares this one list.
        /// </summary>
        public static List<IGalvazoObject> this_ObjNode = new List<IGalvazoObject>();
    }

    /// <summary>The documents that differ from their 3D models; the selected one can be checked out and opened.</summary>
    internal class ModifyDocumentForm : Form
    {
        private readonly MetaDataGrid grid = new MetaDataGrid();

        public ModifyDocumentForm(Dictionary<int, IGalvazoMaster> documents)
        {
            Text = "需要修改的文档";
            Width = 500;
            Height = 400;
            StartPosition = FormStartPosition.CenterScreen;
            MetaData name = new MetaData();
            name["name"] = "name";
            name["text"] = "名称";
            // The single column reads each object's "name" value and shows "text" as its heading.
            grid.InitializeColumns(new List<MetaData> { name }, false);
            grid.SetObjects(documents.Values.ToList());
            Button open = new Button { Text = "检出并打开", Dock = DockStyle.Bottom };
            open.Click += (s, e) =>
            {
                // A row that is not an IGalvazoMaster is set as null.
                EntityContainer container = new EntityContainer { SelectedObject = grid.SelectedObject as IGalvazoMaster };
                if (container.SelectedMaster == null) return;
                // Check-out happens only when the container allows it, but Open runs either way.
                // Without a check-out, LocalFileOf downloads the latest file into the temp folder.
                if (container.CanCheckOut()) container.Checkout();
                container.Open();
            };
            Controls.Add(grid);
            Controls.Add(open);
        }
    }
}
