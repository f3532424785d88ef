/*
 * Parses simple select statements into the queried class name and an ordered list of WhereExcerpt
 * comparisons, and maps a transaction mode to its raw COM value. Statement isolates the from class
 * and the where text. Comparison is then matched repeatedly, each match anchored where the
 * previous one ended, giving one excerpt per comparison together with its parenthesis counts and
 * joining logic. Literal turns value text into a string, long or double, and Operator maps
 * operators and like patterns onto EnumWhereOperatorTypes. The list overload concatenates the
 * comparisons of several statements, joined by and.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SYDATO.A5.EAP.CommonLibrary.Session.ObjectStore;

namespace SYDATO.A5.EAP.CommonLibrary
{
    /// <summary>One comparison of a where clause, with its parentheses and the logic that joins it to the next one.</summary>
    public class WhereExcerpt
    {
        /// <summary>
        /// These count the parentheses opening before and closing after the comparison; for
        /// example, "((a = 1" gives 2 and 0.
        /// </summary>
        public int LeftSplitterNum { get; set; }
        public int RightSplitterNum { get; set; }
        public string Field { get; set; }
        public EnumWhereOperatorTypes Operation { get; set; }
        public object ValueLeft { get; set; }
        public object ValueRight { get; set; }
        /// <summary>
        /// Join links this excerpt to the next one. A missing join word is read as LogicAnd, which
        /// is what the last excerpt usually gets.
        /// </summary>
        public EnumLogicSymbol Join { get; set; }
    }

    public class GalvazoEAPHelper
    {
        /// <summary>
        /// The select list is skipped, and an order by clause is matched but discarded. The lazy
        /// where group stops before it, and a trailing semicolon is allowed.
        /// </summary>
        private static readonly Regex Statement = new Regex(@"^\s*select\s+.*?\s+from\s+(?<from>[\w\.]+)(\s+where\s+(?<where>.*?))?(\s+order\s+by\s+.*)?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        /// <summary>
        /// \G pins each match to the offset passed to Match, so the conditions must follow one
        /// another with nothing unread between them. A qualifier such as "t." before the field is
        /// dropped. A value is either a quoted string with '' as an escaped quote, or a run of word
        /// characters, dots and minus signs.
        /// </summary>
        private static readonly Regex Comparison = new Regex(@"\G\s*(?<open>\(*)\s*(?:\w+\.)?(?<field>\w+)\s*(?:(?<between>between)\s+(?<v1>'(?:[^']|'')*'|[-\w\.]+)\s+and\s+(?<v2>'(?:[^']|'')*'|[-\w\.]+)|(?<op>not\s+like|like|<>|!=|>=|<=|=|>|<)\s*(?<v1>'(?:[^']|'')*'|[-\w\.]+))\s*(?<close>\)*)\s*(?<join>and|or)?", RegexOptions.IgnoreCase);

        /// <summary>
        /// Splits "select ... from CLASS where a = 1 and (b like 'x%' or c between 1 and 2)" into the
        /// queried class (select) and the comparisons in order.
        /// </summary>
        public void AnalyzeSQLString(string sql, out string select, out List<WhereExcerpt> excerpts)
        {
            excerpts = new List<WhereExcerpt>();
            select = string.Empty;
            var m = Statement.Match(sql ?? string.Empty);
            // A statement that does not match leaves select empty and the list empty, without
            // throwing.
            if (!m.Success) return;
            select = m.Groups["from"].Value;
            string where = m.Groups["where"].Value;
            int at = 0;
            while (at < where.Length)
            {
                var c = Comparison.Match(where, at);
                // A zero-length match would never advance at, so it is treated as a failure:
                // unreadable text throws, naming the rest of the condition.
                if (!c.Success || c.Length == 0) throw new GalvazoException("Cannot read the condition: " + where.Substring(at));
                var excerpt = new WhereExcerpt
                {
                    LeftSplitterNum = c.Groups["open"].Length,
                    RightSplitterNum = c.Groups["close"].Length,
                    Field = c.Groups["field"].Value,
                    Join = c.Groups["join"].Value.Equals("or", StringComparison.OrdinalIgnoreCase) ? EnumLogicSymbol.LogicOr : EnumLogicSymbol.LogicAnd,
                };
                // v1 holds either the lower between bound or the operand of a plain comparison.
                object value = Literal(c.Groups["v1"].Value);
                if (c.Groups["between"].Success)
                {
                    excerpt.Operation = EnumWhereOperatorTypes.OP_Between;
                    excerpt.ValueLeft = value;
                    excerpt.ValueRight = Literal(c.Groups["v2"].Value);
                }
                else
                {
                    excerpt.Operation = Operator(c.Groups["op"].Value, ref value);
                    excerpt.ValueLeft = value;
                }
                excerpts.Add(excerpt);
                // Each match has already consumed its trailing spaces and join word, so the next
                // one starts right after it.
                at = c.Index + c.Length;
            }
        }

        /// <summary>Each statement in turn; the select and the comparisons of all of them together.</summary>
        public void AnalyzeSQLString(List<string> sqls, out string select, out List<WhereExcerpt> excerpts)
        {
            select = string.Empty;
            excerpts = new List<WhereExcerpt>();
            foreach (string sql in sqls)
            {
                string one;
                List<WhereExcerpt> some;
                AnalyzeSQLString(sql, out one, out some);
                // The class comes from the first statement that yields a non-empty one; classes of
                // later statements are ignored.
                if (string.IsNullOrEmpty(select)) select = one;
                // The previous statement's last excerpt is forced to and, so statements are always
                // combined with and, even when one ended in a dangling or.
                if (excerpts.Count > 0 && some.Count > 0) excerpts[excerpts.Count - 1].Join = EnumLogicSymbol.LogicAnd;
                excerpts.AddRange(some);
            }
        }

        private static object Literal(string text)
        {
            // The surrounding quotes are stripped and doubled quotes are unescaped; for example,
            // 'it''s' becomes it's.
            if (text.StartsWith("'")) return text.Substring(1, text.Length - 2).Replace("''", "'");
            long l;
            double d;
            // "12" gives long 12, and "1e3" gives double 1000, parsed with the invariant culture.
            // Unparsable text, such as a bare word, stays a string.
            if (long.TryParse(text, out l)) return l;
            if (double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d)) return d;
            return text;
        }

        /// <summary>like 'x%' is a prefix match, '%x' a suffix match, '%x%' (or no %) containment.</summary>
        private static EnumWhereOperatorTypes Operator(string op, ref object value)
        {
            // Whitespace is collapsed so that "not   like" still falls through to the like
            // handling below.
            switch (Regex.Replace(op.ToLowerInvariant(), @"\s+", " "))
            {
                case "=": return EnumWhereOperatorTypes.OP_Equal;
                case "<>":
                case "!=": return EnumWhereOperatorTypes.OP_NotEqual;
                case ">": return EnumWhereOperatorTypes.OP_Great;
                case ">=": return EnumWhereOperatorTypes.OP_GreatAndEqual;
                case "<": return EnumWhereOperatorTypes.OP_Lesser;
                case "<=": return EnumWhereOperatorTypes.OP_LesserAndEqual;
            }
            string text = Convert.ToString(value);
            // A lone "%" counts only as a leading percent sign, because end requires a length
            // above 1. After the flags are set, every % is trimmed from both ends of the value.
            bool start = text.StartsWith("%"), end = text.EndsWith("%") && text.Length > 1;
            value = text.Trim('%');
            // not like always gives OP_NotContain, whatever the % placement.
            if (op.StartsWith("not", StringComparison.OrdinalIgnoreCase)) return EnumWhereOperatorTypes.OP_NotContain;
            // For example, 'ab%' gives PreContain, '%ab' gives PostContain, and '%ab%' or 'ab'
            // gives Contain, each with value ab. A lone '%' gives PostContain with an empty value.
            if (end && !start) return EnumWhereOperatorTypes.OP_PreContain;
            if (start && !end) return EnumWhereOperatorTypes.OP_PostContain;
            return EnumWhereOperatorTypes.OP_Contain;
        }

        internal static Interop.PLMComApiLib.TRANSACTION_MODE ToRaw(EnumTransactionMode mode)
        {
            switch (mode)
            {
                case EnumTransactionMode.RequireNew: return Interop.PLMComApiLib.TRANSACTION_MODE.MODE_REQUIRE_NEW;
                case EnumTransactionMode.UserCurrent: return Interop.PLMComApiLib.TRANSACTION_MODE.MODE_USE_CURRENT;
                // Any other mode maps to MODE_NONE.
                default: return Interop.PLMComApiLib.TRANSACTION_MODE.MODE_NONE;
            }
        }
    }
}
