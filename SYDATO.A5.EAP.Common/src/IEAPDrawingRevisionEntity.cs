using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
    /// 文件修订版本对象接口
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("BE0494CC-2B51-4237-9DA0-E8C8A838717E")]
    public interface IEAPDrawingRevisionEntity : IEAPEntityBase
    {
        #region 对象属性定义
        /// <summary>
        /// 获取/设置 对象名 
        /// </summary> 	
        string RevisionNo
        {
            // Per its comment this is the object name, although the property holds the revision
            // number string.
            get;
            set;
        }

        /// <summary>
        /// 获取/设置 文件对象的源对象ID 
        /// </summary> 
        long SourceRevision
        {
            // A long, while IEAPEntityBase.ObjectID is an int.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 图纸编号
        /// </summary> 
        string DrawNo
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 存放编码 
        /// </summary> 
        string Location
        {
            // Described here as a storage code, whereas on the drawing interfaces Location is a
            // relative repository path.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 文件类型 
        /// </summary> 
        string FileType
        {
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 对象名 
        /// </summary> 	
        string Name
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 描述 
        /// </summary> 
        string Description
        {
            set;
            get;
        }
        #endregion 对象属性定义
    }
}
