using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
	///  产品图档链接关系接口定义类
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("B5C99F34-01EB-43E2-91EC-21401C42F65C")]
    public interface IEAPPrd2DrawingEntity : IEAPEntityBase
    { 
        /// <summary>
        /// 获取/设置 产品
        /// </summary> 
        IEAPProductEntity Product
        {
            // Together with Drawing, this names the two ends of the product-to-drawing link.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 图纸
        /// </summary> 
        IEAPDrawingEntity Drawing
        {
            // The drawing end of the link. RelatedDrawingLink returns the drawing paired with this
            // link.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 是否是参考关联
        /// </summary> 
        bool Reference
        {
            // True marks a reference link. False marks the direct link created by AttachFile.
            set;
            get;
        }	
	}

	/// <summary>
	/// Links a product to one of its top-level parts. It mirrors IEAPPart2PartEntity but has no
	/// SerialNo. Member order and the Guid are fixed by COM clients.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7807")]
    public interface IEAPPrd2PartEntity : IEAPEntityBase
    {
        /// <summary>
        /// 获取/设置 位置 
        /// </summary> 	
        string AssemblyLocation
        {
            // Free text. Nothing in the interface checks its format.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 装配数量 
        /// </summary> 	
        int AssemblyQuantity
        {
            // An int quantity, so fractional amounts cannot be stored here.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 备件系数
        /// </summary>    
        float BackupRatio
        {
            // A float ratio, kept separate from AssemblyQuantity.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 是否是参考关联
        /// </summary> 
        bool Reference
        {
            // True for a reference link, false for a direct link.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 零件的资质序号 
        /// </summary>  
        ///
        int QulificationID
        {
            // A plain int. Nothing here defines which values are valid.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 上级产品 
        /// </summary>             
        IEAPProductEntity RefProduct
        {
            // The product end. RelatedRootParts returns links whose RefProduct is this product.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 下级零件 
        /// </summary>               
        IEAPPartEntity RefPart
        {
            // The top-level part end. For parts below it, use IEAPPart2PartEntity links.
            set;
            get;
        }
    }

	/// <summary>
	/// A product entity. It owns top-level part links, related folders and drawings, bulk import
	/// and export by file type, and attachment. The overloads of RelatedRootParts take either a
	/// link condition or a condition string. Member order and the Guid are fixed by COM clients.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7811")]
    public interface IEAPProductEntity : IEAPEntityBase
    {
        /// <summary>
        /// Read-only. It is supplied through IEAPService.NewProduct(string IdentityNo).
        /// </summary>
        string IdentityNo
        {
            // Cannot be changed after creation through this interface.
            get;
        }

        /// <summary>
        /// 获取创建者
        /// </summary>
        string Manager
        { 
            // Per its comment this returns the creator, so it may match IEAPEntityBase.Creator.
            get; 
        }

        /// <summary>
        /// 判断是否拥有访问权限
        /// </summary>
        bool HasAuthorization
        {
            // Evaluated for the current user. Unlike the Allow methods, it is a property.
            get;
        }

        /// <summary>
		/// 获取/设置 零件 名 
		/// </summary> 	
		string Name
        {
            // Per its comment this is the part name, although it sits on the product interface.
            set;
            get;
        }

        /// <summary>
		/// 获取/设置 产品 描述 
		/// </summary> 
		string Description
        { 
            // Settable. It is saved only through Update or Insert.
            set; 
            get; 
        }

        #region  引用关系
        /// <summary>
        /// 判断当前产品是否允许新建零件
        /// </summary>
        bool AllowNewPart();
        /// <summary>
        /// 判断当前产品是否允许新建2D图纸
        /// </summary>
        bool AllowNew2DDrawing();

        /// <summary>
        /// 获取当前产品关联的顶级零件对象
        /// </summary>
        IEAPPrd2PartEntity[] RelatedRootParts(IEAPPrd2PartEntity LinkCondition);

        /// <summary>
        /// 列出产品相关的文件夹
        /// </summary>
        IEAPFolderEntity[] RelatedFolders();

        /// <summary>
        /// 列出产品相关的图纸
        /// </summary>
        IEAPDrawingEntity[] RelatedDrawings();

        /// <summary>
        /// 列出产品相关的图纸,图纸关联对象
        /// </summary>
        /// 
        CompositeEntity[] RelatedDrawingLink();

        /// <summary>
        /// 列出产品相关的产品文件夹
        /// </summary>
        IEAPProductFolderEntity[] RelatedProductFolders();

        /// <summary>
        /// 获取当前产品关联的顶级零件对象
        /// </summary>
        IEAPPrd2PartEntity[] RelatedRootParts(string conditionString);
        /// <summary>
        /// 关联顶级零件
        /// </summary>
        /// <param name="RootPart">零件</param>
        /// <param name="LinkEntity">产品与零件的关系</param>
        IEAPPrd2PartEntity LinkRelatedPart(IEAPPartEntity RootPart, IEAPPrd2PartEntity LinkEntity);

        /// <summary>
        /// 获取当前产品与零件的关联关系
        /// </summary> 
        /// <param name="RootPart">零件</param>
        /// <param name="LinkCondition">产品与零件的关系条件</param>
        /// <returns></returns>
        IEAPPrd2PartEntity GetPrd2PartLink(IEAPPartEntity RootPart, IEAPPrd2PartEntity LinkCondition);
        /// <summary>
        /// 获取当前产品指定的Prd2Part对象
        /// </summary> 
        /// <param name="RootPart">关联连接节点的父对象零件句柄</param>
        /// <param name="LinkCondition">产品与顶级零件的关系条件</param>
        bool UnLinkPart(IEAPPartEntity RootPart, IEAPPrd2PartEntity LinkCondition);
        #endregion 引用关系

        #region EDM文档操作

        /// <summary>
        /// 识别本机图纸目录下*.drw文件,并添加至产品图纸库
        /// </summary>
        bool ImportDrawings();

        /// <summary>
        /// 识别本机工艺过程卡目录下*.cef文件,并添加至产品工艺过程卡图纸库
        /// </summary>
        bool ImportCAPPDocuments();

        /// <summary>
        /// 识别本机图纸目录下*.prt文件,并添加至产品3D图纸库
        /// </summary>
        bool Import3DDocuments();

        /// <summary>
        /// 导出当前产品的下级图纸文件：所有二维图像格式*.drw文件
        /// </summary>
        void ExportDrawings();
        /// <summary>
        /// 导出当前产品的下级图纸文件：所有工艺过程卡格式*.prt文件。
        /// </summary>
        void ExportCAPPDocuments();
        /// <summary>
        /// 导出当前产品的下级图纸文件：所有零件实体格式*.prt文件
        /// </summary>
        void Export3DDocuments();

       /// <summary>
        /// 针对一个变量指定的附件，并在当前对象上建立直属关系
        /// </summary>
        /// <param name="FilePath">附件的完整文件名</param>
        IEAPDrawingEntity AttachFile(DrawingType drawingType, string FilePath);

        /// <summary>
        /// 针对一个指定的文件，创建一个新的IEAPDrawingEntity对象，并在当前对象句柄上产生一个直属关联的Link对象
        /// </summary>
        /// <param name="FilePath">文件的完整路径</param>
        /// <param name="UpdatePartStructure">添加当前文件的时候，是否更新文件对应的结构对象</param>
        /// <param name="KeepCheckout">true表示在添加附件的同时保持CheckOut状态</param>
        void AttachFileAsChild(DrawingType drawingType, string FilePath, bool UpdatePartStructure,bool KeepCheckout, 
            out IEAPDrawingEntity NewDocumnet, out IEAPPrd2PartEntity LinkEntity);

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
        /// 针对一个附件集合，创建一组IEAPDrawingEntity对象。
        /// </summary>
        /// <param name="filePaths">附件的完整文件名的集合</param>
        void AttachFilesAsChild(DrawingType drawingType, System.Collections.Generic.List<string> filePaths);
        #endregion 文件操作
    }

	/// <summary>
	/// A product folder, which groups products and other product folders. It is separate from
	/// IEAPFolderEntity, which holds drawings. Member order and the Guid are fixed by COM clients.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7809")]
    public interface IEAPProductFolderEntity : IEAPEntityBase 
	{ 
        /// <summary>
		/// 获取/设置 文件夹编码 
		/// </summary> 	
		string IdentityNo
        { 
            // Settable, unlike IdentityNo on products and parts.
            set; 
            get; 
        }

        /// <summary>
		/// 获取/设置 文件夹名 
		/// </summary> 	
		string Name
        { 
            // Settable. It is saved only through Update or Insert.
            set; 
            get; 
        }

        /// <summary>
		/// 获取/设置 描述 
		/// </summary> 
		string Description
        { 
            // Settable. It is saved only through Update or Insert.
            set; 
            get; 
        }


        #region  引用关系
        /// <summary>
        /// 获取当前产品文件夹的直接子对象数组，非数据库操作
        /// </summary>
        IEAPProductFolderEntity[] Children
        {
            // Per its comment it does no database work and returns what is already loaded, so it
            // may be stale until Refresh is called.
            get;
        }
        /// <summary>
        /// 获取当前产品文件夹的父对象句柄
        /// </summary>        
        IEAPProductFolderEntity Parent
        {
            // A top-level product folder, as returned by GetAllRootProductFolders, is expected to
            // have no parent here.
            get;
        }

        /// <summary>
        /// 获取当前产品文件夹子对象下关联产品对象
        /// </summary>
        IEAPProductEntity[] RelatedProducts
        {
            // Per its comment these are the products under child objects, not only those linked
            // directly.
            get;
        }

        /// <summary>
        /// 将当前产品文件夹与产品对象进行链接
        /// </summary>
        /// <param name="RelationProduct">产品对象，不能为NULL</param>
        bool LinkProduct(IEAPProductEntity RelationProduct);

        /// <summary>
        /// 将当前产品文件夹与下级的产品文件夹进行链接
        /// </summary>
        /// <param name="SubProductFolder">下级产品文件夹对象，不能为NULL</param>
        bool LinkSubProductFolder(IEAPProductFolderEntity SubProductFolder);
        
        /// <summary>
        /// 将当前产品文件夹与下级的产品对象解除链接
        /// </summary>
        /// <param name="RelationProduct">下级产品对象，不能为NULL</param>
        bool UnLinkProduct(IEAPProductEntity RelationProduct);

        /// <summary>
        /// 将当前产品文件夹与下级的产品文件夹解除链接
        /// </summary>
        /// <param name="SubProductFolder">下级产品文件夹对象，不能为NULL</param>
        bool UnLinkSubProductFolder(IEAPProductFolderEntity SubProductFolder);
        #endregion 引用关系
	}
}
