/*
 * Shows a folder on the local disk as a node in the display tree, on top of AbstractDisplayFolder.
 * Child folders and files are read from disk on each load, since CacheChildData is false, and each
 * entry is wrapped through DesktopUtility.Instance. Renaming moves the directory on disk and then
 * passes the old and new paths to DesktopUtility. Removal deletes the directory tree unless a
 * loaded file at any depth belongs to a checked-out master, and then hands over to the base class
 * for the logical removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.Common;
using System.IO;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.CAD.Integration.Common.Interface;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 本地文件目录
    /// </summary>
    [Serializable]
    internal class EAPLocalDirectory : AbstractDisplayFolder
    {
        /// <summary>
        /// dir is dereferenced for the base name, so it must not be null; its Name becomes the
        /// initial node name.
        /// </summary>
        public EAPLocalDirectory(DirectoryInfo dir, IDisplayFolder parent)
            : base(dir.Name, parent, FolderType.FileFolder)
        {
            DirectoryInfo = dir;
        }

        /// <summary>
        /// 目录信息
        /// </summary>
        public DirectoryInfo DirectoryInfo { get; private set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        public override string Name
        {
            get
            {
                // Falls back to the name kept by the base class when no DirectoryInfo is set.
                if (DirectoryInfo == null) return base.Name;
                return DirectoryInfo.Name;
            }
            set
            {
                // Disk work runs only when the name really changes; setting the same name just
                // updates base.Name.
                if (DirectoryInfo != null && DirectoryInfo.Name != value)
                {
                    // newPath is the parent folder path plus the new name, e.g. C:\w\a renamed to
                    // b gives C:\w\b, the same target that MoveTo uses.
                    FileInfo finfo = new FileInfo(DirectoryInfo.FullName);
                    string newPath = finfo.DirectoryName + @"\" + value;
                    // oldPath must be read before MoveTo, because MoveTo changes FullName on this
                    // same DirectoryInfo instance.
                    string oldPath = DirectoryInfo.FullName;

                    // If MoveTo throws (for example, the target already exists), DesktopUtility is
                    // not told and base.Name stays unchanged.
                    DirectoryInfo.MoveTo(Path.Combine(DirectoryInfo.Parent.FullName, value));
                    DesktopUtility.Instance.ModifyLocalDirDicWhenRename(oldPath, newPath, this);
                }
                base.Name = value;
            }
        }

        public override string DefaultName
        {
            get { return "临时目录"; }
        }

        /// <summary>
        /// 只读
        /// </summary>
        public override bool ReadOnly
        {
            get
            {
                return true;
            }
        }

        public override bool CacheChildData
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 载入子目录
        /// </summary>
        /// <returns></returns>
        public override List<IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            List<IDisplayFolder> childs = new List<IDisplayFolder>();
            // A folder that has vanished from disk yields an empty list instead of throwing.
            if (!Directory.Exists(DirectoryInfo.FullName)) return childs;
            foreach (DirectoryInfo child in DirectoryInfo.GetDirectories())
            {
                IDisplayFolder localFolder = DesktopUtility.Instance.GetLocalDirectory(child,
                    this, true);
                if (localFolder != null)
                {
                    childs.Add(localFolder);
                }
            }
            return childs;
        }

        /// <summary>
        /// 载入子对象
        /// </summary>
        /// <returns></returns>
        public override List<IDisplayObject> LoadChildObjects(bool reload = false)
        {
            List<IDisplayObject> childs = new List<IDisplayObject>();
            if (Directory.Exists(DirectoryInfo.FullName))
            {
                // 获取文件夹下全部文件
                foreach (FileInfo child in DirectoryInfo.GetFiles())
                {
                    // Hidden files and files with a .cxfs extension (any letter case) are not
                    // shown.
                    if ((child.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden || child.Extension.Equals(".cxfs", StringComparison.CurrentCultureIgnoreCase)) continue;
                    IDisplayObject displayObject = DesktopUtility.Instance.GetLocalFileEntity(child, true);
                    // The Contains check keeps the list free of duplicates when GetLocalFileEntity
                    // returns the same object twice.
                    if (!childs.Contains(displayObject))
                    {
                        childs.Add(displayObject);
                    }
                }
            }
            return childs;
        }

        /// <summary>
        /// 清空文件对象
        /// </summary>
        public override void ClearChildObjects()
        {
            List<IDisplayObject> childs = GetChildObjects();
            int currentIndex = 0;
            // The index moves forward only past files that are kept. After a removal it stays
            // where it is, so the loop expects RemoveChildObject to drop the child from this same
            // list.
            while (childs.Count > currentIndex)
            {
                IDisplayObject child = childs[currentIndex];
                // 删除文件
                if (child is EAPLocalFile)
                {
                    if ((child as EAPLocalFile).Master != null
                        && (child as EAPLocalFile).Master.IsCheckOut)
                    {
                        // Files whose master is checked out are left on disk and in the node.
                        currentIndex += 1;
                    }
                    else
                    {
                        (child as EAPLocalFile).Delete();
                        RemoveChildObject(child);
                    }
                    continue;
                }
                // Children that are not local files are only detached from the node; nothing is
                // deleted on disk.
                RemoveChildObject(child);
            }
        }

        public override bool Remove()
        {
            #region 删除本地目录
            // When the directory is already gone, only the logical removal in the base class runs.
            if (Directory.Exists(DirectoryInfo.FullName))
            {
                try
                {
                    // 包含出库文件时不进行删除
                    if (ContainsCheckedOutFile())
                    {
                        return false;
                    }
                    // 取消文件的只读属性
                    foreach (FileInfo fi in DirectoryInfo.GetFiles())
                    {
                        // Only files directly in this directory lose their read-only flag. Any
                        // exception from Delete, such as one caused by a read-only file deeper in
                        // the tree, makes Remove return false.
                        if (fi.IsReadOnly) fi.IsReadOnly = false;
                    }
                    // 删除目录
                    DirectoryInfo.Delete(true);
                }
                catch
                {
                    return false;
                }
            }
            #endregion
            // 调用基类的删除方法，来处理逻辑删除
            return base.Remove();
        }

        /// <summary>
        /// Checks the loaded child files, then recurses through child EAPLocalDirectory nodes. True
        /// means the directory must not be deleted.
        /// </summary>
        public bool ContainsCheckedOutFile()
        {
            if (GetChildObjects().Count(e =>
                e is EAPLocalFile && (e as EAPLocalFile).Master != null &&
                (e as EAPLocalFile).Master.IsCheckOut) > 0)
            {
                return true;
            }

            if (GetChildFolders().Count(e =>
                e is EAPLocalDirectory && (e as EAPLocalDirectory).ContainsCheckedOutFile()) > 0)
            {
                return true;
            }
            return false;
        }

        public override IDisplayFolder NewChildFolder(string name)
        {
            IDisplayFolder childFolder = null;
            // The requested name is replaced with whatever GetNewFolderName returns for this
            // directory.
            name = EAPEntry.Instance.EAPApplication.EAPPathUtility.GetNewFolderName(
                DirectoryInfo.FullName, ref name);
            DirectoryInfo dirinfo = Directory.CreateDirectory(Path.Combine(DirectoryInfo.FullName, name));
            // The node is added only when the children are already loaded. Otherwise the folder is
            // created on disk, null is returned, and the folder shows up on the next load.
            if (dirinfo != null && hasLoadChildFolders)
            {
                childFolder = DesktopUtility.Instance.GetLocalDirectory(dirinfo, this, true);
                if (childFolder != null)
                {
                    AddChildFolder(childFolder);
                }
            }
            return childFolder;
        }     
    }
}
