using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;
using SYDATO.A5.EAP.CommonLibrary.Session;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    /// <summary>
    /// 直接面向CAX对象定义查询的条件。
    /// </summary>
	public interface IGalvazoQueryCondition
	{
        /// <summary>
        /// 查询结果类型
        /// </summary>
		short QueriedClassID{ get; set; }

        /// <summary>
        /// 查询语言中的笛卡尔算子，以特定对象为查询指定初始对象
        /// </summary>
		IGalvazoObject StartObject{ get; set; }

        /// <summary>
        /// 查询的WHERE语句
        /// </summary>
        /// <param name="QueryWhere"></param>
		void AddWhere(IGalvazoQueryWhere QueryWhere);

        /// <summary>
        /// 返回查询中所有的where语句
        /// </summary>
        /// <returns></returns>
		string GetWheresToString();

        /// <summary>
        /// 获取IGalvazoQueryWhere集合部分数目
        /// </summary>
        /// <returns></returns>
		int GetWheresCount();

        /// <summary>
        /// 查询将得到的属性列表
        /// </summary>
        List<IGalvazoClassAttribute> QueriedPropertyList{ get; set;}


        /// <summary>
        /// 根据选择对象进行排序，一次仅仅一个。
        ///　注，此方法是单值属性的排序，如果是多值属性会出错.
        ///　如果发生多个排序方法，请按顺序非进行，后排序得函数被优先执行。
        /// </summary>
        bool SortPropertyByDescend{ get; set;}

        /// <summary>
        /// The single sort key, paired with SortPropertyByDescend. As the summary above says, only
        /// single-value attributes can be sorted.
        /// </summary>
        IGalvazoClassAttribute PropertyBySort{ get; set;}

        /// <summary>
        /// 设置属性（通过属性名直接访问数据库字段（多值属性为表名+group by+属性名））
        /// </summary>
        string Select { get; set; }
    }
}
