using System.Collections.Generic;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
    /// Session metadata root; SessionGlobal resolves classes by id or name and lookup classes by id
    /// through it.
    /// </summary>
    public interface IGalvazoMetaInfo
    {
		#region from IGalvazoMetaInfo
		/// <summary>
		/// 获取当前系统的所有超类（类和关系类）对象的集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> AllSuperClasses { get; }

		/// <summary>
		/// 获取当前系统中的所有公共类（类和关系类）对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> AllCommonSuperClasses { get; }

		/// <summary>
		/// 获取当前系统中的所有枚举类对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllLookUpClasses { get; }

		/// <summary>
		/// 获取当前系统中的所有公共枚举类对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllCommonLookUpClasses { get; }

		/// <summary>
		/// 获取当前系统中的所有关系类对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllRelationClasses { get; }

		/// <summary>
		/// 获取当前系统中的全部公共关系类对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllCommonRelationClasses { get; }

		/// <summary>
		/// 获取当前系统中的域对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoDomain> AllDomains { get; }

		/// <summary>
		/// 获取当前系统中的域名称集合。
		/// </summary>
		List<string> AllDomainNames { get; }

		/// <summary>
		/// 获取域中的类行为对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoBehavior> AllCommonClassBehaviors { get; }

		/// <summary>
		/// 获取域中的全部域行为对象集合。
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoBehavior> AllCommonDomainBehaviors { get; }
		#endregion

		#region 公共方法
		/// <summary>
		/// 通过类的ID值获取类的元数据对象。
		/// </summary>
		/// <param name="ClassId">类的ID值。</param>
		/// <returns>指定类的 MetadataClass 对象。</returns>
		IGalvazoClassBase GetClassByID(short ClassId);

		/// <summary>
		/// 根据两个类的OT ID 获取 类关系的元数据
		/// </summary>
		IGalvazoLinkClass GetLinkClass(short classAID, short classBID);

		/// <summary>
		/// 根据枚举ID值获取枚举类的元数据。
		/// </summary>
		/// <param name="ClassId">枚举类的ID值</param>
		/// <returns>指定枚举类的 具体类包括 MetadataEnumType 对象。</returns>
		IGalvazoLookUpClass GetLookUpClassByID(short ClassId);

		/// <summary>
		/// 根据类名字获取类的元数据。
		/// </summary>
		/// <param name="ClassName">类的名称。</param>
		/// <returns>指定类的 具体类包括 MetadataClass 或 MetadataRelationType 对象。</returns>
		IGalvazoClassBase GetClassByName(string ClassName);

		/// <summary>
		/// 根据数据表的表名获取类的元数据对象
		/// </summary>
		/// <param name="TableName">数据表的表名</param>
		/// <returns>指定数据表对应的具体类包括 MetadataClass 或 MetadataRelationType 对象。</returns>
		IGalvazoClassBase GetClassByTableName(string TableName);

		/// <summary>
		/// 通过域的名字获取域的元数据对象。
		/// </summary>
		/// <param name="DomainName">域的名称。</param>
		/// <returns>指定域的 MetadataDomain 对象。</returns>
		IGalvazoDomain GetDomainByName(string DomainName);

		/// <summary>
		/// 通过域的外部名字获取域的元数据对象。
		/// 当系统内存在相同名称的域时，则返回多个域对象。
		/// </summary>
		/// <param name="DomainExtName">域的外部名称</param>
		/// <returns>指定外部名称域的 MetadataDomain 对象集合。</returns>
		IGalvazoDomain GetDomainsByExtName(string DomainExtName);
      
		/// <summary>
		/// 通过类的内部类名获取指定类的元数据对象
		/// </summary>
		/// <param name="className">类名或域名</param>
		/// <returns>指定类的MetadataClass对象</returns>
		IGalvazoLookUpClass GetLookUpClassByName(string className);
		#endregion

	}
}
