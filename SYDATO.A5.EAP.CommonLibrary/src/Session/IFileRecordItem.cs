using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary.Session
{
    /// <summary>One file record (an XML node of a file list): key, attributes, local path and its master.</summary>
    public interface IFileRecordItem
    {
        string Key { get; }
        string GetValue(string attribute);
        string FilePath { get; }
        IGalvazoMaster GetMaster();
    }
}
