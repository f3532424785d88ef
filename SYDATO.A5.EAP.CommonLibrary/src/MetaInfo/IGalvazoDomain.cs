namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 域(Domain)的元数据
	/// </summary>
	public interface IGalvazoDomain
	{
		#region 公共属性

		/// <summary>
		/// 获取域的名字
		/// </summary>
		/// <value>域类的名字</value>
		string Name { get; }

		/// <summary>
		/// 获取域的为用户显示名字
		/// </summary>
		/// <value>域为用户显示的名字</value>
		string ExternalName { get; }

		/// <summary>
		/// 获取域的相关说明解释
		/// </summary>
		/// <value>域的相关说明解释</value>
		string Description { get; }

		/// <summary>
		/// 获取标识是否为需要关系授权的域
		/// 域有关系授权时，当访问其内的可关联类起访问关系授权
		/// </summary>
		/// <value>true 表示需要关系授权， false表示不需要关系授权</value>
		bool RelationLicense { get; }
        
		/// <summary>
		/// 获取标识是否为需要关系授权的域
        /// 域有关系授权时，当访问其内的可关联类的关系授权
        /// </summary>
        /// <value>true 表示需要关系授权， false表示不需要关系授权</value>
        bool IsInner{ get;}

		/// <summary>
		/// 获取域对应的依赖域集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoDomain> ReliantDomains { get; }

        /// <summary>
        /// 获取域对应的排斥域集合
        /// </summary>
        IGalvazoReadOnlyCollection<IGalvazoDomain> RepulsiveDomains { get; }

		/// <summary>
		/// 获取域对应的元数据行为集合对象
		/// </summary>
		/// <value>域对应的行为集合</value>
		IGalvazoReadOnlyCollection<IGalvazoBehavior> AllClassBehaviors { get; }

		/// <summary>
		/// 获取域对应的域行为集合对象
		/// </summary>
		/// <value>域对应的行为集合</value>
		IGalvazoReadOnlyCollection<IGalvazoBehavior> AllDomainBehaviors { get; }

		/// <summary>
		/// 获取域对应的类的集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoClass> AllSuperClasses { get; }

		/// <summary>
		/// 获取域对应的关系类的集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLinkClass> AllRelationClasses { get; }

		/// <summary>
		/// 获取域对应的枚举类的集合
		/// </summary>
		IGalvazoReadOnlyCollection<IGalvazoLookUpClass> AllLookUpClasses { get; }

		#endregion
	}
}
