/*
 * Extends the file event callbacks with two 3D-only notifications: one for renaming and one for
 * changes to a document's children.
 */
namespace SYDATO.A5.CAD.Common
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// COM clients bind to this interface by this fixed Guid.
    /// </summary>
    [Guid("51031CBD-B3A0-4C57-AD2F-2D08D77A4D1E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DFileEvent : ICADFileEvent
    {
        /// <summary>
        /// 3D文档重命名后
        /// </summary>
        void On3DFileRenamed();

        /// <summary>
        /// 3D文档的子项改变后，比如添加或删除
        /// </summary>
        void On3DFileChildrenChanged();
    }
}
