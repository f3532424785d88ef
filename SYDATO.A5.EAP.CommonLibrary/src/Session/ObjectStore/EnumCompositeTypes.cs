namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Direction of a link as reported by IGalvazoCompositeObject.CompositeType.
	/// </summary>
	public enum EnumCompositeTypes
	{
		RoleAToRoleB = 0,
		RoleBToRoleA = 1,
		NonDirectional = 2
	}
}
