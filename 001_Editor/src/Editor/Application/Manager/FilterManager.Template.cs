using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        /// <summary>
        /// The conditions of the template search set for the grid: the saved advanced search
        /// applies at once, the custom one being built in the template panel, or the
        /// duplicate-keyword check. Other kinds add none.
        /// </summary>
        private static List<SqlWhere> GetTemplateSql(EDataType gridType)
        {
            MTemplateSearch lSearch;
            if (MainFilter.TemplateSearch.TryGetValue(gridType, out lSearch) && lSearch != null)
            {
                switch (lSearch.SearchType)
                {
                    case ETemplateSearch.AdvancedSearch:
                        return GetAlwaySqlWhereList(gridType);
                    case ETemplateSearch.Custom:
                        return GetLateSqlWhereList(gridType);
                    case ETemplateSearch.重复关键词:
                        return GetDelRepeatKeywordWhere(gridType);
                }
            }
            return new List<SqlWhere>();
        }

        /// <summary>
        /// The text search that is not exact: every term is looked for (Like) in the column, any
        /// one matching.
        /// </summary>
        private static void changeFilterDefItem(ref SqlWhere aWhere, string aTableName, string aColumnName, List<string> aTexts)
        {
            changeFilterDefItem(ref aWhere, aTableName, new string[] { aColumnName }, aTexts);
        }

        /// <summary>
        /// As above over several columns of one table: every term in every column.
        /// </summary>
        private static void changeFilterDefItem(ref SqlWhere aWhere, string aTableName, string[] aColumnNames, List<string> aTexts)
        {
            foreach (string lText in aTexts)
            {
                foreach (string lColumn in aColumnNames)
                {
                    aWhere.Wheres.Add(new SqlWhere() { TableName = aTableName, ColumnName = lColumn, Value = lText, Connection = ESqlConnectionSign.Or, Search = ESqlSearchSign.Like });
                }
            }
        }
    }
}
