namespace SYDATO.A5.CAD.Common
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// CAD2DInterface的专有接口: the same calls as ICADInterface, answering 2D files.
    /// </summary>
    [Guid("3E6A1F4B-7C2D-4B8E-9A15-6D0C2F8B4E71")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD2DInterface : ICADInterface
    {
        /// <summary>
        /// 返回当前操作的2D文件
        /// </summary>
        new ICAD2DFile CurrentFile { get; }

        /// <summary>
        /// 创建新的2D文件
        /// </summary>
        new ICAD2DFile NewFile(string ParentName, string TemplateFileName);

        /// <summary>
        /// 按路径返回已打开的2D文件
        /// </summary>
        new ICAD2DFile GetFileByName(string filepath);

        /// <summary>
        /// 最近打开的2D文件
        /// </summary>
        new ICAD2DFile[] GetHistoryDrawFiles();

        /// <summary>
        /// 已打开的文件
        /// </summary>
        ICADFile[] GetOpenedFile();
    }
}
