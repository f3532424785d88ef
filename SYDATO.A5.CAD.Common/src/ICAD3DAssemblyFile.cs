namespace SYDATO.A5.CAD.Common
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// An assembly file exposes its sub-assemblies, its parts and the drawings that depend on it.
    /// </summary>
    [Guid("7E2A9C41-8B3D-4F5E-A1C2-6D7E8F9A0B12")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DAssemblyFile : ICAD3DFile, ICADFile
    {
        /// <summary>
        /// 获得子装配集合
        /// </summary>
        List<ICAD3DAssemblyFile> ChildrenAssembly { get; }
        /// <summary>
        /// 获得子零件集合
        /// </summary>
        List<ICAD3DPartFile> ChildrenParts { get; }
        /// <summary>
        /// 获得工程图文档集合
        /// </summary>
        List<ICAD3DDrawingFile> ChildrenDrawings { get; }
    }
}
