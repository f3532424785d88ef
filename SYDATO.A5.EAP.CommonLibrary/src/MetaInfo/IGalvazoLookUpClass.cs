namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
	/// <summary>
	/// 枚举类的元数据
	/// </summary>
	public interface IGalvazoLookUpClass
	{
		#region 公共属性
		/// <summary>
		/// 获取枚举类的ID值
		/// </summary>
		/// <value>枚举类的ID值</value>
		short ClassId { get;}

		/// <summary>
		/// 获取枚举类的名称
		/// </summary>
		/// <value>枚举类的名称</value>
		string ClassName { get;}

		/// <summary>
		/// 获取枚举类的为用户显示的名称
		/// </summary>
		/// <value>枚举类为用户显示的名称</value>
		string ExternalName { get;}

		/// <summary>
		/// 获取枚举类的相关说明解释
		/// </summary>
		/// <value>枚举类的相关说明解释</value>
		string Description { get;}

		/// <summary>
		/// 获取枚举类的数据表名称
		/// </summary>
		/// <value>枚举类的数据表名称</value>
		string TableName { get;}

		/// <summary>
		/// 获取枚举类是属性的属性值对象集合对象
		/// </summary>
		/// <value>类是属性的属性值集合</value>
		IGalvazoReadOnlyCollection<IGalvazoLookUpValue> LookUpValues { get; }

        #endregion

		#region 公共方法
		/// <summary>
		/// 由id获得CaxLookupValue
		/// </summary>
		/// <param name="lookupID"></param>
		/// <returns></returns>
		 IGalvazoLookUpValue GetValue(int lookupID);

		/// <summary>
		/// 由名称获得CaxLookupValue
		/// </summary>
		IGalvazoLookUpValue GetValue(string lookupName);

        #endregion    
	}
}
