namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 定义从查询中检索结果集的属性和方法
    /// </summary>
	public interface IGalvazoQueryResult
	{
        /// <summary>
        /// 结果集中共有几个
        /// </summary>
        int Count{ get;}

        /// <summary>
        /// 已经检索的结果集数目
        /// </summary>
        int GottenCount{ get;}

        /// <summary>
        /// 已经检索的结果集的集合词典
        /// </summary>
        /// <remarks>(address of element)query by order</remarks>
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GottenObjectBases{get;}

        /// <summary>
        /// 获取指定个数的下一个批检索结果
        /// </summary>
        /// <param name="GetCount"></param>
        /// <returns></returns>
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetNextObjectBases(int GetCount);

        /// <summary>
        /// 获取所有的检索结果
        /// </summary>
        /// <returns></returns>
        IGalvazoReadOnlyCollection<IGalvazoObjectBase> GetAllObjectBases();
	}
}
