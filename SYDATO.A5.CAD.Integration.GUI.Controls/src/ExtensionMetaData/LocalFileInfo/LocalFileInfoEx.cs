using SYDATO.A5.EAP.CommonLibrary;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.ExtensionMetaData.LocalFileInfo
{
    /// <summary>The record of a checked-out file (a MetaData of the checkout list) and its document.</summary>
    internal static class LocalFileInfoEx
    {
        /// <summary>The document of the record: its "master" value, or the object named by "classid" and "objectid".</summary>
        public static IGalvazoMaster GetMaster(this MetaData info)
        {
            IGalvazoMaster master = info.GetValue("master") as IGalvazoMaster;
            if (master != null || !info.ContainsKey("classid") || !info.ContainsKey("objectid")) return master;
            return EAPEntry.Instance.CurrentSession.ObjectStore.RetrieveObject(System.Convert.ToInt16(info["classid"]), System.Convert.ToInt32(info["objectid"])) as IGalvazoMaster;
        }
    }
}
