/*
 * Holds a read-only condition that is configured before Run, and a read-only result that is read
 * after Run reports success.
 */
namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoQuery
    {
        IGalvazoQueryCondition QueryCondition
        {
            get;
        }

        /// <summary>
        /// 执行查询，并将各性查询结果保存在QueryResult属性中。
        /// </summary>
        /// <returns></returns>
        bool Run();

        IGalvazoQueryResult QueryResult
        {
            get;
        }
    }
}
