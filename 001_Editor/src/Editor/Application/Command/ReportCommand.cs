/*
 * Downloads account reports and builds editor reports as cancellable tasks. Account_Report and
 * Editor_Report record a tracking click and run their task behind a progress dialog.
 * Account_Report_Background starts the same account task directly through Excute, with no dialog.
 * Account reporting targets a key built from the numeric ID with the AccountDB type, while editor
 * reporting uses the key it is given plus a force-download flag. Each task downloads through its
 * report class, refreshes the matching view, and completes with true, or with null on cancel or
 * exception.
 */
using System;
using Editor.Application.CustomControls.CustomProgressBar;
using Editor.Application.Manager;
using Editor.BLL.Report;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Pro.Common;
using Privonex.Tracking;
using EModuleCode = Privonex.Tracking.model.EModuleCode;

namespace Editor.Application.Command
{
    public class ReportCommand
    {

        /// <summary>
        /// 账户报表
        /// </summary>
        public static void Account_Report(long aID, DateTime aStartDate, DateTime aEndDate)
        {
            TrackingManager.Click(EModuleCode.GPeditor, 1, LanguageShow.AccountReport, default(EDepth), "");
            // The ID becomes the key text, so an ID of 42 gives an AccountDB key whose Key is
            // "42".
            DBKey tKey = new DBKey();
            tKey.DBType = EDBType.AccountDB;
            tKey.Key = aID.ToString();
            TaskCommand cAccountReportCommand = CommandManager.CreateCommand(tKey, LanguageShow.DownloadingReTask, Account_ReportTask, ETaskType.BatEdit);
            if (cAccountReportCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cAccountReportCommand);
                ProgressBar.ShowDialog(tKey, aStartDate, aEndDate);
            }
        }

        /// <summary>
        /// 后台下载账户数据
        /// </summary>
        public static void Account_Report_Background(long aID, DateTime aStartDate, DateTime aEndDate)
        {
            DBKey tKey = new DBKey();
            tKey.DBType = EDBType.AccountDB;
            tKey.Key = aID.ToString();
            TaskCommand cAccountReportCommand = CommandManager.CreateCommand(tKey, LanguageShow.DownloadingReTask, Account_ReportTask, ETaskType.BatEdit);
            if (cAccountReportCommand != null)
            {
                // Without a progress bar, Excute starts the task with the same three arguments the
                // dialog path passes.
                cAccountReportCommand.Excute(tKey, aStartDate, aEndDate);
            }
        }

        /// <summary>
        /// 账户报表任务
        /// </summary>
        private static void Account_ReportTask(TaskCommand aCommand, params object[] aParams)
        {
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, LanguageShow.Yetstop);
                    return;
                }
                else
                {
                    DBKey tKey = aParams[0] as DBKey;
                     // The date casts unbox the boxed arguments. A missing or non-DateTime value
                     // throws, and the catch below handles it.
                     DateTime tStartDate=(DateTime)aParams[1];
                    DateTime tEndDate = (DateTime)aParams[2];
                    BAccountReport tReport = new BAccountReport(aCommand);
                    tReport.Download(tStartDate,tEndDate);
                    // The account view is told to load report data for the same key before the
                    // command completes.
                    MainManager.ToAccountLoadReportData(tKey,true);
                    aCommand.Complate(true, null, LanguageShow.ReportOfLoadedData);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aCommand.Complate(null, null, LanguageShow.ReportOfLoadedDataMan);
            }
        }


        /// <summary>
        /// 制作报表
        /// </summary>
        public static void Editor_Report(DBKey aKey, DateTime aStartDate,DateTime aEndDate, bool forceDownload=false)
        {
            TrackingManager.Click(EModuleCode.GPeditor, 2, LanguageShow.PrinciPlus, default(EDepth), "");
            TaskCommand cEditorReportCommand = CommandManager.CreateCommand(aKey, LanguageShow.ReportDataTask, Editor_ReportTask, ETaskType.BatEdit);
            if (cEditorReportCommand != null)
            {
                TaskProgressBar ProgressBar = new TaskProgressBar(cEditorReportCommand);
                ProgressBar.ShowDialog(aKey, aStartDate, aEndDate, forceDownload);
            }
        }

        /// <summary>
        /// 制作报表任务
        /// </summary>
        private static void Editor_ReportTask(TaskCommand aCommand, params object[] aParams)
        {
            try
            {
                if (aCommand.IsCancel)
                {
                    aCommand.Complate(null, null, LanguageShow.Yetstop);
                    return;
                }
                else
                {
                    DBKey cKey = aParams[0] as DBKey;
        
                    DateTime tStartDate = (DateTime)aParams[1];
                    DateTime tEndDate = (DateTime)aParams[2];
                    // The flag is a fourth argument that only Editor_Report supplies. It defaults
                    // to false there, so calls that omit it pass false.
                    bool tIsForceDownload = (bool)aParams[3];

                    BEditorReport tReport = new BEditorReport(aCommand);
                    tReport.Download( tStartDate,tEndDate,tIsForceDownload);

                    // Only the center view is refreshed here, and the tree is left as it is.
                    MainManager.ToDisplayCenter(cKey);
                    aCommand.Complate(true, null, LanguageShow.ReportOfDataMade);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                aCommand.Complate(null, null, LanguageShow.ReportOfDataMadeMan);
            }
        }
    }
}
