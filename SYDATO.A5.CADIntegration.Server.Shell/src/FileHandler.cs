/*
 * Wraps one file path (FullName) and applies file operations to it for the CAD integration shell:
 * size and existence checks, deletion, searching, and importing the file into the current EAP
 * session through its DocumentManager. AttachNew is the entry point: it creates a handler, stores
 * the path and keeps it in a static field, and the other members read FullName from that instance.
 * IsValidInCurrentApplicatoin checks the file's extension against file-type descriptors registered
 * in the add-in tree for the running application. HideMainForm and ShowMainForm share the needHide
 * flag, so ShowMainForm only reopens the form when an earlier HideMainForm call found it visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI;
using SYDATO.A5.CAD.Integration.GUI.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.WorkBench;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using ICSharpCode.Core;

namespace SYDATO.A5.CADIntegration.Server.Shell
{
    internal class FileHandler
    {
        /// <summary>
        /// Holds the handler from the latest AttachNew call; each call replaces it.
        /// </summary>
        private static FileHandler _instance;

        /// <summary>
        /// 完整的路径文件名
        /// </summary>
        /// <value>
        /// The full name.
        /// </value>
        public string FullName { get; set; }

        /// <summary>
        /// 流水号
        /// </summary>
        /// <value>
        /// The iterator no.
        /// </value>
        public string IteratorNo { get; set; }

        /// <summary>
        /// 获取文件长度,单位为 Byte(B)
        /// </summary>
        public virtual long Length
        {
            get
            {
                // FileInfo.Length throws if FullName does not exist, so callers should check Exist
                // first.
                FileInfo fi = new FileInfo(FullName);
                return fi.Length;
            }
        }

        /// <summary>
        /// 是否需要隐藏主界面
        /// </summary>
        private bool needHide;

        /// <summary>
        /// 工厂
        /// 将篡改的文件地址给FileHandler
        /// </summary>
        public static FileHandler AttachNew(string filename)
        {
            // A new handler is created every time, so any earlier handler's state, including
            // needHide, is not carried over.
            _instance = new FileHandler();
            _instance.FullName = filename;
            return _instance;
        }

        /// <summary>
        /// 根据当前应用程序的配置检查指定的文件是否在当前集成的应用程序中可用
        /// </summary>
        /// <param name="filename">被检查的文件， -- --候继承改类
        /// 扩展类可以重载该方法并指定新的默认参数。比如：
        /// Public Overrides Function IsValidInCurrentApplicatoin(Optional ByVal filename As String = "", Optional ByVal showMessageIfNotValid As Boolean = True) As Boolean
        /// Return MyBase.IsValidInCurrentApplicatoin(filename, showMessageIfNotValid)
        /// End Function
        /// </param>
        /// <param name="showMessageIfNotValid">if set to <c>true</c> [show message if not valid].</param>
        /// <returns>
        ///   <c>true</c> if the specified filename is valid; otherwise, <c>false</c>.
        /// </returns>
        protected virtual bool IsValidInCurrentApplicatoin(string filename = "", bool showMessageIfNotValid = true)
        {
            // An empty or null argument falls back to the handler's own FullName, so the method
            // can be called with no arguments.
            if (string.IsNullOrEmpty(filename))
            {
                filename = FullName;
            }

            var isValid = false; //是否是合法文件？

            //判断导入文件的类型
            var buildItem = AddInTree.BuildItems("/CM/FileType/" + EAPEntry.Instance.ApplicationName, this, false);
            // Builds file-type descriptors from the add-in tree path for the current application,
            // skips null items, and stops at the first descriptor whose Extension text contains
            // the file's extension.
            foreach (var fileType in buildItem)
            {
                if (fileType == null)
                {
                    continue;
                }

                // The extension includes the leading dot and is lowercased, for example "Part.PRT"
                // becomes ".prt". It is matched as a whole extension within the descriptor's lowercased
                // Extension text, so one descriptor can list several extensions in one string.
                var ext = Path.GetExtension(filename).ToLower();
                // A file with no extension gives an empty ext and is never valid.
                if (ext.Length > 0 && ContainsExtension(((FileTypeDescriptor)fileType).Extension.ToLower(), ext))
                {
                    isValid = true;
                    break;
                }
            }

            // When the file is invalid and messages are on, the user is told the CAD environment
            // does not support it; with messages off it still returns false, just silently.
            if (!isValid & showMessageIfNotValid == true)
            {
                ExMessage.Information("当前CAD环境不支持该文件，无法操作");
                return false;
            }

            return isValid;
        }

        /// <summary>
        /// Finds ext inside list and accepts a match only when the next character is the end or not
        /// a letter or digit. For example, with list ".prt;.asm" and ext ".pr", the match at 0 is
        /// followed by 't', so it fails; ".prt" is followed by ';', so it succeeds.
        /// </summary>
        private static bool ContainsExtension(string list, string ext)
        {
            int index = list.IndexOf(ext, StringComparison.Ordinal);
            while (index >= 0)
            {
                int end = index + ext.Length;
                if (end == list.Length || !char.IsLetterOrDigit(list[end]))
                {
                    return true;
                }
                // Searching again from index + 1 lets a later occurrence still match after an
                // earlier partial one was rejected.
                index = list.IndexOf(ext, index + 1, StringComparison.Ordinal);
            }
            return false;
        }

        /// <summary>
        /// 隐藏主界面
        /// </summary>
        private void HideMainForm()
        {
            // Records whether the form was visible so that ShowMainForm only reopens what this
            // call hid.
            needHide = WorkbenchSingleton.MainForm.Visible;
            if (needHide)
            {
                WorkbenchSingleton.MainForm.Hide();
            }
        }

        /// <summary>
        /// 显示主界面
        /// </summary>
        private void ShowMainForm()
        {
            if (needHide)
            {
                // ShowDialog reopens the form modally, so this call does not return until the form
                // is closed.
                WorkbenchSingleton.MainForm.ShowDialog();
            }
        }

        /// <summary>
        /// 联变
        /// 导入到指定的零部件上
        /// </summary>
        /// <returns>返回导入的数据匹配对象.</returns>
        public virtual IGalvazoMaster ImportAsCurrentPart(IGalvazoObject currentPart)
        {
            string part_identityno = currentPart.Attributes["identityno"].PropertyValueToString;
            string part_filename = currentPart.Name;

            // Before attaching, the part's identity number and name are written to catch.xml in
            // the EAP temp folder, which replaces any existing copy.
            string fileName = Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.TempFilePath, "catch.xml");
            if (File.Exists(fileName))
                File.Delete(fileName);

            XmlDocument xd = new XmlDocument();
            // The XML has the shape <PrpertySet><Part IdentityNo="..."
            // FileName="..."/></PrpertySet>, one Part element for the current part.
            XmlNode xn = xd.CreateElement("PrpertySet");
            xd.AppendChild(xn);
            XmlElement xe = xd.CreateElement("Part");
            xe.SetAttribute("IdentityNo", part_identityno);
            xe.SetAttribute("FileName", part_filename);
            xn.AppendChild(xe);
            try
            {
                // Any failure to save is ignored, and the attach below runs anyway.
                xd.Save(fileName);
            }
            catch
            {

            }
            return EAPEntry.Instance.CurrentSession.DocumentManager.AutoAttachFile(currentPart, FullName);
        }

        /// <summary>
        /// 联变
        /// 导入为新零部件
        /// </summary>
        /// <returns></returns>
        public virtual IGalvazoMaster ImportAsNewPart(IGalvazoObject parent)
        {
            return EAPEntry.Instance.CurrentSession.DocumentManager.InputFileToCraetePart(parent, FullName);
        }


        /// <summary>
        /// 将文件导入EAP中
        /// </summary>
        /// <param name="SelectedObject">void, object to be selected实体对象。</param>
        /// <returns></returns>
        public virtual IGalvazoMaster Import(IGalvazoObject SelectedObject)
        {
            // With no target selected, the user is asked to choose an import location and null is
            // returned without calling the DocumentManager.
            if (SelectedObject == null)
            {
                ExMessage.Information("请选择导入位置！");
                return null;
            }

            return EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFile(SelectedObject, FullName);
        }

        private void MoveFiles(List<IGalvazoMaster> masters, string dir)
        {
            foreach (var master in masters)
            {
                //拷贝任何文件，要不无法获取原始文件的位置
                string path = master.GetValueAsString("location");
                if (File.Exists((path)))
                    File.Copy(path, Path.Combine(dir, master.FileName));
            }
        }

        /// <summary>
        /// 获取最终的结果
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public virtual IEnumerable<string> GetFinalFiles(IEnumerable<string> files)
        {
            return files;
        }

        public virtual int PreOperateWhenImportLocalFolder(string dir, bool silence = false)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(dir);
            directoryInfo.GetFiles();
            return 1;
        }

        /// <summary>
        /// 文件名是否相同,不区分大小写
        /// </summary>
        public virtual bool FileNameEquals(string sourceFullName, string targetFullName)
        {
            // Returns true only when the two full paths differ but their file-name parts match,
            // ignoring case. For example, "C:\a\x.prt" and "D:\b\X.PRT" give true, while two
            // identical paths give false.
            return !sourceFullName.Equals(targetFullName, StringComparison.OrdinalIgnoreCase) &&
                   Path.GetFileName(sourceFullName).Equals(Path.GetFileName(targetFullName),
                       StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// 文件名是否相同,不区分大小写
        /// </summary>
        public virtual bool SameFile(string sourceFullName, string targetFullName)
        {
            // Compares the whole path strings, ignoring case; it does not resolve relative paths
            // or links.
            return sourceFullName.Equals(targetFullName, StringComparison.OrdinalIgnoreCase);
        }

        public virtual string GetClearFileName(string fullname)
        {
            return fullname;
        }

        public virtual bool Exist()
        {
            return File.Exists(FullName);
        }

        /// <summary>
        /// 删除文件
        /// 该方法支持联变
        /// </summary>
        public virtual void Delete()
        {
            DeleteFile(FullName);
        }

        protected void DeleteFile(string fullname)
        {
            try
            {
                FileInfo file = new FileInfo(fullname);
                // File.Delete throws on a read-only file, so the read-only flag is cleared first.
                if (file.IsReadOnly) //检测文件是否只读
                {
                    file.IsReadOnly = false;
                }
                File.Delete(fullname);

            }
            catch
            {
            }
        }

        public virtual bool IsFileOpened(out string fullName)
        {
            // The out parameter always receives FullName, and the open state itself comes from the
            // session's RetrieveEngine.
            fullName = FullName;
            return EAPEntry.Instance.RetrieveEngine.IsFileOpened(FullName);
        }

        /// <summary>
        /// 同IsFileOpend()
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public virtual string[] FilterFiles(string[] files)
        {
            return files;
        }

        /// <summary>
        /// 搜索指定文件名的文件
        /// </summary>
        /// <param name="folder">要搜索的文件夹路径</param>
        /// <param name="filename">文件名(小写).不区分大小写
        /// 为如"abc.prt",&quot;abc*.prt&quot.</param>
        /// <param name="searchChildFolder">是否递归搜索子文件夹，默认搜索</param>
        /// 
        /// <returns></returns>
        public virtual IEnumerable<string> SearchFile(string folder, string filename, bool searchChildFolder = true)
        {
            // filename is passed to Directory.GetFiles as a search pattern, so wildcards such as
            // "abc*.prt" work and matching follows that API's rules.
            string[] allPath = null;
            if (searchChildFolder)
            {
                allPath = Directory.GetFiles(folder, filename, SearchOption.AllDirectories);
            }
            else
            {
                allPath = Directory.GetFiles(folder, filename);
            }

            List<string> allFilenames = new List<string>();
            foreach (string path in allPath)
            {
                // Returned paths are uppercased, so "C:\Data\abc.prt" is returned as
                // "C:\DATA\ABC.PRT"; comparisons with these results should ignore case.
                allFilenames.Add(path.ToUpper());
            }

            return allFilenames;
        }
    }
}
