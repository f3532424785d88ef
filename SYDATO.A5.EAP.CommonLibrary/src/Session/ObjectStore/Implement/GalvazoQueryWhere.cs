/*
 * Holds one where clause of a query as managed fields alongside a native where clause. Each setter
 * stores its value and at once writes the matching native field, translating the library's enums
 * into native symbols, while getters return the managed value. GalvazoQueryCondition.AddWhere
 * passes RawQueryWhere to the native condition. QueryRoleType is kept only on the managed side and
 * never reaches the native clause.
 */
using System;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore.Implement
{
    class GalvazoQueryWhere : IGalvazoQueryWhere
    {
        /// <summary>
        /// The defaults below live only in the managed fields. The native clause keeps its own
        /// values until the matching setter runs, so reading OperatorType as OP_Equal does not mean
        /// the native operator was set.
        /// </summary>
        Interop.EAPLib.CxDalWhereClause mRawQueryWhere = null;
        EnumQueryRoleTypes mQueryRoleType = EnumQueryRoleTypes.QueryAll;
        string mPropertyName = string.Empty;
        EnumWhereOperatorTypes mOperatorType = EnumWhereOperatorTypes.OP_Equal;
        object mOperatorValue = null;
        object mOperatorValueExt = null;
        EnumLogicSymbol mRelationPreWhereLogic = EnumLogicSymbol.LogicAnd;
        Int16 mLeftSplitterNumber = 0;
        Int16 mRightSplitterNumber = 0;
        string mClassName = string.Empty;
        public GalvazoQueryWhere()
        {
            // Each instance owns its own native clause, which RawQueryWhere exposes.
            mRawQueryWhere = new Interop.EAPLib.CxDalWhereClause() as Interop.EAPLib.CxDalWhereClause;
        }
        #region IGalvazoQueryWhere 成员
        public Interop.EAPLib.CxDalWhereClause RawQueryWhere
        {
            get
            {
                return mRawQueryWhere;
            }
        }

        public EnumQueryRoleTypes QueryRoleType
        {
            get
            {
                return mQueryRoleType;
            }
            set
            {
                mQueryRoleType = value;
            }
        }

        public string PropertyName
        {
            get
            {
                return mPropertyName;
            }
            set
            {
                mPropertyName = value;
                mRawQueryWhere.property_name = mPropertyName;

            }
        }

        public EnumWhereOperatorTypes OperatorType
        {
            get
            {
                return mOperatorType;
            }
            set
            {
                mOperatorType = value;
                // Each case sets the native comparison symbol of the same meaning. An enum value
                // with no case here leaves the native operator symbol as it was.
                switch (mOperatorType)
                {
                    case EnumWhereOperatorTypes.OP_Between:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.BETWEEN_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_Contain:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.CONTAIN_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_Equal:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.EQ_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_Great:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.GR_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_GreatAndEqual:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.GREQ_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_Lesser:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.LT_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_LesserAndEqual:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.LTEQ_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_NotContain:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.NOTCONTAIN_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_NotEqual:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.NOTEQ_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_PostContain:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.POSTCONTAIN_OP;
                        break;
                    case EnumWhereOperatorTypes.OP_PreContain:
                        mRawQueryWhere.op_symbol = Interop.EAPLib.COMPAREOPSYMBOL.PRECONTAIN_OP;
                        break;
                }
            }
        }

        public object OperatorValue
        {
            get
            {
                return mOperatorValue;
            }
            set
            {
                mOperatorValue = value;

                // The native setter takes the value by ref, so the field itself is passed. This is
                // the first operand; the second goes through OperatorValueExt.
                mRawQueryWhere.set_op_value1(ref mOperatorValue);
            }
        }

        public object OperatorValueExt
        {
            get
            {
                return mOperatorValueExt;
            }
            set
            {
                mOperatorValueExt = value;
                // The second operand is set the same way; the SQL-text constructors fill it from
                // the parsed ValueRight.
                mRawQueryWhere.set_op_value2(ref mOperatorValueExt);
            }
        }

        public EnumLogicSymbol RelationPreWhereLogic
        {
            get
            {
                return mRelationPreWhereLogic;
            }
            set
            {
                mRelationPreWhereLogic = value;
                // Any value other than LogicAnd maps to the native OR symbol.
                if (mRelationPreWhereLogic == EnumLogicSymbol.LogicAnd)
                {
                    mRawQueryWhere.logic_op_symbol = Interop.EAPLib.LOGICOPSYMBOL.AND_OP;
                }
                else
                {
                    mRawQueryWhere.logic_op_symbol = Interop.EAPLib.LOGICOPSYMBOL.OR_OP;
                }
            }
        }

        public Int16 LeftSplitterNumber
        {
            get
            {
                return mLeftSplitterNumber;
            }
            set
            {
                mLeftSplitterNumber = value;
                // Stored as Int16 to match the native field, so callers narrow wider counts with a
                // cast, as the condition constructors do.
                mRawQueryWhere.left_splitter_num = mLeftSplitterNumber;
            }
        }

        public Int16 RightSplitterNumber
        {
            get
            {
                return mRightSplitterNumber;
            }
            set
            {
                mRightSplitterNumber = value;
                // The right count is mirrored in the same way as the left.
                mRawQueryWhere.right_splitter_num = mRightSplitterNumber;
            }
        }

        public string ClassName
        {
            get
            {
                return mClassName;
            }
            set
            {
                mClassName = value;
                // Also sets the class name on the native clause.
                mRawQueryWhere.class_name = mClassName;
            }
        }
        #endregion
    }
}
