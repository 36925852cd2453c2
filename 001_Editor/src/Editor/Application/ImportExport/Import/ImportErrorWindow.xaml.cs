/*
 * Popup that lists import errors and can write them to a CSV file the user chooses. The
 * constructor copies the given errors into aErrors, which backs both the list view and the export.
 * The export button runs ExportCsv as a task created by CommandManager and shown in a
 * TaskProgressBar; the key and file name passed to the progress dialog arrive in ExportCsv as
 * aParam[0] and aParam[1]. ExportCsv writes a header row and one row per error, reports progress,
 * and its finally block reports success unless the command was cancelled or the export threw.
 */
using CsvHelper;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomProgressBar;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.ImportExport.Import
{
    using Editor.Application.CustomControls.CustomProgressBar;
    using Editor.Application.Manager;
    using Editor.Domain.CommEnum;
    using Editor.Domain.Common;
    using Editor.Domain.Common.Import;
    using Microsoft.Win32;
    using Pro.Common;
    using Pro.ExControls.Windows;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// ImportErrorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ImportErrorWindow : PopupWindow
    {
        #region 属性
        /// <summary>
        /// 键值
        /// </summary>
        DBKey aKey;
        /// <summary>
        /// 错误数据
        /// </summary>
        StringBuilder builder = new StringBuilder();
        /// <summary>
        /// 错误数据
        /// </summary>
        List<ImportErrorModel> aErrors = new List<ImportErrorModel>();
        #endregion

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aKey">键值</param>
        /// <param name="aTitle">标题</param>
        /// <param name="aErrors">错误数据</param>
        public ImportErrorWindow(DBKey aKey, string aTitle, List<ImportErrorModel> aErrors)
        {
            // Stored before the window is built because the export creates its task command with
            // this key and passes it to the progress dialog.
            this.aKey = aKey;
            this.InitializeComponent();
            this.Init(aTitle, aErrors);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aErrors"></param>
        private void Init(string a, List<ImportErrorModel> aErrors)
        {

            try
            {
                // The entries are copied into the window's own list, so later additions to the
                // caller's list do not show here; a null list throws before the export button is
                // wired, leaving an empty window whose export does nothing.
                this.aErrors.AddRange(aErrors);
                this.button_Csv.Click += new RoutedEventHandler(Button_Csv_Click);

                this.ErrorListView.ItemsSource = this.aErrors;
                this.Title = a;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }


        }

        /// <summary>
        /// 导出错误CSV
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Csv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The time part uses hyphens because colons are not allowed in Windows file names.
                dialog.FileName = "导入错误数据" + DateTime.Now.ToString("yyyy-MM-dd HH-mm-ss");
                dialog.DefaultExt = ".csv";
                dialog.Filter = "CSV File (.csv)|*.csv";
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == true)
                {
                    // ExportCsv is the task body; when no command is created nothing is exported
                    // and no message appears.
                    TaskCommand command = CommandManager.CreateCommand(this.aKey, "导出", ExportCsv, ETaskType.SQL, true);
                    if (command != null)
                    {
                        TaskProgressBar progressWindow = new TaskProgressBar(command, true, false, false);
                        // Blocks until the task finishes; the key and chosen path become the
                        // task's parameters.
                        progressWindow.ShowDialog(this.aKey, dialog.FileName);

                        // Shown after the progress dialog closes, only when the export was
                        // neither cancelled nor failed.
                        if (!command.IsCancel)
                        {
                            MessageDialog.Show("导出数据成功，点击'导出CSV'打开路径！");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出数据失败步骤1", ex);
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aParam"></param>
        private void ExportCsv(TaskCommand a, object[] aParam)
        {
            try
            {
                // Cancelled before any file is touched; the finally block below still runs after
                // this return and reports completion again with false.
                if (a.IsCancel == true)
                {
                    a.Complate(null, null, "关键词导出取消", 0);
                    return;
                }
                DBKey aKey = aParam[0] as DBKey;
                string aPath = aParam[1] as string;
                int tCurCount = 0;
                // Progress is measured in error rows and starts at zero of the total, e.g. 0 of 3
                // for three errors.
                int tMaxCount = this.aErrors.Count;
                a.ReportValue(tCurCount, tMaxCount, null);
                // FileMode.Create overwrites a file with the chosen name.
                using (FileStream stream = new FileStream(aPath, FileMode.Create))
                {
                    using (StreamWriter streamWriter = new StreamWriter(stream, Encoding.Default))
                    {
                        using (CsvWriter csv = new CsvWriter(streamWriter))
                        {

                            //写入列名
                            csv.WriteField("行数");
                            csv.WriteField("列名");
                            csv.WriteField("数据");
                            csv.WriteField("错误原因");
                            // Ends the header row; each error row below writes the same four
                            // fields in the same order: line, column, data and reason.
                            csv.NextRecord();
                            if (this.aErrors != null && this.aErrors.Count > 0)
                            {

                                foreach (ImportErrorModel value in this.aErrors)
                                {
                                    csv.WriteField<int>(value.Line);
                                    csv.WriteField(value.Column);
                                    csv.WriteField(value.Data);
                                    csv.WriteField(value.Desc);
                                    csv.NextRecord();

                                    // Progress is reported after every written row.
                                    MyTools.CountIncrement(ref tCurCount);
                                    a.ReportValue(tCurCount, tMaxCount, null);
                                }
                            }

                        }
                    }
                }



            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error("导出失败", ex);
                // An export failure is recorded as cancellation so the finally block reports false
                // and the caller's IsCancel check skips the success message.
                a.IsCancel = true;
            }
            finally
            {
                // Runs on every path, including the early cancel return and after an exception, so
                // the progress dialog is always told the task ended.
                if (a.IsCancel)
                {
                    a.Complate(false, null, "", 0);
                }
                else
                {
                    a.Complate(true, null, "", 0);
                }
            }

        }
        #endregion
    }
}
