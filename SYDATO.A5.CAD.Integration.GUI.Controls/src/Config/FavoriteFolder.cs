/*
 * Models a favorites folder in the display-folder tree, optionally backed by a directory under the
 * FavoriteFolder~~ subdirectory of the configuration path. New child folders become uniquely named
 * directories there. Renaming a directory-backed folder moves it on disk and reports the old and
 * new paths to DesktopUtility. Children and entities are served from in-memory lists. During
 * deserialization the constructor keeps the SerializationInfo, and the OnDeserialized callback
 * uses it to reattach children and entities once the whole graph is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Security.Permissions;
using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.AppContext.Service;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.DAO.ModelFactory;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Config
{
    [Serializable]
    public sealed class FavoriteFolder : AbstractDisplayFolder, ISerializable, IComparable
    {
        public static readonly string DEFAULT_NAME = "新建收藏夹";

        public string Key { get; private set; }

        #region 重命名等操作需要，从收藏夹中删除
        public bool IsDelete { get; set; }
        #endregion

        #region 系统缺省的和用户添加目录的区分

        public override bool Internal
        {
            get
            {
                return FolderType.Internal;
            }
        }

        public override bool ReadOnly
        {
            get
            {
                // A negative FolderType ID marks the folder read-only; zero and positive IDs are
                // editable.
                return FolderType.ID < 0;
            }
        }

        public override string DefaultName
        {
            get
            {
                return this.Internal ? FolderType.ToString() : DEFAULT_NAME;
            }
        }

        /// <summary>
        /// Returns the full path of the first name under path that has no existing directory, and
        /// writes the chosen leaf name back through defaultName. A null or empty defaultName starts
        /// from DEFAULT_NAME. Example: with X and X (1) present, it tries X, then X (1), then X
        /// (2), and returns path joined with X (2). Nothing is created here.
        /// </summary>
        public string GetNewFolderName(string path, ref string defaultName)
        {
            string dir = string.Empty;
            string name = string.IsNullOrEmpty(defaultName) ? DEFAULT_NAME : defaultName;
            int i = 0;
            do
            {
                defaultName = string.Format("{0}{1}", name, (i == 0 ? string.Empty : string.Format(" ({0})", i.ToString())));
                dir = Path.Combine(path, defaultName);
                i++;
            } while (Directory.Exists(dir) == true);
            return dir;
        }
        #endregion

        public static string CheckoutFileName
        {
            get
            {
                // Rebuilt on each access from the configuration path; it is the root under which
                // favorites directories are created.
                return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPConfigurationPath, "FavoriteFolder~~");
            }
        }

        public override IDisplayFolder NewChildFolder(string name)
        {
            IDisplayFolder display_folder = null;

            name = GetNewFolderName(Path.Combine(CheckoutFileName, this.FullPath), ref name);
            System.IO.DirectoryInfo dir = Directory.CreateDirectory(name);
            // The directory is created on disk in every case. A display folder is built and added
            // only when this folder's children have already been loaded; otherwise null is
            // returned.
            if (dir != null && hasLoadChildFolders)
            {
                display_folder = DesktopUtility.Instance.GetLocalFavoriteFolderDirectory(dir, this, true);
                if (display_folder != null)
                    this.AddChildFolder(display_folder);
            }
            return display_folder;
        }

        public FavoriteFolder(IDisplayFolder parent)
            : base(parent, FolderType.FavoriteFolder)
        {
        }
        public FavoriteFolder(string name, FolderType type, IDisplayFolder parent)
            : base(name, parent, type)
        {
        }
        public FavoriteFolder(FolderType type, IDisplayFolder parent)
            : this(type.ToString(), type, parent)
        {
        }

        public DirectoryInfo DirectoryInfo { get; private set; }

        public override string Name
        {

            get
            {
                if (DirectoryInfo == null)
                    return base.Name;
                return DirectoryInfo.Name;
            }
            set
            {
                if (DirectoryInfo != null && DirectoryInfo.Name != value)
                {
                    FileInfo finfo = new FileInfo(DirectoryInfo.FullName);
                    string strDest = finfo.DirectoryName + "\\" + value;
                    // The old path is captured before MoveTo, because MoveTo repoints this
                    // DirectoryInfo at the new location.
                    string strOri = DirectoryInfo.FullName;
                	DirectoryInfo.MoveTo(Path.Combine(DirectoryInfo.Parent.FullName, value));
                    // Runs only after the move succeeds. If MoveTo throws, neither this
                    // notification nor the base.Name assignment below takes place.
                    DesktopUtility.Instance.ModifyLocalFavoriteFolderDirDicWhenRename(strOri,strDest,this);
                }
                base.Name = value;
            }
        }
        public FavoriteFolder(DirectoryInfo dir, IDisplayFolder parent)
            : base(dir.Name, parent, FolderType.FavoriteFolder)
        {

            DirectoryInfo = dir;
        }
        public FavoriteFolder(string name, IDisplayFolder parent)
            : this(name, FolderType.FavoriteFolder, parent)
        {
        }

        /// <summary>
        /// Adds an in-memory child folder without creating a directory. Names are compared
        /// case-insensitively, so adding Docs when DOCS exists throws.
        /// </summary>
        internal FavoriteFolder AddChild(string FolderName)
        {
            if (this.GetChildFolders().Count(e => e.Name.Equals(FolderName, StringComparison.OrdinalIgnoreCase)) > 0)
                throw new Exception(string.Format("收藏夹{0}已经存在，不可重复添加.", FolderName));
            FavoriteFolder fav = new FavoriteFolder(FolderName, this);
            this.AddChildFolder(fav);
            return fav;
        }

        /// <summary>
        /// Returns an empty string when the entity has no property map or the map lacks the key.
        /// The entity must also be an IDisplayObject, or the cast throws.
        /// </summary>
        public string GetEntityProperty(IGalvazoObject entity, string name)
        {
            if (EntityProperties.ContainsKey((IDisplayObject)entity) && EntityProperties[(IDisplayObject)entity].ContainsKey(name))
                return EntityProperties[(IDisplayObject)entity][name];
            return string.Empty;
        }

        private SerializationInfo Info { get; set; }

        #region ISerializable 成员
        public FavoriteFolder(SerializationInfo info, StreamingContext context)
        {
            // Assigning Name runs the overridden setter, but DirectoryInfo is still null here, so
            // only base.Name changes and no directory is moved.
            this.Name = info.GetString("Name");
            this.FolderType = info.GetValue("FolderType", typeof(FolderType)) as FolderType;
            this.CreateTime = info.GetDateTime("CreateTime");

            //children
            this.Info = info;
        }

        /// <summary>
        /// Runs after the formatter has finished the object graph, so the children and entities
        /// read from Info are fully built before being attached. Null children are skipped. Each
        /// entity gets a Deleted handler that removes it from this folder.
        /// </summary>
        [OnDeserialized]
        public void SerializeChildrenInfo(StreamingContext context)
        {
            foreach (IDisplayFolder child in Info.GetValue("Children", typeof(List<IDisplayFolder>)) as List<IDisplayFolder>)
            {
                if (child != null)
                {
                    this.AddChildFolder(child);
                }
            }
            this.Entities = Info.GetValue("Entities", typeof(List<IDisplayObject>)) as List<IDisplayObject>;
            this.EntityProperties = Info.GetValue("EntityProperties", typeof(Dictionary<IDisplayObject, Dictionary<string, string>>)) as Dictionary<IDisplayObject, Dictionary<string, string>>;
            foreach (IDisplayObject entity in this.Entities)
            {
                entity.Deleted += new EventHandler((sender, e) =>
                    {
                        this.RemoveChildObject(sender as IDisplayObject);
                    });
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Name", this.Name);
            info.AddValue("FolderType", this.FolderType);
            info.AddValue("CreateTime", this.CreateTime);

            info.AddValue("Children", this.GetChildFolders(), typeof(List<IDisplayFolder>));
            info.AddValue("Entities", this.GetChildObjects(), typeof(List<IDisplayObject>));
            info.AddValue("EntityProperties", this.EntityProperties, typeof(Dictionary<IDisplayObject, Dictionary<string, string>>));
        }

        #endregion

        #region IComparable 成员
        /// <summary>
        /// Orders favorites by Name using string.CompareTo, which is culture-sensitive. Null and
        /// objects of any other type return -1, so this folder sorts before them.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                return -1;
            else
            {
                int ret = -1;
                if (obj is FavoriteFolder)
                    return this.Name.CompareTo((obj as FavoriteFolder).Name);

                return ret;
            }
        }

        #endregion

        /// <summary>
        /// Ignores reload and returns the in-memory Children list as is; nothing is read from disk.
        /// </summary>
        public override List<IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            return this.Children;
        }

        public override List<IDisplayObject> LoadChildObjects(bool reload = false)
        {
            return this.Entities;
        }
    }
}
