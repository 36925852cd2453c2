/*
 * Turns where, sort and group models into SQL clause text that is appended to a caller's
 * StringBuilder. Every value goes into the caller's parameter list, not into the text. AppendWhere
 * first strips bracketed sub-selects to find the outer query's FROM. From that it picks the join
 * word, then builds the conditions by recursion through Conditions and Condition. Add numbers each
 * parameter from the list's current count. The same list must therefore be passed for every clause
 * of one command, or two values would share a name.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.Basic
{
    /// <summary>
    /// Writes the where, order by and group by clauses of a command from the SQL model; every value
    /// goes in as a parameter (@w0, @w1…) added to the caller's list.
    /// </summary>
    public static class SqlWhereHelper
    {
        /// <summary>
        /// Appends the conditions: after " WHERE " when the last FROM of the text has no WHERE yet,
        /// straight on when the text ends in WHERE, else joined by the first one's connection sign. Nothing is written for a null or empty list.
        /// </summary>
        public static void AppendWhere<T>(StringBuilder aSql, List<SqlWhere> aWhere, List<T> aParameters) where T : DbParameter
        {
            // A null or empty list leaves both the SQL and the parameter list as they were.
            if (aWhere == null || aWhere.Count == 0) return;
            // The upper-cased, trimmed copy is only used to detect words; the text that gets
            // appended keeps its own case.
            string text = aSql.ToString().ToUpperInvariant().TrimEnd();
            // The outer query's own FROM and WHERE: a bracketed sub-select (the report's joined figures) has its own.
            string outer = text;
            // Removes the innermost brackets over and over until nothing changes, so nested
            // sub-selects go away. For example, "FROM (SELECT a FROM (SELECT b FROM t WHERE x))"
            // becomes "FROM " after two passes. Since s starts as null, the loop runs at least
            // once.
            for (string s = null; s != outer; ) { s = outer; outer = Regex.Replace(outer, @"\([^()]*\)", ""); }
            int from = outer.LastIndexOf(" FROM ");
            // A WHERE counts only if it comes after the last outer FROM, or anywhere in the text
            // when there is no FROM.
            bool hasWhere = outer.IndexOf("WHERE ", from < 0 ? 0 : from) >= 0;
            string conditions = Conditions(aWhere, aParameters);
            if (conditions.Length == 0) return;
            // For "SELECT * FROM JW_Idea" this appends " WHERE (…)". After an existing "WHERE x=1"
            // whose first item says Or, it appends " OR (…)". For text that ends in WHERE, only "
            // (…)" is added.
            aSql.Append(text.EndsWith("WHERE") ? " (" : hasWhere ? " " + Sign(aWhere[0].Connection) + " (" : " WHERE (");
            aSql.Append(conditions).Append(") ");
        }

        public static void AppendSort(StringBuilder aSql, List<SqlSort> aSorts)
        {
            if (aSorts == null || aSorts.Count == 0) return;
            // Any order other than Desc is written as ASC. The trailing space lets a later clause
            // follow on.
            aSql.Append(" ORDER BY " + string.Join(",", aSorts.Select(s => Column(s.TableName, s.ColumnName) + (s.Order == ESqlOrder.Desc ? " DESC" : " ASC"))) + " ");
        }

        public static void AppendGroup(StringBuilder aSql, List<SqlGroup> aGroups)
        {
            if (aGroups == null || aGroups.Count == 0) return;
            // SQL needs GROUP BY before ORDER BY, so call this before AppendSort.
            aSql.Append(" GROUP BY " + string.Join(",", aGroups.Select(g => Column(g.TableName, g.ColumnName))) + " ");
        }

        private static string Sign(ESqlConnectionSign aSign)
        {
            // Every sign that is not Or becomes AND.
            return aSign == ESqlConnectionSign.Or ? "OR" : "AND";
        }

        private static string Column(string aTable, string aColumn)
        {
            // With no table name the column stays unqualified, for example "Name" and not
            // "JW_Plan.Name".
            return string.IsNullOrEmpty(aTable) ? aColumn : aTable + "." + aColumn;
        }

        /// <summary>
        /// The first item's sign is never written here. Each later item is joined by its own sign,
        /// so [a, Or b, And c] gives "a OR b AND c", which SQL reads as a OR (b AND c).
        /// </summary>
        private static string Conditions<T>(List<SqlWhere> aWhere, List<T> aParameters) where T : DbParameter
        {
            StringBuilder sb = new StringBuilder();
            foreach (SqlWhere where in aWhere)
            {
                string condition = Condition(where, aParameters);
                // An empty condition, such as a group with nothing inside, is dropped without
                // leaving a dangling AND or OR.
                if (condition.Length == 0) continue;
                if (sb.Length > 0) sb.Append(" " + Sign(where.Connection) + " ");
                sb.Append(condition);
            }
            return sb.ToString();
        }

        private static string Condition<T>(SqlWhere aWhere, List<T> aParameters) where T : DbParameter
        {
            // A where that has nested Wheres, or a Base search, acts only as a bracketed group of
            // its children, and its own column and value are ignored.
            if (aWhere.Wheres != null || aWhere.Search == ESqlSearchSign.Base)
            {
                string group = aWhere.Wheres == null ? "" : Conditions(aWhere.Wheres, aParameters);
                return group.Length == 0 ? "" : "(" + group + ")";
            }
            string col = Column(aWhere.TableName, aWhere.ColumnName);
            switch (aWhere.Search)
            {
                // The tag is written as raw SQL, and no parameter is added for it.
                case ESqlSearchSign.Custom: return aWhere.Tag;
                case ESqlSearchSign.NotExists: return "NOT EXISTS (" + aWhere.Tag + ")";
                case ESqlSearchSign.IsNull: return col + " IS NULL";
                case ESqlSearchSign.IsNotNull: return col + " IS NOT NULL";
                case ESqlSearchSign.Like: return col + " LIKE " + Value(aWhere, Wild(aWhere.Value), aParameters);
                case ESqlSearchSign.NotLike: return col + " NOT LIKE " + Value(aWhere, Wild(aWhere.Value), aParameters);
                case ESqlSearchSign.Between:
                case ESqlSearchSign.NotBETWEEN:
                    object[] range = (object[])aWhere.Value;
                    // The value has to be a two-item object array, as the GetWhereBetweenAnd
                    // builders make, and it becomes "col BETWEEN @wN AND @wN+1".
                    return col + (aWhere.Search == ESqlSearchSign.NotBETWEEN ? " NOT" : "") + " BETWEEN " + Add(range[0], aParameters) + " AND " + Add(range[1], aParameters);
                case ESqlSearchSign.In:
                case ESqlSearchSign.NotIn:
                    string not = aWhere.Search == ESqlSearchSign.NotIn ? " NOT" : "";
                    // A string is one value the caller wrote as a quoted literal ('a''b' or "ab"): it goes in unquoted.
                    if (aWhere.Value is string literal) return col + not + " IN (" + Add(Unquote(literal), aParameters) + ")";
                    // A value that is not a list, such as the null from GetWhereNotContain with a
                    // tag, turns the tag text into the IN sub-select.
                    if (!(aWhere.Value is IEnumerable values)) return col + not + " IN (" + aWhere.Tag + ")";
                    // Each item is its own parameter. With two parameters already in the list, {5,
                    // 7} gives "IN (@w2,@w3)".
                    List<string> names = values.Cast<object>().Select(v => Add(v, aParameters)).ToList();
                    // An empty list matches nothing (IN) or everything (NOT IN).
                    if (names.Count == 0) return not.Length == 0 ? "1 = 0" : "1 = 1";
                    return col + not + " IN (" + string.Join(",", names) + ")";
                default: return col + " " + Operator(aWhere.Search) + " " + Value(aWhere, aWhere.Value, aParameters);
            }
        }

        private static string Operator(ESqlSearchSign aSign)
        {
            switch (aSign)
            {
                case ESqlSearchSign.NotEqual: return "<>";
                case ESqlSearchSign.Greater: return ">";
                case ESqlSearchSign.Less: return "<";
                case ESqlSearchSign.GreaterContains: return ">=";
                case ESqlSearchSign.LessContains: return "<=";
                default: return "=";
            }
        }

        private static object Wild(object aValue)
        {
            // A value that is not a string becomes "%%", which matches any non-null text. "ab"
            // becomes "%ab%", and a value that already holds % is kept as given.
            string text = aValue as string ?? "";
            return text.Contains("%") ? text : "%" + text + "%";
        }

        private static string Unquote(string aLiteral)
        {
            // Text of under two characters, or not wrapped in one matching quote, is returned as
            // is. "'a''b'" comes back as a'b.
            if (aLiteral.Length < 2 || (aLiteral[0] != '\'' && aLiteral[0] != '"') || aLiteral[aLiteral.Length - 1] != aLiteral[0]) return aLiteral;
            string quote = aLiteral[0].ToString();
            return aLiteral.Substring(1, aLiteral.Length - 2).Replace(quote + quote, quote);
        }

        private static string Value<T>(SqlWhere aWhere, object aValue, List<T> aParameters) where T : DbParameter
        {
            // With ValueIsColumn set, the value's text is written as a column name, for example to
            // compare two columns, and no parameter is added.
            return aWhere.ValueIsColumn ? aValue.ToString() : Add(aValue, aParameters);
        }

        private static string Add<T>(object aValue, List<T> aParameters) where T : DbParameter
        {
            // The name comes from the list's count, so it keeps counting up across every clause
            // built into the same list.
            string name = "@w" + aParameters.Count;
            // This cast only works when T is SQLiteParameter or DbParameter; any other DbParameter
            // type throws InvalidCastException.
            aParameters.Add((T)(DbParameter)new SQLiteParameter(name, DBasic.ToDbValue(aValue)));
            return name;
        }
    }
}
