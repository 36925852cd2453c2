using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Model;

namespace Editor.Application.Manager
{
    public partial class FilterManager
    {
        // A saved template of one of these kinds filters by the conditions saved in it, as a
        // custom template does (no list offers these kinds yet).
        private static List<SqlWhere> GetBrandWhere(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetTemplateTemWhere(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetAdvertisement(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchTodaway(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchAccount(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchTitle(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchPrice(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchProfit(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchFilename(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchCustom(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }
        private static List<SqlWhere> GetSearchLinkUrl(EDataType dataType) { return GetAlwaySqlWhereList(dataType); }

        /// <summary> The time filters: the saved conditions of the grid; the time kind names the column they were saved on. </summary>
        private static List<SqlWhere> GetSearchTime(EDataType dataType, EDataType timeType) { return GetAlwaySqlWhereList(dataType); }

        /// <summary>
        /// The tables a search condition keeps its table on (word and point lists, the data table):
        /// our schema has none of them, so a condition never names one.
        /// </summary>
        private static class comConfig
        {
            public const string TableUSEFULWORD = "";
            public const string TableUSEFULPOINT = "";
            public const string TableData = "";
        }
    }
}
