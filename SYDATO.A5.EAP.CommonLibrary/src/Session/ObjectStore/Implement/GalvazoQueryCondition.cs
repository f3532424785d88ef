/*
 * Builds the native query condition and native result configuration that GalvazoQuery hands to the
 * native engine. Most setters store the value in a managed field, which the getter returns, and
 * also write it to one of the two native objects, so the native side follows the last assignment.
 * The SQL-text constructors parse the text with GalvazoEAPHelper, set Select from the selected
 * part, and turn each where excerpt, in parsed order, into a where clause created by the current
 * session's object store. Select and QueriedClassID both write the native queried class name, so
 * whichever is assigned last decides the class queried.
 */
using System.Collections.Generic;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo.Implement;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    public class GalvazoQueryCondition : IGalvazoQueryCondition
    {
        Interop.EAPLib.CxCslQueryCondition mRawQueryCondition = null;
        Interop.EAPLib.CxCslQueryResultConfiguration mRawQueryResultConfiguration = null;

        #region IGalvazoQueryCondition 成员
        short mQueriedClassID = 0;
        IGalvazoObject mStartObject = null;
        List<IGalvazoClassAttribute> mQueriedPropertyList = new List<IGalvazoClassAttribute>();
        bool mSortPropertyByDescend = false;
        IGalvazoClassAttribute mPropertyBySort = null;

        public GalvazoQueryCondition()
        {
            mRawQueryCondition = new Interop.EAPLib.CxCslQueryCondition();
            mRawQueryResultConfiguration = new Interop.EAPLib.CxCslQueryResultConfiguration();

            // Matches the default of mSortPropertyByDescend, which is false, so the managed and
            // native sort settings agree before any setter runs.
            mRawQueryResultConfiguration.sort_mode = Interop.EAPLib.SORTMODE.SORT_ASCEND;
        }
        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="sqlexpress">sql查询语句，例如：Select partno,partname,fileno From engpartmst
        /// where engpartmst.partno like '00-205%' order by engpartmst.creatdate DESC；</param>
        public GalvazoQueryCondition(string sqlexpress)
            : this()
        {
            string selectString;
            List<WhereExcerpt> whereExerpt;
            var helper = new GalvazoEAPHelper();
            helper.AnalyzeSQLString(sqlexpress, out selectString, out whereExerpt);
            // When parsing yields no select part or no where excerpts, nothing is set and the
            // condition stays empty.
            if (!string.IsNullOrEmpty(selectString) && whereExerpt.Count > 0)
            {

                int i = 0;
                Select = selectString;
                foreach (var rexcerpt in whereExerpt)
                {

                    // Needs an engine with a current session, because each where clause is created
                    // through that session's object store.
                    IGalvazoQueryWhere queryWhere = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryWhere();
                    // Splitter counts are narrowed to short by a plain cast.
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    queryWhere.RightSplitterNumber = (short)rexcerpt.RightSplitterNum;
                    queryWhere.PropertyName = rexcerpt.Field;
                    queryWhere.OperatorType = rexcerpt.Operation;
                    queryWhere.OperatorValue = rexcerpt.ValueLeft;
                    queryWhere.OperatorValueExt = rexcerpt.ValueRight;
                    // Only excerpts before the last get their join assigned. With three excerpts,
                    // i is 0 and then 1 for the first two, both below 2, and 2 for the third, so
                    // the third clause keeps its default join.
                    if (i++ < whereExerpt.Count - 1)
                    {
                        queryWhere.RelationPreWhereLogic = rexcerpt.Join;
                    }
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    AddWhere(queryWhere);
                }
            }
        }

        public GalvazoQueryCondition(List<string> sqlexpress)
            : this()
        {
            string selectString;
            List<WhereExcerpt> whereExerpt;
            var helper = new GalvazoEAPHelper();
            helper.AnalyzeSQLString(sqlexpress, out selectString, out whereExerpt);
            if (!string.IsNullOrEmpty(selectString) && whereExerpt.Count > 0)
            {

                int i = 0;
                Select = selectString;
                foreach (var rexcerpt in whereExerpt)
                {

                    IGalvazoQueryWhere queryWhere = EAPLibEngine.Instance.CurSession.ObjectStore.NewQueryWhere();
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    queryWhere.RightSplitterNumber = (short)rexcerpt.RightSplitterNum;
                    // Unlike the single-string constructor, a filetypeno excerpt is always
                    // compared for equality, whatever operator was parsed; its ValueLeft is still
                    // used as the value.
                    if (rexcerpt.Field == "filetypeno")
                    {
                        queryWhere.PropertyName = rexcerpt.Field;
                        queryWhere.OperatorType = EnumWhereOperatorTypes.OP_Equal;
                        queryWhere.OperatorValue = rexcerpt.ValueLeft;

                    }
                    else
                    {
                        queryWhere.PropertyName = rexcerpt.Field;
                        queryWhere.OperatorType = rexcerpt.Operation;
                        queryWhere.OperatorValue = rexcerpt.ValueLeft;

                    }

                    queryWhere.OperatorValueExt = rexcerpt.ValueRight;
                    if (i++ < whereExerpt.Count - 1)
                    {
                        queryWhere.RelationPreWhereLogic = rexcerpt.Join;
                    }
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    queryWhere.LeftSplitterNumber = (short)rexcerpt.LeftSplitterNum;
                    AddWhere(queryWhere);
                }
            }
        }
        /// <summary>
        /// The native objects are exposed so GalvazoQuery can hand them to the native query.
        /// </summary>
        public Interop.EAPLib.CxCslQueryCondition RawQueryCondition
        {
            get
            {
                return mRawQueryCondition;
            }
        }

        public Interop.EAPLib.CxCslQueryResultConfiguration RawQueryResultConfiguration
        {
            get
            {
                return mRawQueryResultConfiguration;
            }

        }

        public short QueriedClassID
        {
            get
            {
                return mQueriedClassID;
            }

            set
            {
                mQueriedClassID = value;
                // Looks up the class by ID; when no class is found, the ID is still stored but the
                // native queried class name keeps its earlier value.
                IGalvazoClassBase classBase = SessionGlobal.GetClassByID(mQueriedClassID);
                if (classBase != null)
                {
                    mRawQueryCondition.queried_class_name = classBase.ClassName;
                }
            }
        }

        public IGalvazoObject StartObject
        {
            get
            {
                return mStartObject;
            }

            set
            {
                mStartObject = value;

            }
        }

        /// <summary>
        /// Only GalvazoQueryWhere instances can be added, since the native clause is taken from that
        /// type.
        /// </summary>
        public void AddWhere(IGalvazoQueryWhere QueryWhere)
        {
            // The clause is held only by the native condition; GetWheresCount and
            // GetWheresToString read back from it.
            mRawQueryCondition.add_condition_item((QueryWhere as GalvazoQueryWhere).RawQueryWhere);
        }

        public string GetWheresToString()
        {
            return mRawQueryCondition.get_condition_string();
        }

        public int GetWheresCount()
        {
            return (int)mRawQueryCondition.get_condition_item_count();
        }

        /// <summary>
        /// The getter returns the list itself, so items added to it later do not reach the native
        /// configuration; only assigning a list sends it.
        /// </summary>
        public List<IGalvazoClassAttribute> QueriedPropertyList
        {
            get
            {
                return mQueriedPropertyList;
            }
            set
            {
                mQueriedPropertyList = value;
                // An empty list sends an empty array, and assigning null throws when Count is
                // read.
                object[] array = new object[mQueriedPropertyList.Count];
                int index = 0;
                // Each entry must be a GalvazoClassAttribute, as the foreach casts it.
                foreach (GalvazoClassAttribute queriedProperty in mQueriedPropertyList)
                {
                    array[index++] = queriedProperty.RawClassAttribute;
                }
                // The native call takes its argument by ref as object, so the array is held in an
                // object variable first.
                object arrayAfer = array;
                mRawQueryResultConfiguration.set_queried_property_list(ref arrayAfer);
            }
        }

        public bool SortPropertyByDescend
        {
            get
            {
                return mSortPropertyByDescend;
            }
            set
            {
                mSortPropertyByDescend = value;
                // False selects ascending order and true selects descending.
                if (!mSortPropertyByDescend)
                {
                    mRawQueryResultConfiguration.sort_mode = Interop.EAPLib.SORTMODE.SORT_ASCEND;
                }
                else
                {
                    mRawQueryResultConfiguration.sort_mode = Interop.EAPLib.SORTMODE.SORT_DESCEND;
                }
            }
        }

        public IGalvazoClassAttribute PropertyBySort
        {
            get
            {
                return mPropertyBySort;
            }
            set
            {
                mPropertyBySort = value;
                // Null clears the native sort property; otherwise a new native linked property is
                // built that carries only the attribute's Name.
                if (mPropertyBySort == null)
                {
                    mRawQueryResultConfiguration.property_to_sort = null;
                }
                else
                {
                    Interop.EAPLib.CxDalLinkedProperty otlLinkedPro = new Interop.EAPLib.CxDalLinkedProperty();
                    otlLinkedPro.property_name = mPropertyBySort.Name;
                    mRawQueryResultConfiguration.property_to_sort = otlLinkedPro;
                }
            }
        }
        bool mIsAvailableCondition = false;

        /// <summary>
        /// The getter returns true whatever was set, so Run's availability check passes for any
        /// non-null condition; the setter only stores the flag.
        /// </summary>
        public bool IsAvailableCondition
        {
            get
            {
                return true;
            }
            set
            {
                mIsAvailableCondition = value;
            }
        }

        string mSelect = string.Empty;

        public string Select
        {
            get
            {
                return mSelect;
            }
            set
            {
                mSelect = value;
                // Writes the select text straight into the native queried class name, replacing
                // any name set through QueriedClassID.
                mRawQueryCondition.queried_class_name = mSelect;
            }
        }
        #endregion
    }
}
