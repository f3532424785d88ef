using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>File helpers of the views: icons and type names of file extensions, file-name checks, saving CAD files.</summary>
    public class FileUtility
    {
        private static readonly FileUtility instance = new FileUtility();

        public static FileUtility Instance { get { return instance; } }

        /// <summary>
        /// The icon of a file type: the class image of that extension, if the application has one,
        /// else the system's application icon (the shell's icons are not on this system).
        /// </summary>
        public Icon IconFromFileExtension(string extension, IconSize size, out IntPtr handle)
        {
            handle = IntPtr.Zero;
            Image image = string.IsNullOrEmpty(extension) ? null : UIHelper.Instance.IconManager.GetImage(extension.ToLowerInvariant());
            if (image == null) return SystemIcons.Application;
            using (Bitmap bitmap = new Bitmap(image, (int)size, (int)size))
            {
                handle = bitmap.GetHicon();
                return Icon.FromHandle(handle);
            }
        }

        /// <summary>The type name shown for an extension, e.g. "EXB 文件".</summary>
        public string GetDisplayFileType(string extension)
        {
            return string.IsNullOrEmpty(extension) ? "文件" : string.Format("{0} 文件", extension.TrimStart('.').ToUpperInvariant());
        }

        public bool IsValidFileName(string name)
        {
            return !string.IsNullOrEmpty(name) && name.Trim().Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0 && name.IndexOfAny(new[] { '\\', '/', ':', '*', '?', '"', '<', '>', '|' }) < 0;
        }

        /// <summary>One of the CAD files: the only one, or the one the user picks.</summary>
        public ICxCADFile SeletedFileFromCADEnv(ICxCADFile[] files)
        {
            if (files == null || files.Length == 0) return null;
            if (files.Length == 1) return files[0];
            using (Form form = new Form { Text = "选择文件", Width = 400, Height = 300, StartPosition = FormStartPosition.CenterScreen })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill };
                list.Items.AddRange(files.Select(f => f.FullName).ToArray());
                list.SelectedIndex = 0;
                Button ok = new Button { Text = "确定", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                form.Controls.Add(list);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                return form.ShowDialog() == DialogResult.OK ? files[list.SelectedIndex] : null;
            }
        }

        /// <summary>Saves the CAD file (a new one under the name the user gives) and answers its path, or null.</summary>
        public string SaveFile(ICxCADFile file)
        {
            if (file == null) return null;
            if (!file.IsNew)
                return file.Save() ? file.FullName : null;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = file.Name;
                dialog.DefaultExt = file.DefaultExtName;
                if (dialog.ShowDialog() != DialogResult.OK) return null;
                return file.SaveAs(dialog.FileName) ? dialog.FileName : null;
            }
        }
    }

    /// <summary>Display helpers of documents and CAD files.</summary>
    public static class Extension
    {
        /// <summary>The state shown for a document: checked out, or its lifecycle state.</summary>
        public static string GetDisplayState(IGalvazoMaster master)
        {
            if (master == null) return string.Empty;
            if (master.IsCheckOut) return "检出";
            switch (EAPEntry.Instance.CurrentSession.LifecycleControl.GetLifecycleState(master))
            {
                case 2: return "发布";
                case 3: return "作废";
                default: return "工作中";
            }
        }

        public static string GetFileTypeEx(string extension)
        {
            return FileUtility.Instance.GetDisplayFileType(extension);
        }

        /// <summary>A file of that name (in the folder, or anywhere when folder is empty) is open in the CAD program.</summary>
        public static bool SameNameFileOpend(ICxCADRetrieveEngine engine, string folder, string name, out ICxCADFile file)
        {
            file = null;
            if (engine == null || engine.OpendFiles == null) return false;
            file = engine.OpendFiles.FirstOrDefault(f => Path.GetFileName(f.FullName).Equals(name, StringComparison.OrdinalIgnoreCase)
                && (string.IsNullOrEmpty(folder) || string.Equals(Path.GetDirectoryName(f.FullName), folder, StringComparison.OrdinalIgnoreCase)));
            return file != null;
        }
    }

    /// <summary>
    /// The CAD files as the file commands see them: the selected (by default the active) file,
    /// and its document as a file-master container.
    /// </summary>
    public class CADFileContainer : ICADFileContainer
    {
        private ICxCADFile selectedFile;
        private EntityContainer master;

        public bool EnableSave { get { return SelectedFile != null && (SelectedFile.IsNew || SelectedFile.Changed); } }

        public bool IsActivePropertyContainer { get { return false; } }

        public ICxCADFile SelectedFile
        {
            get { return selectedFile ?? (EAPEntry.Instance.RetrieveEngine == null ? null : EAPEntry.Instance.RetrieveEngine.ActiveFile); }
            set { selectedFile = value; master = null; }
        }

        public ICxCADFile[] SelectedFiles { get; set; }

        public ICollection SelectableObjects { get; set; }

        public ICxCADFile ParentFile { get; set; }

        /// <summary>The document the selected file was checked out from (or stored as), in an entity container.</summary>
        public IFileMasterContainer SelectedFileMaster
        {
            get
            {
                if (SelectedFile == null) return null;
                if (master == null)
                {
                    IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
                    IGalvazoMaster document = manager.GetDocumentByCheckOutFile(SelectedFile.FullName) ?? manager.GetMaster(Path.GetFileName(SelectedFile.FullName));
                    master = new EntityContainer { SelectedObject = document };
                }
                return master;
            }
        }

        /// <summary>The content (view or pad) that was active last.</summary>
        public object ActiveSelectedContent
        {
            get { return SYDATO.A5.CAD.Integration.GUI.Core.WorkBench.WorkbenchSingleton.Workbench.ActiveContent; }
        }

        public void ActiveSelectedFile() { if (SelectedFile != null) SelectedFile.Active(); }

        public void SaveSelectedFile() { FileUtility.Instance.SaveFile(SelectedFile); }

        public void SaveAsSelectedFile()
        {
            if (SelectedFile == null) return;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = SelectedFile.Name;
                if (dialog.ShowDialog() == DialogResult.OK) SelectedFile.SaveAs(dialog.FileName);
            }
        }

        public void CloseSelectedFile() { if (SelectedFile != null) SelectedFile.Close(); }

        /// <summary>Replaces the selected child file of the parent file by one the user picks.</summary>
        public void ReplaceSelectedChildFile()
        {
            if (ParentFile == null || SelectedFile == null) return;
            using (OpenFileDialog dialog = new OpenFileDialog())
                if (dialog.ShowDialog() == DialogResult.OK) ParentFile.ReplaceChildFile(SelectedFile.FullName, dialog.FileName);
        }

        public void DeleteSelectedChildFile()
        {
            if (ParentFile != null && SelectedFile != null) ParentFile.DeleteChildFile(SelectedFile.FullName);
        }

        public void Clear()
        {
            selectedFile = null;
            SelectedFiles = null;
            ParentFile = null;
            master = null;
        }

        public void DragDrop(object Data) { if (SelectedFile != null) SelectedFile.DragDrop(Data); }

        /// <summary>Writes the attributes of the selected document's part into the selected file.</summary>
        public bool UpdateFileParaByPart()
        {
            EntityContainer container = SelectedFileMaster as EntityContainer;
            if (container == null || container.SelectedObject == null) return false;
            foreach (IGalvazoLinkObject link in container.SelectedObject.RetrieveAllLinks())
                if (link.RoleAObject.ClassName == "Part") return link.RoleAObject.UpdateFile(SelectedFile);
            return false;
        }

        /// <summary>Writes the properties the selected file holds into its document's part.</summary>
        public bool UpdatePartByFilePara()
        {
            EntityContainer container = SelectedFileMaster as EntityContainer;
            if (container == null || container.SelectedMaster == null || SelectedFile == null) return false;
            foreach (IGalvazoLinkObject link in container.SelectedObject.RetrieveAllLinks())
                if (link.RoleAObject.ClassName == "Part")
                    return EAPEntry.Instance.CurrentSession.DocumentManager.UpdatePartByDocument(link.RoleAObject, container.SelectedMaster, SelectedFile.FullName, EnumTransactionMode.None);
            return false;
        }

        public event EventHandler CADFileEnvironmentChanged;
    }

    /// <summary>The CAD file commands' view of the CAD program: the active file and its container.</summary>
    public class CurrentFileContainer
    {
        private static readonly CurrentFileContainer instance = new CurrentFileContainer();
        private readonly CADFileContainer session = new CADFileContainer();

        public static CurrentFileContainer Instance { get { return instance; } }

        public ICxCADFile CurrentFile
        {
            get { return EAPEntry.Instance.RetrieveEngine == null ? null : EAPEntry.Instance.RetrieveEngine.ActiveFile; }
        }

        /// <summary>The container of the current file (its selection follows the active file).</summary>
        public CADFileContainer CurrentSession
        {
            get
            {
                if (session.SelectedFile != CurrentFile) session.SelectedFile = CurrentFile;
                return session;
            }
        }

        public bool EnableSave { get { return CurrentFile != null && CurrentSession.EnableSave; } }

        public bool EnableCheckOut
        {
            get { return CurrentFile != null && !CurrentFile.IsNew && CurrentSession.SelectedFileMaster != null && CurrentSession.SelectedFileMaster.CanCheckOut(); }
        }

        public bool EnableCheckIn
        {
            get { return CurrentFile != null && CurrentSession.SelectedFileMaster != null && CurrentSession.SelectedFileMaster.CanCheckIn(); }
        }
    }
}
