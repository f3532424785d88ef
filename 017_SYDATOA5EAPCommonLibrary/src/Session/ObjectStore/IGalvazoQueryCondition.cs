/*
 * Describes what a query selects: the queried class ID, a start object, the where clauses added so
 * far, the attributes to return, and one sort attribute with its direction.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;


namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoQueryCondition
    {
        short QueriedClassID
        {
            get;
            set;
        }

        IGalvazoObject StartObject
        {
            get;
            set;
        }

        /// <summary>
        /// Clauses accumulate one per call; GetWheresCount and GetWheresToString report on the
        /// clauses added so far.
        /// </summary>
        void AddWhere(IGalvazoQueryWhere QueryWhere);

        string GetWheresToString();

        int GetWheresCount();

        List<IGalvazoClassAttribute> QueriedPropertyList
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the direction used for PropertyBySort.
        /// </summary>
        bool SortPropertyByDescend
        {
            get;
            set;
        }
        
        IGalvazoClassAttribute PropertyBySort
        {
            get;
            set;
        }

        // 用于查询时更灵活的Select语句 格式:(TABLE1.COL1, TABLE2.COL1...)
        string Select
        {
            get;
            set;
        }
    }
}
