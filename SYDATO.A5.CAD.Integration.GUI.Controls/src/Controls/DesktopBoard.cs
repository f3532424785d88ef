/*
 * Lays out a folder tree in the left panel and a MetaDataListView in the right one, and runs the
 * favourites, local-directory and local-file commands on the tree's selected folder and the list's
 * selected items. Init has to run after construction: it docks the tree, adds both controls, sets
 * the favourite columns and wires the events. Expanding a tree node replaces its children with the
 * folder's current sub-folders, and selecting a node fills the list with that folder's child
 * objects. Commands that change favourites redraw the list and then save through DesktopUtility,
 * while the copy/cut source stays in two fields until the next paste.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.ListColumn;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// The desktop: a tree of the desktop folders on the left and, on the right, the list of the
    /// selected folder's sub-folders and objects. It carries out the favourites commands on the
    /// selected folder and objects.
    /// </summary>
    public class DesktopBoard : SplitContainer, IFavoriteContainer
    {
        /// <summary>
        /// The folder tree; each node's Tag holds its IDisplayFolder, which SelectedFolder and
        /// LoadChildNodes read back.
        /// </summary>
        private readonly TreeView folders = new TreeView();
        /// <summary>
        /// The favourite picked by Copy or Cut, and whether the paste also removes each object from
        /// it; the paste clears the favourite.
        /// </summary>
        private IDisplayFolder clipboardFolder;
        private bool clipboardCut;

        public DesktopBoard()
        {
            Dock = DockStyle.Fill;
            // Created here so ListView exists before Init, which adds it to the right panel and
            // sets its columns.
            ListView = new MetaDataListView();
        }

        public MetaDataListView ListView { get; private set; }

        public event EventHandler ItemSelectionChanged;

        public void Init()
        {
            folders.Dock = DockStyle.Fill;
            folders.HideSelection = false;
            Panel1.Controls.Add(folders);
            Panel2.Controls.Add(ListView);
            ListView.InitializeColumns(ListViewColumnMetaDataEx.CreateFavoriteColumns());
            // BeforeExpand reloads the node on every expansion, so a folder's sub-folders are read
            // again each time it opens.
            folders.AfterSelect += (s, e) => ShowFolder(SelectedFolder);
            folders.BeforeExpand += (s, e) => LoadChildNodes(e.Node);
            // Raises the list's selection change again with the board as sender.
            ListView.ItemSelectionChanged += (s, e) => { if (ItemSelectionChanged != null) ItemSelectionChanged(this, EventArgs.Empty); };
            ListView.MouseUp += (s, e) => OnMouseUp(e);
        }

        public IDisplayFolder SelectedFolder
        {
            get { return folders.SelectedNode == null ? null : folders.SelectedNode.Tag as IDisplayFolder; }
        }

        /// <summary>The selected list item's object (a folder in the list gives null).</summary>
        public object SelectedObject { get { return ListView.SelectedObject; } }

        public IEnumerable<object> SelectedObjects
        {
            get
            {
                // Favourite entries and local files give their master; anything that is not an
                // IGalvazoObjectBase is dropped. For example, a FavoritedMaster m and a local file
                // whose Master is null give only m.Master, since null fails the type test.
                return ListView.SelectedObjects.Select(o => o is FavoritedMaster ? (object)(o as FavoritedMaster).Master : o is EAPLocalFile ? (o as EAPLocalFile).Master : o)
                    .Where(o => o is IGalvazoObjectBase).ToList();
            }
        }

        public bool IsItemFromPoint(Point point)
        {
            return ListView.ItemFromPoint(point) != null;
        }

        public void PopulateRoot(IDisplayFolder root)
        {
            folders.Nodes.Clear();
            // Expanding the new root raises BeforeExpand, which swaps its placeholder for the real
            // sub-folders; selecting it fills the list.
            TreeNode node = AddFolderNode(folders.Nodes, root);
            node.Expand();
            folders.SelectedNode = node;
        }

        private TreeNode AddFolderNode(TreeNodeCollection nodes, IDisplayFolder folder)
        {
            TreeNode node = nodes.Add(folder.Name);
            node.Tag = folder;
            // An empty placeholder child makes the node expandable before its sub-folders are
            // read; LoadChildNodes removes it.
            node.Nodes.Add(new TreeNode());
            return node;
        }

        private void LoadChildNodes(TreeNode node)
        {
            IDisplayFolder folder = node.Tag as IDisplayFolder;
            // Clearing first drops the placeholder and any stale children; a node without a folder
            // in its Tag ends with no children.
            node.Nodes.Clear();
            if (folder == null) return;
            // An IOException while reading keeps the sub-folders added before it and leaves the
            // node otherwise as is.
            try
            {
                foreach (IDisplayFolder child in folder.GetChildFolders())
                    AddFolderNode(node.Nodes, child);
            }
            catch (IOException) { }
        }

        private void ShowFolder(IDisplayFolder folder)
        {
            if (folder == null) return;
            List<IDisplayObject> items = new List<IDisplayObject>();
            // An IOException keeps the objects read before it; null entries are skipped.
            try
            {
                items.AddRange(folder.GetChildObjects().Where(o => o != null));
            }
            catch (IOException) { }
            ListView.SetObjects(items);
        }

        /// <summary>
        /// Any selected folder that is not a FavoriteFolder gives null, which turns the favourite
        /// commands off.
        /// </summary>
        private FavoriteFolder SelectedFavorite { get { return SelectedFolder as FavoriteFolder; } }

        #region IFavoriteContainer
        public void OpenSelectedFolder()
        {
            if (folders.SelectedNode != null) folders.SelectedNode.Expand();
        }

        /// <summary>
        /// Only a favourite nested in another favourite can be renamed, so the top favourite keeps
        /// its name.
        /// </summary>
        public bool EnableRenameSelectedFolder { get { return SelectedFavorite != null && SelectedFavorite.Parent is FavoriteFolder; } }

        public void RenameSelectedFolder()
        {
            if (folders.SelectedNode == null) return;
            folders.LabelEdit = true;
            // Removing before adding leaves one subscription however often a rename is started.
            folders.AfterLabelEdit -= AfterRename;
            folders.AfterLabelEdit += AfterRename;
            folders.SelectedNode.BeginEdit();
        }

        private void AfterRename(object sender, NodeLabelEditEventArgs e)
        {
            // Label editing is switched off again after each edit; a null or empty label cancels
            // the edit, so the old name stays and nothing is saved.
            folders.LabelEdit = false;
            if (string.IsNullOrEmpty(e.Label)) { e.CancelEdit = true; return; }
            (e.Node.Tag as IDisplayFolder).Name = e.Label;
            SaveFavoriteData();
        }

        public bool EnableUnFavoirteSelected { get { return SelectedFavorite != null && ListView.SelectedItems.Count > 0; } }

        /// <summary>
        /// True only with exactly one selected item.
        /// </summary>
        public bool EnableMultipleFiles { get { return ListView.SelectedItems.Count == 1; } }

        public void UnFavoriteSelected()
        {
            // The selection is copied to a list before the loop, which removes the items from the
            // folder.
            foreach (object item in ListView.SelectedObjects.ToList())
                SelectedFolder.RemoveChildObject(item as IDisplayObject);
            ShowFolder(SelectedFolder);
            SaveFavoriteData();
        }

        public void CopyFavoriteFolder() { clipboardFolder = SelectedFavorite; clipboardCut = false; }

        public void CutFavoriteFolder() { clipboardFolder = SelectedFavorite; clipboardCut = true; }

        /// <summary>Puts the copied (or cut) favourite's objects into the selected favourite.</summary>
        public void PasteFavoriteFolderInSelectedFolder()
        {
            // Nothing happens without a copied favourite or a selected favourite, or when the two
            // are the same.
            if (clipboardFolder == null || SelectedFavorite == null || clipboardFolder == SelectedFavorite) return;
            // A snapshot, since a cut removes each object from the source during the loop.
            foreach (IDisplayObject entity in clipboardFolder.GetChildObjects().ToList())
            {
                SelectedFavorite.AddChildObject(entity);
                if (clipboardCut) clipboardFolder.RemoveChildObject(entity);
            }
            // Cleared, so a second paste does nothing until Copy or Cut runs again.
            clipboardFolder = null;
            ShowFolder(SelectedFolder);
            SaveFavoriteData();
        }

        public bool EnableClearFavoritedEntities { get { return SelectedFavorite != null; } }

        public void ClearFavoritedEntities()
        {
            SelectedFolder.ClearChildObjects();
            ShowFolder(SelectedFolder);
            SaveFavoriteData();
        }

        public void RefreshCurrentFodler()
        {
            if (folders.SelectedNode == null) return;
            // Reloading replaces the node's children, so the expanded state is noted and restored;
            // Expand then raises BeforeExpand, which loads the sub-folders again.
            bool expanded = folders.SelectedNode.IsExpanded;
            LoadChildNodes(folders.SelectedNode);
            if (expanded) folders.SelectedNode.Expand();
            ShowFolder(SelectedFolder);
        }

        public bool EnableNewFavoriteFolder { get { return SelectedFavorite != null; } }

        public void NewFavorite()
        {
            // Adds a sub-favourite with the default name, reloads the node to show it, then saves.
            SelectedFavorite.NewChildFolder(FavoriteFolder.DEFAULT_NAME);
            RefreshCurrentFodler();
            SaveFavoriteData();
        }

        /// <summary>
        /// Any selected folder except the open history and the work directory.
        /// </summary>
        public bool EnableNewFolder { get { return SelectedFolder != null && !(SelectedFolder is OpenHistoryFolder) && !(SelectedFolder is WorkDirectory); } }

        public bool EnableFavoirteDrawingHere { get { return SelectedFavorite != null && EAPEntry.Instance.ClipBorad.Current != null; } }

        /// <summary>Favours the document on the clipboard in the selected favourite.</summary>
        public void FavoirteDrawingHere()
        {
            object data = EAPEntry.Instance.ClipBorad.Current.Data;
            // The clipboard may hold a link, whose B-side object is taken, or a master; anything
            // else gives null and nothing is added.
            IGalvazoMaster master = data is IGalvazoLinkObject ? (data as IGalvazoLinkObject).RoleBObject as IGalvazoMaster : data as IGalvazoMaster;
            if (master == null) return;
            SelectedFavorite.AddChildObject(new FavoritedMaster(master));
            ShowFolder(SelectedFolder);
            SaveFavoriteData();
        }

        public void FavoirteFolderHere()
        {
            if (SelectedFolder == null) return;
            // Creates the sub-folder through the folder itself and reloads the node; unlike
            // NewFavorite, no favourite data is saved here.
            SelectedFolder.NewChildFolder(null);
            RefreshCurrentFodler();
        }

        public bool EnableDeleteLocalDirectory { get { return SelectedFolder is EAPLocalDirectory; } }

        public void DeleteLocalDirectory()
        {
            // Anything but OK leaves the directory; when Remove returns false a warning is shown
            // and the tree node stays.
            if (ExMessage.Question("确定要删除所选目录吗？") != DialogResult.OK) return;
            if (!SelectedFolder.Remove())
                ExMessage.Warn("目录中有检出的文件，不能删除。");
            else
                folders.SelectedNode.Remove();
        }

        public bool EnableDeleteLocalFile { get { return ListView.SelectedObjects.Any(o => o is EAPLocalFile); } }

        public void DeleteLocalFile()
        {
            // A snapshot, since each deleted file is also removed from the folder; files whose
            // master is checked out get a warning and are skipped.
            foreach (EAPLocalFile file in ListView.SelectedObjects.OfType<EAPLocalFile>().ToList())
            {
                if (file.HasMaster && file.Master.IsCheckOut)
                {
                    ExMessage.Warn(string.Format("{0}已检出，不能删除。", file.Name));
                    continue;
                }
                file.Delete();
                SelectedFolder.RemoveChildObject(file);
            }
            ShowFolder(SelectedFolder);
        }

        public bool CanInsertToCurrentAsmCommand
        {
            // Needs an active file in the retrieve engine and a local file as the selected list
            // object.
            get { return EAPEntry.Instance.RetrieveEngine != null && EAPEntry.Instance.RetrieveEngine.ActiveFile != null && ListView.SelectedObject is EAPLocalFile; }
        }

        public void InsertToCurrentAsmCommand()
        {
            EAPEntry.Instance.RetrieveEngine.ActiveFile.InsertChildFile((ListView.SelectedObject as EAPLocalFile).FullName);
        }

        /// <summary>Replaces the selected local files written from a document (see the record files) that is not checked out with its latest file.</summary>
        public void UpdateToLastest()
        {
            foreach (EAPLocalFile file in ListView.SelectedObjects.OfType<EAPLocalFile>())
            {
                // Files with no recorded iteration, or whose master is checked out, are skipped.
                // The others are made writable so the download can overwrite them, replaced with
                // the current iteration's file, given a new record file and refreshed.
                IGalvazoIterator local = MasterExtension.GetRecordedIterator(file.FullName);
                IGalvazoMaster master = local == null ? null : local.Master;
                if (master == null || master.IsCheckOut) continue;
                if (File.Exists(file.FullName)) File.SetAttributes(file.FullName, FileAttributes.Normal);
                EAPEntry.Instance.CurrentSession.DocumentManager.DownloadIterationFile(master.CurrentIterator, file.FullName, false);
                master.CurrentIterator.CreateRecordFile(file.FullName);
                file.Refresh();
            }
            ShowFolder(SelectedFolder);
        }

        public void SaveFavoriteData()
        {
            // Saves every favourite at once through the DesktopUtility instance.
            DesktopUtility.Instance.SaveFavariteData();
        }
        #endregion
    }
}
