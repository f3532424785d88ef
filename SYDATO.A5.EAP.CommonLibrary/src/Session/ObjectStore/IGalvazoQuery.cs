/*
 * A query: set its condition, call Run, then read QueryResult in batches or all at once.
 */
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
	/// <summary>
	/// 描在指定的环境下建立查询的返回值。
	/// </summary>
	public interface IGalvazoQuery
	{
		IGalvazoQueryCondition QueryCondition{get;}

		bool Run();

		IGalvazoQueryResult QueryResult{ get;}
	}
}
