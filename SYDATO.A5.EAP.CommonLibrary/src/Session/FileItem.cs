/*
 * Wraps one XML node and reads its attributes as a file record. The key joins the classname and
 * doc_id attributes, and FilePath reads the filepath attribute. GetMaster fetches the matching
 * object from the current session's object store on first use and caches it. Because this is a
 * struct, each copy keeps its own cache.
 */
using System.Xml;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    internal struct FileItem : IFileRecordItem
    {
        public FileItem(XmlNode xmlNode) : this()
        {
            Node = xmlNode;
        }

        private XmlNode Node { get; set; }

        public string Key
        {
            // With classname "Invoice" and doc_id "42" the key is "Invoice42"; a missing attribute
            // adds nothing.
            get { return string.Format("{0}{1}", GetValue("classname"), GetValue("doc_id")); }
        }

        public string GetValue(string attribute)
        {
            // Any failure, including a missing attribute or a null node, yields an empty string
            // instead of throwing.
            try
            {
                return Node.Attributes[attribute].Value;
            }
            catch
            {
                return string.Empty;
            }
        }

        internal void SetValue(string attribute, string value)
        {
            // Unlike GetValue, this throws when the attribute is absent.
            Node.Attributes[attribute].InnerText = value;
        }

        public string FilePath
        {
            get { return GetValue("filepath"); }
        }

        private IGalvazoMaster Master { get; set; }

        public IGalvazoMaster GetMaster()
        {
            if (Master == null)
            {
                // A missing doc_id makes int.Parse throw; a non-IGalvazoMaster result stays null and
                // is retried.
                Master = EAPLibEngine.Instance.CurSession.ObjectStore.RetrieveObject(GetValue("classname"), int.Parse(GetValue("doc_id"))) as IGalvazoMaster;
            }
            return Master;
        }
    }
}
