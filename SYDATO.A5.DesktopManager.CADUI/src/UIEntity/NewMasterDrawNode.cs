/*
 * Shows a newly created CAD drawing file that is not yet stored in the repository as a red,
 * childless tree node. Each constructor records whether the drawing belongs in a folder or a part.
 * The node subscribes to the file's events when it is added to a tree collection and unsubscribes
 * when it is removed. On a save event it stores the file through the integration facade, then
 * drops the node and refreshes its parent. On a close event it simply removes the node.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.Common;
using SYDATO.A5.EAP.ObjectTree;
using System.Windows.Forms;
using SYDATO.A5.CAD.Common;
using Infragistics.Win.UltraWinTree;
using SYDATO.A5.DesktopManager.CADUI.Global;
using System.Drawing;
namespace SYDATO.A5.DesktopManager.CADUI.UIEntity
{
    /// <summary>
    /// Chooses which integration facade call SaveNode makes: SaveToFolder uses Folder, SaveToPart
    /// uses Part.
    /// </summary>
    enum SaveType
    {
        SaveToFolder,
        SaveToPart
    }
    class NewMasterDrawNode : MasterDrawNode, ICADFileEvent
    {
        /// <summary>
        /// Both constructors set this anyway, so the initializer only matters if the field is read
        /// before construction finishes.
        /// </summary>
        private SaveType _fileSaveType = SaveType.SaveToFolder;
        private IEAPFolderEntity _folder;
        private IEAPPartEntity _part;
        private ICADFile _localFile;

        #region Construct and Dispose

        /// <summary>
        /// Folder target: Part stays null. LocalFile must be non-null, because the display text,
        /// the menu actions and the collection hooks all dereference it.
        /// </summary>
        public NewMasterDrawNode(ICADFile file,IEAPFolderEntity folder):base(null)
        {
            FileSaveType = SaveType.SaveToFolder;
            this.LocalFile = file;
            this.Folder = folder;
            this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            this.ForeColor = System.Drawing.Color.Red;
            this.Refresh();
        }

        /// <summary>
        /// Part target: Folder stays null, so SaveNode must take the SaveToPart branch for this
        /// node.
        /// </summary>
        public NewMasterDrawNode(ICADFile file, IEAPPartEntity part)
            : base(null)
        {
            FileSaveType = SaveType.SaveToPart;
            this.LocalFile = file;
            this.Part = part;
            this.Override.ShowExpansionIndicator = ShowExpansionIndicator.Never;
            this.ForeColor = System.Drawing.Color.Red;
            this.Refresh();
        }

        /// <summary>
        /// Subscribing here and unsubscribing on removal keeps file events tied to the time the
        /// node sits in a tree. A node taken out of the tree stops reacting to saves and closes.
        /// </summary>
        protected override void OnAddedToCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnAddedToCollection(primaryCollection);
            this.LocalFile.AddEventHandler(this);
        }

        protected override void OnRemovedFromCollection(Infragistics.Shared.KeyedSubObjectsCollectionBase primaryCollection)
        {
            base.OnRemovedFromCollection(primaryCollection);
            this.LocalFile.RemoveEventHandler(this);
        }
        #endregion


        #region Properties

        public override bool CanDragDrop
        {
            get
            {
                // Drag and drop is allowed only while the host CAD application is the 3D type. For
                // any other application type it returns false.
                return (GlobalController.CurDesktopController.IntegrationFacade.CADInterface.ApplicationType == CADAppTypeEnum.CADAPP_3D);
            }
        }

        /// <summary>
        /// 文件保存方式
        /// </summary>
        public SaveType FileSaveType
        {
            get
            {
                return _fileSaveType;
            }
            set
            {
                _fileSaveType = value;
            }
        }

        /// <summary>
        /// 保存工程图结点的目录
        /// </summary>
        public IEAPFolderEntity Folder
        {
            get
            {
                return _folder;
            }
            set
            {
                _folder = value;
            }
        }

        /// <summary>
        /// 保存工程图结点的零部件
        /// </summary>
        public IEAPPartEntity Part
        {
            get
            {
                return _part;
            }
            set
            {
                _part = value;
            }
        }
        #endregion

        #region Implement of BaseTreeNode

        public override string LoadDisplayText()
        {
            return this.LocalFile.Name;
        }

        public override Image LoadClassIcon()
        {
            return GlobalController.CurDesktopController.Configuration.Drawing2DClassIcon;
        }

        public override Image LoadStateIcon()
        {
            return GlobalController.CurDesktopController.Configuration.NewDrawingIcon;
        }

        public override void DoubleClickNode(ref bool allowexpand)
        {
            // Expansion is refused because the node never has children: Children is always empty
            // and CreateNode returns null.
            allowexpand = false;

            if (LocalFile.IsOpen)
            {
                LocalFile.Active();
            }
            else
            {
                LocalFile.Open();
            }
        }

        public override Dictionary<string, object> Children
        {
            get
            {
                // A fresh empty dictionary on every read, so nothing gets loaded beneath this
                // node.
                return new Dictionary<string, object>();
            }
        }

        public override TreeNodeBase CreateNode(string key, object value)
        {
            return null;
        }

        #endregion

        public ICADFile LocalFile
        {
            get { return _localFile; }
            set { _localFile = value; }
        }

        public override void GetMenuState(string name, ref string caption, ref bool enable, ref bool visible, ref ToolStripItem menu)
        {
            // Every menu name is shown and enabled. The caption and menu arguments are left
            // untouched.
            enable = true;
            visible = true;
        }

        public override void ClickMenuItem(string name)
        {
            switch (name)
            {
                case "mnuOpenNewFile":
                    if (LocalFile.IsOpen)
                    {
                        LocalFile.Active();
                    }
                    else
                    {
                        LocalFile.Open();
                    }
                    break;
                case "mnuSaveNewFile":
                    // The dialog appears only for a new file whose path is null or empty.
                    // Cancelling leaves the file unsaved with no path. Otherwise the file is saved
                    // to its existing path. Menu names other than the two handled ones do nothing.
                    if (LocalFile.IsNew && (LocalFile.FilePath == null || LocalFile.FilePath == ""))
                    {
                        SaveFileDialog f = new SaveFileDialog();
                        f.Filter = GlobalController.CurDesktopController.IntegrationFacade.CADInterface.FileDialogFilter;
                        DialogResult result = f.ShowDialog();
                        if (result == DialogResult.OK)
                        {
                            LocalFile.FilePath = f.FileName;
                            LocalFile.Save();
                        }
                    }
                    else
                    {
                        LocalFile.Save();
                    }
                    break;
            }
        }

        #region Implement of ICADFileEvent

        public void OnFileOpen()
        {
        }

        public void OnFileDeActive()
        {
        }

        public void OnFileActive()
        {
        }

        /// <summary>
        /// 选择结点(需要刷新)
        /// </summary>
        /// <param name="node"></param>
        private void SelectNode(TreeNodeBase node)
        {
            // A null node is ignored. ActiveNode is set only when the node is attached to a tree
            // control.
            if (null != node)
            {
                ((UltraTreeNode)node).Selected = true;
                if (null != ((UltraTreeNode)node).Control)
                {
                    ((UltraTreeNode)node).Control.ActiveNode = (UltraTreeNode)node;
                }
                ((UltraTreeNode)node).BringIntoView();
            }
        }

        /// <summary>
        /// 删除结点(需要刷新)
        /// </summary>
        /// <param name="node"></param>
        private void RemoveNode(TreeNodeBase node)
        {
            node.Remove();
        }

        /// <summary>
        /// 保存结点(需要刷新)
        /// </summary>
        /// <param name="node"></param>
        private void SaveNode(TreeNodeBase node)
        {
            // Nodes that are not NewMasterDrawNode are ignored.
            NewMasterDrawNode drawNode = node as NewMasterDrawNode;
            if (null != drawNode)
            {
                // Blue replaces the red that marks an unsaved new drawing.
                drawNode.ForeColor = System.Drawing.Color.Blue;

                IEAPDrawingEntity savingdraw = null;
                // For example, a node built with a part has SaveToPart here, so its file path is
                // stored under that part.
                if (drawNode.FileSaveType == SaveType.SaveToFolder)
                {
                      savingdraw = GlobalController.CurDesktopController.IntegrationFacade.SaveToFolder(drawNode.LocalFile.FilePath, drawNode.Folder);
                }
                else
                {
                    savingdraw = GlobalController.CurDesktopController.IntegrationFacade.SaveToPart(drawNode.LocalFile.FilePath, drawNode.Part);
                }

                // The parent is captured before Remove detaches the node. It must be a non-null
                // TreeNodeBase, because ForceRefresh is called on it so the stored drawing can
                // appear there.
                TreeNodeBase parent = drawNode.Parent as TreeNodeBase;
                drawNode.Remove();
                parent.ForceRefresh();
            }

        }
        public void OnFileSave()
        {
            // The file's save event is routed through Invoke rather than handled directly.
            Invoke(new TreeNodeBase.InvokeDelegate(SaveNode));
        }

        public void OnFileBeforeClose(ref bool cancel)
        {
        }

        public void OnFileAfterClose()
        {
            // Closing the file removes the node whether or not the file was saved, so an unsaved
            // new drawing drops out of the tree.
            Invoke(new TreeNodeBase.InvokeDelegate(RemoveNode));
        }

        public void On3DFileStructureChanged()
        {
        }
        #endregion
    }
}
