using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;
using Privonex.shenmaapi;

namespace Editor.BLL.Report
{
    /// <summary>
    /// Brings report rows of the task's account from the platform into its report database, and
    /// notes each day done in the report log (Status 1).
    /// </summary>
    public abstract class BReportDownload
    {
        protected readonly TaskCommand mTask;
        protected readonly DBKey mReportKey;

        protected BReportDownload(TaskCommand aTask)
        {
            mTask = aTask;
            mReportKey = new DBKey { DBType = EDBType.Report, Key = aTask.Key.Key };
        }

        /// <summary> The rows of one report kind in the days from aStart to aEnd replace those the database holds for them. </summary>
        protected List<T> Download<T>(dynamic aDal, string aKind, DateTime aStart, DateTime aEnd) where T : class
        {
            List<T> tRows = Platform.List<T>(Platform.Api(mTask.Key), aKind)
                .Where(r => { DateTime d = ((dynamic)r).Date; return d.Date >= aStart.Date && d.Date <= aEnd.Date; }).ToList();
            Store(mReportKey, aDal, tRows, aStart, aEnd);
            return tRows;
        }

        /// <summary> aRows replace the rows aKey's table (aDal) holds for the days from aStart to aEnd. </summary>
        protected static void Store<T>(DBKey aKey, dynamic aDal, List<T> aRows, DateTime aStart, DateTime aEnd)
        {
            DbConnection tConn = DalFactory.DBManager.DBConn.GetConn(aKey);
            DalFactory.DBManager.DBLock.AcquireWriter(aKey);
            try
            {
                using (DbTransaction tTran = tConn.BeginTransaction())
                {
                    List<SqlWhere> tDays = new List<SqlWhere> { aDal.GetWhereBetweenAnd(ESqlConnectionSign.And, "Date", aStart, aEnd) };
                    Exec(aDal.GetDeleteCommand(tConn, tDays), tTran);
                    foreach (T r in aRows)
                    {
                        DbCommand tComm = aDal.GetReplaceCommand(tConn);
                        aDal.SetParameter(tComm, (dynamic)r);
                        Exec(tComm, tTran);
                    }
                    tTran.Commit();
                }
            }
            finally
            {
                DalFactory.DBManager.DBLock.ReleaseWriter(aKey);
            }
        }

        private static void Exec(DbCommand aComm, DbTransaction aTran)
        {
            using (aComm)
            {
                aComm.Transaction = aTran;
                aComm.ExecuteNonQuery();
            }
        }

        /// <summary> Whether the log says the day's reports are in. </summary>
        protected bool Done(DateTime aDay)
        {
            JW_LogRpt tLog = EditorReport.BLogRpt.GetByIndex(DalFactory.DBManager.DBConn.GetConn(mReportKey), aDay);
            return tLog != null && tLog.Status == 1;
        }

        protected void MarkDone(DateTime aDay)
        {
            DbConnection tConn = DalFactory.DBManager.DBConn.GetConn(mReportKey);
            DbCommand tComm = DalFactory.EditorReport.LogRpt.GetReplaceCommand(tConn);
            DalFactory.EditorReport.LogRpt.SetParameter(tComm, new JW_LogRpt { Date = aDay.Date, Status = 1 });
            using (tComm) tComm.ExecuteNonQuery();
        }
    }

    /// <summary> The account's daily figures. </summary>
    public class BAccountReport : BReportDownload
    {
        public BAccountReport(TaskCommand aTask) : base(aTask) { }

        public void Download(DateTime aStart, DateTime aEnd)
        {
            Download<JW_AccountDailyRpt>(DalFactory.EditorReport.AccountDailyRpt, "accountDailyRpt", aStart, aEnd);
        }
    }

    /// <summary>
    /// The editor's reports by keyword, region and search word; unless forced, only the days from the
    /// first to the last not yet in are fetched, and each of those is marked in. The keywords' figures
    /// also go to the account database's keyword report, which the grid's report columns read, under
    /// each keyword's local uuid (the platform keys them by its id).
    /// </summary>
    public class BEditorReport : BReportDownload
    {
        public BEditorReport(TaskCommand aTask) : base(aTask) { }

        public void Download(DateTime aStart, DateTime aEnd, bool aForce)
        {
            List<DateTime> tDays = new List<DateTime>();
            for (DateTime d = aStart.Date; d <= aEnd.Date; d = d.AddDays(1)) if (aForce || !Done(d)) tDays.Add(d);
            if (tDays.Count == 0) return;
            aStart = tDays.First(); aEnd = tDays.Last();
            List<JW_KeywordRpt> tKeywords = Download<JW_KeywordRpt>(DalFactory.EditorReport.KeywordRpt, "keywordRpt", aStart, aEnd);
            Dictionary<long, long> tUuids = BKeyword.GetList(mTask.Key, null).Where(k => k.ID != 0).GroupBy(k => k.ID).ToDictionary(g => g.Key, g => g.First().UUID);
            Store(mTask.Key, DalFactory.EditorDB.KeywordRpt, tKeywords.Where(r => tUuids.ContainsKey(r.UUID)).Select(r => new Domain.EditorDB.JW_KeywordRpt
                { UUID = tUuids[r.UUID], Date = r.Date, Impression = r.Impression, Click = r.Click, Cost = r.Cost }).ToList(), aStart, aEnd);
            Download<JW_RegionRpt>(DalFactory.EditorReport.RegionRpt, "regionRpt", aStart, aEnd);
            Download<JW_QuerywordRpt>(DalFactory.EditorReport.QuerywordRpt, "querywordRpt", aStart, aEnd);
            tDays.ForEach(MarkDone);
        }
    }
}
