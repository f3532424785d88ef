namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 关系类的元数据
	/// </summary>
	public interface IGalvazoLinkClass : IGalvazoClassBase
	{
	    #region 公共属性
		/// <summary>
		/// 获取关系类A角色类的元数据
		/// </summary>
		/// <value>关系类A角色类的元数据</value>
		IGalvazoClass ClassA { get; }

		/// <summary>
		/// 获取关系类A角色类的名称
		/// </summary>
		/// <value>关系类A角色名</value>
		string RoleAName { get; }

		/// <summary>
		/// 获取关系类A角色类的为用户显示名
		/// </summary>
		/// <value>关系类A角色为用户显示名</value>
		string RoleAExtName { get; }

		/// <summary>
		/// 获取关系类B角色类的元数据
		/// </summary>
		/// <value>关系类B角色类的元数据</value>
		IGalvazoClass ClassB { get; }

		/// <summary>
		/// 获取关系类B角色类的名称
		/// </summary>
		/// <value>关系类B角色名</value>
		string RoleBName { get; }

		/// <summary>
		/// 获取关系类B角色类的为用户显示名
		/// </summary>
		/// <value>关系类B角色为用户显示名</value>
		string RoleBExtName { get; }

		/// <summary>
		/// 标识是否只有父类链转关系或子类从父类转继承关系
		/// </summary>
		/// <value>如果为true表示只有父类链转关系或子类从父类转继承关系，false反之。</value>
		bool ChildrenInherit{ get;}

		/// <summary>
		/// 标识所创建的关系类是否只针对指定的两个类及他们的准确类生效
		/// </summary>
		/// <value>如果为true表示只有父类链转关系或子类从父类转继承关系，false反之。</value>
        bool ApplyToChildren { get ; }

        #endregion
	}
}
