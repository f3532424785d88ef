using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 文件迭代对象接口
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("584A330F-DF8F-44A1-8E8D-B95C164A247E")]
    public interface IEAPDrawingIteratorEntity : IEAPEntityBase
    {
        #region 对象属性定义
        /// <summary>
        ///  获取临时路径
        /// </summary>
        string TempFilePath
        {
            // Mirrors IEAPDrawingEntity.TempFilePath, but here it belongs to one iteration rather
            // than to the master drawing.
            get;
        }

        /// <summary>
        /// 获取/设置 图纸号
        /// </summary> 
        string DrawNo
        {
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 迭代号 
        /// </summary> 
        string IteratorNo
        {
            // Uses the same string form as IEAPDrawingEntity.IteratorNo, where that property names
            // the current iteration.
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 文件对象的源对象ID 
        /// </summary> 
        long SourceIterator
        {
            // A long here, while IEAPEntityBase.ObjectID is an int, so a value from this property
            // may not fit into an ObjectID without checking.
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 在文件仓库中存放的相对路径 
        /// </summary> 
        string Location
        {
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 图纸类型 
        /// </summary> 
        string FileType
        {
            get;
            set;
        }
        /// <summary>
        /// 获取/设置 对象名 
        /// </summary> 	
        string Name
        {
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 描述 
        /// </summary> 
        string Description
        {
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 当前文件迭代对象的主文件对象 
        /// </summary> 
        IEAPDrawingEntity MasterDrawing
        {
            // Points back to the owning drawing, whose GetHistoryDrawings returns iterations of
            // this type. Following both directions without a stop condition loops.
            get;
            set;
        }
        #endregion 对象属性定义

        /// <summary>
        /// 下载文件到指定的本地目录
        /// </summary>
        /// <param name="TargetDirectory">下载文件的目标目录</param>
        /// <param name="IsConvert">是否转换文件到非二进制格式</param> 
        bool DownLoadFile(string TargetDirectory, bool IsConvert);

        /// <summary>
        /// 图纸数字签名
        /// </summary>
        /// <param name="filename"></param>
        void DrawingSignature(string filename);
    }
}
