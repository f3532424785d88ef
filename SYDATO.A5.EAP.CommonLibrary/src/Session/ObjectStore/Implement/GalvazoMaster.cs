/*
 * Wraps a server master object and derives its revisions by scanning the session's relation
 * classes whose B class is a revision type and whose A class this master's class is a ChildOf. Its
 * iterations are then gathered from those revisions. Check-out, cancel, continue and check-in all
 * pass through Run, which raises a before event, calls the revision-control interface, re-reads
 * the object and raises an after event. File name, type and short name come from the current
 * iteration's "file_name". GalvazoIterator finds its revision through links where it sits at end B
 * and reaches its master through that revision. GalvazoFile only downloads whole iteration files,
 * and its buffer members throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Interop.EAPLib;
using Interop.PLMComApiLib;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>A document master: its revisions and iterations, and check-out, check-in and cancel on the server.</summary>
    [Serializable]
    public class GalvazoMaster : GalvazoObject, IGalvazoMaster
    {
        public GalvazoMaster(ICxOtlObject RawObject) : base(RawObject) { }

        public GalvazoMaster(short ClassID, int ObjectID) : base(ClassID, ObjectID) { }

        /// <summary>
        /// The session's PlmSession is cast to the revision-control interface on every access, so
        /// calls go to whichever session EAPLibEngine holds at that moment.
        /// </summary>
        private static ICxBclRevisionControl RevisionControl
        {
            get { return (ICxBclRevisionControl)((GalvazoSession)EAPLibEngine.Instance.CurSession).PlmSession; }
        }

        private ICxOtlMaster RawMaster { get { return (ICxOtlMaster)RawObject; } }

        /// <summary>The revisions: objects at end B of the link whose end A is this master's class.</summary>
        public IGalvazoReadOnlyCollection<IGalvazoRevision> Revisions
        {
            get
            {
                var revisions = new GalvazoReadOnlyCollection<IGalvazoRevision>();
                // ChildOf lets a master of a subclass of ClassA match too, and each match queries
                // the server by the A role name; results are keyed by ObjectKey.
                foreach (var link in EAPLibEngine.Instance.CurSession.MetaInfo.AllRelationClasses.Where(l => l.ClassB.DocumentType == EnumDocumentType.Revision && RefClass.ChildOf(l.ClassA.ClassId)))
                    foreach (var revision in RetrieveRelationsByRoleName(link.RoleAName, null).OfType<IGalvazoRevision>())
                        revisions.Add(revision.ObjectKey, revision);
                return revisions;
            }
        }

        public IGalvazoReadOnlyCollection<IGalvazoIterator> Iterators
        {
            get
            {
                var iterators = new GalvazoReadOnlyCollection<IGalvazoIterator>();
                // Revisions is rebuilt on each read, so every call repeats the relation queries
                // and then asks each revision for its iterations.
                foreach (var revision in Revisions)
                    foreach (var iterator in revision.Iterators) iterators.Add(iterator.ObjectKey, iterator);
                return iterators;
            }
        }

        public IGalvazoIterator CurrentIterator
        {
            // A missing current iteration gives null instead of being wrapped.
            get { var raw = RawMaster.get_current_iteration(); return raw == null ? null : (IGalvazoIterator)SessionGlobal.GetGalvazoObject(raw); }
            set { RawMaster.set_current_iteration(((GalvazoObject)value).RawObject as ICxOtlIteration); }
        }

        public IGalvazoRevision CurrentRevision
        {
            get { var raw = RawMaster.get_current_revision(); return raw == null ? null : (IGalvazoRevision)SessionGlobal.GetGalvazoObject(raw); }
            set { RawMaster.set_current_revision(((GalvazoRevision)value).RawObject as ICxOtlRevision); }
        }

        /// <summary>
        /// Retrieve refreshes the object first, and a missing "state" value falls back to
        /// GalvazoLifecycleState.UnderWorking before conversion to int.
        /// </summary>
        public int LifecycleState { get { Retrieve(); return Convert.ToInt32(GetValue("state") ?? GalvazoLifecycleState.UnderWorking); } }

        /// <summary>
        /// Any non-empty "checkout_user" after the refresh counts as checked out.
        /// </summary>
        public bool IsCheckOut { get { Retrieve(); return !string.IsNullOrEmpty(GetValueAsString("checkout_user")); } }

        /// <summary>Checks out into the session's check-out folder.</summary>
        public bool CheckOut(bool openFlag, EnumTransactionMode mode)
        {
            return CheckOut(((GalvazoSession)EAPLibEngine.Instance.CurSession).CheckOutDirectory, openFlag, mode);
        }

        /// <summary>
        /// The order matters: the before event fires first, so a throwing handler stops the server
        /// call. Retrieve runs before the after event, so its handlers see the refreshed state.
        /// Success always returns true. Any failure is logged, then rethrown as the exception
        /// manager's transformed exception.
        /// </summary>
        private bool Run(EnumObjectEventTypes before, EnumObjectEventTypes after, Action action)
        {
            try
            {
                RaiseEvent(before);
                action();
                Retrieve();
                RaiseEvent(after);
                return true;
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        public bool CheckOut(string CheckOutPath, bool openFlag, EnumTransactionMode mode)
        {
            return Run(EnumObjectEventTypes.CheckOutBefore, EnumObjectEventTypes.CheckOutAfter,
                () => RevisionControl.checkout(RawMaster, CheckOutPath, openFlag, GalvazoEAPHelper.ToRaw(mode)));
        }

        public bool CancelCheckOut(EnumTransactionMode mode)
        {
            return Run(EnumObjectEventTypes.CancelCheckOutBefore, EnumObjectEventTypes.CancelCheckOutAfter,
                () => RevisionControl.cancel_checkout(RawMaster, GalvazoEAPHelper.ToRaw(mode)));
        }

        public bool ContinueCheckout(bool openFlag)
        {
            // The same CheckOut events are raised here, so handlers cannot tell a continued
            // check-out from a new one by event type.
            return Run(EnumObjectEventTypes.CheckOutBefore, EnumObjectEventTypes.CheckOutAfter, () => RevisionControl.continue_checkout(RawMaster, openFlag));
        }

        public bool CheckIn(EnumTransactionMode mode)
        {
            return Run(EnumObjectEventTypes.CheckInBefore, EnumObjectEventTypes.CheckInAfter,
                () => RevisionControl.checkin(RawMaster, GalvazoEAPHelper.ToRaw(mode)));
        }

        /// <summary>
        /// CurrentIterator is read twice, each a server call; with no current iteration the name is
        /// empty.
        /// </summary>
        public string FileName { get { return CurrentIterator == null ? string.Empty : CurrentIterator.GetValueAsString("file_name"); } }

        /// <summary>
        /// For a FileName of "part.dwg" this gives "dwg" and ShortName gives "part"; an empty
        /// FileName gives empty strings for both.
        /// </summary>
        public string FileType { get { return System.IO.Path.GetExtension(FileName).TrimStart('.'); } }

        public string ShortName { get { return System.IO.Path.GetFileNameWithoutExtension(FileName); } }

        public string CreationDateStr { get { return GetValueAsString("creation_date"); } }

        public IGalvazoReadOnlyCollection<IGalvazoLinkObject> Children
        {
            get
            {
                var links = new GalvazoReadOnlyCollection<IGalvazoLinkObject>();
                // Only links with this master at end A are kept, and links leading to a revision
                // are left out, so the master's own revision links never appear as children.
                foreach (var link in RetrieveAllLinks().Where(l => l.RoleAObject != null && l.RoleAObject.ObjectKey == ObjectKey && !(l.RoleBObject is IGalvazoRevision)))
                    links.Add(link.ObjectKey, link);
                return links;
            }
        }

        /// <summary>
        /// Only B ends that are masters are kept, and the list is built at once rather than lazily.
        /// </summary>
        public IEnumerable<IGalvazoMaster> AllLinkedMaster { get { return Children.Select(l => l.RoleBObject).OfType<IGalvazoMaster>().ToList(); } }

        /// <summary>Compares the file's CRC with the one the vault keeps for the current iteration.</summary>
        public bool IsFileChanged(string filePath)
        {
            var documents = EAPLibEngine.Instance.CurSession.DocumentManager;
            // The stored CRC passes through Convert.ToInt32 and is then cast to uint, so a stored
            // -1 compares as 4294967295. A stored value outside the Int32 range makes Convert
            // throw OverflowException.
            return (uint)Convert.ToInt32(documents.GetLastestFileOfMaster(this).GetValue("CRC")) != documents.GetCRC(filePath);
        }

        public Dictionary<string, object> CheckOutInfo
        {
            get
            {
                // The server's names are walked by index and each name maps to its value; a
                // repeated name overwrites the earlier entry.
                var info = RevisionControl.get_checkout_info(RawMaster);
                var names = info.get_names();
                var result = new Dictionary<string, object>();
                for (uint i = 0; i < names.size(); i++) result[names.get_element(i)] = info.get_value(names.get_element(i));
                return result;
            }
        }
    }

    /// <summary>One iteration (a stored file) of a document revision.</summary>
    [Serializable]
    public class GalvazoIterator : GalvazoObject, IGalvazoIterator
    {
        public GalvazoIterator(ICxOtlObject RawObject) : base(RawObject) { }

        public GalvazoIterator(short ClassID, int ObjectID) : base(ClassID, ObjectID) { }

        public string IteratorNo { get { return GetValueAsString("iteration_no"); } }

        public long Size
        {
            get
            {
                // The relative "vault_file" is joined to the vault's root path, and a file absent
                // on disk gives size 0 instead of an error.
                var file = new System.IO.FileInfo(System.IO.Path.Combine(((GalvazoSession)EAPLibEngine.Instance.CurSession).PlmSession.get_vault().vault_path, GetValueAsString("vault_file")));
                return file.Exists ? file.Length : 0;
            }
        }

        /// <summary>The revision this iteration belongs to: the object at end A of its link.</summary>
        public IGalvazoRevision Revision { get { return RetrieveRoleBRelations(null).OfType<IGalvazoRevision>().FirstOrDefault(); } }

        /// <summary>
        /// Revision is resolved twice here, and each resolution is a separate relation query.
        /// </summary>
        public IGalvazoMaster Master { get { return Revision == null ? null : Revision.Master; } }

        public IGalvazoIterator CreateNextIterator(ref object properties, IGalvazoRevision revision)
        {
            throw new NotSupportedException("The server makes the next iteration at check-in.");
        }
    }
}

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    /// <summary>The stored file of an iteration, fetched whole from the vault; the server streams no buffers.</summary>
    [Serializable]
    public class GalvazoFile : GalvazoObject, IGalvazoFile
    {
        public GalvazoFile(ICxOtlObject RawObject) : base(RawObject) { }

        private static ICxBclDocumentManagerment Server
        {
            get { return (ICxBclDocumentManagerment)((GalvazoSession)EAPLibEngine.Instance.CurSession).PlmSession; }
        }

        /// <summary>
        /// fileType is not used. fileName and isConvert go straight to the server's download call,
        /// and failures are logged and transformed as in GalvazoMaster.Run.
        /// </summary>
        public void GetFile(string fileName, int fileType, bool isConvert)
        {
            try
            {
                Server.download_iteration_file((ICxOtlIteration)RawObject, fileName, isConvert);
            }
            catch (Exception ex)
            {
                ErroLogClass.WriteErroMessage(ex);
                throw GalvazoExceptionManager.Instance.TransformException(ex);
            }
        }

        /// <summary>
        /// One factory serves all the buffer members below, so each of them throws the same
        /// message.
        /// </summary>
        private static NotSupportedException NoBuffers() { return new NotSupportedException("The vault hands out whole files only."); }

        public uint BeginGetBuffer(uint bufsize, string _type, int fileType, bool isConvert) { throw NoBuffers(); }
        public void BeginPutBuffer(uint bufSize, uint fileSize, string fileType) { throw NoBuffers(); }
        public void EndGetBuffer() { throw NoBuffers(); }
        public void EndPutBuffer() { throw NoBuffers(); }
        public void GetBuffer(out object bufsize, out object buf) { throw NoBuffers(); }
        public void PutBuffer(uint bufSize, ref byte buf) { throw NoBuffers(); }
        public void PutFile(string fileName) { throw new NotSupportedException("Files are stored by checking their master in."); }
        public IGalvazoVault Vault { get { throw new NotSupportedException("The vault is reached through the document manager."); } set { throw new NotSupportedException("The vault is reached through the document manager."); } }
    }
}
