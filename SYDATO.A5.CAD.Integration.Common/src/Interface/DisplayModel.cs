/*
 * Models the desktop view as a tree of folders that hold display objects. FolderType is a closed
 * set of six folder kinds, compared by ID. AbstractDisplayFolder leaves the fetching of children
 * to its subclasses through LoadChildFolders and LoadChildObjects. GetChildFolders and
 * GetChildObjects call those loaders lazily and keep the returned lists in Children and Entities.
 * The add and remove methods edit those same lists, so they interact with when loading happens.
 * Parent links connect the folders and drive both FullPath and Remove.
 */
using System;
using System.Collections.Generic;

namespace SYDATO.A5.CAD.Integration.Common
{
    /// <summary>An object shown in the desktop and list views: named values, child objects and change events.</summary>
    public interface IDisplayObject
    {
        object GetValue(string name);
        void SetValue(string name, object value);
        bool ContainsKey(string name);
        List<IDisplayObject> GetChildObjects();
        void Refresh();
        event EventHandler Deleted;
        event EventHandler PropertiesChanged;
    }
}

namespace SYDATO.A5.CAD.Integration.Common.Interface
{
    /// <summary>A folder of the desktop: child folders and the objects it holds.</summary>
    public interface IDisplayFolder
    {
        string Name { get; set; }
        string DefaultName { get; }
        IDisplayFolder Parent { get; }
        FolderType FolderType { get; }
        bool Internal { get; }
        bool ReadOnly { get; }
        string FullPath { get; }
        DateTime CreateTime { get; }
        List<IDisplayFolder> GetChildFolders();
        List<IDisplayObject> GetChildObjects();
        void AddChildFolder(IDisplayFolder folder);
        void RemoveChildFolder(IDisplayFolder folder);
        void AddChildObject(IDisplayObject entity);
        void RemoveChildObject(IDisplayObject entity);
        IDisplayFolder NewChildFolder(string name);
        void ClearChildObjects();
        bool Remove();
    }

    /// <summary>The kinds of desktop folder; built-in ones have a negative ID and are read-only.</summary>
    [Serializable]
    public sealed class FolderType
    {
        /// <summary>
        /// The constructor is private, so these six instances are the only folder kinds.
        /// FavoriteFolder is Internal but has ID 0, so the ReadOnly test below (ID &lt; 0) reports
        /// it as writable.
        /// </summary>
        public static readonly FolderType FavoriteFolder = new FolderType(0, "收藏夹", true);
        public static readonly FolderType FileFolder = new FolderType(1, "文件夹", false);
        public static readonly FolderType OpenedFilesFolder = new FolderType(-1, "最近打开的文件", true);
        public static readonly FolderType WorkDirectory = new FolderType(-2, "工作目录", true);
        public static readonly FolderType CheckOutDirectory = new FolderType(-3, "检出目录", true);
        public static readonly FolderType TempDirectory = new FolderType(-4, "临时目录", true);

        private readonly string name;

        private FolderType(int id, string name, bool isInternal)
        {
            ID = id;
            this.name = name;
            Internal = isInternal;
        }

        public int ID { get; private set; }

        public bool Internal { get; private set; }

        public override string ToString() { return name; }

        /// <summary>
        /// Equality depends on ID alone, so a deserialized copy of a kind equals the static
        /// instance. The == operator is not overloaded and still compares references, so use
        /// Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            FolderType other = obj as FolderType;
            return other != null && other.ID == ID;
        }

        /// <summary>
        /// Returning the ID keeps the hash consistent with Equals.
        /// </summary>
        public override int GetHashCode() { return ID; }
    }

    /// <summary>
    /// The base of the desktop folders: the child folders and objects are loaded once through
    /// LoadChildFolders/LoadChildObjects (each time when CacheChildData is false) and kept in
    /// Children and Entities.
    /// </summary>
    [Serializable]
    public abstract class AbstractDisplayFolder : IDisplayFolder
    {
        private string name;
        protected bool hasLoadChildFolders;
        protected bool hasLoadChildObjects;

        /// <summary>
        /// The lists start empty, so Children and Entities are never null before the first load.
        /// </summary>
        protected AbstractDisplayFolder()
        {
            CreateTime = DateTime.Now;
            Children = new List<IDisplayFolder>();
            Entities = new List<IDisplayObject>();
            EntityProperties = new Dictionary<IDisplayObject, Dictionary<string, string>>();
        }

        /// <summary>
        /// A null name makes the Name getter fall back to DefaultName.
        /// </summary>
        protected AbstractDisplayFolder(IDisplayFolder parent, FolderType type)
            : this(null, parent, type)
        { }

        protected AbstractDisplayFolder(string name, IDisplayFolder parent, FolderType type)
            : this()
        {
            this.name = name;
            Parent = parent;
            FolderType = type;
        }

        public virtual string Name
        {
            // A null or empty name falls back to DefaultName, so setting "" restores the default.
            get { return string.IsNullOrEmpty(name) ? DefaultName : name; }
            set { name = value; }
        }

        public abstract string DefaultName { get; }

        public IDisplayFolder Parent { get; set; }

        public FolderType FolderType { get; protected set; }

        public virtual bool Internal { get { return FolderType != null && FolderType.Internal; } }

        /// <summary>
        /// IDs -1 to -4 are read-only, while 0 and 1 are not. A folder without a FolderType is
        /// neither read-only nor internal.
        /// </summary>
        public virtual bool ReadOnly { get { return FolderType != null && FolderType.ID < 0; } }

        /// <summary>
        /// Subclasses override this to return false when they want the loaders called on every Get.
        /// </summary>
        public virtual bool CacheChildData { get { return true; } }

        public DateTime CreateTime { get; protected set; }

        /// <summary>Path of names from the root folder down to this one.</summary>
        public string FullPath
        {
            // Builds the path recursively through each ancestor's FullPath. For example, a folder
            // "A" under the root "收藏夹" gives "收藏夹\\A".
            get { return Parent == null ? Name : System.IO.Path.Combine(Parent.FullPath, Name); }
        }

        protected List<IDisplayFolder> Children { get; set; }

        protected List<IDisplayObject> Entities { get; set; }

        protected Dictionary<IDisplayObject, Dictionary<string, string>> EntityProperties { get; set; }

        public abstract List<IDisplayFolder> LoadChildFolders(bool reload = false);

        public abstract List<IDisplayObject> LoadChildObjects(bool reload = false);

        public List<IDisplayFolder> GetChildFolders()
        {
            // The loader is called with reload left at false. The loaded list replaces Children,
            // so a folder added through AddChildFolder before the first load is dropped.
            if (!hasLoadChildFolders || !CacheChildData)
            {
                // A null from the loader becomes an empty list, so callers never receive null.
                Children = LoadChildFolders() ?? new List<IDisplayFolder>();
                hasLoadChildFolders = true;
            }
            // This is the folder's own list, not a copy, so a caller that edits it edits the
            // cache.
            return Children;
        }

        public List<IDisplayObject> GetChildObjects()
        {
            if (!hasLoadChildObjects || !CacheChildData)
            {
                Entities = LoadChildObjects() ?? new List<IDisplayObject>();
                hasLoadChildObjects = true;
            }
            return Entities;
        }

        public void AddChildFolder(IDisplayFolder folder)
        {
            if (Children == null) Children = new List<IDisplayFolder>();
            // Parent is set only on AbstractDisplayFolder instances, because IDisplayFolder
            // exposes Parent without a setter.
            if (folder is AbstractDisplayFolder) (folder as AbstractDisplayFolder).Parent = this;
            // Contains uses Equals, so adding the same folder twice has no effect.
            if (!Children.Contains(folder)) Children.Add(folder);
        }

        public void RemoveChildFolder(IDisplayFolder folder)
        {
            if (Children != null) Children.Remove(folder);
        }

        public void AddChildObject(IDisplayObject entity)
        {
            // This loads first, unlike AddChildFolder, so the added object lands in the loaded
            // list. With caching off, the next GetChildObjects replaces that list and the object
            // is gone.
            List<IDisplayObject> entities = GetChildObjects();
            if (!entities.Contains(entity)) entities.Add(entity);
        }

        public void RemoveChildObject(IDisplayObject entity)
        {
            // No load happens here. The null check on entity is needed because Dictionary.Remove
            // throws on a null key.
            if (Entities != null) Entities.Remove(entity);
            if (EntityProperties != null && entity != null) EntityProperties.Remove(entity);
        }

        /// <summary>
        /// Returns null here; a folder kind that allows new subfolders overrides this.
        /// </summary>
        public virtual IDisplayFolder NewChildFolder(string name) { return null; }

        public virtual void ClearChildObjects()
        {
            // Loads if needed and then clears the cached list; with caching off, the next
            // GetChildObjects reloads.
            GetChildObjects().Clear();
        }

        /// <summary>Takes this folder out of its parent.</summary>
        public virtual bool Remove()
        {
            // Only the parent's list changes: this folder keeps its Parent reference, and the
            // method reports true even when there is no parent.
            if (Parent != null) Parent.RemoveChildFolder(this);
            return true;
        }
    }
}
