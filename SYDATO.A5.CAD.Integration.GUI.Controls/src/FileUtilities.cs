using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using IDictionary = SYDATO.A5.CAD.Integration.Common.IDictionary;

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
    /// The CAD file the shell works on, and its master in the platform: the master whose checked-out
    /// file it is.
    /// </summary>
    public class CADFileContainer : ICADFileContainer
    {
        private ICxCADFile mSelectedFile;
        private EntityContainer mFileMaster;

        public event EventHandler CADFileEnvironmentChanged;

        public bool EnableSave
        {
            get { return SelectedFile != null && !SelectedFile.ReadOnly && (SelectedFile.IsNew || SelectedFile.Changed); }
        }

        public bool IsActivePropertyContainer
        {
            get { return SelectedFileMaster != null && SelectedFileMaster.SelectedMaster != null; }
        }

        /// <summary>Setting another file forgets the master found for the one before.</summary>
        public ICxCADFile SelectedFile
        {
            get { return mSelectedFile; }
            set
            {
                mSelectedFile = value;
                mFileMaster = null;
                if (CADFileEnvironmentChanged != null) CADFileEnvironmentChanged(this, EventArgs.Empty);
            }
        }

        public ICxCADFile[] SelectedFiles { get; set; }

        public ICollection SelectableObjects { get; set; }

        public ICxCADFile ParentFile { get; set; }

        /// <summary>
        /// Null for no file or a file never saved; else a container whose SelectedMaster is the
        /// master checked out to this file, or the master of the iteration a local copy was
        /// written from (its record file FILE.cxfs); null when the file is neither.
        /// </summary>
        public IFileMasterContainer SelectedFileMaster
        {
            get
            {
                if (SelectedFile == null || SelectedFile.IsNew || string.IsNullOrEmpty(SelectedFile.FullName))
                {
                    return null;
                }
                if (mFileMaster == null)
                {
                    mFileMaster = new EntityContainer();
                    IGalvazoIterator local = MasterExtension.GetRecordedIterator(SelectedFile.FullName);
                    mFileMaster.SelectedObject = EAPEntry.Instance.CurrentSession.DocumentManager.GetMaster(SelectedFile.FullName) ?? (local == null ? null : local.Master);
                }
                return mFileMaster;
            }
        }

        public void ActiveSelectedFile()
        {
            SelectedFile.Active();
        }

        public void SaveSelectedFile()
        {
            SelectedFile.Save();
        }

        /// <summary>Asks for a path and a save type among the file's, then saves the file there.</summary>
        public void SaveAsSelectedFile()
        {
            string[] types = (SelectedFile.SaveTypes ?? new string[0]).Where(each => each != null).ToArray();
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.FileName = SelectedFile.Name;
                dialog.Filter = string.Join("|", types.Select(each => each + "|" + FilterPattern(each)));
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                if (dialog.FilterIndex > 0 && dialog.FilterIndex <= types.Length)
                {
                    SelectedFile.SaveType = types[dialog.FilterIndex - 1];
                }
                SelectedFile.SaveAs(dialog.FileName);
            }
            mFileMaster = null;
        }

        /// <summary>"AutoCAD 2007 DXF(*.dxf)" gives "*.dxf".</summary>
        private static string FilterPattern(string saveType)
        {
            int start = saveType.LastIndexOf('(');
            return start < 0 ? "*.*" : saveType.Substring(start + 1).TrimEnd(')', ' ');
        }

        public void CloseSelectedFile()
        {
            SelectedFile.Close(false);
            SelectedFile = null;
        }

        /// <summary>Replaces the selected child file of the parent file with one the user picks.</summary>
        public void ReplaceSelectedChildFile()
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    ParentFile.ReplaceChildFile(SelectedFile.FullName, dialog.FileName);
                }
            }
        }

        public void DeleteSelectedChildFile()
        {
            ParentFile.DeleteChildFile(SelectedFile.FullName);
        }

        public void Clear()
        {
            SelectedFile = null;
            SelectedFiles = null;
            SelectableObjects = null;
            ParentFile = null;
        }

        /// <summary>
        /// A part dragged from a tree onto the drawing ("@:classId|objectId", with "-linkClassId|linkId"
        /// when dragged through a link): its attributes are written into the drawing's title block,
        /// each under the title field that the drawing map (Syscfg\CommAppcfg\propnamemap.xml in the
        /// configuration folder) gives it.
        /// </summary>
        public void DragDrop(object Data)
        {
            string data = Data as string;
            if (SelectedFile == null && EAPEntry.Instance.RetrieveEngine != null)
            {
                SelectedFile = EAPEntry.Instance.RetrieveEngine.ActiveFile;
            }
            if (string.IsNullOrEmpty(data) || !data.StartsWith("@:") || SelectedFile == null)
            {
                return;
            }
            string[] entity = data.Substring(2).Split('-')[0].Split('|');
            IGalvazoObject part = EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(short.Parse(entity[0]), int.Parse(entity[1])) as IGalvazoObject;
            if (part == null)
            {
                ExMessage.Information("未找到拖入的对象。");
                return;
            }
            IDictionary title = new SYDATO.A5.Collection.Dictionary();
            XmlDocument map = new XmlDocument();
            map.XmlResolver = null;
            map.Load(Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, @"Syscfg\CommAppcfg", "propnamemap.xml"));
            foreach (XmlElement each in map.SelectNodes("/MAPS/MAP"))
            {
                string moniker = each.GetAttribute("moniker");
                if (!title.ContainsKey(each.GetAttribute("name")) && part.RawClass.AttributeExists(moniker))
                {
                    title.Add(each.GetAttribute("name"), part.GetValueAsString(moniker));
                }
            }
            if (!SelectedFile.UpdateBlockTitle(title))
            {
                ExMessage.Error("更新标题栏失败。");
            }
        }

        /// <summary>Writes the master's part into the file's title block, as a drag of that part does.</summary>
        public bool UpdateFileParaByPart()
        {
            if (SelectedFileMaster == null || SelectedFileMaster.SelectedMaster == null)
            {
                return false;
            }
            return ((EntityContainer)SelectedFileMaster).UpdateFileParaByPart();
        }

        /// <summary>Writes the properties the selected file holds into its document's part.</summary>
        public bool UpdatePartByFilePara()
        {
            EntityContainer container = SelectedFileMaster as EntityContainer;
            if (container == null || container.SelectedMaster == null) return false;
            foreach (IGalvazoLinkObject link in container.SelectedObject.RetrieveAllLinks())
                if (link.RoleAObject.ClassName == "Part")
                    return EAPEntry.Instance.CurrentSession.DocumentManager.UpdatePartByDocument(link.RoleAObject, container.SelectedMaster, SelectedFile.FullName, EnumTransactionMode.None);
            return false;
        }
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
