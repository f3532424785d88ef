/*
 * Extends the class metadata wrapper for lookup classes, whose values are loaded from the COM
 * lookup interface and can be found by ID or by description. LookUpValues builds its collection
 * once, keyed by value ID, and both GetValue overloads read through it, so the first call of
 * either triggers the load. AddValue works directly on the lookup class's table with SQL and
 * inserts a row only when no existing Lookup entry matches. It does not update the cached value
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SYDATO.A5.EAP.CommonLibrary.Session;
using Interop.EAPLib;

namespace SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement
{
    /// <summary>
    /// 查询类元模型的接口实现
    /// </summary>
    class GalvazoLookUpClass : GalvazoClass, IGalvazoLookUpClass
    {
        #region//接口实现

        /// <summary>
        /// 成员元模型的接口
        /// </summary>
        private ICxMetaElement mMetaElement = null;
        /// <summary>
        /// 类元模型的接口
        /// </summary>
        private ICxMetaLookup mMetaLookup = null;
        /// <summary>
        /// 查询类值列表
        /// </summary>
        private GalvazoReadOnlyCollection<IGalvazoLookUpValue> mValues = null;
        /// <summary>
        /// 类名
        /// </summary>
        private System.String mClassName = System.String.Empty;
        /// <summary>
        /// 类的外部名
        /// </summary>
        private System.String mByName = System.String.Empty;
        /// <summary>
        /// 类的描述
        /// </summary>
        private System.String mDesc = System.String.Empty;
        /// <summary>
        /// 表名
        /// </summary>
        private System.String mTableName = System.String.Empty;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_metaEle">类元模型的接口</param>
        public GalvazoLookUpClass(ICxMetaElement _metaEle)
            : base(_metaEle)
        {
            // Both constructors cast one COM object to its element, class and lookup views. If the
            // lookup cast fails, LookUpValues returns null.
            this.mMetaElement = _metaEle;
            this.mMetaClass = this.mMetaElement as ICxMetaClass;
            this.mMetaLookup = this.mMetaElement as ICxMetaLookup;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_metaCls">类的元模型接口</param>
        public GalvazoLookUpClass(ICxMetaClass _metaCls)
            : base(_metaCls)
        {
            mMetaClass = _metaCls;
            mMetaElement = mMetaClass as ICxMetaElement;
            mMetaLookup = mMetaClass as ICxMetaLookup;
        }
        /// <summary>
        /// 查询类值集合
        /// </summary>
        public IGalvazoReadOnlyCollection<IGalvazoLookUpValue> LookUpValues
        {
            get
            {
                if (this.mValues == null && this.mMetaLookup != null)
                {
                    // The collection is assigned before the COM call, so a null value array caches
                    // an empty collection, and the load is not repeated.
                    this.mValues = new GalvazoReadOnlyCollection<IGalvazoLookUpValue>();
                    System.Object tempArray = this.mMetaLookup.get_all_lookup_values();
                    if (tempArray != null)
                    {
                        foreach (System.Object obj in tempArray as System.Object[])
                        {
                            ICxMetaLookupItem nVal = obj as ICxMetaLookupItem;
                            if (nVal == null)
                            {
                                continue;
                            }

                            // Each value wrapper keeps a reference to this class. Items that are
                            // not lookup items were already skipped above, and ContainsValue drops
                            // a wrapper that was already added.
                            IGalvazoLookUpValue newValue = new GalvazoLookupValue(nVal, this);
                            if (newValue != null && !this.mValues.ContainsValue(newValue))
                            {
                                this.mValues.Add(newValue.ID, newValue);
                            }
                        }
                    }
                }

                return this.mValues; 
            }
        }
        /// <summary>
        /// 根据ID获取查询类值
        /// </summary>
        /// <param name="lookupID">查询类值的ID</param>
        /// <returns>查询类值</returns>
        public IGalvazoLookUpValue GetValue(System.Int32 lookupID)
        {
            // Looks the value up by its ID key, loading the values first if this is the first use.
            return this.LookUpValues.GetItemByKey(lookupID);
        }
        /// <summary>
        /// 根据描述获取查询类值
        /// </summary>
        /// <param name="lookupName">查询类值的描述</param>
        /// <returns>查询类值</returns>
        public IGalvazoLookUpValue GetValue(System.String lookupName)
        {
            // Description must equal lookupName exactly, using an ordinal, case-sensitive
            // comparison. The first match in collection order is returned, or null when nothing
            // matches.
            IEnumerable<IGalvazoLookUpValue> coll =
                this.LookUpValues.Where(e => e.Description.Equals(lookupName));
            if (coll.Count() > 0) return coll.First();
            return null; 
        }
        /// <summary>
        /// 增加查询类的值
        /// </summary>
        /// <param name="value">查询类值</param>
        public void AddValue(System.String value)
        {
            // Doubling single quotes keeps the value inside its SQL string literal, for example
            // it's becomes it''s. A null value is treated as empty.
            System.String escapedValue = (value ?? System.String.Empty).Replace("'", "''");
            // LIKE with no wildcards acts as an equality test, but a % or _ in the value is
            // matched as a pattern. If any row matches, the method returns without inserting.
            System.String sql = System.String.Format("Select * from {0} where Lookup like '{1}'", this.TableName, escapedValue);
            Session.ObjectStore.Implement.SQLQuery _query = new SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement.SQLQuery(sql);
            _query.Query();
            if (_query.Count > 0)
                return;
            sql = System.String.Format("Select max(Obj_id) as MaxId from {0}", this.TableName);
            _query = new Session.ObjectStore.Implement.SQLQuery(sql);
            _query.Query();
            // The new Obj_id is the largest id in use plus one, e.g. ids 1 and 5 give 6; an empty
            // table gives 1.
            System.Int32 maxId;
            // When MaxId cannot be parsed as a number, TryParse sets maxId to 0, which is how an
            // empty table leads to an id of 1.
            System.Int32.TryParse(_query.GetValueAsString("MaxId"), out maxId);
            // The new row gets this class's ClassId. The cached LookUpValues collection is not
            // refreshed, so a list that is already loaded does not show the new value.
            sql = System.String.Format("Insert Into {0} (Obj_id,Class_id, Lookup) values ({1},{2},'{3}')", this.TableName, maxId + 1, this.ClassId, escapedValue);
            _query = new Session.ObjectStore.Implement.SQLQuery(sql);
            _query.Query();
        }
        #endregion
    }
}
