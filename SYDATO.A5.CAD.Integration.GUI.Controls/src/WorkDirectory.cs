/*
 * Builds the fixed top of the local work-area tree: a WorkDirectory node with a checkout folder
 * and a temp folder as its children. The checkout folder lists the "checkout~~" folder under the
 * EAP temp path, and the temp folder lists "temp~~". Both leaf folders read their disk folder
 * again on each load and wrap entries through DesktopUtility.Instance, and EAPLocalDirectory takes
 * over for deeper levels. A name search starts at WorkDirectory and fans out to each child that
 * implements ILocalFolderHandler. Each child searches its disk folder through FileHandler and
 * returns EAPLocalFile objects without duplicates. A search by master filters the name results
 * down to files bound to that master.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.CAD.Integration.Common;

using SYDATO.A5.CAD.Integration.Common.Interface;
using SYDATO.A5.EAP.CommonLibrary;
using System.IO;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// 工作目录
    /// </summary>
    [Serializable]
    internal class WorkDirectory : AbstractDisplayFolder, ILocalFolderHandler
    {
        /// <summary>
        /// The node name is the text of the WorkDirectory enum value.
        /// </summary>
        public WorkDirectory(IDisplayFolder parent)
            : base(FolderType.WorkDirectory.ToString(), parent, FolderType.WorkDirectory)
        { }

        /// <summary>
        /// 默认名称
        /// </summary>
        public override string DefaultName
        {
            get { return "工作目录"; }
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
        /// <summary>
        /// 内部文件夹
        /// </summary>
        public override bool Internal
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// 载入子文件夹
        /// </summary>
        /// <returns></returns>
        public override List<SYDATO.A5.CAD.Integration.Common.Interface.IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            // With reload true this returns null rather than a list. Otherwise it builds two new
            // child nodes on every call.
            if (reload) return null;
            return new List<SYDATO.A5.CAD.Integration.Common.Interface.IDisplayFolder>()
            {
                new CheckOutDirctory(this),
                new TempDirctory(this)
            };
        }

        /// <summary>
        /// 载入子对象
        /// </summary>
        /// <returns></returns>
        public override List<IDisplayObject> LoadChildObjects(bool reload = false)
        {
            // The work directory holds no files of its own, only the two child folders.
            return null;
        }

        #region 本地文件查找
        /// <summary>
        /// 文件查找
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public List<EAPLocalFile> SearchFile(string filename)
        {
            List<EAPLocalFile> localFiles = new List<EAPLocalFile>();
            try
            {
                // Only children that implement ILocalFolderHandler are searched. An exception ends
                // the search and returns what was collected up to that point.
                foreach (var child in GetChildFolders())
                {
                    if (child is ILocalFolderHandler)
                    {
                        var filelist = (child as ILocalFolderHandler).SearchFile(filename);
                        if (filelist != null)
                        {
                            foreach (var local in filelist)
                            {
                                // The Contains check drops a file that is reported by more than
                                // one child folder.
                                if (local != null && !localFiles.Contains(local))
                                {
                                    localFiles.Add(local);
                                }
                            }
                        }
                    }
                }
            }
            catch { }
            return localFiles;
        }

        /// <summary>
        /// 文件查找
        /// </summary>
        /// <param name="master"></param>
        /// <returns></returns>
        public IEnumerable<EAPLocalFile> SearchFile(IGalvazoMaster master)
        {
            // A null master gives an empty list.
            if (master == null) return new List<EAPLocalFile>();
            // The search runs through DesktopUtility.Instance.WorkDirectory rather than this
            // instance. The name search runs at once, while the Where filter is lazy and runs only
            // when the result is enumerated. A file passes only if it has a master that Equals the
            // given one.
            return (DesktopUtility.Instance.WorkDirectory.SearchFile(master.Name).Where
                (e => e != null && e.HasMaster && master.Equals(e.Master)));            
        }
        #endregion
    }

    /// <summary>
    /// 出库目录
    /// </summary>
    [Serializable]
    internal class CheckOutDirctory : AbstractDisplayFolder, ILocalFolderHandler
    {
        /// <summary>
        /// No name is passed to the base constructor, unlike WorkDirectory.
        /// </summary>
        public CheckOutDirctory(IDisplayFolder parent)
            : base(parent, FolderType.CheckOutDirectory)
        { }

        /// <summary>
        /// 显示名称
        /// </summary>
        public override string DefaultName
        {
            get { return "出库目录"; }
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
        /// <summary>
        /// 内部文件夹
        /// </summary>
        public override bool Internal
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
        /// Recomputed from EAPTempPath on every access.
        /// </summary>
        public static String CheckoutFileName
        {
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPTempPath, "checkout~~"); }
        }

        /// <summary>
        /// 载入子目录
        /// </summary>
        /// <returns></returns>
        public override List<IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            List<IDisplayFolder> childs = new List<IDisplayFolder>();
            // The folder is not created here, so GetDirectories throws DirectoryNotFoundException
            // if checkout~~ does not exist.
            DirectoryInfo folder = new DirectoryInfo(CheckoutFileName);
            foreach (DirectoryInfo child in folder.GetDirectories())
            {
                IDisplayFolder localFolder = DesktopUtility.Instance.GetLocalDirectory(child, this, true);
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
            DirectoryInfo folder = new DirectoryInfo(CheckoutFileName);
            // 获取文件夹下全部文件
            foreach (FileInfo child in folder.GetFiles())
            {
                // checkout.xml (any letter case) is not shown. Every other file, hidden or .cxfs
                // included, is added as it comes back, without the null and duplicate checks used
                // in EAPLocalDirectory.
                if (child.Name.Equals("checkout.xml", StringComparison.CurrentCultureIgnoreCase)) continue;
                childs.Add(DesktopUtility.Instance.GetLocalFileEntity(child, true));
            }

            return childs;
        }

        #region 本地文件查找
        /// <summary>
        /// 文件查找
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public List<EAPLocalFile> SearchFile(string filename)
        {
            List<EAPLocalFile> localFiles = new List<EAPLocalFile>();
            try
            {
                // Searches under the checkout root for filename. Each path found is wrapped as an
                // EAPLocalFile, and nulls and repeats are skipped. Any exception returns the
                // partial list.
                var files = FileHandler.Attach("").SearchFile(CheckoutFileName, filename, true);
                if (files != null)
                {
                    foreach (string filename1 in files)
                    {
                        EAPLocalFile local = DesktopUtility.Instance.GetLocalFileEntity(filename1, true);
                        if (local != null && !localFiles.Contains(local))
                        {
                            localFiles.Add(local);
                        }
                    }
                }
            }
            catch { }
            return localFiles;
        }
        #endregion


        /// <summary>
        /// 清空文件对象
        /// </summary>
        public override void ClearChildObjects()
        {
            List<IDisplayObject> childs = GetChildObjects();
            int currentIndex = 0;
            // Same pass as in EAPLocalDirectory: checked-out files are kept and the index moves
            // past them. Other local files are deleted and detached, and other children are only
            // detached.
            while (childs.Count > currentIndex)
            {
                IDisplayObject child = childs[currentIndex];
                // 删除文件
                if (child is EAPLocalFile)
                {
                    if ((child as EAPLocalFile).Master != null
                        && (child as EAPLocalFile).Master.IsCheckOut)
                    {
                        currentIndex += 1;
                    }
                    else
                    {
                        (child as EAPLocalFile).Delete();
                        RemoveChildObject(child);
                    }
                    continue;
                }
                RemoveChildObject(child);
            }
        }

        public override IDisplayFolder NewChildFolder(string name)
        {
            IDisplayFolder childFolder = null;
            // New folders go directly under the checkout root. A node is added only when the
            // children are already loaded.
            name = EAPEntry.Instance.EAPApplication.EAPPathUtility.GetNewFolderName(CheckoutFileName, ref name);
            DirectoryInfo dirinfo = Directory.CreateDirectory(Path.Combine(CheckoutFileName, name));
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

    /// <summary>
    /// 临时目录
    /// </summary>
    [Serializable]
    internal class TempDirctory : AbstractDisplayFolder, ILocalFolderHandler
    {
        public TempDirctory(IDisplayFolder parent)
            : base(parent, FolderType.TempDirectory)
        { }

        /// <summary>
        /// 显示名称
        /// </summary>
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
        /// <summary>
        /// 内部文件夹
        /// </summary>
        public override bool Internal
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
        /// Unlike CheckoutFileName, this is computed once, when the type is initialised, and points
        /// to a Temp subfolder inside temp~~.
        /// </summary>
        public static String Temppath = Path.Combine(
            EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPTempPath, @"temp~~/Temp");

        /// <summary>
        /// Despite its name, this points to the temp~~ folder, the root that this node lists.
        /// </summary>
        public static String CheckoutFileName
        {
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPTempPath, "temp~~"); }
        }

        /// <summary>
        /// 载入子目录
        /// </summary>
        /// <returns></returns>
        public override List<IDisplayFolder> LoadChildFolders(bool reload = false)
        {
            List<IDisplayFolder> childs = new List<IDisplayFolder>();
            // CreateDirectory also creates the missing parent temp~~, so the GetDirectories call
            // below finds an existing folder. The Temp subfolder itself then appears as one of the
            // child folders.
            if (!Directory.Exists(Temppath))
                Directory.CreateDirectory(Temppath);

            DirectoryInfo folder = new DirectoryInfo(CheckoutFileName);
            foreach (DirectoryInfo child in folder.GetDirectories())
            {
                IDisplayFolder localFolder = DesktopUtility.Instance.GetLocalDirectory(child, this, true);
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
            // No folder is created here; if temp~~ does not exist yet, GetFiles throws.
            DirectoryInfo folder = new DirectoryInfo(CheckoutFileName);
            // 获取文件夹下全部文件
            foreach (FileInfo child in folder.GetFiles())
            {
                // As in EAPLocalDirectory, hidden and .cxfs files are skipped, but results are
                // added without a duplicate check.
                if ((child.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden || child.Extension.Equals(".cxfs", StringComparison.CurrentCultureIgnoreCase)) continue;
                childs.Add(DesktopUtility.Instance.GetLocalFileEntity(child, true));
            }

            return childs;
        }


        #region 本地文件查找
        /// <summary>
        /// 文件查找
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public List<EAPLocalFile> SearchFile(string filename)
        {
            List<EAPLocalFile> localFiles = new List<EAPLocalFile>();
            try
            {
                // Same search as in the checkout folder, rooted at temp~~. Exceptions return the
                // partial list.
                var files = FileHandler.Attach("").SearchFile(CheckoutFileName, filename, true);
                if (files != null)
                {
                    foreach (string filename1 in files)
                    {
                        EAPLocalFile local = DesktopUtility.Instance.GetLocalFileEntity(filename1, true);
                        if (local != null && !localFiles.Contains(local))
                        {
                            localFiles.Add(local);
                        }
                    }
                }
            }
            catch { }
            return localFiles;
        }
        #endregion


        /// <summary>
        /// 清空文件对象
        /// </summary>
        public override void ClearChildObjects()
        {
            List<IDisplayObject> childs = GetChildObjects();
            int currentIndex = 0;
            // Checked-out files are kept and the index moves past them. Other local files are
            // deleted and detached, and non-file children are only detached.
            while (childs.Count > currentIndex)
            {
                IDisplayObject child = childs[currentIndex];
                // 删除文件
                if (child is EAPLocalFile)
                {
                    if ((child as EAPLocalFile).Master != null
                        && (child as EAPLocalFile).Master.IsCheckOut)
                    {
                        currentIndex += 1;
                    }
                    else
                    {
                        (child as EAPLocalFile).Delete();
                        RemoveChildObject(child);
                    }
                    continue;
                }
                RemoveChildObject(child);
            }
        }

        public override IDisplayFolder NewChildFolder(string name)
        {
            IDisplayFolder childFolder = null;
            // New folders are created directly in temp~~, next to the Temp subfolder, not inside
            // it.
            name = EAPEntry.Instance.EAPApplication.EAPPathUtility.GetNewFolderName(CheckoutFileName, ref name);
            DirectoryInfo dirinfo = Directory.CreateDirectory(Path.Combine(CheckoutFileName, name));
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
