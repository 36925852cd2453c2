/*
 * Fills in an account's recent reports in the background. A request is queued on the thread pool,
 * waits, then runs at most once per account ID for the life of the process, since IDs are recorded
 * in a static dictionary and never removed. Before downloading, it skips accounts whose report log
 * for now shows Status 1 or whose login check fails.
 */
using Editor.Application.Command;
using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.BLL.EditorReport;
using Editor.BLL.Factory;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.SQL.Model;
using Pro.Common;
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Editor.Application.Manager
{
    public class AccountReportManager
    {
        /// <summary>
        /// Account IDs already claimed by a background download; the string values are always empty
        /// and unused.
        /// </summary>
        static ConcurrentDictionary<long, string> m_BackDownCD;

        static AccountReportManager()
        {
            m_BackDownCD = new ConcurrentDictionary<long, string>();
        }

        public static void ToBackgroundDownload(Editor.Domain.Common.DBKey aKey)
        {
            if (aKey == null)
                return;
            ToBackgroundDownload(MyConvert.ToLong(aKey.Key));
        }

        public static void ToBackgroundDownload(long accountID)
        {
            ThreadPool.QueueUserWorkItem((o) => {
                //延时2秒去做补充报表操作
                System.Threading.Thread.Sleep(2000);
                DoBackgroundDownload(accountID);
            });
        }
        private static void DoBackgroundDownload(long a)
        {
            try
            {
                // The check and the add sit in one lock, so two queued runs for the same ID cannot
                // both pass. The ID stays recorded even when a later step returns early or throws.
                lock (m_BackDownCD)
                {
                    if (m_BackDownCD.ContainsKey(a))
                        return;

                    m_BackDownCD[a] = "";
                }
                Editor.Domain.Common.DBKey client = new DBKey();
                client.DBType = EDBType.Report;
                client.Key = a.ToString();
                // Looks up the report log record for the current time on the connection to this
                // account's Report database.
                var status = Editor.BLL.EditorReport.BLogRpt.GetByIndex(Editor.BLL.Factory.DalFactory.DBManager.DBConn.GetConn(client), DateTime.Now, new SqlColumn[0]);
                if (status != null && status.Status == 1)
                {
                    return;
                }
                //登录账户
                var result = Editor.BLL.Factory.AccountManager.CheckClientLoginStatus(a, false);
                if (result.ResultType != Pro.PlatformShenma.LoginResultType.Success && result.ResultType != Pro.PlatformShenma.LoginResultType.TipInfo)
                    return;
                // If this is called at 10:00, start is seven days back at 10:00 and end is one day
                // back at 10:00.
                DateTime start = System.DateTime.Now.AddDays(-7);
                DateTime end = System.DateTime.Now.AddDays(-1);
                //获取其中上周的日期时间
                ReportCommand.Account_Report_Background(a,start,end);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
