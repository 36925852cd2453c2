/*
 * Pops up a list of import errors and can export them to a CSV file. The constructor keeps the
 * sync key and copies the given errors into an observable collection bound to the list view.
 * Clicking the CSV button asks for a file name, creates an export task through CommandManager with
 * ExportInvalidUserCsv as its work, and shows that task in a modal progress bar. The export
 * reports its progress and its result back through the TaskCommand.
 */
using Editor.Domain.Common;
using Microsoft.Win32;
using Pro.ExControls;
using Pro.ExControls.Windows;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using Editor.Domain.Common.Upload;
using Editor.Domain.CommEnum;
using Editor.Application.Manager;
using Editor.Application.CustomControls;
using CsvHelper;
using System.IO;
using System.Collections.Generic;
using Pro.Common;

namespace Editor.Application.Online.Upload
{
    /// <summary>
    /// 导入错误信息显示
    /// </summary>
    public partial class UploadWorkErrorWindow : PopupWindow
    {
        #region 构造函数

        /// <summary>
        /// 默认的构造方法
        /// </summary>
        /// <param name="aKey"></param>
        public UploadWorkErrorWindow(DBKey aKey, string aTitle, List<UploadWorkErrorItem> aErrors)
            : base()
        {
            // The key is stored first because the export button later passes it to CommandManager
            // and to the progress dialog.
            _key = aKey;
            InitializeComponent();
            FirstInit(aTitle, aErrors);
        }

        #endregion

        #region FirstInit 首次显示界面

        /// <summary>
        /// 首次初始化
        /// </summary>
        private void FirstInit(string a, List<UploadWorkErrorItem> aErrors)
        {
            try
            {
                button_Csv.Click += ButtonCsv_Click;

                // A null error list makes this loop throw; the catch logs it, and the list's item
                // source and the window title stay unset.
                foreach (var item in aErrors)
                {
                    _errView.Add(item);
                }

                // Items are copied into _errView before binding, and the export writes from this
                // same collection.
                ErrorListView.ItemsSource = _errView;

                this.Title = a;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 事件方法

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonCsv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                // The default file name is the export label followed by today's date in yyyyMMdd
                // form, for example a date of 5 March 2024 gives "20240305".
                sfd.FileName = CommEnumShow.EUploadDataType7.GetAttachShowData() + DateTime.Now.ToString("yyyyMMdd");
                sfd.DefaultExt = ".csv";
                sfd.Filter = "CSV (逗号分隔)(*.csv)|UTF-8中文乱码";
                sfd.RestoreDirectory = true;
                // Cancelling the save dialog skips the export entirely.
                if (sfd.ShowDialog() == true)
                {
                    // CreateCommand may return null, and in that case no progress dialog or
                    // message is shown.
                    var tempTask = CommandManager.CreateCommand(_key, CommEnumShow.EUploadDataType7.GetAttachShowData(),
                            ExportInvalidUserCsv, Domain.CommEnum.ETaskType.Export, true);
                    if (tempTask != null)
                    {
                        var tempProgress = new CustomControls.CustomProgressBar.TaskProgressBar(tempTask, true, false, false);
                        tempProgress.ShowDialog(_key, sfd.FileName);
                        // This message appears once the progress dialog returns, only when the
                        // export was neither cancelled nor failed.
                        if (!tempTask.IsCancel)
                        {
                            MessageDialog.Show(CommEnumShow.EUploadDataType7.GetAttachShowData() + "已完成!");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出过程中出错:" + CommEnumShow.EUploadDataType7.GetAttachShowData(), ex);
            }
        }

        /// <summary>
        /// 写入csv文件
        /// </summary>
        /// <param name="aTask"></param>
        /// <param name="objects"></param>
        void ExportInvalidUserCsv(TaskCommand aTask, object[] objects)
        {

            try
            {
                // If the task is already cancelled when it starts, it completes with a cancel
                // message and writes no file.
                if (aTask.IsCancel)
                {
                    aTask.Complate(null, null, CommEnumShow.EUploadDataType7.GetAttachShowData() + "已取消", 0);
                    return;
                }
                // The callback reads its arguments by position: the key at index 0 and the target
                // path at index 1.
                var tempKey = objects[0] as DBKey;
                var tempFileName = objects[1] as string;
                var tempCurrent = 0;
                var tempMax = _errView.Count;
                // Reports 0 of the error count before writing, so the bar starts empty; with no
                // errors the max is also 0.
                aTask.ReportValue(tempCurrent, tempMax, null);
                //数据写入文件
                using (var tempFile = new FileStream(tempFileName, FileMode.Create))
                {
                    // FileMode.Create replaces any existing file at the chosen path. The nested
                    // using blocks close the writer and the stream even when writing throws.
                    using (var tempFileObject = new StreamWriter(tempFile, System.Text.Encoding.Default))
                    {
                        using (var csvWriter = new CsvWriter(tempFileObject))
                        {
                            //数据写入csv头文件
                            csvWriter.WriteField("类型");
                            csvWriter.WriteField("名称");
                            csvWriter.WriteField("状态码");
                            csvWriter.WriteField("错误描述");
                            // Ends the four-column header row. Its column order matches the order
                            // of the fields written for each item below.
                            csvWriter.NextRecord();
                            if (_errView != null && _errView.Count > 0)
                            {
                                foreach (var item in _errView)
                                {
                                    //数据写入列中
                                    csvWriter.WriteField(item.DataType);
                                    csvWriter.WriteField(item.Name);
                                    csvWriter.WriteField<long>(item.Code);
                                    csvWriter.WriteField(item.Desc);
                                    csvWriter.NextRecord();

                                    // Progress is reported after each row is written, measured
                                    // against the total item count.
                                    MyTools.CountIncrement(ref tempCurrent);
                                    aTask.ReportValue(tempCurrent, tempMax, null);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("导出用户出错", ex);
                // Marking the task cancelled on error makes the finally block report failure
                // instead of success.
                aTask.IsCancel = true;
            }
            finally
            {
                // Reports the outcome as false when the task is cancelled or failed, and as true
                // otherwise.
                if (aTask.IsCancel)
                {
                    aTask.Complate(false, null, "", 0);
                }
                else
                {
                    aTask.Complate(true, null, "", 0);
                }
            }
        }

        #endregion

        #region _errView 存放错误信息

        /// <summary>
        /// 存放错误信息
        /// </summary>
        private ObservableCollection<UploadWorkErrorItem> _errView = new ObservableCollection<UploadWorkErrorItem>();

        /// <summary>
        /// 同步用的主键
        /// </summary>
        private DBKey _key = null;

        #endregion
    }
}
