namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// 枚举值:大于,小于,大于等于,小于等于。
	/// </summary>
	public enum EnumWhereOperatorTypes
	{
		OP_Great=0,
		OP_Lesser=1,
		OP_GreatAndEqual=2,
		OP_LesserAndEqual=3,
		OP_Equal=4,
		OP_NotEqual=5,
		/// <summary>
		/// Between needs two bounds; IGalvazoQueryWhere has OperatorValueExt beside OperatorValue to
		/// hold the second one.
		/// </summary>
		OP_Between=6,
		OP_Contain=7,
		OP_NotContain=8,
		OP_PreContain=9,
		OP_PostContain=10
	}
}
