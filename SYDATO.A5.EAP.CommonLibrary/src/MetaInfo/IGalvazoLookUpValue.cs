namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo
{
    /// <summary>
	/// 枚举属性值类
	/// </summary>
	public interface IGalvazoLookUpValue
	{
		/// <summary>
		/// 获取枚举类属性ID值
		/// </summary>
		int ID { get;}

		/// <summary>
		/// 获取枚举类属性内部名称
		/// </summary>
		string Name { get;}

		/// <summary>
		///获取枚举类属性为用户显示的名称
		/// </summary>
		string Description { get;}

        /// <summary>
        /// Gets an image of the lookup value.
        /// </summary>
        string Image { get;}

        /// <summary>
        /// Back reference from a value to the lookup class that owns it.
        /// </summary>
        IGalvazoLookUpClass OwnerLookUpClass { get; }
	}
}
