namespace SYDATO.A5.CAD.Common
{
    using SYDATO.A5.Collection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A 2D drawing: its title block, frame and BOM table, read and written by attribute name.
    /// </summary>
    [Guid("9C4D2B7A-1E5F-4A3C-8B6D-0F2E7A9C5D13")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD2DFile : ICADFile
    {
        /// <summary>
        /// 标题栏的属性
        /// </summary>
        IDictionary GetBlockTitle();

        /// <summary>
        /// 更新标题栏
        /// </summary>
        bool UpdateBlockTitle(IDictionary dic);

        /// <summary>
        /// 图框的属性
        /// </summary>
        IDictionary GetBlockFrame();

        /// <summary>
        /// 更新图框
        /// </summary>
        bool UpdateFrame(IDictionary dic);

        /// <summary>
        /// 添加明细表行
        /// </summary>
        bool AddBOMDetail(IDictionary dic);

        /// <summary>
        /// 更新明细表行
        /// </summary>
        bool UpdateBOMDetail(int RowNo, IDictionary dic);

        /// <summary>
        /// 按属性查找明细表行号,找不到返回-1
        /// </summary>
        int GetBOMRowNo(IDictionary dic);
    }
}
