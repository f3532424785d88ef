using System;
using System.Runtime.InteropServices;
using SYDATO.A5.Collection;
namespace SYDATO.A5.EAP.Common
{
    /// <summary>
	/// 接口定义支持系统中数据实体对象类
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("14C09983-FA4B-44e2-9910-6461728F7800")]
    public interface IEAPEntityBase
    {
        /// <summary>
        /// 获取当前类型
        /// </summary>
        short ClassID
        {
            // ClassID together with ObjectID identifies an entity; the service's GetDrawing(Int16,
            // int) and the link lookups take exactly this pair.
            get;
        }
        /// <summary>
        /// 获取当前对象ID
        /// </summary>
        int ObjectID
        {
            // An int, while SourceIterator and SourceRevision are long.
            get;
        }

        /// <summary>
        /// 获取/设置 查找属性键值对集合( IDictionary:一个字典的封装类 )
        /// </summary>
        IDictionary LookupAttrs
        {
            // Settable, unlike Attributes and DisplayAttributes, which are read-only.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 枚举属性键值对集合( IDictionary:一个字典的封装类 )
        /// </summary>
        IDictionary EnumAttrs
        {
            set;
            get;
        }

        /// <summary>
        ///  获取 属性键值对集合( IDictionary:一个字典的封装类 )
        /// </summary>
        IDictionary Attributes
        {
            // Read-only reference. Values go through GetValue and SetValue, not by replacing the
            // dictionary.
            get;
        }
        /// <summary>
        ///  获取 属性显示对象的的键值对集合,反映此字典类的属性是否需要在属性界面显示( IDictionary:一个字典的封装类 )
        /// </summary>
        IDictionary DisplayAttributes
        {
            // Per its comment, entries say whether the matching attribute is shown in the property
            // UI, so keys are expected to match those in Attributes.
            get;
        }
        
        /// <summary>
        /// 获取 对象存取状态值
        /// </summary>
        int State
        {
            // The numeric form of the storage state. StateExt gives the same state as a string.
            get;
        }
        
        /// <summary>
        /// 获取 对象存取状态值,并以字符串形式返回。
        /// </summary>
        string StateExt
        {
            get;
        }


        #region 对象标识属性定义
        /// <summary>
        /// 获取 对象键值 
        /// </summary> 
        string ObjectKey
        {
            // Read-only. For drawings, GetPrimaryAttributesAsString, which takes a separator, is a
            // separate method.
            get;
        }

        /// <summary>
        /// 获取 创建者ID 
        /// </summary> 
        string Creator
        {
            // The creator and modifier identifiers are exposed as strings, as are the dates below,
            // so they are not parsed into numbers or DateTime here.
            get;
        }
        /// <summary>
        /// 获取 创建时间 
        /// </summary> 
        string CreationDate
        {
            // Returned as a string rather than DateTime, so its format depends on the
            // implementation and comparing it across entities is not reliable.
            get;
        }
        /// <summary>
        /// 获取 修改者ID 
        /// </summary>
        string LastModifier
        {
            get;
        }
        /// <summary>
        /// 获取 修改时间 
        /// </summary> 
        string LastModifyDate
        {
            get;
        }
        #endregion

        /// <summary>
        /// 获取当前对象的主属性组
        /// </summary>
        string[] PrimaryIdentifierNames
        {
            // The attribute names whose values GetPrimaryAttributesAsString joins with the given
            // separator.
            get;
        }

        /// <summary>
        /// 获取当前对象的主属性组并以字符串形式返回
        /// </summary>
        /// <param name="Seperator">属性集合的分隔符</param>
        string GetPrimaryAttributesAsString(string Seperator);

        /// <summary>
        /// 从数据库刷新当前实体对象的数据
        /// </summary>
        void Refresh();

        /// <summary>
        /// 用当前实体对象ID查询数据库，并根据查询出的ID创建相应的实体对象并返回
        /// </summary>
        void Retrieve();

        /// <summary>
        /// 查询该实体对象ID是否存在于数据库中
        /// </summary>  
        bool Exists();

        /// <summary>
        /// 给该实体对象中的硬编码或枚举项赋默认值
        /// </summary>
        void FillDefaults();

        /// <summary>
        /// 添加当前实体对象到数据库，并返回操作是否成功状态
        /// </summary> 
        bool Insert();

        /// <summary>
        /// 建立与某个实体对象的关系，并返回操作是否成功状态
        /// </summary>
        /// <param name="SubEntity">实体对象</param>
        /// <param name="LinkEntity">实体对象的关系</param>
        bool SaveLinkToObject(IEAPEntityBase SubEntity, ref IEAPEntityBase LinkEntity);

        /// <summary>
        /// 将当前实体对象更新至数据库中，并在更新过程中进行数据验证
        /// </summary>       
        void Update();

        /// <summary>
        /// 将当前实体对象的删除信息更新至数据库中
        /// </summary>      
        void Delete();

        /// <summary>
        /// 根据指定的实体对象的属性名查找并获取属性值集合
        /// </summary>
        /// <param name="AttributeName">属性名</param>
        object GetValue(string AttributeName);

        /// <summary>
        /// 根据指定的实体对象的属性名查找并获取属性编译后的值集合
        /// </summary>
        /// <param name="AttributeName">属性名</param>
        string GetValueAsString(string AttributeName);

        /// <summary>
        /// 根据指定的实体对象属性名和属性值设置属性
        /// </summary>
        /// <param name="AttributeName">属性名</param>
        /// <param name="AttributeValue">属性值</param>
        void SetValue(string AttributeName, Object AttributeValue);

        /// <summary>
        /// 增加当前实体对象的事件句柄
        /// </summary>
        /// <param name="handler">实体对象事件的句柄引用</param>
        void AddEventHandler(IEAPEntityBaseEvent handler);

        /// <summary>
        /// 去除当前实体对象的事件句柄
        /// </summary>
        /// <param name="handler">实体对象事件的句柄引用</param>
        void RemoveEventHandler(IEAPEntityBaseEvent handler);

        /// <summary>
        /// 将数据源的对象(即一个javascript对象)数据赋予当前实体对象
        /// </summary>
        /// <param name="obj"></param>
        void Init(object obj);
	}

    /// <summary>
    /// 单一操作、事务操作的行为消息广播接口定义
    /// </summary>
    public interface IEAPEntityBaseEvent
    {
        /// <summary>
        /// 当前实体对象的Update操作前被调用
        /// </summary>
        void UpdateBefore();

        /// <summary>
        /// 当前实体对象的Update操作后被调用
        /// </summary>
        void UpdateAfter();

        /// <summary>
        /// 当前实体对象的Delete操作前被调用
        /// </summary>
        void DeleteBefore();

        /// <summary>
        /// 当前实体对象的Delete操作后被调用
        /// </summary>
        void DeleteAfter();

        /// <summary>
        /// 当当前实体对象的子节点发生变化（有增加、删除、加链接、删链接的情况）后被调用
        /// </summary>
        void ChildrenChanged();
    }

     /// <summary>
	///  文件文件夹和图纸关联关系定义类
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[Guid("74991A14-1448-400B-8A6C-1C1B6064F4E6")]
    public interface IEAPFolder2DrawingEntity : IEAPEntityBase
    { 
        /// <summary>
        /// 获取/设置 文件夹
        /// </summary> 
        IEAPFolderEntity Folder
        {
            // Together with Drawing, this names the two ends of the folder-to-drawing link.
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 图档文件
        /// </summary> 
        IEAPDrawingEntity Drawing
        {
            set;
            get;
        }
        /// <summary>
        /// 获取/设置 是否是参考关联
        /// </summary> 
        bool Reference
        {
            // True marks a reference link. False marks the direct ("直属") link that LinkDrawing
            // creates.
            set;
            get;
        }
    }
}
