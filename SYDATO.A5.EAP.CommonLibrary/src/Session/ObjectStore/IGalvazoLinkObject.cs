using SYDATO.A5.EAP.CommonLibrary.MetaInfo;


namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// Each role is identified by a short class id and an int object id, the same pair used by
	/// IGalvazoObjectBase.
	/// </summary>
	public interface IGalvazoLinkObject:IGalvazoObjectBase
	{
		short RoleAClassID { get; }
		
		int RoleAObjectID{ get; }

		IGalvazoObject RoleAObject{ get; set;}

		short RoleBClassID{ get; }

		int RoleBObjectID{ get;}

		IGalvazoObject RoleBObject{ get;set;}

		IGalvazoLinkClass RefLinkClass{ get; }
	}
}
