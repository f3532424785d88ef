namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// Metadata of one class attribute, read-only, with the raw COM property exposed through
	/// RawMetaProperty.
	/// </summary>
	public interface IGalvazoClassAttribute
	{
        /// <summary>
        /// 获取属性的数据类型
        /// </summary>
        /// <value>属性的数据类型</value>
        EnumMetaDataTypes AttributeType { get;}

        /// <summary>
        /// 获取属性的默认值
        /// </summary>
        /// <value>属性的默认值</value>
        object DefaultValue { get;}

        /// <summary>
        /// 获取属性的外部名称
        /// </summary>
        /// <value>属性的外部名称</value>
        string ExternalName { get;}

		/// <summary>
		/// 获取属性的相关解释描述
		/// </summary>
		/// <value>属性的相关解释描述</value>
		string Description { get; }

		/// <summary>
        /// 标识属性是否必填
        /// </summary>
        /// <value>是否必填</value>
        bool Mandatory { get;}

        /// <summary>
        /// 获取属性的内部名称
        /// </summary>
        /// <value>属性的内部名称</value>
        string Name { get;}

        /// <summary>
        /// 标识属性是否为联机检索属性
        /// </summary>
        /// <value>联机检索属性</value>
        bool Obligatory { get;}

        /// <summary>
        /// 标识属性是否为只读
        /// </summary>
        /// <value>是否为只读</value>
        bool ReadOnly { get;}
 
        /// <summary>
        /// 属性对应的LookUp
        /// </summary>
        /// <value>属性对应的LookUp的OT名字</value>
        short ReferencedClassId { get;}

        /// <summary>
        /// 标识属性是否为系统级属性
        /// </summary>
        /// <value>是否为系统属性</value>
        bool Service { get;}

        /// <summary>
        /// 获取属性的长度
        /// </summary>
        /// <value>属性长度</value>
        short Size { get;}

		//返回真，支持先本Class中查寻属性，再在枚举表中找。

		/// <summary>
		/// 判断一个属性是否为枚举属性
		/// </summary>
		bool IsLookUp { get;}
        /// <summary>
        /// 获取枚举属性的内容
        /// </summary>
        string[] EnumValues { get;}
        /// <summary>
        /// 如果是枚举属性，则这个就是枚举属性的类型.
        /// </summary>
        IGalvazoClass ReferencedClass{ get;}
		/// <summary>
		/// 获取当前对象所在元数据的父级元数据
		/// </summary>
        IGalvazoClass ParentMetaClass{get;}


		//来自OTL的元数据的属性
		/// <summary>
		/// 属性是否为主标识
		/// </summary>
		bool IsInPrimaryIdentifier { get; }
		/// <summary>
		/// 如果属性为枚举类属性的话，则将返回这个枚举类
		/// </summary>
		IGalvazoLookUpClass LookupClass { get; }
		/// <summary>
		/// 获得ICxMetaProperty这个接口
		/// </summary>
        Interop.EAPLib.ICxMetaProperty RawMetaProperty{get;}

        /// <summary>
        /// Display order from the client's attribute settings; 0 when none is set.
        /// </summary>
        int ExIndex { get; }

        /// <summary>The attribute is shown in the lists (its extension configuration may hide it).</summary>
        bool ExVisible { get; }
	}
}
