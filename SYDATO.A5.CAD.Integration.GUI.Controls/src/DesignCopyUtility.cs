using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDATO.A5.CAD.Integration.Common;
using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls
{
    /// <summary>
    /// One document of a design copy and how it is copied: its new name, whether it is left out
    /// (delete) or kept as it is (borrow); the documents it links follow as children.
    /// </summary>
    public class DesignCopyConfigItem : IDisplayObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private List<IDisplayObject> children;

        public DesignCopyConfigItem(IGalvazoMaster master)
        {
            Master = master;
            values["filename"] = Path.GetFileNameWithoutExtension(master.FileName);
            values["filetype"] = master.FileType;
            values["newname"] = string.Empty;
            values["delete"] = false;
            values["borrow"] = false;
        }

        public IGalvazoMaster Master { get; private set; }

        public object GetValue(string name)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public void SetValue(string name, object value)
        {
            values[name] = value;
            if (PropertiesChanged != null) PropertiesChanged(this, EventArgs.Empty);
        }

        public bool ContainsKey(string name) { return values.ContainsKey(name); }

        public List<IDisplayObject> GetChildObjects()
        {
            if (children == null)
                children = Master.AllLinkedMaster.Select(m => (IDisplayObject)new DesignCopyConfigItem(m)).ToList();
            return children;
        }

        public void Refresh() { Master.Refresh(); }

        public event EventHandler Deleted;

        public event EventHandler PropertiesChanged;
    }

    /// <summary>The design copy: new documents from the latest files of existing ones, under new names.</summary>
    public class DesignCopyUtility
    {
        private static readonly DesignCopyUtility instance = new DesignCopyUtility();

        public static DesignCopyUtility Instance { get { return instance; } }

        public DesignCopyConfigItem CreateOriginConfig(IGalvazoMaster master)
        {
            return new DesignCopyConfigItem(master);
        }

        /// <summary>
        /// Asks for the folder of the copies, then, for every document not left out or borrowed,
        /// downloads its latest file there under the new name ("new_name", set by the check of the
        /// settings) and stores it as a new document of the same class. Answers the new documents.
        /// </summary>
        public List<IGalvazoMaster> DesignCopy(IEnumerable<IDisplayObject> settings)
        {
            List<IGalvazoMaster> copies = new List<IGalvazoMaster>();
            if (settings == null) return copies;
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.SelectedPath = EAPEntry.Instance.CurrentSession.WorkDirectory;
                if (dialog.ShowDialog() != DialogResult.OK) return copies;
                Copy(settings, dialog.SelectedPath, copies);
            }
            return copies;
        }

        private static void Copy(IEnumerable<IDisplayObject> settings, string folder, List<IGalvazoMaster> copies)
        {
            IDocmentManager manager = EAPEntry.Instance.CurrentSession.DocumentManager;
            foreach (DesignCopyConfigItem item in settings.OfType<DesignCopyConfigItem>())
            {
                if (Equals(item.GetValue("delete"), true)) continue;
                if (!Equals(item.GetValue("borrow"), true))
                {
                    string name = item.GetValue("new_name") as string;
                    if (string.IsNullOrEmpty(name)) name = item.Master.FileName;
                    string path = Path.Combine(folder, name);
                    manager.DownloadIterationFile(item.Master.CurrentIterator, path, false);
                    copies.Add(manager.CreateMaster(item.Master.ClassName, path));
                }
                Copy(item.GetChildObjects(), folder, copies);
            }
        }
    }
}
