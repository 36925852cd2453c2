using System.Collections.Generic;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using Editor.Domain.EditorDB;
using Editor.Domain.Setting;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        /// <summary>
        /// The conditions of the template search set for the grid: a saved template (Custom)
        /// applies at once, the new search in the template panel (AddSearch) when it is taken, or
        /// the duplicate-keyword check. Other kinds add none.
        /// </summary>
        private static List<SqlWhere> GetTemplateSql(EDataType gridType)
        {
            MTemplateSearch lSearch;
            if (MainFilter.TemplateSearch.TryGetValue(gridType, out lSearch) && lSearch != null)
            {
                switch (lSearch.SearchType)
                {
                    case ETemplateSearch.Custom:
                        return GetAlwaySqlWhereList(gridType);
                    case ETemplateSearch.AddSearch:
                        return GetLateSqlWhereList(gridType);
                    case ETemplateSearch.重复关键词:
                        return GetRepeatKeywordWhere(gridType);
                }
            }
            return new List<SqlWhere>();
        }

        /// <summary>
        /// The duplicate-keyword check over the keyword table's own columns: the keywords that another
        /// keyword of the same group repeats (same text, and the same match type when the setting
        /// asks), neither of them deleted, grouped as BKeyword.DelKeywordByFilter groups them. The given SQL of
        /// GetDelRepeatKeywordWhere names columns this table has not (CampaignId, AdgroupId, Keyword,
        /// CellRowNo) and does not run on SQLite.
        /// </summary>
        private static List<SqlWhere> GetRepeatKeywordWhere(EDataType aType)
        {
            if (aType != EDataType.Keyword)
                return new List<SqlWhere>();
            DelRepeatKeywordSetting lSetting = EditorSettingManager.LoadDelRepeatKeywordSetting();
            string t = JW_Keyword.TableName;
            string lSame = "EXISTS (SELECT 1 FROM " + t + " k WHERE k.GroupUUID = " + t + ".GroupUUID AND k.Word = " + t + ".Word AND k.UUID <> " + t + ".UUID AND k.LocalStatus <> " + (int)EditLocalStatus.Deleted
                + (lSetting != null && lSetting.IsSameMode ? " AND k.MatchType = " + t + ".MatchType" : "") + ")";
            return new List<SqlWhere> { DalFactory.EditorDB.Keyword.GetWhereCustom(ESqlConnectionSign.And, lSame),
                DalFactory.EditorDB.Keyword.GetWhereNotEqual(ESqlConnectionSign.And, "LocalStatus", EditLocalStatus.Deleted) };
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
