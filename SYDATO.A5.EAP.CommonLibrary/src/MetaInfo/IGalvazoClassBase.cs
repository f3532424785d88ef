namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 类（Class）的元数据
	/// </summary>
	public interface IGalvazoClassBase
	{
		#region 公共属性
		/// <summary>
		/// 获取类的ID值
		/// </summary>
		/// <value>类的ID值</value>
		short ClassId { get;}

		/// <summary>
		/// 获取类的名称
		/// </summary>
		/// <value>类的名称</value>
		string ClassName { get;}

		/// <summary>
		/// 获取类的为用户显示的名称
		/// </summary>
		/// <value>类为用户显示的名称</value>
		string ExternalName { get;}

		/// <summary>
		/// 获取类的相关说明解释
		/// </summary>
		/// <value>类的相关说明解释</value>
		string Description { get;}

		/// <summary>
		/// 获取类的数据表名称
		/// </summary>
		/// <value>类的数据表名称</value>
		string TableName { get;}

		/// <summary>
		/// 获取类是主标识属性集合对象
		/// </summary>
		/// <value>类是主标识的属性集合</value>
		IGalvazoReadOnlyCollection<IGalvazoClassAttribute> PrimaryIdentifier { get;}

		/// <summary>
		/// 获取类是默认显示属性集合对象
		/// </summary>
		/// <value>类是默认显示的属性集合</value>
		IGalvazoReadOnlyCollection<IGalvazoClassAttribute> DefaultDisplayAttributes { get;}

		/// <summary>
		/// 获取类是全部属性集合对象
		/// </summary>
		/// <value>类是全部属性集合</value>
		IGalvazoReadOnlyCollection<IGalvazoClassAttribute> Attributes { get;}
        
		/// <summary>
		/// 获取类是否存在标识属性
		/// </summary>
		/// <value>类时存在标识属性</value>
		bool ExistIdentifier { get;}
        
		/// <summary>
		/// 获取类的类型
		/// </summary>
		/// <value>类是normal、knowledge、lookup、supertype、relation中的一种</value>
		EnumClassTypes ClassType { get;}

		/// <summary>
		/// 获取类关联的全部元数据行为对象
		/// </summary>
		/// <value>参考类的行为集合对象</value>
		IGalvazoReadOnlyCollection<IGalvazoBehavior> RefClassBehaviors{get;}

        /// <summary>
        /// 文档类型
        /// </summary>
        /// <value>文档类型  主对象、修订对象、迭代对象、所有文档</value>
        EnumDocumentType DocumentType { get; }

        /// <summary>
        /// 判断所代表的类是否为主对象类型
        /// </summary>
        bool IsMaster { get; }

        /// <summary>
        /// The link classes whose end A is this class or one of its parents.
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoLinkClass> ChildLinks { get; }

		#endregion

		#region 公共方法

		/// <summary>
		/// 判断属性是否存在
		/// </summary>
		bool AttributeExists(string AttributeName);

		/// <summary>
		/// 获取属性对象
		/// </summary>
		IGalvazoClassAttribute GetAttribute(string AttributeName);
		#endregion
	}
}
