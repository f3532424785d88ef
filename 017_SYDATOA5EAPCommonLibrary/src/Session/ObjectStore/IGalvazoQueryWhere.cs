/*
 * Describes one where clause: a role type, an optional class name, a property name, an operator
 * with a value and an extra value, the logic that joins it to the clause before it, and left and
 * right splitter counts.
 */
using System;
using SYDATO.A5.EAP.CommonLibrary.MetaInfo;

namespace SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore
{
    public interface IGalvazoQueryWhere
    {
        EnumQueryRoleTypes QueryRoleType
        {
            get;
            set;
        }

        String PropertyName
        {
            get;
            set;
        }

        EnumWhereOperatorTypes OperatorType
        {
            get;
            set;
        }

        Object OperatorValue
        {
            get;
            set;
        }

        Object OperatorValueExt
        {
            get;
            set;
        }

        /// <summary>
        /// Joins this clause to the clause added before it in the condition, so the first clause's
        /// setting has no earlier clause to join.
        /// </summary>
        EnumLogicSymbol RelationPreWhereLogic
        {
            get;
            set;
        }

        short LeftSplitterNumber
        {
            get;
            set;
        }

        short RightSplitterNumber
        {
            get;
            set;
        }

        // PDM : 指定CAXA.DataExchange.Meta.Class
        // CDMS : 指定EntityName(Table)
        String ClassName
        {
            get;
            set;
        }
    }
}
