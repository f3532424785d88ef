/*
 * One where clause. It compares a property of role A, role B or the link with one value, or with
 * two for Between, and joins the previous clause with And or Or.
 */
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义查询的Where子句。
    /// </summary>
	public interface IGalvazoQueryWhere
	{
		EnumQueryRoleTypes QueryRoleType{ get; set;}

		string PropertyName{ get; set;}

		EnumWhereOperatorTypes OperatorType{ get; set;}

		object OperatorValue{ get; set;}

		object OperatorValueExt{ get; set;}

		EnumLogicSymbol RelationPreWhereLogic{ get; set;}

		short LeftSplitterNumber{ get; set;}

		short RightSplitterNumber{ get; set;}

		string ClassName{ get; set;}
	}
}
