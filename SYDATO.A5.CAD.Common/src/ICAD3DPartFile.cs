/*
 * COM-visible contract for a 3D part document, adding its drawing documents and current
 * configuration name to the 3D file members.
 */
namespace SYDATO.A5.CAD.Common
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM clients bind to this interface by this fixed Guid.
    /// </summary>
    [Guid("654909A4-7DC0-4BB9-B313-E8E6FE2BD9FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DPartFile : ICAD3DFile, ICADFile
    {
        /// <summary>
        /// 获得父文件的工程图文档集合
        /// </summary>
        List<ICAD3DDrawingFile> ChildrenDrawings { get; }
        /// <summary>
        /// 获得当前配置名
        /// </summary>
        string CurrentCfgName { get; }

    }
}
