// Stand-in for the PLM server's query service: a condition (class, where clauses), a result
// configuration (sorting) and the result iteration, run as parameterised SQL on the server's database.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Interop.EAPLib
{
    public class CxDalWhereClauseClass : CxDalWhereClause
    {
        internal object Value1, Value2;
        public string property_name { get; set; }
        public COMPAREOPSYMBOL op_symbol { get; set; }
        public void set_op_value1(ref object value) { Value1 = value; }
        public void set_op_value2(ref object value) { Value2 = value; }
        /// <summary>Joins this clause to the one added after it.</summary>
        public LOGICOPSYMBOL logic_op_symbol { get; set; }
        public short left_splitter_num { get; set; }
        public short right_splitter_num { get; set; }
        public string class_name { get; set; }
    }

    public class CxDalLinkedPropertyClass : CxDalLinkedProperty
    {
        public string property_name { get; set; }
    }

    public class CxCslQueryConditionClass : CxCslQueryCondition
    {
        internal readonly List<CxDalWhereClauseClass> Items = new List<CxDalWhereClauseClass>();
        public string queried_class_name { get; set; }
        public void add_condition_item(CxDalWhereClause item) { Items.Add((CxDalWhereClauseClass)item); }
        public uint get_condition_item_count() { return (uint)Items.Count; }

        public string get_condition_string()
        {
            var args = new List<object>();
            string where = Where(null, args);
            for (int i = args.Count - 2; i >= 0; i -= 2)
                where = where.Replace((string)args[i], args[i + 1] is string ? "'" + args[i + 1] + "'" : Convert.ToString(args[i + 1]));
            return where;
        }

        private static readonly Dictionary<COMPAREOPSYMBOL, string> Operators = new Dictionary<COMPAREOPSYMBOL, string>
        {
            { COMPAREOPSYMBOL.EQ_OP, "{0} = {1}" }, { COMPAREOPSYMBOL.NOTEQ_OP, "{0} <> {1}" },
            { COMPAREOPSYMBOL.GR_OP, "{0} > {1}" }, { COMPAREOPSYMBOL.GREQ_OP, "{0} >= {1}" },
            { COMPAREOPSYMBOL.LT_OP, "{0} < {1}" }, { COMPAREOPSYMBOL.LTEQ_OP, "{0} <= {1}" },
            { COMPAREOPSYMBOL.BETWEEN_OP, "{0} BETWEEN {1} AND {2}" },
            { COMPAREOPSYMBOL.CONTAIN_OP, "{0} LIKE '%' || {1} || '%'" }, { COMPAREOPSYMBOL.NOTCONTAIN_OP, "{0} NOT LIKE '%' || {1} || '%'" },
            { COMPAREOPSYMBOL.PRECONTAIN_OP, "{0} LIKE {1} || '%'" }, { COMPAREOPSYMBOL.POSTCONTAIN_OP, "{0} LIKE '%' || {1}" },
        };

        /// <summary>The where text with @p parameters; columns must be the class's own (checked when columns is given).</summary>
        internal string Where(HashSet<string> columns, List<object> args)
        {
            var text = new System.Text.StringBuilder();
            for (int i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                if (columns != null && !columns.Contains(item.property_name))
                    throw new COMException(string.Format("{0} has no property {1}.", queried_class_name, item.property_name));
                string p1 = "@p" + args.Count, p2 = "@p" + (args.Count + 2);
                args.Add(p1); args.Add(item.Value1);
                args.Add(p2); args.Add(item.Value2);
                text.Append(new string('(', Math.Max((int)item.left_splitter_num, 0)));
                text.AppendFormat(Operators[item.op_symbol], "[" + item.property_name + "]", p1, p2);
                text.Append(new string(')', Math.Max((int)item.right_splitter_num, 0)));
                if (i < Items.Count - 1) text.Append(item.logic_op_symbol == LOGICOPSYMBOL.OR_OP ? " OR " : " AND ");
            }
            return text.ToString();
        }
    }

    public class CxCslQueryResultConfigurationClass : CxCslQueryResultConfiguration
    {
        internal object[] QueriedProperties;
        public SORTMODE sort_mode { get; set; }
        public void set_queried_property_list(ref object list) { QueriedProperties = list as object[]; }
        public CxDalLinkedProperty property_to_sort { get; set; }
    }

    internal class QueryResultIteration : ICxCslQueryResultIteration
    {
        internal readonly List<CxOtlObjectClass> Objects = new List<CxOtlObjectClass>();
        private int position;
        public void reset() { position = 0; }
        public uint how_many() { return (uint)Objects.Count; }

        public void next_n_obj(uint count, out object objects, out object keys)
        {
            var page = Objects.Skip(position).Take((int)count).ToArray();
            position += page.Length;
            objects = page.Cast<object>().ToArray();
            keys = page.Select(o => (object)o.ToString()).ToArray();
        }
    }

    public class CxCslQueryClass : CxCslQuery
    {
        private QueryResultIteration result;
        public CxCslQueryCondition condition { get; set; }
        public CxCslQueryResultConfiguration configuration { get; set; }
        public ICxCslQueryResultIteration result_iteration { get { return result; } }

        /// <summary>Finds the objects of the queried class and its subclasses that meet the where clauses, sorted when asked.</summary>
        public void do_query()
        {
            PlmServer.RequireLogin();
            var cond = (CxCslQueryConditionClass)condition;
            var cls = PlmServer.Schema.ClassByName(cond.queried_class_name);
            if (cls == null) throw new COMException("Unknown class " + cond.queried_class_name);
            string sort = configuration == null || configuration.property_to_sort == null ? null : configuration.property_to_sort.property_name;
            var found = new List<Dictionary<string, object>>();
            foreach (var c in PlmServer.Schema.SelfAndDescendants(cls))
            {
                var columns = PlmServer.Columns(c);
                if (sort != null && !columns.Contains(sort)) throw new COMException(cls.internal_name + " has no property " + sort + ".");
                var args = new List<object> { "@cls", c.class_id };
                string where = cond.Where(columns, args);
                string sql = string.Format("SELECT * FROM [{0}] WHERE Class_id = @cls{1}", c.table_name, where.Length > 0 ? " AND (" + where + ")" : "");
                foreach (var row in PlmServer.Rows(sql, args.ToArray())) { row["$class"] = c.internal_name; found.Add(row); }
            }
            IEnumerable<Dictionary<string, object>> ordered = found.OrderBy(r => Convert.ToInt64(r["Obj_id"]));
            if (sort != null)
                ordered = configuration.sort_mode == SORTMODE.SORT_DESCEND
                    ? found.OrderByDescending(r => r[sort] as IComparable)
                    : found.OrderBy(r => r[sort] as IComparable);
            result = new QueryResultIteration();
            foreach (var row in ordered)
            {
                string className = (string)row["$class"];
                row.Remove("$class");
                result.Objects.Add(new CxOtlObjectClass(className, (uint)(long)row["Obj_id"], row));
            }
        }
    }
}
