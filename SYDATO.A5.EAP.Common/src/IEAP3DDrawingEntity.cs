/*
 * Declares two contracts on top of the entity contracts. One is a COM-visible dual interface for
 * 3D drawings that extends the drawing contract. It adds a reference kind within the parent, a
 * list of descendant 3D files, and copying the latest child files into a folder. The other is a
 * link entity that joins a parent drawing to a child drawing it references externally.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace SYDATO.A5.EAP.Common
{
    #region IEAP3DDrawingEntity接口定义
    /// <summary>
    /// 对EDM系统中不同的实体对象进行封装。该接口的实现类仅仅针对图档形成的3D结构，与零组件结构无关
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("14C09983-FA4B-44e2-9910-6461728F7803")]
    public interface IEAP3DDrawingEntity : IEAPDrawingEntity
    {
        /// <summary>
        /// 在父数据实体对象中的类型
        /// 1为参考2压缩
        /// </summary>
        int ReferenceTypeInParent
        {
            get;
            set;
        }

        /// <summary>
        /// 所有3D子文件，包含2层后的文件
        /// </summary>
        List<IEAP3DDrawingEntity> AllChildren3DFiles
        {
            set;
            get;
        }

        /// <summary>
        /// 复制最新的所有子文件到一个目录
        /// </summary>
        /// <param name="directory">目标目录</param>
        bool CopyLastestChildFiles(string directory);
    }
    #endregion

    /// <summary>
    /// 图纸、文档外部参照关系
    /// DrawingFile2DrawingFile
    /// </summary>
    public interface IEAPDocumentExternRefLink : IEAPEntityBase
    {
        /// <summary>
        /// 父图纸
        /// </summary>
        IEAPDrawingEntity Parent
        {
            // Parent and Child are both settable, so one link object names both ends of the
            // reference.
            get;
            set;
        }
        /// <summary>
        /// 子图纸
        /// </summary>
        IEAPDrawingEntity Child
        {
            get;
            set;
        }
    }
}
