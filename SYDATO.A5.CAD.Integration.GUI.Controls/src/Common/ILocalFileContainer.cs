/*
 * Describes a local file: its settable full path, its CAD file and its file master.
 */
using SYDATO.A5.CAD.Integration.Common;

namespace SYDATO.A5.CAD.Integration.GUI.Controls.Common
{
    public interface ILocalFileContainer
    {
        string FullName { get; set; }
        ICxCADFile CADFile { get; }

        IFileMasterContainer FileMaster { get;}
    }
}
