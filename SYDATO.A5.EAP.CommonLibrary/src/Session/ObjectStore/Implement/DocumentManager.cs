/*
 * Wraps the PLM server's document services for the session. Most members unwrap session objects
 * with Raw, run the server call inside Call so a failure is logged and rethrown as a transformed
 * session exception, and turn returned raw objects back into masters with Wrap. Others work
 * through the session's object store and metadata instead: choosing a document class by file
 * extension, checking in a new iteration, and walking a folder object's subfolders to check out,
 * check in or compare local files under directories kept in FolderPaths.xml. Several members only
 * throw NotSupportedException. LifecycleControl runs its server calls the same way and re-reads
 * the changed object afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interop.EAPLib;
using Interop.PLMComApiLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>
    /// Documents on the server: creating masters from files, attaching them to objects, check-out
    /// files, templates and downloads. Folder sync, printing in a part list, lightweight files and
    /// some product structure tools have no service on the server and say so.
    /// </summary>
    internal class DocumentManager : IDocmentManager
    {
        private readonly GalvazoSession mSession;

        public DocumentManager(GalvazoSession session) { mSession = session; }

        public IGalvazoSession CurSession { get { return mSession; } }

        /// <summary>
        /// The session's PLM object is cast to the document interface on every use, so each server
        /// call goes through the logged-on session.
        /// </summary>
        private ICxBclDocumentManagerment Server { get { return (ICxBclDocumentManagerment)mSession.PlmSession; } }

        /// <summary>
        /// Null stays null; an object whose class does not derive from GalvazoObjectBase fails the
        /// cast with InvalidCastException.
        /// </summary>
        private static ICxOtlObject Raw(IGalvazoObjectBase o) { return o == null ? null : (ICxOtlObject)((GalvazoObjectBase)o).RawObject; }

        /// <summary>
        /// Methods with no result pass a lambda that returns true, because Call needs a result
        /// type.
        /// </summary>
        private static T Call<T>(Func<T> call)
        {
            try
            {
                return call();
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                // The original exception is logged first, then replaced by the session's
                // transformed exception.
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        /// <summary>
        /// A null answer from the server stays null; a raw object that does not wrap to a master
        /// fails the cast.
        /// </summary>
        private IGalvazoMaster Wrap(object raw) { return raw == null ? null : (IGalvazoMaster)SessionGlobal.GetGalvazoObject((ICxOtlIdentifierObject)raw); }

        /// <summary>
        /// The exception is only built here; the callers throw it, so each unsupported member names
        /// what is missing.
        /// </summary>
        private static NotSupportedException NoService(string what) { return new NotSupportedException("The server has no service for " + what + "."); }

        /// <summary>
        /// An unknown ID, or one naming something that is not an IGalvazoClass, gives null and
        /// therefore false.
        /// </summary>
        public bool IsValid(short classID) { return IsValid(mSession.MetaInfo.GetClassByID(classID) as IGalvazoClass); }
        public bool IsValid(string className) { return IsValid(mSession.MetaInfo.GetClassByName(className) as IGalvazoClass); }

        /// <summary>Documents are the master classes.</summary>
        public bool IsValid(IGalvazoClass _class) { return _class != null && _class.DocumentType == EnumDocumentType.Master; }

        public bool AddTemplateFile(string fileType, bool isSystem, string templateFile)
        {
            return Call(() => { Server.add_template_file(fileType, isSystem, templateFile); return true; });
        }

        public List<string> GetTemplateFile(string fileType, bool isSystem)
        {
            // The server returns an object array, and each element is cast to string; a non-string
            // entry throws inside Call.
            return Call(() => ((object[])Server.get_template_file(fileType, isSystem)).Cast<string>().ToList());
        }

        public void RemoveTemplateFile(string fileType, bool isSystem, string templateFile)
        {
            Call(() => { Server.remove_template_file(fileType, isSystem, templateFile); return true; });
        }

        public IGalvazoMaster AttachFile(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode)
        {
            // Every attach path in this class ends here. AutoAttachFile and CreateMaster pass a
            // null role and mode None, and CreateMaster also passes a null parent, which Raw hands
            // to the server as null.
            return Call(() => Wrap(Server.attach_file(Raw(parent), documentClassName, documentRole, filePath, GalvazoEAPHelper.ToRaw(mode))));
        }

        /// <summary>The document class that takes the file's extension; the most derived one when several do.</summary>
        private string DocumentClassOf(string filePath)
        {
            // Path.GetExtension keeps the dot, so "a.DWG" gives ".DWG" and the trim leaves "DWG",
            // which is then compared with each class's FileExtensions ignoring case.
            string extension = Path.GetExtension(filePath).TrimStart('.');
            // Gathers every master class that lists the extension, from each common super class
            // together with all its child classes.
            var candidates = mSession.MetaInfo.AllCommonSuperClasses.SelectMany(c => c.AllChildClasses.Concat(new[] { c }))
                .Where(c => c.DocumentType == EnumDocumentType.Master && ((GalvazoClass)c).FileExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase)).ToList();
            // A candidate survives only if no other candidate reports SubClassOf it. If a class
            // and its subclass both take "dwg", the subclass is chosen; between unrelated
            // candidates the first in enumeration order wins.
            var found = candidates.FirstOrDefault(c => !candidates.Any(other => other.SubClassOf(c.ClassId)));
            // No matching class throws before anything reaches the server.
            if (found == null) throw new GalvazoException("No document class takes ." + extension + " files.");
            return found.ClassName;
        }

        /// <summary>
        /// Because the class comes from DocumentClassOf, an extension no class takes throws here
        /// and nothing is attached.
        /// </summary>
        public IGalvazoMaster AutoAttachFile(IGalvazoObject parent, string filePath) { return AutoAttachFile(parent, DocumentClassOf(filePath), filePath); }

        public IGalvazoMaster AutoAttachFile(IGalvazoObject parent, string documentClassName, string filePath)
        {
            return AttachFile(parent, documentClassName, null, filePath, EnumTransactionMode.None);
        }

        public IGalvazoMaster CreateMaster(string claaName, string filename) { return AttachFile(null, claaName, null, filename, EnumTransactionMode.None); }

        /// <summary>Attaches each file under the parent; a file whose document the parent holds already updates it (its next iteration).</summary>
        public List<IGalvazoMaster> AutoInputFiles(IGalvazoObject parent, string documentClassName, string[] files)
        {
            return files.Select(f =>
            {
                // The parent's links are read again for every file. A stored master matches when
                // its FileName equals the file's name without its directory, ignoring case, so
                // "C:\in\Gear.DWG" matches a master holding "gear.dwg".
                var stored = parent.RetrieveAllLinks().Select(l => l.RoleBObject).OfType<IGalvazoMaster>().FirstOrDefault(m => string.Equals(m.FileName, Path.GetFileName(f), StringComparison.OrdinalIgnoreCase));
                // An unknown name becomes a fresh document of the given class under the parent.
                if (stored == null) return AttachFile(parent, documentClassName, null, f, EnumTransactionMode.None);
                // A known name becomes the stored master's next iteration; the master's own class
                // name is used, not documentClassName.
                CreateNextIteration((uint)stored.ObjectId, f, stored.ClassName);
                // The result keeps one entry per input file, in input order, whichever branch
                // produced it.
                return stored;
            }).ToList();
        }

        public IGalvazoMaster AutoInputFile(IGalvazoObject parent, string filepath) { return AutoAttachFile(parent, filepath); }

        public IGalvazoMaster InputFile(IGalvazoObject folder, string documentClassName, string filePath, bool keepCheckout, EnumTransactionMode mode)
        {
            // The folder must wrap a raw CxBclFolder, or the cast throws inside Call.
            return Call(() => Wrap(Server.input_file((CxBclFolder)Raw(folder), documentClassName, filePath, keepCheckout, GalvazoEAPHelper.ToRaw(mode))));
        }

        public object LotInputFile(IGalvazoObject folder, string documentClassName, EnumTransactionMode mode, ref object filePaths, bool keepCheckout)
        {
            // A ref parameter cannot be captured by a lambda, so the paths are copied to a local
            // that the lambda passes by reference to the server.
            object paths = filePaths;
            // Each raw element is wrapped, so a null element becomes a null entry in the returned
            // array.
            return Call(() => ((object[])Server.lot_input_file((CxBclFolder)Raw(folder), documentClassName, ref paths, keepCheckout, GalvazoEAPHelper.ToRaw(mode))).Select(Wrap).ToArray());
        }

        public List<IGalvazoMaster> LotInputFileToObject(IGalvazoObject obj, string documentClassName, string documentRole, EnumTransactionMode mode, ref List<string> filePaths, bool keepCheckout)
        {
            // The string list becomes an object array for the COM call.
            object paths = filePaths.Cast<object>().ToArray();
            return Call(() => ((object[])Server.lot_input_file_to_object(Raw(obj), documentClassName, documentRole, ref paths, keepCheckout, GalvazoEAPHelper.ToRaw(mode))).Select(Wrap).ToList());
        }

        public bool DownloadIterationFile(IGalvazoIterator iteration, string localFilePath, bool IsConvert)
        {
            // Returns true whenever it returns; a failed download throws through Call instead.
            return Call(() => { Server.download_iteration_file((ICxOtlIteration)Raw(iteration), localFilePath, IsConvert); return true; });
        }

        public string GetLocalPathOfCheckOutDocument(IGalvazoMaster document)
        {
            return Call(() => Server.get_checkout_to_local_path((CxOtlDocumentMaster)Raw(document)));
        }

        public IGalvazoMaster GetDocumentByCheckOutFile(string localFilePath)
        {
            // Wrap turns a null answer, a file that is no checked-out copy, into a null master.
            return Call(() => Wrap(Server.get_document_by_checkout_file(localFilePath)));
        }

        public IGalvazoMaster GetMaster(string filename) { return GetDocumentByCheckOutFile(filename); }

        public IGalvazoIterator GetIetrator(string filename)
        {
            // GetMaster looks the file up by its checked-out path, so any other file gives null
            // here.
            var master = GetMaster(filename);
            // A null master gives a null iterator instead of throwing.
            return master == null ? null : master.CurrentIterator;
        }

        /// <summary>The masters checked out by the user (the current user when none is named).</summary>
        public IEnumerable<IGalvazoMaster> GetCheckOutedFiles(string username = "")
        {
            // A null or empty name means the session's current user.
            string user = string.IsNullOrEmpty(username) ? mSession.CurUser.UserName : username;
            var masters = new List<IGalvazoMaster>();
            // One query runs for each master class among the common super classes, each filtered
            // on checkout_user equal to the user; results are appended in class order.
            foreach (var cls in mSession.MetaInfo.AllCommonSuperClasses.Where(c => c.DocumentType == EnumDocumentType.Master))
            {
                var query = mSession.ObjectStore.NewQuery();
                query.QueryCondition.QueriedClassID = cls.ClassId;
                var where = mSession.ObjectStore.NewQueryWhere();
                where.PropertyName = "checkout_user";
                where.OperatorType = EnumWhereOperatorTypes.OP_Equal;
                where.OperatorValue = user;
                // The condition must be added before Run, which fills QueryResult.
                query.QueryCondition.AddWhere(where);
                query.Run();
                // Only objects that are masters are kept from each result.
                masters.AddRange(query.QueryResult.GetAllObjectBases().OfType<IGalvazoMaster>());
            }
            return masters;
        }

        public List<IGalvazoMaster> GetCheckedOutMasters() { return GetCheckOutedFiles().ToList(); }

        /// <summary>The current user's checked-out masters keyed by their local file.</summary>
        public MetaData CheckedOutFiles
        {
            get
            {
                // The outer entries are keyed by each master's checkout_path, and each value is a
                // record named after the master's file name.
                var files = new MetaData("CheckedOutFiles");
                foreach (var master in GetCheckedOutMasters())
                {
                    // One record per checked-out file, as the checkout list shows it.
                    var record = new MetaData(master.FileName);
                    record.AddValue("docname", master.FileName);
                    record.AddValue("type", master.FileType);
                    // A master with no current iteration gets an empty revision instead of
                    // throwing.
                    record.AddValue("revision", master.CurrentIterator == null ? string.Empty : master.CurrentIterator.IteratorNo);
                    record.AddValue("date", master.GetValueAsString("checkout_date"));
                    record.AddValue("cappinfopath", master.GetValueAsString("checkout_path"));
                    // The master object itself is stored in the record, so callers can reach it
                    // from the file key.
                    record.AddValue("master", master);
                    files.AddValue(master.GetValueAsString("checkout_path"), record);
                }
                return files;
            }
        }

        /// <summary>Puts the new file to the server's vault for the iteration that follows (CreateNextIteration makes it); creates no document, so no revision id: 0.</summary>
        public uint PutNewFile(string filePath, string className) { mSession.ObjectStore.PutVaultFile(filePath); return 0; }

        /// <summary>Checks the master out if needed, puts the file in place of the checked-out one and checks it in; returns the new iteration's id.</summary>
        public uint CreateNextIteration(uint docId, string filePath, string className)
        {
            // The id is cast to int for the store, so a docId above int.MaxValue becomes negative.
            var master = mSession.ObjectStore.RetrieveObject(className, (int)docId) as IGalvazoMaster;
            // A missing object, or one that is not a master, throws with class and id, for example
            // "No Drawing 42.".
            if (master == null) throw new GalvazoException(string.Format("No {0} {1}.", className, docId));
            // A master already checked out is not checked out again, and the file then goes to its
            // existing check-out path.
            if (!master.IsCheckOut) master.CheckOut(false, EnumTransactionMode.None);
            // Read after the check-out so the server has a check-out path to return.
            string local = GetLocalPathOfCheckOutDocument(master);
            // Both paths are normalised and compared ignoring case. When the new file already is
            // the check-out copy, copying is skipped, because File.Copy onto the same file throws
            // IOException; otherwise the check-out copy is overwritten.
            if (!string.Equals(Path.GetFullPath(filePath), Path.GetFullPath(local), StringComparison.OrdinalIgnoreCase)) File.Copy(filePath, local, true);
            master.CheckIn(EnumTransactionMode.None);
            // The iteration current after check-in is the new one; its id is cast to uint.
            return (uint)master.CurrentIterator.ObjectId;
        }

        /// <summary>True when some link class lets the target hold a document.</summary>
        public bool CanAttachFile(IGalvazoObjectBase target)
        {
            // A class id that names no IGalvazoClass gives null and so false.
            var cls = mSession.MetaInfo.GetClassByID(target.ClassId) as IGalvazoClass;
            // True when some link class has a ClassA that the target's class is ChildOf, and a
            // master class as ClassB.
            return cls != null && mSession.MetaInfo.AllRelationClasses.Any(l => cls.ChildOf(l.ClassA.ClassId) && l.ClassB.DocumentType == EnumDocumentType.Master);
        }

        /// <summary>Links the child under the parent through the link class that joins their classes.</summary>
        public bool AttachChild(IGalvazoObject parent, IGalvazoObject child)
        {
            // The link class is looked up from the parent's class to the child's class; none found
            // returns false without any server call.
            var link = mSession.MetaInfo.GetLinkClass(parent.ClassId, child.ClassId);
            if (link == null) return false;
            // The parent takes role A of the link and the child role B.
            child.LinkToRoleAObject(link.ClassId, parent, null);
            return true;
        }

        public bool AttachChild(IGalvazoLinkObject link, IGalvazoObject child) { throw NoService("attaching to a part list row"); }

        public void LogReadOnlyFile(IGalvazoMaster master, string fileName)
        {
            // Adds the read-only bit and keeps the other attributes; a missing file is skipped
            // without error.
            if (File.Exists(fileName)) File.SetAttributes(fileName, File.GetAttributes(fileName) | FileAttributes.ReadOnly);
        }

        public void UnLogReadOnlyFile(string fileName)
        {
            // Clears only the read-only bit; a missing file is skipped.
            if (File.Exists(fileName)) File.SetAttributes(fileName, File.GetAttributes(fileName) & ~FileAttributes.ReadOnly);
        }

        /// <summary>CRC-32 (IEEE) of the file's bytes.</summary>
        public ulong GetCRC(string fullName)
        {
            // Reflected CRC-32, with the IEEE polynomial in reflected form: start at all ones,
            // fold in each byte least significant bit first, then invert. An empty file leaves
            // 0xFFFFFFFF, so the result is 0.
            uint crc = 0xFFFFFFFF;
            // The whole file is read into memory at once.
            foreach (byte b in File.ReadAllBytes(fullName))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            // The 32-bit value fills only the low half of the ulong.
            return ~crc;
        }

        public void PrintDocument(IGalvazoMaster documentMaster) { Call(() => { Server.print_document((CxOtlDocumentMaster)Raw(documentMaster)); return true; }); }
        public void LotPrintDocument(IGalvazoObject folder, string documentClassName, short printMode) { Call(() => { Server.lot_print_document((CxBclFolder)Raw(folder), documentClassName, printMode); return true; }); }
        public void OutputFile(IGalvazoObject folder, string documentClassName) { Call(() => { Server.output_file((CxBclFolder)Raw(folder), documentClassName); return true; }); }
        public void InputFolder(IGalvazoObject folder, string localPath, EnumTransactionMode mode) { Call(() => { Server.input_folder((CxBclFolder)Raw(folder), localPath, GalvazoEAPHelper.ToRaw(mode)); return true; }); }

        /// <summary>The file of the master's current iteration (its CRC among its values).</summary>
        public IGalvazoFile GetLastestFileOfMaster(IGalvazoMaster documentMaster)
        {
            // GalvazoFile wraps the raw file object the server returns for the master.
            return Call(() => new GalvazoFile(Server.get_master_lastest_file((CxOtlDocumentMaster)Raw(documentMaster))));
        }

        /// <summary>Puts the vault's copy of the file over the local file.</summary>
        public void ReattachMasterLastestFile(IGalvazoMaster document, IGalvazoFile file, string localFilePath)
        {
            Call(() => { Server.reattach_master_lastest_file((CxOtlDocumentMaster)Raw(document), (CxOtlFile)Raw(file), localFilePath); return true; });
        }
        /// <summary>
        /// Each of these members throws NotSupportedException on every call.
        /// </summary>
        public bool RetrieveFolderInfo(IGalvazoObject folder) { throw NoService("folder information"); }
        public bool UpdateLWRecord(IGalvazoObject folder) { throw NoService("lightweight files"); }

        // ---- folders: a folder object mirrors a local directory, its subfolders the subdirectories ----

        private string FolderPathsFile { get { return Path.Combine(mSession.WorkDirectory, "FolderPaths.xml"); } }

        /// <summary>
        /// Read afresh from FolderPaths.xml on every access. A missing file gives an empty map;
        /// otherwise each Folder element adds its key and path attributes.
        /// </summary>
        private MetaData FolderPaths
        {
            get
            {
                var paths = new MetaData("FolderPaths");
                if (File.Exists(FolderPathsFile))
                    foreach (var e in System.Xml.Linq.XDocument.Load(FolderPathsFile).Root.Elements("Folder")) paths.AddValue((string)e.Attribute("key"), (string)e.Attribute("path"));
                return paths;
            }
        }

        /// <summary>The directory set for the folder, else its place under the parent's, else under the check-out folder.</summary>
        public string GetCheckOutPathOfFolder(IGalvazoObject folder)
        {
            // A path stored for the folder's ObjectKey takes precedence.
            string path = FolderPaths.GetString(folder.ObjectKey);
            // Without a stored path, the folder's name under the session's check-out directory is
            // used: CheckOutDirectory "D:\co" and name "Gear" give "D:\co\Gear".
            return string.IsNullOrEmpty(path) ? Path.Combine(mSession.CheckOutDirectory, folder.GetValueAsString("name")) : path;
        }

        public void SetFoldLocalPath(IGalvazoObject folder, string path)
        {
            // Reads the whole map, adds or updates this folder and rewrites the file, so the other
            // folders' paths are kept.
            var paths = FolderPaths;
            paths.AddValue(folder.ObjectKey, path);
            // XDocument.Save fails when the directory does not exist, so the directory is created
            // first.
            Directory.CreateDirectory(Path.GetDirectoryName(FolderPathsFile));
            // Each key is written as a Folder element with key and path attributes, the same shape
            // FolderPaths reads back.
            new System.Xml.Linq.XDocument(new System.Xml.Linq.XElement("FolderPaths", paths.Keys.Select(k =>
                new System.Xml.Linq.XElement("Folder", new System.Xml.Linq.XAttribute("key", k), new System.Xml.Linq.XAttribute("path", paths.GetString(k)))))).Save(FolderPathsFile);
        }

        /// <summary>The documents of the folder and of its subfolders (objects of the folder's class family), each with its directory.</summary>
        private List<KeyValuePair<IGalvazoMaster, string>> FolderDocuments(IGalvazoObject folder, string directory)
        {
            // Depth-first walk. Masters directly under a folder get its directory, and each
            // subfolder adds its name: "D:\co\Gear" with subfolder "Shaft" gives
            // "D:\co\Gear\Shaft".
            var found = new List<KeyValuePair<IGalvazoMaster, string>>();
            foreach (var related in folder.RetrieveRoleARelations(null))
            {
                // A related object that is neither a master nor of a class ChildOf-related to the
                // folder's class, in either direction, is skipped.
                if (related is IGalvazoMaster) found.Add(new KeyValuePair<IGalvazoMaster, string>((IGalvazoMaster)related, directory));
                else if (related.RefClass.ChildOf(folder.RefClass.ClassId) || folder.RefClass.ChildOf(related.ClassId))
                    found.AddRange(FolderDocuments(related, Path.Combine(directory, related.GetValueAsString("name"))));
            }
            return found;
        }

        /// <summary>
        /// The walk starts at the folder's own check-out directory from GetCheckOutPathOfFolder.
        /// </summary>
        private List<KeyValuePair<IGalvazoMaster, string>> FolderDocuments(IGalvazoObject folder) { return FolderDocuments(folder, GetCheckOutPathOfFolder(folder)); }

        private bool CheckedOutToMe(IGalvazoMaster master)
        {
            // Both checks are needed: a master checked out by another user is left alone by the
            // folder operations below.
            return master.IsCheckOut && master.GetValueAsString("checkout_user") == mSession.CurUser.UserName;
        }

        /// <summary>Checks out every document under the folder that is not checked out, into the folder's directories.</summary>
        public bool FolderCheckout(IGalvazoObject folder)
        {
            // Documents already checked out, by anyone, are skipped; the others are checked out
            // into the directory their place in the folder tree gives.
            foreach (var document in FolderDocuments(folder).Where(d => !d.Key.IsCheckOut)) document.Key.CheckOut(document.Value, false, EnumTransactionMode.None);
            return true;
        }

        /// <summary>Checks in every document under the folder checked out by the user; the checked-in files come back in the list.</summary>
        public bool FolderCheckIn(IGalvazoObject folder, ref List<string> checkoutFilesAfterCheckin)
        {
            // The list is replaced at the start, so the caller sees only this run's files.
            checkoutFilesAfterCheckin = new List<string>();
            foreach (var document in FolderDocuments(folder).Select(d => d.Key).Where(CheckedOutToMe))
            {
                // Read before CheckIn, while the master still has a check-out path to return.
                string file = GetLocalPathOfCheckOutDocument(document);
                document.CheckIn(EnumTransactionMode.None);
                // A file is added only after its check-in succeeds; a failing check-in ends the
                // loop and leaves the earlier ones checked in.
                checkoutFilesAfterCheckin.Add(file);
            }
            return true;
        }

        public bool FolderCancelCheckout(IGalvazoObject folder)
        {
            // Only the current user's own check-outs are cancelled.
            foreach (var document in FolderDocuments(folder).Select(d => d.Key).Where(CheckedOutToMe)) document.CancelCheckOut(EnumTransactionMode.None);
            return true;
        }

        /// <summary>Puts the latest file of every document under the folder that the user has not checked out into the folder's directories.</summary>
        public bool FolderGetLastestFiles(IGalvazoObject folder)
        {
            // The user's own checked-out documents are skipped so their local edits are not
            // overwritten; all others, including those checked out by other users, are downloaded.
            foreach (var document in FolderDocuments(folder).Where(d => !CheckedOutToMe(d.Key)))
            {
                var iteration = document.Key.CurrentIterator;
                // The target is the document's directory plus the current iteration's file_name,
                // downloaded without conversion.
                DownloadIterationFile(iteration, Path.Combine(document.Value, iteration.GetValueAsString("file_name")), false);
            }
            return true;
        }

        /// <summary>Files in the folder's directories that no document holds (added), and checked-out files that differ from the vault (modified).</summary>
        public bool FolderHandleSpecialFiles(IGalvazoObject folder, ref IEnumerable<string> addedFiles, ref List<string> modifiedFiles)
        {
            var documents = FolderDocuments(folder);
            // The expected local path of each document, compared ignoring case.
            var known = new HashSet<string>(documents.Select(d => Path.Combine(d.Value, d.Key.CurrentIterator.GetValueAsString("file_name"))), StringComparer.OrdinalIgnoreCase);
            string root = GetCheckOutPathOfFolder(folder);
            // Every file at any depth under the root that is not an expected path counts as added;
            // a missing root gives none. With "D:\co\Gear\a.dwg" expected, a disk file
            // "D:\co\Gear\Shaft\b.txt" is added.
            addedFiles = Directory.Exists(root) ? Directory.GetFiles(root, "*", SearchOption.AllDirectories).Where(f => !known.Contains(f)).ToList() : new List<string>();
            modifiedFiles = new List<string>();
            foreach (var document in documents.Select(d => d.Key).Where(CheckedOutToMe))
            {
                string file = GetLocalPathOfCheckOutDocument(document);
                // A checked-out file counts as modified only if it exists locally and
                // IsFileChanged reports a difference.
                if (File.Exists(file) && document.IsFileChanged(file)) modifiedFiles.Add(file);
            }
            return true;
        }

        /// <summary>The local files of the folder's documents; directory receives the folder's directory.</summary>
        public List<string> GetFilesOfFolder(IGalvazoObject folder, ref string directory)
        {
            directory = GetCheckOutPathOfFolder(folder);
            // The paths are built the same way as in FolderHandleSpecialFiles; whether the files
            // exist is not checked.
            return FolderDocuments(folder).Select(d => Path.Combine(d.Value, d.Key.CurrentIterator.GetValueAsString("file_name"))).ToList();
        }

        public List<string> GetFileNamesOfIGalvazoObjects(IGalvazoObject[] objs)
        {
            // Objects that are not masters are dropped; each master gives its current iteration's
            // file_name, in input order.
            return objs.OfType<IGalvazoMaster>().Select(m => m.CurrentIterator.GetValueAsString("file_name")).ToList();
        }

        public void AttachLWFile(string filename, string zipfile, IGalvazoObject[] objs) { throw NoService("lightweight files"); }

        /// <summary>Packs the files (by file name) into a new zip archive.</summary>
        public bool ZipLWFiles(string[] files, string resultzipname)
        {
            // Opening a zip in Create mode needs a new file, so an existing archive is deleted
            // first.
            if (File.Exists(resultzipname)) File.Delete(resultzipname);
            // Each entry is named by the file name alone, so the directories are not kept in the
            // archive.
            using (var zip = System.IO.Compression.ZipFile.Open(resultzipname, System.IO.Compression.ZipArchiveMode.Create))
                foreach (string file in files) System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(zip, file, Path.GetFileName(file));
            return true;
        }
        public void UpdateFolderByDocument(IGalvazoObject folder, IGalvazoMaster document, string file, ref object _pParamObjs, EnumTransactionMode mode) { throw NoService("product structure updates"); }
        // ---- product structure: parts hold their documents and their sub-parts through links ----

        /// <summary>Attaches the file under the parent; with keepcheckout the master stays checked out to the file's folder.</summary>
        public IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, bool keepcheckout, EnumTransactionMode mode)
        {
            var master = AttachFile(parent, documentClassName, documentRole, filePath, mode);
            // The master is checked out into the input file's own directory; GetFullPath resolves
            // a relative path against the current directory.
            if (keepcheckout) master.CheckOut(Path.GetDirectoryName(Path.GetFullPath(filePath)), false, mode);
            return master;
        }

        public IGalvazoMaster AttachFileToProduct(IGalvazoObject parent, string documentClassName, string documentRole, string filePath, EnumTransactionMode mode)
        {
            return AttachFileToProduct(parent, documentClassName, documentRole, filePath, false, mode);
        }

        /// <summary>Attaches the file as a document of the part; updatepartStructure also updates the part by the file.</summary>
        public IGalvazoMaster InputFileToPart(IGalvazoObject part, string documentClassName, string filePath, bool updatepartStructure, bool keepcheckout, EnumTransactionMode mode)
        {
            // No role is passed, and keepcheckout carries through to AttachFileToProduct.
            var master = AttachFileToProduct(part, documentClassName, null, filePath, keepcheckout, mode);
            // The part is updated from the same file, after the document is attached.
            if (updatepartStructure) UpdatePartByDocument(part, master, filePath, mode);
            return master;
        }

        /// <summary>A new part of the parent's class, named after the file and linked under the parent, holding the file as its document.</summary>
        public void InputFileToNewPart(IGalvazoObject part, string documentClassName, string filePath, bool keepCheckOut, EnumTransactionMode mode, out IGalvazoMaster newdocument, out IGalvazoObject newpart)
        {
            // The new part takes the parent's class and the file name without its extension.
            var created = (IGalvazoObject)mSession.ObjectStore.NewObject(part.ClassName);
            created.SetValue("name", Path.GetFileNameWithoutExtension(filePath));
            // The part is inserted before the link class is looked up, so the throw below happens
            // after the insert.
            created.Insert();
            var link = mSession.MetaInfo.GetLinkClass(part.ClassId, created.ClassId);
            if (link == null) throw new GalvazoException(part.ClassName + " holds no sub-parts.");
            // The parent takes role A and the new part role B.
            part.LinkToRoleBObject(link.ClassId, created, null);
            newpart = created;
            // False: the new part is not updated from the file's title block.
            newdocument = InputFileToPart(created, documentClassName, filePath, false, keepCheckOut, mode);
        }

        public IGalvazoMaster InputFileToCraetePart(IGalvazoObject parent, string filePath)
        {
            IGalvazoMaster document;
            IGalvazoObject part;
            // The document class comes from the extension, so an unknown extension throws before
            // any part is created.
            InputFileToNewPart(parent, DocumentClassOf(filePath), filePath, false, EnumTransactionMode.None, out document, out part);
            return document;
        }

        /// <summary>A new part named after the document, holding it.</summary>
        public IGalvazoObject NewPartByDocument(string partClassName, IGalvazoMaster document, EnumTransactionMode mode)
        {
            var part = (IGalvazoObject)mSession.ObjectStore.NewObject(partClassName);
            // The part's name is the document's name without its extension: "gear.dwg" gives
            // "gear".
            part.SetValue("name", Path.GetFileNameWithoutExtension(document.GetValueAsString("name")));
            part.Insert();
            // The link class runs from the part's class to the document's class; none found throws
            // after the part is inserted.
            var link = mSession.MetaInfo.GetLinkClass(part.ClassId, document.ClassId);
            if (link == null) throw new GalvazoException(partClassName + " holds no " + document.ClassName + ".");
            part.LinkToRoleBObject(link.ClassId, document, null);
            return part;
        }
        /// <summary>
        /// 产品构型中多文件附加: each file becomes a new part under the product, named after the file, that takes the title block's
        /// fields through the drawing map (UpdatePartByDocument) and holds the file as its document; the files that fail come
        /// back in localfilePaths. With no files given it asks for them, as the export asks for its folder.
        /// </summary>
        public void LotInputFile(IGalvazoObject product, string documentClassName, int fileType, EnumTransactionMode mode, ref List<string> localfilePaths)
        {
            // An empty list opens a multi-select file dialog at the current directory. Cancelling
            // leaves the list empty, so nothing is created and the result stays empty.
            if (localfilePaths.Count == 0)
                using (var dialog = new System.Windows.Forms.OpenFileDialog { Multiselect = true, InitialDirectory = Environment.CurrentDirectory })
                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) localfilePaths.AddRange(dialog.FileNames);
            var failed = new List<string>();
            foreach (string file in localfilePaths)
            {
                // Each new part is of the class named "Part", whatever the product's class.
                var part = (IGalvazoObject)mSession.ObjectStore.NewObject("Part");
                try
                {
                    part.SetValue("name", Path.GetFileNameWithoutExtension(file));
                    part.Insert();
                    // When GetLinkClass finds no link class, reading ClassId throws, and the catch
                    // handles that like any other failure.
                    product.LinkToRoleBObject(mSession.MetaInfo.GetLinkClass(product.ClassId, part.ClassId).ClassId, part, null);
                    // The title block is copied before the file is attached. UpdatePartByDocument
                    // loads the file as XML, so a non-XML file throws here and is counted as
                    // failed.
                    UpdatePartByDocument(part, null, file, mode);
                    AttachFileToProduct(part, documentClassName, null, file, mode);
                }
                catch (Exception ex)
                {
                    // A failed file leaves no part behind.
                    ErroLogClass.WriteErroMessage(ex);
                    // An ObjectId of 0 means Insert never stored the part; a stored part is
                    // removed through the session's lifecycle control.
                    if (part.ObjectId != 0) mSession.LifecycleControl.Remove(part, EnumTransactionMode.None);
                    failed.Add(file);
                }
            }
            // The caller's list is replaced by the failures, so an empty list means every file
            // went in.
            localfilePaths = failed;
        }
        public void LotPrintDocumentInBOM(IGalvazoObject entryObject, string documentClassName, short printMode) { throw NoService("printing"); }
        /// <summary>The server's export, entered at the product or part: it follows the structure down through the parts.</summary>
        public void OutputFileInPS(IGalvazoObject _EntryObject, string _DocmentClassName) { OutputFile(_EntryObject, _DocmentClassName); }
        /// <summary>The part's attributes that the drawing map (SysCfg/CommAppCfg/propnamemap.xml) names take the file's title block fields.</summary>
        public bool UpdatePartByDocument(IGalvazoObject part, IGalvazoMaster document, string filePath, EnumTransactionMode mode)
        {
            // The map lives under the EAP configuration path; a missing map is allowed.
            string mapFile = Path.Combine(mSession.GetEAPConfigPath(), "SysCfg", "CommAppCfg", "propnamemap.xml");
            var map = new System.Xml.XmlDocument();
            // Without a map file there are no MAP nodes, so only part.Update runs.
            if (File.Exists(mapFile)) map.Load(mapFile);
            var file = new System.Xml.XmlDocument();
            // The file itself must be XML, or Load throws XmlException.
            file.Load(filePath);
            // Each MAP whose name equals an Att's Tag, with a non-empty Value, sets the part
            // attribute named by moniker. MAP name="DWGNO" moniker="code" with Att Tag="DWGNO"
            // Value="A-100" sets code to "A-100"; a later matching Att overwrites it.
            foreach (System.Xml.XmlElement m in map.SelectNodes("/MAPS/MAP"))
                foreach (System.Xml.XmlElement att in file.SelectNodes("//Title/Att"))
                    if (att.GetAttribute("Tag") == m.GetAttribute("name") && att.GetAttribute("Value") != "") part.SetValue(m.GetAttribute("moniker"), att.GetAttribute("Value"));
            // A single Update stores all the values that were set.
            part.Update();
            return true;
        }
        /// <summary>
        /// Each of these members throws NotSupportedException on every call.
        /// </summary>
        public bool UpdatePartByFile(IGalvazoObject part, string documentClassName, string filePath, EnumTransactionMode mode) { throw NoService("product structures"); }
        public void ChangedCheckOutPath(IGalvazoMaster master, string newname) { throw NoService("moving a check-out"); }
        public void GetLightweightFileParam(IGalvazoMaster master, IGalvazoIterator iter, out IGalvazoFile file, out int filetype, out int converttype, out object referencefiles) { throw NoService("lightweight files"); }
        public void Transfer(uint folderID, uint productID) { throw NoService("moving folders into products"); }
        public bool UploadLightWeightFile(int objid, string zipfilename, object referencefiles) { throw NoService("lightweight files"); }
    }

    /// <summary>Release, new release, obsolete, and copy, move, reference and remove of links, on the server.</summary>
    internal class LifecycleControl : ILifecycleControl
    {
        private readonly GalvazoSession mSession;

        public LifecycleControl(GalvazoSession session) { mSession = session; }

        public IGalvazoSession CurSession { get { return mSession; } }

        /// <summary>
        /// Cast on every use, like the document manager's Server, from the same session object.
        /// </summary>
        private ICxBclLifecycleControl Server { get { return (ICxBclLifecycleControl)mSession.PlmSession; } }

        private static ICxOtlObject Raw(IGalvazoObjectBase o) { return o == null ? null : (ICxOtlObject)((GalvazoObjectBase)o).RawObject; }

        /// <summary>
        /// After a successful call, the changed object is re-read if it has an id and still exists,
        /// so its values match the server. Passing null skips the refresh.
        /// </summary>
        private static void Call(IGalvazoObjectBase changed, Action call)
        {
            try
            {
                call();
                if (changed != null && changed.ObjectId != 0 && changed.Exists()) changed.Retrieve();
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                // Logged first, then replaced by the session's transformed exception, as in
                // DocumentManager.Call.
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public bool IsValid(short classID) { return IsValid(mSession.MetaInfo.GetClassByID(classID)); }
        public bool IsValid(string className) { return IsValid(mSession.MetaInfo.GetClassByName(className)); }

        /// <summary>Lifecycles apply to plain and super classes, not to links or lookups.</summary>
        public bool IsValid(IGalvazoClassBase _class)
        {
            // Null, link classes, lookups and any other class type give false.
            return _class != null && (_class.ClassType == EnumClassTypes.CLASS_NORMAL || _class.ClassType == EnumClassTypes.CLASS_SUPER);
        }

        /// <summary>0 working, 2 released, 3 obsolete.</summary>
        public short GetLifecycleState(IGalvazoObject obj)
        {
            // The object is re-read first so the state comes from the server, not from the values
            // in memory.
            obj.Retrieve();
            // A missing state counts as UnderWorking and is converted to short.
            return Convert.ToInt16(obj.GetValue("state") ?? GalvazoLifecycleState.UnderWorking);
        }

        /// <summary>
        /// Release, NewRelease and Obsolete each refresh enterObj after the server call.
        /// </summary>
        public void Release(IGalvazoObjectBase enterObj, EnumTransactionMode mode) { Call(enterObj, () => Server.release(Raw(enterObj), GalvazoEAPHelper.ToRaw(mode))); }
        public void NewRelease(IGalvazoObject enterObj, EnumTransactionMode mode) { Call(enterObj, () => Server.new_release(Raw(enterObj), GalvazoEAPHelper.ToRaw(mode))); }
        public void Obsolete(IGalvazoObject enterObj, EnumTransactionMode mode) { Call(enterObj, () => Server.obsolete(Raw(enterObj), GalvazoEAPHelper.ToRaw(mode))); }
        /// <summary>Raises the object events as GalvazoObjectBase.Delete does (the trees drop the node on DeleteAfter).</summary>
        public void Remove(IGalvazoObjectBase enterObj, EnumTransactionMode mode)
        {
            // DeleteBefore is raised before the server call; if the server throws, no DeleteAfter
            // follows and the object stays in SessionGlobal.
            enterObj.RaiseEvent(EnumObjectEventTypes.DeleteBefore);
            // Null is passed because the removed object can no longer be refreshed.
            Call(null, () => Server.remove(Raw(enterObj), GalvazoEAPHelper.ToRaw(mode)));
            // The object is dropped from SessionGlobal before DeleteAfter is raised.
            SessionGlobal.DeleteGalvazoObject(enterObj);
            enterObj.RaiseEvent(EnumObjectEventTypes.DeleteAfter);
        }
        /// <summary>
        /// Copy, Move and Reference refresh nothing; the objects keep the values they hold in
        /// memory.
        /// </summary>
        public void Copy(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode) { Call(null, () => Server.copy(Raw(targetObj), role, Raw(sourceObj), GalvazoEAPHelper.ToRaw(mode))); }
        /// <summary>
        /// The short overloads pass a null role and mode None.
        /// </summary>
        public void Copy(IGalvazoObject targetObj, IGalvazoObject sourceObj) { Copy(targetObj, null, sourceObj, EnumTransactionMode.None); }

        public void Move(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink, EnumTransactionMode mode)
        {
            // A null source link is passed to the server as null; any other link must derive from
            // GalvazoObjectBase.
            Call(null, () => Server.move(Raw(targetObj), role, Raw(sourceObj), sourceLink == null ? null : (ICxOtlLink)((GalvazoObjectBase)sourceLink).RawObject, GalvazoEAPHelper.ToRaw(mode)));
        }

        public void Move(IGalvazoObject targetObj, IGalvazoObject sourceObj, IGalvazoLinkObject sourceLink) { Move(targetObj, null, sourceObj, sourceLink, EnumTransactionMode.None); }
        public void Reference(IGalvazoObject targetObj, string role, IGalvazoObject sourceObj, EnumTransactionMode mode) { Call(null, () => Server.reference(Raw(targetObj), role, Raw(sourceObj), GalvazoEAPHelper.ToRaw(mode))); }
        public void Reference(IGalvazoObject targetObj, IGalvazoObject sourceObj) { Reference(targetObj, null, sourceObj, EnumTransactionMode.None); }
    }
}
