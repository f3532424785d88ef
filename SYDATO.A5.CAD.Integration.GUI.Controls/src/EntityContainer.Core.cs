using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Common;
using SYDATO.A5.CAD.Integration.GUI.Controls.Controls;
using SYDATO.A5.CAD.Integration.GUI.Core.Common;
using SYDATO.A5.CAD.Integration.GUI.Interface;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Extension;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// The core piece of the entity container: the selection (object, link, tree node, several
    /// objects), the enable flags that "EnableJudge" fills for the menu conditions, the files the
    /// shell reads, and the interface members that the other pieces leave out.
    /// </summary>
    public partial class EntityContainer
    {
        private static EntityContainer mContainer;

        private IGalvazoObject mSelectedObject;
        private IGalvazoLinkObject mSelectedLink;
        private TreeNodeBase _select_node;
        private bool _isref_node;
        private IEnumerable<IGalvazoObjectBase> mSelectedObjects;
        private IEnumerable<ObjectMapper> mSelectedMappers;

        /// <summary>The object kept by "transfer from here" until "transfer to here".</summary>
        private static IGalvazoObject transferObject;

        /// <summary>Whether checking a file out opens it to read its linked files.</summary>
        private bool openFileToGetLinkedFiles = true;

        public EntityContainer ParentContainer { get; set; }

        public IGalvazoObject SelectedObject
        {
            get { return mSelectedObject; }
            set
            {
                if (ReferenceEquals(mSelectedObject, value)) return;
                if (mSelectedObject != null) mSelectedObject.OnObjectEvent -= SelectedObject_OnObjectEvent;
                mSelectedObject = value;
                SelectedFileHost = value != null && !(value is IGalvazoMaster) && CanBeFileHost(value) ? value : null;
                mSelectedObjects = null;
                mSelectedMappers = null;
                if (mSelectedObject != null) mSelectedObject.OnObjectEvent += SelectedObject_OnObjectEvent;
                if (SelectedObjectChanged != null) SelectedObjectChanged(this, EventArgs.Empty);
                if (SelectedMasterChanged != null) SelectedMasterChanged(this, EventArgs.Empty);
            }
        }

        private void SelectedObject_OnObjectEvent(object sender, IGalvazoObjectEventArgs e)
        {
            if (SelectedObjectPropertiesChanged != null) SelectedObjectPropertiesChanged(this, EventArgs.Empty);
        }

        public IGalvazoLinkObject SelectedLink
        {
            get { return mSelectedLink; }
            set { mSelectedLink = value; }
        }

        public TreeNodeBase select_node
        {
            get { return _select_node; }
            set { _select_node = value; }
        }

        public bool isref_node
        {
            get { return _isref_node; }
            set { _isref_node = value; }
        }

        /// <summary>Several objects chosen at once (the desktop); by default the selected object alone.</summary>
        public IEnumerable<IGalvazoObjectBase> SelectedObjects
        {
            get
            {
                if (mSelectedObjects != null) return mSelectedObjects;
                return SelectedObject == null ? new IGalvazoObjectBase[0] : new IGalvazoObjectBase[] { SelectedObject };
            }
            set { mSelectedObjects = value; mSelectedMappers = null; }
        }

        /// <summary>The selection as object/link pairs: the selected object with its link, or each of SelectedObjects.</summary>
        public IEnumerable<ObjectMapper> SelectedMappers
        {
            set { mSelectedMappers = value; }
            get
            {
                if (mSelectedMappers != null) return mSelectedMappers;
                if (mSelectedObjects != null)
                    return mSelectedObjects.Select(o => o is IGalvazoLinkObject
                        ? new ObjectMapper((o as IGalvazoLinkObject).RoleBObject, o as IGalvazoLinkObject)
                        : new ObjectMapper(o as IGalvazoObject, null)).ToList();
                if (SelectedObject == null) return new List<ObjectMapper>();
                return new List<ObjectMapper> { new ObjectMapper(SelectedObject, SelectedLink) };
            }
        }

        /// <summary>The selected object can be edited: it exists, is in design state and the user may edit it.</summary>
        public bool Editable
        {
            get
            {
                if (SelectedObject == null || IsReferencedEntity) return false;
                try
                {
                    return !IsEntityPublished && EAPEntry.Instance.CurrentSession.CurUser.CheckAuthorizationOnBehaviorMethod(SelectedObject, "BaseBehavior", "Edit");
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>The selected object is reached through a reference link (or a reference tree node).</summary>
        public bool IsReferencedEntity
        {
            get { return _isref_node || (SelectedLink != null && SelectedLink.IsReferenceLink() > 0); }
        }

        /// <summary>The selected object has left the design state (released, locked or obsolete).</summary>
        public bool IsEntityPublished
        {
            get { return SelectedLifecycleState() != GalvazoLifecycleState.UnderWorking; }
        }

        /// <summary>The selected object's lifecycle state; under work when nothing is selected or the server can't tell.</summary>
        private short SelectedLifecycleState()
        {
            if (SelectedObject == null) return GalvazoLifecycleState.UnderWorking;
            try
            {
                return EAPEntry.Instance.CurrentSession.LifecycleControl.GetLifecycleState(SelectedObject);
            }
            catch
            {
                return GalvazoLifecycleState.UnderWorking;
            }
        }

        #region EnableJudge
        /// <summary>
        /// Fills every enable flag from the selection: its class and behaviours, the user's rights,
        /// its lifecycle state, the clipboard and the CAD files. The menu conditions call it
        /// (through [PreMethod("EnableJudge")]) before they read a flag.
        /// </summary>
        public void EnableJudge()
        {
            IGalvazoObject obj = SelectedObject;
            bool selected = obj != null;
            string className = selected ? obj.ClassName : string.Empty;
            bool isProduct = selected && (className == "Product" || IsKindOf(obj, "Product"));
            bool isPart = selected && (className == "Part" || IsKindOf(obj, "Part"));
            bool isFolder = selected && (className == "Folder" || IsKindOf(obj, "Folder"));
            bool isMaster = obj is IGalvazoMaster;
            // released (2) is the one state the server takes a new release or obsolete from
            short state = SelectedLifecycleState();
            bool design = selected && state == GalvazoLifecycleState.UnderWorking;
            bool released = selected && state == GalvazoLifecycleState.OnRelease;

            // clipboard
            bool clip = selected && SafeHasClipboardBehaviors();
            EnableCut = clip && design && SelectedLink != null && HasClipboardMethod("Cut");
            EnableCopy = clip && HasClipboardMethod("Copy");
            EnableBorrow = clip && HasClipboardMethod("Borrow");
            EnablePaste = clip && design && EAPEntry.Instance.ClipBorad.Current != null && HasClipboardMethod("Paste");
            EnableSelectAll = false;

            // lifecycle
            HasLifeCycleBehavior = selected && HasBehavior(obj, "StateControl");
            IsDesignState = design;
            EnableRelease = HasLifeCycleBehavior && design && !isProduct;
            EnableNewRelease = HasLifeCycleBehavior && released && !isProduct;
            EnableReleasePro = HasLifeCycleBehavior && design && isProduct;
            EnableNewReleasePro = HasLifeCycleBehavior && released && isProduct;
            EnableStateLock = HasLifeCycleBehavior && design;
            EnableObsolete = HasLifeCycleBehavior && released;
            PartEnableRelease = EnableRelease && isPart;
            PartEnableNewRelease = EnableNewRelease && isPart;

            // the selected object as a host of files
            bool host = selected && !isMaster && !IsReferencedEntity && CanBeFileHost(obj);
            SelectedFileHost = host ? obj : null;
            bool hasCad = EAPEntry.Instance.RetrieveEngine != null;
            bool activeFile = hasCad && SafeActiveFile() != null;
            IsProduct = isProduct;
            EnableImport = host;
            EnableAssociate = host && isPart;
            EnableImportAsChild = host && isPart;
            EnableImportAsPart = host && isProduct;
            EnableLotImport = host && isProduct;
            EnableImportCurrentFile = host && activeFile;
            EnableImportCurrentFileAsChild = host && activeFile && isPart;
            EnableImportLocalFile = host;
            EnableImportLocalFileAsChild = host && isPart;
            EnableImportLocalFolder = host && isFolder;
            EnableImportOnPart = host && isPart;
            EnableImportOnDoctree = host && !isPart && !isProduct;
            EnableExport = host;
            EnableExportDocuments = host;
            EnablePrint = host;
            EnableCreateNewFile = host && hasCad;
            EnableCreateNewFileFromTemplate = host && hasCad;
            EnableUpdateFileParaByPart = host && isPart && activeFile;


            // base behaviours
            EnableViewDetail = selected;
            EnableEdit = selected && Editable;
            EnableDelete = selected && design && !isMaster || (isMaster && design && !(obj as IGalvazoMaster).IsCheckOut);
            EnableRefreshEntity = selected;

            // the selected master (check-out, check-in, open, design copy)
            CalcMasterCondition();
        }

        private static bool IsKindOf(IGalvazoObject obj, string className)
        {
            try
            {
                IGalvazoClass cls = obj.RawClass as IGalvazoClass;
                while (cls != null)
                {
                    if (cls.ClassName == className) return true;
                    cls = cls.SuperClass;
                }
            }
            catch { }
            return false;
        }

        private static bool HasBehavior(IGalvazoObject obj, string behavior)
        {
            try
            {
                IGalvazoReadOnlyCollection<IGalvazoBehavior> behaviors = obj.RawClass.RefClassBehaviors;
                return behaviors != null && behaviors.ContainsKey(behavior);
            }
            catch
            {
                return false;
            }
        }

        private bool SafeHasClipboardBehaviors()
        {
            try { return HasClipboardBehaviors; } catch { return false; }
        }

        private static ICxCADFile SafeActiveFile()
        {
            try { return EAPEntry.Instance.RetrieveEngine.ActiveFile; } catch { return null; }
        }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableViewDetail { get; private set; }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableEdit { get; private set; }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableDelete { get; private set; }

        [PreMethodAttribute("EnableJudge")]
        public bool EnableRefreshEntity { get; private set; }
        #endregion

        #region base behaviours
        /// <summary>Opens the object editor on the selection, for viewing only.</summary>
        [EAPClassBehaviorAuthorityttribute("BaseBehavior", "View", "")]
        public bool ViewDetail()
        {
            if (SelectedObject == null) return false;
            return EAPObjectService.OpenItems(new System.Collections.ArrayList() { "Object", "ForView", SelectedObject, SelectedLink, _isref_node }) != null;
        }
        #endregion

        #region files the shell reads
        /// <summary>The mapping files (ics, exb) beside the model the shell is importing or updating.</summary>
        public string icsFilename;
        public string exbFilename;
        /// <summary>The model file whose mapping files UpdateLocalMappingFiles updates.</summary>
        public string filename;

        /// <summary>Name the "all types" button of the document class choice answers with.</summary>
        private const string AllDocuments = "所有类型";

        /// <summary>
        /// Writes the mapping files of a model (same name, .ics and .exb) back to their documents:
        /// each one that is checked out to this folder gets its local copy as the latest file.
        /// True when at least one was updated.
        /// </summary>
        public bool UpdateLocalMappingFiles(string fullname)
        {
            if (string.IsNullOrEmpty(fullname)) return false;
            filename = fullname;
            string stem = Path.Combine(Path.GetDirectoryName(fullname), Path.GetFileNameWithoutExtension(fullname));
            icsFilename = stem + ".ics";
            exbFilename = stem + ".exb";
            bool updated = false;
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            foreach (string file in new[] { icsFilename, exbFilename })
            {
                if (!File.Exists(file)) continue;
                IGalvazoMaster document = manager.GetDocumentByCheckOutFile(file);
                if (document == null || !document.IsCheckOut) continue;
                manager.ReattachMasterLastestFile(document, manager.GetLastestFileOfMaster(document), file);
                updated = true;
            }
            return updated;
        }

        private string UGFlagFile
        {
            get { return Path.Combine(EAPEntry.Instance.EAPApplication.EAPPathUtility.EAPTempPath, "flag.txt"); }
        }

        /// <summary>Marks (for the UG converters) that a folder check-in is importing model files.</summary>
        private void CreateUGFlagFile()
        {
            if (!File.Exists(UGFlagFile))
                File.Create(UGFlagFile).Close();
        }

        private void DeleteUGFlagFile()
        {
            try
            {
                if (File.Exists(UGFlagFile))
                    File.Delete(UGFlagFile);
            }
            catch { }
        }
        #endregion

        #region lifecycle of the selected file
        /// <summary>The local file of a master: its check-out path, or a fresh download of its latest file into the temp folder.</summary>
        private static string LocalFileOf(IGalvazoMaster master)
        {
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            string path = master.IsCheckOut ? manager.GetLocalPathOfCheckOutDocument(master) : null;
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                Directory.CreateDirectory(TempDirctory.CheckoutFileName);
                path = Path.Combine(TempDirctory.CheckoutFileName, master.FileName);
                if (File.Exists(path)) File.SetAttributes(path, FileAttributes.Normal);
                manager.DownloadIterationFile(master.CurrentIterator, path, false);
                master.CurrentIterator.CreateRecordFile(path);
            }
            return path;
        }

        private void AfterLifecycleChange()
        {
            EAPEntry.Instance.Refreshkey = DateTime.Now.Ticks;
            if (SelectedObjectPropertiesChanged != null) SelectedObjectPropertiesChanged(this, EventArgs.Empty);
            if (SelectedMasterChanged != null) SelectedMasterChanged(this, EventArgs.Empty);
        }

        public bool Checkout()
        {
            if (!CanCheckOut()) return false;
            bool done = SelectedMaster.CheckOut(true, EnumTransactionMode.RequireNew);
            AfterLifecycleChange();
            return done;
        }

        /// <summary>Checks the selected document (or the one named like the file) out into the file's folder.</summary>
        public bool CheckOut(string localfileName)
        {
            if (SelectedMaster == null && !string.IsNullOrEmpty(localfileName))
                SelectedObject = EAPEntry.Instance.CurrentSession.DocumentManager.GetMaster(localfileName);
            if (!CanCheckOut()) return false;
            bool done = string.IsNullOrEmpty(localfileName)
                ? SelectedMaster.CheckOut(false, EnumTransactionMode.RequireNew)
                : SelectedMaster.CheckOut(Path.GetDirectoryName(localfileName), false, EnumTransactionMode.RequireNew);
            AfterLifecycleChange();
            return done;
        }

        public bool CheckIn()
        {
            if (!CanCheckIn()) return false;
            bool done = SelectedMaster.CheckIn(EnumTransactionMode.RequireNew);
            AfterLifecycleChange();
            return done;
        }

        public bool CancelCheckout()
        {
            if (SelectedMaster == null || !SelectedMaster.IsCheckOut) return false;
            bool done = SelectedMaster.CancelCheckOut(EnumTransactionMode.RequireNew);
            AfterLifecycleChange();
            return done;
        }

        /// <summary>Opens the selected document's file in the CAD program and records it among the recently opened files.</summary>
        public bool Open()
        {
            if (SelectedMaster == null || EAPEntry.Instance.RetrieveEngine == null) return false;
            string path = LocalFileOf(SelectedMaster);
            if (!EAPEntry.Instance.RetrieveEngine.OpenFile(path)) return false;
            DesktopUtility.Instance.OpenHistoryFolder.AddChildObject(DesktopUtility.Instance.GetLocalFileEntity(path, true));
            return true;
        }

        /// <summary>Inserts the selected document's file into the active CAD file.</summary>
        public bool InsetToCurrentAsm()
        {
            ICxCADFile active = SafeActiveFile();
            if (SelectedMaster == null || active == null) return false;
            return active.InsertChildFile(LocalFileOf(SelectedMaster));
        }

        public bool UpdateMappingFiles()
        {
            if (SelectedMaster == null) return false;
            return UpdateLocalMappingFiles(EAPEntry.Instance.CurrentSession.DocumentManager.GetLocalPathOfCheckOutDocument(SelectedMaster));
        }
        #endregion

        #region the selected object as a host of files
        public bool RetrieveFilesInf()
        {
            return EAPEntry.Instance.CurrentSession.DocumentManager.RetrieveFolderInfo(SelectedObject);
        }

        public bool SetLightWeightReadyFlag()
        {
            return EAPEntry.Instance.CurrentSession.DocumentManager.UpdateLWRecord(SelectedObject);
        }

        /// <summary>Asks for the local folder the selected folder object is checked out to.</summary>
        public bool SetWorkFolder()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = EAPEntry.Instance.CurrentSession.DocumentManager.GetCheckOutPathOfFolder(SelectedObject);
                if (dialog.ShowDialog() != DialogResult.OK) return false;
                EAPEntry.Instance.CurrentSession.DocumentManager.SetFoldLocalPath(SelectedObject, dialog.SelectedPath);
                return true;
            }
        }

        /// <summary>Shows the local folder of the selected folder object.</summary>
        public bool ManageWorkFolder()
        {
            string directory = EAPEntry.Instance.CurrentSession.DocumentManager.GetCheckOutPathOfFolder(SelectedObject);
            if (string.IsNullOrEmpty(directory) || !Directory.Exists(directory))
            {
                ExMessage.Warn("尚未设置工作目录。");
                return false;
            }
            System.Diagnostics.Process.Start(directory);
            return true;
        }

        public bool FolderCheckout()
        {
            bool done = EAPEntry.Instance.CurrentSession.DocumentManager.FolderCheckout(SelectedObject);
            RefreshEntity();
            return done;
        }

        private static string[] AskFiles(bool multiple)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = multiple;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileNames : new string[0];
            }
        }

        private static string AskFolder()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.SelectedPath : null;
            }
        }

        public bool ImportLocalFolder()
        {
            string folder = AskFolder();
            if (folder == null) return false;
            EAPEntry.Instance.CurrentSession.DocumentManager.InputFolder(SelectedObject, folder, EnumTransactionMode.RequireNew);
            RefreshEntity();
            return true;
        }

        /// <summary>Saves the opened file if it is new or changed; false when it stays unsaved.</summary>
        private static bool Saved(ICxCADFile file)
        {
            return file != null && (!(file.IsNew || file.Changed) || file.Save());
        }

        public bool ImportOpenedFile(ICxCADFile file)
        {
            if (!Saved(file)) return false;
            return ImportFiles(new[] { file.FullName });
        }

        public bool ImportOpenedFileAsChild(ICxCADFile file)
        {
            if (!Saved(file)) return false;
            return ImportFileAsChild(file.FullName);
        }

        public bool ImportOpenedFileAsPart(ICxCADFile actieveFile)
        {
            if (!Saved(actieveFile)) return false;
            return ImportFileAsPart(actieveFile.FullName);
        }

        public bool ImportLocalFiles()
        {
            return ImportFiles(AskFiles(true));
        }

        public bool ImportLocalFileAsChild()
        {
            string[] files = AskFiles(false);
            return files.Length == 1 && ImportFileAsChild(files[0]);
        }

        public bool ImportLocalFileAsPart()
        {
            string[] files = AskFiles(false);
            return files.Length == 1 && ImportFileAsPart(files[0]);
        }

        /// <summary>Each file becomes a document of the selected object, of the class its extension maps to.</summary>
        private bool ImportFiles(string[] files)
        {
            if (files == null || files.Length == 0) return false;
            List<IGalvazoMaster> masters = files.Select(f => EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFile(SelectedObject, f)).ToList();
            RefreshEntity();
            return masters.All(m => m != null);
        }

        /// <summary>The file goes in as the document of a new child part of the selected part.</summary>
        private bool ImportFileAsChild(string file)
        {
            IGalvazoMaster document;
            IGalvazoObject part;
            EAPEntry.Instance.CurrentSession.DocumentManager.InputFileToNewPart(SelectedObject, "Document", file, true, EnumTransactionMode.RequireNew, out document, out part);
            RefreshEntity();
            return document != null;
        }

        /// <summary>The file goes in as the document of the selected part, updating its structure.</summary>
        private bool ImportFileAsPart(string file)
        {
            IGalvazoMaster document = EAPEntry.Instance.CurrentSession.DocumentManager.InputFileToPart(SelectedObject, "Document", file, true, true, EnumTransactionMode.RequireNew);
            RefreshEntity();
            return document != null;
        }

        /// <summary>
        /// Runs one of the import-manager commands on the selected object: the CAD files chosen
        /// by the user are imported as 3D documents of it.
        /// </summary>
        private void runImportMng(string command, object[] parameters)
        {
            string[] files = AskFiles(true);
            if (files.Length == 0) return;
            EAPEntry.Instance.CurrentSession.DocumentManager.AutoInputFiles(SelectedObject, "3DDocument", files);
            RefreshEntity();
        }

        /// <summary>Standard parts come from the standard-part library, which imports its parts through the import manager.</summary>
        public void ImportStandardParts()
        {
            runImportMng("ImportStandardParts", new object[] { (int)SelectedObject.ClassId, SelectedObject.ObjectId });
        }

        /// <summary>Writes the selected part's attributes into the properties of the active CAD file.</summary>
        public bool UpdateFileParaByPart()
        {
            ICxCADFile active = SafeActiveFile();
            if (SelectedObject == null || active == null) return false;
            return SelectedObject.UpdateFile(active);
        }

        /// <summary>Writes the selected part's attributes into each of its drawings that is open in the CAD program.</summary>
        public bool UpdateDrawing()
        {
            if (SelectedObject == null || EAPEntry.Instance.RetrieveEngine == null) return false;
            bool updated = false;
            foreach (IGalvazoObjectNode node in SelectedObject.QueryDocuments())
            {
                IGalvazoMaster master = node.Entity as IGalvazoMaster;
                if (master == null) continue;
                ICxCADFile file = EAPEntry.Instance.RetrieveEngine.OpendFiles.FirstOrDefault(f => Path.GetFileName(f.FullName).Equals(master.FileName, StringComparison.OrdinalIgnoreCase));
                if (file != null && SelectedObject.UpdateFile(file)) updated = true;
            }
            return updated;
        }

        /// <summary>Lists the documents below the selected object, of the chosen class, in the search results view.</summary>
        public void QueryAllDocuments()
        {
            string className = GetDocumentClassName(true);
            if (string.IsNullOrEmpty(className)) return;
            List<IGalvazoObject> documents = SelectedObject.QueryDocuments(className == AllDocuments ? string.Empty : className)
                .Select(n => n.Entity as IGalvazoObject).Where(e => e != null).ToList();
            EAPObjectService.OpenItems(new System.Collections.ArrayList() { "SearchResults", documents });
        }
        #endregion

        #region the selected master
        public bool DesignCopy()
        {
            if (SelectedMaster == null) return false;
            return EAPObjectService.OpenItems(new System.Collections.ArrayList() { "DesignCopy", new List<IGalvazoMaster> { SelectedMaster } }) != null;
        }

        /// <summary>Puts the selected document into the favourites of the desktop.</summary>
        public void CreateShortcut()
        {
            if (SelectedMaster == null) return;
            DesktopUtility.Instance.FavoriteFolder.AddChildObject(new FavoritedMaster(SelectedMaster));
            DesktopUtility.Instance.SaveFavariteData();
        }

        public void Print()
        {
            if (SelectedMaster != null)
                EAPEntry.Instance.CurrentSession.DocumentManager.PrintDocument(SelectedMaster);
        }

        /// <summary>
        /// Gives the files open in the CAD program that were written from a document (their record
        /// file names the iteration), are not checked out and have a newer iteration on the server
        /// that iteration's file, and answers their names.
        /// </summary>
        public string[] ReplaceLastestFiles()
        {
            List<string> replaced = new List<string>();
            if (EAPEntry.Instance.RetrieveEngine == null) return replaced.ToArray();
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            foreach (ICxCADFile file in EAPEntry.Instance.RetrieveEngine.OpendFiles)
            {
                IGalvazoIterator local = MasterExtension.GetRecordedIterator(file.FullName);
                IGalvazoMaster master = local == null ? null : local.Master;
                if (master == null || master.IsCheckOut || local.ObjectId == master.CurrentIterator.ObjectId) continue;
                file.Close();
                if (File.Exists(file.FullName)) File.SetAttributes(file.FullName, FileAttributes.Normal);
                manager.DownloadIterationFile(master.CurrentIterator, file.FullName, false);
                master.CurrentIterator.CreateRecordFile(file.FullName);
                EAPEntry.Instance.RetrieveEngine.OpenFile(file.FullName);
                replaced.Add(file.FullName);
            }
            return replaced.ToArray();
        }
        #endregion

        #region associate
        /// <summary>
        /// Carries out the choice of the associate dialog on the selected part: "插入" attaches the
        /// document, "替换原文件" detaches the same-named old document and attaches the new one,
        /// "保留原文件" keeps the part as it is.
        /// </summary>
        private void ReplaceByChoice(string option, IGalvazoObject document, List<string> documentChildrenNames, IGalvazoObject oldDocument, List<string> oldDocumentChildrenNames)
        {
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            switch (option)
            {
                case "插入":
                    manager.AttachChild(SelectedObject, document);
                    break;
                case "替换原文件":
                    if (oldDocument != null)
                        foreach (IGalvazoLinkObject link in SelectedObject.RetrieveAllLinks())
                            if (link.RoleBObject != null && link.RoleBObject.ObjectKey == oldDocument.ObjectKey)
                                link.Delete();
                    manager.AttachChild(SelectedObject, document);
                    break;
            }
        }
        #endregion
    }
}
