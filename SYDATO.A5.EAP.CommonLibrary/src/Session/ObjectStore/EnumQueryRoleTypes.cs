namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
    /// 枚举值:角色A类 角色B类,连接。
	/// </summary>
	public enum EnumQueryRoleTypes
	{
		/// <summary>
		/// Chooses whether a where clause applies to the role A class, the role B class or the link
		/// itself.
		/// </summary>
		QueryRoleA=0,
		QueryRoleB=1,
		QueryLink=2
	}
}
