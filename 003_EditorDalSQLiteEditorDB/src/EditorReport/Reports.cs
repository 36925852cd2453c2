using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Editor.DalInterface.EditorReport;
using Editor.DalSQLite.Basic;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorReport
{
    /// <summary>
    /// A table of the report database. A row's day is its Date, whatever column a filter between
    /// dates names (the region panel names CDate); a panel's given text
    /// written for another database's tables and dialect is answered over this table: the range is
    /// the two days the text names, the row count the number after its "top" or "LIMIT".
    /// </summary>
    public abstract class DReport<T> : DTable<T>
    {
        protected override string DayColumn => "Date";

        /// <summary> The command over this database that answers aGiven, with @Start, @End and @Count; null for a text that runs as given. </summary>
        protected virtual string Answer(DbConnection aConn, string aGiven) => null;

        public override DbCommand GetCustomCommand(DbConnection aConn, string aSqlText, List<DbParameter> aParameters)
        {
            string answer = aSqlText == null ? null : Answer(aConn, aSqlText);
            if (answer == null) return base.GetCustomCommand(aConn, aSqlText, aParameters);
            MatchCollection days = Regex.Matches(aSqlText, @"'(\d{4}-\d{2}-\d{2})");
            object[] range = Days(Day(days[0]), Day(days[1]));
            long count = long.Parse(Regex.Match(aSqlText, @"\b(?:top|LIMIT)\s+(\d+)", RegexOptions.IgnoreCase).Groups[1].Value);
            return Command(aConn, answer, "Start", range[0], "End", range[1], "Count", count);
        }

        private static DateTime Day(Match aDay) => DateTime.ParseExact(aDay.Groups[1].Value, "yyyy-MM-dd", CultureInfo.InvariantCulture);
    }

    public partial class DAccountDailyRpt : DReport<JW_AccountDailyRpt>, IAccountDailyRpt
    {
    }

    public partial class DDBInfo : DTable<JW_DBInfo>, IDBInfo
    {
    }

    /// <summary> Rows keyed by the keyword's platform id; the keyword panel reads its words and their plan and group names from the account's database. </summary>
    public partial class DKeywordRpt : DReport<JW_KeywordRpt>, IKeywordRpt
    {
        protected override string Answer(DbConnection aConn, string aGiven)
        {
            Match order = Regex.Match(aGiven, @"vw_KeywordDaily[\s\S]*ORDER BY (Click|Impression|Cost) DESC", RegexOptions.IgnoreCase);
            if (!order.Success || !AttachAccount(aConn)) return null;
            return "SELECT SUM(R.Click) AS Click,SUM(R.Impression) AS Impression,P.Name AS PlanName,G.Name AS Groupname,K.Word AS Word,SUM(R.Cost) AS Cost"
                + " FROM JW_KeywordRpt R LEFT JOIN Account.JW_Keyword K ON K.ID=R.UUID LEFT JOIN Account.JW_Plan P ON P.UUID=K.PlanUUID LEFT JOIN Account.JW_Group G ON G.UUID=K.GroupUUID"
                + " WHERE R.Date BETWEEN @Start AND @End GROUP BY R.UUID ORDER BY " + order.Groups[1].Value + " DESC LIMIT @Count";
        }

        /// <summary> Attaches, once, the account's database beside this one (named as DBConnManager.GetPath names it) as Account; false when it has none. </summary>
        private bool AttachAccount(DbConnection aConn)
        {
            if (ExecuteScalar(aConn, "SELECT file FROM pragma_database_list WHERE name='Account'") != null) return true;
            string report = (string)ExecuteScalar(aConn, "SELECT file FROM pragma_database_list WHERE name='main'");
            string account = Path.Combine(Path.GetDirectoryName(report), EDBType.AccountDB + Path.GetFileName(report).Substring(EDBType.Report.ToString().Length));
            if (!File.Exists(account)) return false;
            ExecuteNonQuery(aConn, "ATTACH DATABASE @File AS Account", new SQLiteParameter("@File", account));
            return true;
        }
    }

    public partial class DLogRpt : DTable<JW_LogRpt>, ILogRpt
    {
    }

    public partial class DQuerywordRpt : DReport<JW_QuerywordRpt>, IQuerywordRpt
    {
        protected override string Answer(DbConnection aConn, string aGiven) => aGiven.Contains("JW_QueryRpt")
            ? "SELECT SUM(Cost) AS Cost,Queryword FROM JW_QuerywordRpt WHERE Date BETWEEN @Start AND @End GROUP BY Queryword ORDER BY SUM(Cost) DESC LIMIT @Count" : null;
    }

    public partial class DRegionRpt : DReport<JW_RegionRpt>, IRegionRpt
    {
    }
}
