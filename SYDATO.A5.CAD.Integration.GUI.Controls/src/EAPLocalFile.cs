/*
 * Stands for a local file by its full path so grids can show it. GetValue builds a fresh FileInfo
 * on each call and adds the state and revision of the document the file was checked out from. That
 * document is looked up on first use and cached until Refresh. Delete removes the file and raises
 * Deleted, and Refresh clears the cache and raises PropertiesChanged. Equality ignores case in the
 * path, and a deserialized copy looks its document up again because the cache and the events are
 * not serialized.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>A file in a local folder of the desktop, with the document it was checked out from, if any.</summary>
    [Serializable]
    public class EAPLocalFile : IDisplayObject
    {
        [NonSerialized]
        private IGalvazoMaster master;
        /// <summary>
        /// Left out of serialization, so it is false after deserializing and the next Master access
        /// repeats the lookup.
        /// </summary>
        [NonSerialized]
        private bool masterLoaded;

        public EAPLocalFile(FileInfo file)
        {
            // Only the path is kept; existence, size and times are read again whenever they are
            // asked for.
            FullName = file.FullName;
        }

        public string FullName { get; private set; }

        public string Name { get { return Path.GetFileName(FullName); } }

        public bool Exist { get { return File.Exists(FullName); } }

        /// <summary>The document checked out to this file.</summary>
        public IGalvazoMaster Master
        {
            get
            {
                if (!masterLoaded)
                {
                    // Set before the lookup, so a null or failed result is not retried until
                    // Refresh.
                    masterLoaded = true;
                    // Any lookup error counts as having no document.
                    try { master = EAPEntry.Instance.CurrentSession.DocumentManager.GetDocumentByCheckOutFile(FullName); }
                    catch { master = null; }
                }
                return master;
            }
        }

        public bool HasMaster { get { return Master != null; } }

        /// <summary>Deletes the file (clearing read-only first) and tells the folders holding it.</summary>
        public void Delete()
        {
            if (File.Exists(FullName))
            {
                // Clears the read-only flag first, since File.Delete throws on a read-only file.
                File.SetAttributes(FullName, FileAttributes.Normal);
                File.Delete(FullName);
            }
            // Raised even when no file existed.
            if (Deleted != null) Deleted(this, EventArgs.Empty);
        }

        public object GetValue(string name)
        {
            FileInfo info = new FileInfo(FullName);
            switch (name)
            {
                case "name": return info.Name;
                // Both branches give a long, because 0 is widened to the type of Length.
                case "size": return info.Exists ? info.Length : 0;
                // For example, "part.prt" gives "prt", and a name without an extension gives an
                // empty string.
                case "type": return info.Extension.TrimStart('.');
                case "createtime": return info.Exists ? info.CreationTime.ToString() : string.Empty;
                // HasMaster triggers the cached lookup, so the first "state" or "revision" call
                // may query the session.
                case "state": return HasMaster ? Extension.GetDisplayState(Master) : string.Empty;
                case "revision": return HasMaster ? Master.CurrentIterator.IteratorNo : string.Empty;
                default: return string.Empty;
            }
        }

        public void SetValue(string name, object value) { }

        public bool ContainsKey(string name)
        {
            // These are the six keys GetValue answers; any other name gets its empty-string
            // default.
            return name == "name" || name == "size" || name == "type" || name == "createtime" || name == "state" || name == "revision";
        }

        public List<IDisplayObject> GetChildObjects() { return null; }

        public void Refresh()
        {
            // Only marks the document as stale; the next Master access looks it up again.
            masterLoaded = false;
            if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        [field: NonSerialized]
        public event EventHandler Deleted;

        [field: NonSerialized]
        public event EventHandler PropertiesChanged;

        public override bool Equals(object obj)
        {
            EAPLocalFile other = obj as EAPLocalFile;
            // For example, C:\A\x.prt equals c:\a\X.PRT.
            return other != null && string.Equals(other.FullName, FullName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lowercasing makes paths that differ only in case hash alike, as Equals requires.
        /// </summary>
        public override int GetHashCode() { return FullName.ToLowerInvariant().GetHashCode(); }

        public override string ToString() { return Name; }
    }
}
