/*
 * Holds one SQLite data accessor per table as a static field, in two groups: the account database
 * (plans down to extension rows, negative words and the keyword report the grid reads) and the
 * report database (daily, keyword, search word and region figures, and the download log). It also
 * holds the manager that hands out a connection per database key and the lock manager. Each field
 * is created once, when its class is first used, and is shared by every caller.
 */
using System;
using System.IO;
using Editor.DalInterface.EditorDB;
using Editor.DalInterface.Manager;
using Editor.DalSQLite.EditorDB;
using Editor.DalSQLite.Manager;
using Rpt = Editor.DalInterface.EditorReport;
using DRpt = Editor.DalSQLite.EditorReport;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// Where the program joins the data access: one SQLite accessor per table and the two
    /// database managers.
    /// </summary>
    public static class DalFactory
    {
        public static class EditorDB
        {
            public static readonly IAccount Account = new DAccount();
            public static readonly IPlan Plan = new DPlan();
            public static readonly IGroup Group = new DGroup();
            public static readonly IKeyword Keyword = new DKeyword();
            public static readonly IIdea Idea = new DIdea();
            public static readonly IAndroid Android = new DAndroid();
            /// <summary>
            /// Typed by the general command factory interface rather than by a table interface of
            /// its own.
            /// </summary>
            public static readonly IEditorDbCommandFactory Ios = new DIos();
            public static readonly IPhone Phone = new DPhone();
            public static readonly IHighlight Highlight = new DHighlight();
            public static readonly ISublink Sublink = new DSublink();
            public static readonly ISeniorGolden SeniorGolden = new DSeniorGolden();
            public static readonly ISeniorBooth SeniorBooth = new DSeniorBooth();
            public static readonly ISeniorBanner SeniorBanner = new DSeniorBanner();
            public static readonly ISeniorCss SeniorCss = new DSeniorCss();
            public static readonly ISeniorHunter SeniorHunter = new DSeniorHunter();
            public static readonly ISeniorImgLink SeniorImgLink = new DSeniorImgLink();
            public static readonly ISeniorAndroid SeniorAndroid = new DSeniorAndroid();
            public static readonly ISeniorAndroidMulti SeniorAndroidMulti = new DSeniorAndroidMulti();
            public static readonly ISeniorIos SeniorIos = new DSeniorIos();
            public static readonly ISeniorIosMulti SeniorIosMulti = new DSeniorIosMulti();
            public static readonly ISeniorDetail SeniorDetail = new DSeniorDetail();
            public static readonly ISeniorBooking SeniorBooking = new DSeniorBooking();
            public static readonly INegativeWord NegativeWord = new DNegativeWord();
            /// <summary>
            /// Keyword figures under local keyword uuids; this is a different table from
            /// EditorReport.KeywordRpt, which keeps the platform's rows.
            /// </summary>
            public static readonly IKeywordRpt KeywordRpt = new DKeywordRpt();
        }

        public static class EditorReport
        {
            public static readonly Rpt.IAccountDailyRpt AccountDailyRpt = new DRpt.DAccountDailyRpt();
            public static readonly Rpt.IKeywordRpt KeywordRpt = new DRpt.DKeywordRpt();
            public static readonly Rpt.IQuerywordRpt QuerywordRpt = new DRpt.DQuerywordRpt();
            public static readonly Rpt.IRegionRpt RegionRpt = new DRpt.DRegionRpt();
            /// <summary>
            /// One row a day; Status 1 marks a day whose reports are in.
            /// </summary>
            public static readonly Rpt.ILogRpt LogRpt = new DRpt.DLogRpt();
        }

        /// <summary>
        /// A connection is got by DBKey, whose DBType tells the report database from the account
        /// database.
        /// </summary>
        public static class DBManager
        {
            /// <summary> One SQLite file per database key, in the Data folder beside the program. </summary>
            public static readonly IDBConnManager DBConn = new DBConnManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"));
            /// <summary>
            /// Writers take the key's writer lock around their transaction and release it in
            /// finally, as Store does.
            /// </summary>
            public static readonly IDBLockManager DBLock = new DBLockManager();
        }
    }
}
