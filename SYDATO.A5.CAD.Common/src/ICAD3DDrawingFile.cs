namespace SYDATO.A5.CAD.Common
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// A 3D drawing (engineering drawing) file. It adds nothing to ICAD3DFile; the desktop tree
    /// tells it from parts and assemblies by its type.
    /// </summary>
    [Guid("5B0D7C3E-2F1A-4C6B-9E8D-3A4F5B6C7D81")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DDrawingFile : ICAD3DFile, ICADFile
    {
    }
}
