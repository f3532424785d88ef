namespace SYDATO.A5.CAD.Common
{
    using SYDATO.A5.Collection;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// 3D file contract exposed to COM as a dual interface, so clients can bind early or late. Its
    /// GUID identifies it to COM callers and must not change once clients are built against it. It
    /// adds configuration, custom-property and parent/child access to ICADFile.
    /// </summary>
    [Guid("2A7F60E7-6DBE-4070-AF91-CAD4A5DDBD38")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ICAD3DFile : ICADFile
    {
        /// <summary>
        /// 获得保存的格式
        /// </summary>
        IDictionary GetSaveDrawingTypes();

        /// <summary>
        /// 返回当前文件配置参数集合
        /// </summary>
        IDictionary DicCfgProperties { get; }

        /// <summary>
        /// 返回当前文件的自定义属性的集合
        /// </summary>
        IDictionary DicCustomProperties { get; }

        /// <summary>
        /// 获得父文件文件
        /// </summary>
        List<ICAD3DFile> Parents { get; set; }

        /// <summary>
        /// ClassID
        /// </summary>
        short ClassID { get; set; }
        /// <summary>
        /// 对象ID
        /// </summary>
        int ObjectID { get; set; }
        /// <summary>
        /// 触发MxDrawDocument.Highlight
        /// </summary>
        void HighLight();
        /// <summary>
        /// 触发MxDrawDocument.Edit
        /// </summary>
        void Edit();
        /// <summary>
        /// 触发MxDrawDocument.Zoomfit()
        /// </summary>
        void Zoomfit();
        /// <summary>
        /// 触发MxDrawDocument.Delete
        /// </summary>
        void Delete();
        /// <summary>
        /// 添加子项
        /// </summary>
        void AddItem(string filename);
    }
}
