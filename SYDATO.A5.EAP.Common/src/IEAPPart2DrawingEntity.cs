using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SYDATO.A5.EAP.Common
{
    /// <summary>
	///  零件图档链接关系接口定义类
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("68DCCBBC-DE10-41D6-ACFA-F632861724A4")]
    public interface IEAPPart2DrawingEntity : IEAPEntityBase
    {
        /// <summary>
        /// 获取/设置 零件
        /// </summary> 
        IEAPPartEntity Part
        {
            // Together with Drawing, this names the two ends of the part-to-drawing link that
            // IEAPDrawingEntity.GetLink(IEAPPartEntity) returns.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 文件
        /// </summary> 
        IEAPDrawingEntity Drawing
        {
            // The drawing end of the link. The same drawing can appear in several links, one per
            // part, and GetLinkedParts lists them as pairs.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 是否是参考关联
        /// </summary> 
        bool Reference
        {
            // True marks a reference link. False marks the direct link that LinkDrawing creates.
            set;
            get;
        }
    }
	/// <summary>
	/// A part-to-part assembly link. It carries quantity, position, spare ratio, serial number and
	/// qualification in addition to the two parts it joins. Like the other COM-visible dual
	/// interfaces, member order and the Guid are part of the binary contract with COM clients, so
	/// members are only ever appended.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7808")]
    public interface IEAPPart2PartEntity : IEAPEntityBase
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
        /// 获取或设置备件系数
        /// </summary>
        float BackupRatio
        {
            // A float ratio and separate from AssemblyQuantity. Any combined quantity is left to
            // the caller, for example 4 × 0.5 = 2 spare parts.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 零件序号 
        /// </summary> 	
        int SerialNo
        {
            // An ordering number within the parent. Its uniqueness is not enforced by the
            // interface.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 是否是参考关联
        /// </summary> 
        bool Reference
        {
            // True for a reference link, false for a direct link, as with the drawing links.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 零件的资质序号 
        /// </summary>   
        int QulificationID
        {
            // A plain int. Nothing here defines which values are valid.
            set;
            get;
        }

        /// <summary>
        /// 获取上级零件
        /// </summary>
        IEAPPartEntity RefParentPart
        {
            // Settable, so the link's parent end can be reassigned before Update is called.
            set;
            get;
        }

        /// <summary>
        /// 获取下级零件
        /// </summary>
        IEAPPartEntity RefSubPart
        {
            // The child end of the link. GetChildren and Children return links whose RefSubPart is
            // a child of the current part.
            set;
            get;
        }
    }
	/// <summary>
	/// A part entity. It owns part-to-part links, links to drawings, file attachment, cut, copy and
	/// reference paste, and permission queries. Like the other COM-visible dual interfaces, member
	/// order and the Guid must not change for existing COM clients.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7805")]
    public interface IEAPPartEntity : IEAPEntityBase
    { 
        /// <summary>
        /// 获取/设置 零件 名 
        /// </summary> 	
        [DisplayName("名称")]
        string Name
        {
            // The DisplayName attribute supplies the label shown for this property in property
            // UIs.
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
        /// 獲取產品標識號
        /// </summary>
        string IdentityNo
        {
            // Read-only. For parts it is supplied through NewPart(string IdentityNo) and cannot be
            // changed afterwards through this interface.
            get;
        }

        /// <summary>
        /// 原材料类别ID
        /// </summary>
        int SourceType
        {
            // Holds the numeric ID. SourceTypeExt returns the matching display text.
            set; get;
        }
        /// <summary>
        /// 原材料类别
        /// </summary>
        string SourceTypeExt
        {
            // Derived from SourceType and read-only, so it cannot be set directly.
            get;
        }
        /// <summary>
        /// 设计属性类别ID
        /// </summary>
        int AssemblyType
        {
            // Holds the numeric ID. AssemblyTypeExt returns the matching display text.
            set; get;
        }
        /// <summary>
        /// 设计属性类别
        /// </summary>
        string AssemblyTypeExt
        {
            // Derived from AssemblyType and read-only.
            get;
        }

        /// <summary>
        /// 获取/设置 物料编码
        /// </summary> 
        string MaterialNo
        {
            // Free text. Nothing here checks it for uniqueness.
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 工艺类型 
        /// </summary> 	
        string ProcessType
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 规格 
        /// </summary> 	
        string Specification
        {
            set;
            get;
        }

        /// <summary>
        /// 获取/设置 重量（以吨为单位）
        /// </summary> 	
        float Weight
        {
            // Per its comment the unit is tonnes, so 250 kg is stored as 0.25.
            set;
            get;
        }

        /// <summary>
        /// 材料
        /// </summary>
        string Material
        {
            // Free text. It is separate from MaterialNo and SourceType.
            set;
            get;
        }
        #region  引用关系
        /// <summary>
        /// 获取当前零件所关联的下级子零件对象数组和Link对象数组
        /// </summary>
        IEAPPart2PartEntity[] GetChildren(IEAPPart2PartEntity LinkCondition);
        /// <summary>
        /// 获取当前零件所关联的下级子零件对象数组和Link对象数组
        /// </summary>
        IEAPPart2PartEntity[] Children(string conditionString);
        /// <summary>
        /// 获取当前零件所关联的上级父级零件对象数组和Link对象数组
        /// </summary>
        IEAPPartEntity Parent(IEAPPart2PartEntity LinkCondition);
        /// <summary>
        /// 判断当前零件是否与指定的子零件有指定链接关系
        /// </summary>
        /// <param name="SubPart">子零件</param>
        /// <param name="LinkCondition">指定的链接关系</param>
        /// <returns></returns>
        IEAPPart2PartEntity IsLinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition);

        /// <summary>
        /// 在当前零件下链接一个零件
        /// </summary>
        /// <param name="SubPart">下级子零件对象</param>
        /// <param name="LinkCondition">两个零件对象的关联关系</param>
        IEAPPart2PartEntity LinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition);
        /// <summary>
        /// 解除当前零件的上级零件
        /// </summary>
        /// <param name="LinkCondition">与上级零件的链接关系</param>
        bool UnLinkParentPart(IEAPPart2PartEntity LinkCondition);
        /// <summary>
        /// 解除当前零件与下级零件的链接关系
        /// </summary>
        /// <param name="SubPart">子零件</param>
        /// <param name="LinkCondition">与子零件的链接关系</param>
        bool UnLinkSubPart(IEAPPartEntity SubPart, IEAPPart2PartEntity LinkCondition);

        /// <summary>
        /// 获取当前零件的主文件对象数组和Link对象数组
        /// </summary>
        CompositeEntity[] GetAllMaterDrawing();
        /// <summary>
        /// 在当前的零件下指定文件对象的直属关系
        /// </summary>
        /// <param name="RefDrawing">指定的图纸对象</param>
        bool LinkDrawing(IEAPDrawingEntity RefDrawing);
        /// <summary>
        /// 获取当前零件关联的父级零件对象集合
        /// </summary>
        IEAPPart2PartEntity[] ParentParts(string conditionString);
        /// <summary>
        /// 获取当前零件关联的父级产品对象
        /// </summary>
        IEAPPrd2PartEntity[] ParentProducts(string conditionString);
        #endregion 引用关系
        #region  EDM文档和零件对象组合操作
       /// <summary>
        /// 针对一个指定的文件，创建一个新的IEAPDrawingEntity对象，并在当前对象句柄上产生一个直属关联的Link对象
        /// </summary>
        /// <param name="FilePath">文件的完整路径</param>
        /// <param name="UpdatePartStructure">添加当前文件的时候，是否更新文件对应的结构对象</param>
        /// <param name="KeepCheckout">true表示在添加附件的同时保持CheckOut状态</param>
        /// <returns>返回新建的IEAPDrawingEntity对象的引用</returns>
        IEAPDrawingEntity AttachFile(DrawingType drawingType, string FilePath, bool UpdatePartStructure, bool KeepCheckout);

        /// <summary>
        /// 针对一个指定的文件，创建一个新的IEAPDrawingEntity对象，并更新当前结构关联的下级结构中去
        /// </summary>
        /// <param name="FilePath">文件的完整路径</param>
        /// <param name="UpdatePartStructure">添加当前文件的时候，是否更新文件对应的结构对象</param>
        /// <param name="KeepCheckout">true表示在添加附件的同时保持CheckOut状态</param>
        /// <param name="NewDocumnet">返回IEAPDrawingEntity对象的引用。</param>
        /// <param name="LinkEntity">返回ILinkObjectEntity对象的引用。</param>
        void AttachFileAsChild(DrawingType drawingType, string FilePath, bool UpdatePartStructure,
                    bool KeepCheckout, out IEAPDrawingEntity NewDocumnet, out IEAPPart2PartEntity LinkEntity);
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
        #endregion EDM文档和零件对象组合操作
        #region 权限管理
        /// <summary>
        /// 查询当前零件是否允许新建2D图纸
        /// </summary>
        bool AllowNew2DDrawing();

        /// <summary>
        /// 查询当前文件夹是否允许新建工艺过程卡图纸
        /// </summary>
        bool AllowNewCAPPDrawing();

        /// <summary>
        /// 查询当前父零件是否有权限对子零件进行管理操作
        /// </summary>
        bool AllowNewSubPart();
        #endregion 权限管理

        /// <summary>
        /// 打印零件关联的图纸
        /// </summary>
        /// <param name="_PrintMode">选择是否打印下级子零件主图纸的标识1:打印下级子零件2D图纸0：不打印下级子零件2D图纸</param>
        /// <param name="_DocumentClassName">文档类型：为null时为全部打印</param>
        void PrintDrawings(Int16 _PrintMode, string _DocumentClassName);

        /// <summary>
        /// 是否是外部借用的零件
        /// </summary>
        bool IsBorrowed
        {
            // Read-only. The interface gives no way to mark a part as borrowed.
            get;
        }

        /// <summary>
        /// 是否包含已发布的子节点
        /// </summary>
        bool HasPublishedChildren();
    }
}
