using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.EditorReport
{
    /// <summary> The account's daily figures, from the report database. </summary>
    public class BAccountDailyRpt : BTable<MAccountDailyRpt, BAccountDailyRpt> { protected override object Dal => DalFactory.EditorReport.AccountDailyRpt; }

    /// <summary> Figures by region, from the report database. </summary>
    public class BRegionRpt : BTable<MRegionRpt, BRegionRpt> { protected override object Dal => DalFactory.EditorReport.RegionRpt; }

    /// <summary> The log of report downloads, one row a day. </summary>
    public class BLogRpt : BTable<JW_LogRpt, BLogRpt>
    {
        protected override object Dal => DalFactory.EditorReport.LogRpt;

        /// <summary> The log row of aDate's day, or null. </summary>
        public static JW_LogRpt GetByIndex(DbConnection aConn, DateTime aDate, params SqlColumn[] aColumns)
        {
            List<SqlWhere> tWheres = new List<SqlWhere> { D.GetWhereEqual(ESqlConnectionSign.And, "Date", aDate.Date) };
            return GetList(aConn, tWheres, null, null, aColumns).FirstOrDefault();
        }
    }
}
