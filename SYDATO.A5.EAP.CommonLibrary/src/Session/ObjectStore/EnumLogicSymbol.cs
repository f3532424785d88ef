namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// How a where clause joins the clause before it, through IGalvazoQueryWhere.RelationPreWhereLogic.
	/// </summary>
	public enum EnumLogicSymbol
	{
		LogicAnd=0,
		LogicOr=1
	}
}
