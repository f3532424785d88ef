using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.CAD.Integration.GUI.Controls.Config;
using SYDATO.A5.EAP.CommonLibrary;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// The desktop's folder model: the desktop root (favourites, recently opened files, work
    /// folders), one folder or file object per local path, and the saved favourites.
    /// </summary>
    internal class DesktopUtility
    {
        /// <summary>
        /// Created on first use of Instance.
        /// </summary>
        private static DesktopUtility instance;

        /// <summary>
        /// Keys are full paths with case ignored, so "C:\A" and "c:\a" share one object.
        /// </summary>
        private readonly Dictionary<string, IDisplayFolder> localDirectories = new Dictionary<string, IDisplayFolder>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, IDisplayFolder> favoriteDirectories = new Dictionary<string, IDisplayFolder>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, EAPLocalFile> localFiles = new Dictionary<string, EAPLocalFile>(StringComparer.OrdinalIgnoreCase);
        private DesktopFolderRoot desktop;

        public static DesktopUtility Instance
        {
            get { return instance ?? (instance = new DesktopUtility()); }
        }

        /// <summary>Where the favourites are kept between sessions.</summary>
        private static string FavoriteDataFile
        {
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, "Favorite.dat"); }
        }

        public IDisplayFolder DesktopFolder
        {
            get
            {
                if (desktop == null)
                {
                    desktop = new DesktopFolderRoot();
                    // Without a readable favourites file, the favourites start as a new empty
                    // folder.
                    FavoriteFolder = LoadFavorites() ?? new FavoriteFolder(desktop);
                    // Children are added in a fixed order: favourites, recently opened files, then
                    // the work directory.
                    desktop.AddChildFolder(FavoriteFolder);
                    desktop.AddChildFolder(OpenHistoryFolder = new OpenHistoryFolder(desktop));
                    WorkDirectory = new WorkDirectory(desktop);
                    desktop.AddChildFolder(WorkDirectory);
                }
                return desktop;
            }
        }

        public FavoriteFolder FavoriteFolder
        {
            get
            {
                // Reading DesktopFolder builds all three folders, so these getters never return
                // null.
                if (desktop == null) { IDisplayFolder root = DesktopFolder; }
                return favoriteFolder;
            }
            private set { favoriteFolder = value; }
        }
        private FavoriteFolder favoriteFolder;

        /// <summary>The recently opened files (最近打开的文件).</summary>
        public OpenHistoryFolder OpenHistoryFolder
        {
            get
            {
                if (desktop == null) { IDisplayFolder root = DesktopFolder; }
                return openHistoryFolder;
            }
            private set { openHistoryFolder = value; }
        }
        private OpenHistoryFolder openHistoryFolder;

        public WorkDirectory WorkDirectory
        {
            get
            {
                if (desktop == null) { IDisplayFolder root = DesktopFolder; }
                return workDirectory;
            }
            private set { workDirectory = value; }
        }
        private WorkDirectory workDirectory;

        private static FavoriteFolder LoadFavorites()
        {
            // With no file, null is returned and the caller makes an empty favourites folder.
            if (!File.Exists(FavoriteDataFile)) return null;
            try
            {
                using (FileStream stream = File.OpenRead(FavoriteDataFile))
                    return new BinaryFormatter().Deserialize(stream) as FavoriteFolder;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>Writes the favourites (folders and favoured documents) to the configuration folder.</summary>
        public void SaveFavariteData()
        {
            // Before the desktop is built there is nothing to save, and the existing file stays.
            if (favoriteFolder == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(FavoriteDataFile));
            // File.Create overwrites the previous favourites.
            using (FileStream stream = File.Create(FavoriteDataFile))
                new BinaryFormatter().Serialize(stream, FavoriteFolder);
        }

        public IDisplayFolder GetLocalDirectory(DirectoryInfo dir, IDisplayFolder parent, bool create)
        {
            IDisplayFolder folder;
            // With create false, an unknown path gives null. The parent is used only when the
            // object is first made; later calls get the same object.
            if (!localDirectories.TryGetValue(dir.FullName, out folder) && create)
                localDirectories[dir.FullName] = folder = new EAPLocalDirectory(dir, parent);
            return folder;
        }

        public IDisplayFolder GetLocalFavoriteFolderDirectory(DirectoryInfo dir, IDisplayFolder parent, bool create)
        {
            IDisplayFolder folder;
            if (!favoriteDirectories.TryGetValue(dir.FullName, out folder) && create)
                favoriteDirectories[dir.FullName] = folder = new FavoriteFolder(dir, parent);
            return folder;
        }

        public EAPLocalFile GetLocalFileEntity(FileInfo file, bool create)
        {
            EAPLocalFile local;
            if (!localFiles.TryGetValue(file.FullName, out local) && create)
                localFiles[file.FullName] = local = new EAPLocalFile(file);
            return local;
        }

        public EAPLocalFile GetLocalFileEntity(string file, bool create)
        {
            return GetLocalFileEntity(new FileInfo(file), create);
        }

        public void ModifyLocalDirDicWhenRename(string oldPath, string newPath, IDisplayFolder folder)
        {
            Rekey(localDirectories, oldPath, newPath, folder);
        }

        public void ModifyLocalFavoriteFolderDirDicWhenRename(string oldPath, string newPath, IDisplayFolder folder)
        {
            Rekey(favoriteDirectories, oldPath, newPath, folder);
        }

        private static void Rekey(Dictionary<string, IDisplayFolder> folders, string oldPath, string newPath, IDisplayFolder folder)
        {
            // The entry under newPath is overwritten if one exists; a missing oldPath is ignored.
            folders.Remove(oldPath);
            folders[newPath] = folder;
        }

        /// <summary>The root of the desktop: it holds the three fixed folders and no objects.</summary>
        private class DesktopFolderRoot : AbstractDisplayFolder
        {
            public DesktopFolderRoot() : base("桌面", null, FolderType.FavoriteFolder) { }

            public override string DefaultName { get { return "桌面"; } }

            public override bool ReadOnly { get { return true; } }

            /// <summary>
            /// Reload is ignored: the children are only the three folders DesktopFolder added.
            /// </summary>
            public override List<IDisplayFolder> LoadChildFolders(bool reload = false) { return Children; }

            public override List<IDisplayObject> LoadChildObjects(bool reload = false) { return new List<IDisplayObject>(); }
        }
    }
}
