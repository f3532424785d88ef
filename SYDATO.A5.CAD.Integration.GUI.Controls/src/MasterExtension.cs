using System.IO;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>The check-out state of documents and the record files of local copies, as this part reads them.</summary>
    public static class MasterExtension
    {
        /// <summary>
        /// Checked in; checked out by the current user to a file on this computer, or to a file
        /// that is not here; or checked out by another user.
        /// </summary>
        public static EnumCheckState GetCheckState(this IGalvazoMaster master)
        {
            if (master == null) return EnumCheckState.UnKnown;
            if (!master.IsCheckOut) return EnumCheckState.CheckedIn;
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            if (!manager.GetCheckOutedFiles().Any(m => m.ObjectId == master.ObjectId && m.ClassId == master.ClassId))
                return EnumCheckState.CheckedOutByOther;
            return File.Exists(manager.GetLocalPathOfCheckOutDocument(master))
                ? EnumCheckState.CheckedOutByMyselfInThisComputer
                : EnumCheckState.CheckedOutByMyselfInOtherComputer;
        }

        /// <summary>Writes beside the local file a hidden record (file.cxfs) of the iteration it holds: class id|object id|iteration no.</summary>
        public static void CreateRecordFile(this IGalvazoIterator iterator, string path)
        {
            string record = path + ".cxfs";
            if (File.Exists(record)) File.SetAttributes(record, FileAttributes.Normal);
            File.WriteAllText(record, string.Format("{0}|{1}|{2}", iterator.ClassId, iterator.ObjectId, iterator.IteratorNo));
            File.SetAttributes(record, FileAttributes.Hidden);
        }

        /// <summary>The iteration a local file was written from, as its record file (file.cxfs) names it; null without one.</summary>
        public static IGalvazoIterator GetRecordedIterator(string path)
        {
            string record = path + ".cxfs";
            if (!File.Exists(record)) return null;
            string[] key = File.ReadAllText(record).Split('|');
            return EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(short.Parse(key[0]), int.Parse(key[1])) as IGalvazoIterator;
        }
    }
}
