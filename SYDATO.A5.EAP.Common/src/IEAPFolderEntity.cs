using System;
using System.Runtime.InteropServices;
namespace SYDATO.A5.EAP.Common
{
    /// <summary>
	///  EAPFolderEntity的接口定义
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7812")]
    public interface IEAPFolderEntity : IEAPEntityBase
    {
        #region 对象属性定义
        /// <summary>
        /// 获取/设置 文件夹名 
        /// </summary> 	
        string Name
        {
            // Settable. Changes reach the database only through Update or Insert inherited from
            // IEAPEntityBase.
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

        /// <summary>
        /// 获取/设置 3D文件夹标记（仅当创建新文件夹时设置）
        /// </summary>
        bool Is3DFolder
        {
            // Per its comment, set only when a folder is first created. Changing it on an existing
            // folder is outside that stated use.
            set;
            get;
        }
        #endregion 对象属性定义

        #region  引用关系

        /// <summary>
        /// 获取当前文件夹所有的下一级子文件夹
        /// </summary>
        IEAPFolderEntity[] Children
        {
            // Only the next level of subfolders. Recursive operations such as DownLoadFile(…,
            // true) go deeper on their own.
            get;
        }

        /// <summary>
        /// 获取当前文件夹关联的Drawing数据对象数组
        /// </summary>
        IEAPDrawingEntity[] GetAllMaterDrawing();

        /// <summary>
        /// 获取当前文件夹关联的Drawing数据对象和对应的Link对象数组
        /// </summary>
        CompositeEntity[] GetAllMasterDrawingLink();

        /// <summary>
        /// 下载当前文件夹中关联的所有的已CheckIn的最新版本的图纸文件
        /// </summary>
        /// <param name="TargetDirectory">指定的目录地址</param>
        /// <param name="IsConvert">是否转换文件到非二进制格式</param>
        /// <param name="IsRecursive">是否下载包含所有子文件夹的引用图纸文件</param>
        bool DownLoadFile(string TargetDirectory, bool IsConvert, bool IsRecursive);
        #endregion 引用关系

        #region EDM文档操作

        /// <summary>
        /// 以当前的文件夹为父关系，链接子文件夹
        /// </summary>
        /// <param name="SubFolder">指定的子文件夹</param>
        bool LinkSubFodler(IEAPFolderEntity SubFolder);
        /// <summary>
        /// 以当前的文件夹为父关系，解除子文件夹的引用关系
        /// </summary>
        /// <param name="SubFolder">指定的子文件夹</param>
        bool UnLinkSubFolder(IEAPFolderEntity SubFolder);
        /// <summary>
        /// 以当前的文件夹为父关系，链接图纸对象，建立直属关系
        /// </summary>
        /// <param name="CurDrawing">指定图纸</param>
        bool LinkDrawing(IEAPDrawingEntity CurDrawing);
        /// <summary>
        /// 以当前的文件夹为父关系，解除与图纸的引用关系
        /// </summary>
        /// <param name="CurDrawing">指定图纸</param>
        bool UnLinkDrawing(IEAPDrawingEntity CurDrawing);

        /// <summary>
        /// 删除当前文件夹
        /// </summary>
        /// <param name="IsRecursive">是否删除子文件夹</param>
        bool DeleteCurFolder(bool IsRecursive);

        /// <summary>
        /// checkin
        /// </summary>
        /// <param name="IsRecursive">是否检入子文件夹</param>
        bool CheckIn(bool IsRecursive);

        /// <summary>
        /// checkout
        /// </summary>
        /// <param name="IsRecursive">是否检入子文件夹</param>
        bool CheckOut(bool IsRecursive);

        /// <summary>
        /// undocheckout
        /// </summary>
        /// <param name="IsRecursive">是否检入子文件夹</param>
        bool UnDoCheckOut(bool IsRecursive);

        /// <summary>
        /// release
        /// </summary>
        /// <param name="IsRecursive">是否检入子文件夹</param>
        bool Release(bool IsRecursive);

        /// <summary>
        /// newrelease
        /// </summary>
        /// <param name="IsRecursive">是否检入子文件夹</param>
        bool NewRelease(bool IsRecursive);

        /// <summary>
        /// 针对一个变量指定的附件，创建一个新的IEAPDrawingEntity对象，并创建相应的linkobject关联关系对象
        /// </summary>
        /// <param name="FileName">附件的完整文件名</param>
        /// <param name="keepCheckout">true表示在添加附件的同时保持CheckOut状态</param>
        IEAPDrawingEntity AttachFile(DrawingType drawingType, string FileName, bool keepCheckout);

        /// <summary>
        /// 针对一个附件集合，创建一组IEAPDrawingEntity对象。
        /// </summary>
        /// <param name="FileNames">附件的完整文件名的集合</param>
        /// <param name="keepCheckout">true表示在添加附件的同时保持CheckOut状态</param>
        bool AttachFiles(DrawingType drawingType, string[] FileNames, bool keepCheckout);

        /// <summary>
        /// 当前实体对象是否在指定的Parent父对象下有链接信息
        /// </summary>
        /// <param name="_OfParentEntity">指定的父对象实体引用</param>
        bool IsContainToParentLink(IEAPEntityBase _OfParentEntity);

        /// <summary>
        /// 删除当前实体对象与指定的父对象的Link链接记录
        /// </summary>
        /// <param name="_OfParentEntity">指定的父对象实体引用</param>
        bool DeleteToParentLink(IEAPEntityBase _OfParentEntity);

        /// <summary>
        /// 将当前实体的父Link删除，然后在指定的父实体下添加当前实体的直属关联Link对象,并更新到下级子对象的产生引用。
        /// </summary>
        /// <param name="_SourceEntity">当前实体对象源父对象句柄</param>
        /// <param name="_SourceParentEntity">目标父对象句柄</param>
        bool CutToMe(IEAPEntityBase _SourceEntity, IEAPEntityBase _SourceParentEntity);

        /// <summary>
        /// 将指定实体对象以直属的关系粘贴到当前的父对象下
        /// </summary>
        /// <param name="_PasteEntity">指定的实体对象</param>
        bool CopyToMe(IEAPEntityBase _PasteEntity);

        /// <summary>
        /// 将当前实体对象以Reference引用的关系粘贴到指定父对象句柄下级子节点上，
        /// </summary>
        /// <param name="_PasteEntity">指定的实体对象句柄</param>
        bool ReferenceToMe(IEAPEntityBase _PasteEntity);

        /// <summary>
        /// 建立当前文件夹的子文件夹
        /// </summary>
        /// <returns></returns>
        IEAPFolderEntity CreateChildFolder();

        /// <summary>
        /// 插入文件到父文件夹
        /// </summary>
        /// <param name="ParentFolderEntity"></param>
        /// <returns></returns>
        bool InsertToParent(IEAPFolderEntity ParentFolderEntity);

        /// <summary>
        /// 建立当前文件夹与产品的关联关系
        /// </summary>
        bool LinkToProduct(IEAPProductEntity product);

        /// <summary>
        /// 导入本机指定目录下所有的文件及子文件夹
        /// </summary>
        bool ImportLocalFolders();

        /// <summary>
        /// 导出当前文件夹下所有指定类型的图纸
        /// </summary>
        /// <param name="drawingClassName">指定的图纸类型，为"NULL"时导出所有图纸</param>
        void ExportDrawings(string drawingClassName);

        /// <summary>
        /// 查询当前文件夹是否允许新建2D图纸
        /// </summary>
        bool AllowNew2DDrawing();

        /// <summary>
        /// 查询当前文件夹是否允许新建工艺过程卡图纸
        /// </summary>
        bool AllowNewCAPPDrawing();

        /// <summary>
        /// 查询当前父文件夹是否有权限对3D子文件夹进行管理操作
        /// </summary>
        bool AllowNewSubFolder();
        /// <summary>
        /// 查询当前文件夹是否允许新建3D文件夹
        /// </summary>
        bool AllowNew3DFolder();

        /// <summary>
        /// 打印当前文件夹或下级子文件夹下所有图纸
        /// </summary>
        /// <param name="_PrintMode">选择是否打印当前文件夹下所有下级子文件夹图纸的标识</param>
        /// <param name="_DocumentClassName">文档类型：为null时为全部打印</param>
        void PrintDrawings(Int16 _PrintMode, string _DocumentClassName);
        #endregion 文件操作
    }

	/// <summary>
	///  EAPFolderEntity的关联事件方法定义扩展
	/// </summary>
	public interface IEAPFolderEntityEvent : IEAPEntityBaseEvent
    {
        /// <summary>
        /// 文件夹Checkin后
        /// </summary>
        void AfterCheckIn();

        /// <summary>
        /// 创建新文件后
        /// </summary>
        /// <param name="drawing"></param>
        void AfterAttachFile(IEAPDrawingEntity drawing);
    }  
}
