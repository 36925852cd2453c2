/*
 * Shows a popup that lists upload-check errors and lets the user export them to a CSV file. The
 * constructor copies the supplied errors into an observable collection, binds it to the list view
 * and sets the window title. The CSV button opens a save dialog, then creates a task command whose
 * work delegate is ExportCsvWork and runs it inside a modal progress window, passing the database
 * key and the chosen path. ExportCsvWork writes a header row and one row per error, and completes
 * the task as success or failure depending on IsCancel, which any exception sets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common.Upload;
using Microsoft.Win32;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Application.CustomControls.CustomProgressBar;
using System.IO;
using System.Text;
using CsvHelper;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Online.Upload
{
    /// <summary>
    /// UploadCheckErrorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class UploadCheckErrorWindow : PopupWindow
    {
        #region --- 私有成员 operation
        /// <summary>
        /// Key used to create the export task command and passed again as the first task parameter.
        /// </summary>
        private DBKey _mDBKey;
        /// <summary>
        /// Created in the constructor before Init runs, and shared by the list display and the CSV
        /// export.
        /// </summary>
        private ObservableCollection<UploadCheckErrorItem> _errorItems;
        #endregion

        # region --- 构造函数 public UploadCheckErrorWindow(DBKey aKey, string aTitle, List<UploadCheckErrorItem> aErrors)

        public UploadCheckErrorWindow(DBKey aKey, string aTitle, List<UploadCheckErrorItem> aErrors):base()
        {
            this._errorItems = new ObservableCollection<UploadCheckErrorItem>();
            this._mDBKey = aKey;
           
            // Must run before Init, because Init uses button_Csv and ErrorListView, which the XAML
            // load creates.
            this.InitializeComponent();
            this.Init(aTitle, aErrors);
        }

        #endregion

        # region --- 集合初始化业务方法 private void Init(string a, List<UploadCheckErrorItem> aErrors)
        /// <summary>
        /// 集合初始化业务方法
        /// </summary>
        /// <param name="a"></param>
        /// <param name="aErrors"></param>
        private void Init(string a, List<UploadCheckErrorItem> aErrors)
        {
            // Any exception is logged and swallowed; with a null aErrors the handler is already
            // attached, but the list is not bound and the title is not set.
            try
            {
                this.button_Csv.Click += new RoutedEventHandler(this.Button_Csv_Click);
                // Items are copied one by one, so later changes to the caller's list do not appear
                // in the window.
                foreach (UploadCheckErrorItem item in aErrors)
                {
                    this._errorItems.Add(item);
                }
                this.ErrorListView.ItemsSource = this._errorItems;
                this.Title = a;
            }
            catch (Exception exception)
            {

                LogHelper.Log.Print.Error(exception);
            }
        }
        #endregion

        #region --- 屏幕事件转化为操控指令 private void Button_Csv_Click(object sender, RoutedEventArgs e)

        private void Button_Csv_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog
                {

                    InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop)
                };


                saveFileDialog.FileName =
                    Obfuscator.Hidden.Text(78586) + DateTime.Now.ToString(Obfuscator.Hidden.Text(78604));
                saveFileDialog.DefaultExt = Obfuscator.Hidden.Text(78646);
                saveFileDialog.Filter = Obfuscator.Hidden.Text(78658);
                saveFileDialog.RestoreDirectory = true;
                bool? nullable = saveFileDialog.ShowDialog();


                // Continues only when the dialog returned true; cancelling the dialog or a null
                // result skips the export.
                if (nullable.GetValueOrDefault() == true && nullable.HasValue)
                {
                    // When CreateCommand returns null, nothing is exported and no message is
                    // shown.
                    TaskCommand taskCommand = CommandManager.CreateCommand(this._mDBKey, Obfuscator.Hidden.Text(78690), new TaskCommand.WorkEventHandler(this.ExportCsvWork), ETaskType.ViewIndeterminate, true);
                    if (taskCommand != null)
                    {
                        TaskProgressBar taskProcessBarForm = new TaskProgressBar(taskCommand, true, false, false);
                        // This array arrives as paras in ExportCsvWork, so index 1 must stay the
                        // file path.
                        taskProcessBarForm.ShowDialog(new object[]
                        {
                            this._mDBKey,
                            saveFileDialog.FileName
                        });
                        // Shown after the progress window closes, only when the export was
                        // neither cancelled nor failed.
                        if (!taskCommand.IsCancel)
                        {
                            MessageDialog.Show(Obfuscator.Hidden.Text(78718));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(78730), ex);
            }
        }

        #endregion

        #region --- 业务处理方法 private void ExportCsvWork(TaskCommand task, object[] paras)
        private void ExportCsvWork(TaskCommand task, object[] paras)
        {
            string csvPath = "";
            try
            {
                // A task already cancelled before the work starts writes no file.
                if (task.IsCancel)
                {
                    task.Complate(null, null, Obfuscator.Hidden.Text(78766), 0);
                }
                else
                {

                    // If the second parameter is not a string, csvPath is null, the FileStream
                    // constructor throws, and the catch marks the task cancelled.
                    csvPath = paras[1] as string;

                    int num = 0;
                    // The item count is the maximum for progress reporting, starting at 0 of
                    // count.
                    int count = this._errorItems.Count;
                    task.ReportValue(num, count, null);
                    // FileMode.Create overwrites any existing file at the chosen path.
                    using (FileStream fileStream = new FileStream(csvPath, FileMode.Create))
                    {
                        using (StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Default))
                        {
                            using (CsvWriter csvWriter = new CsvWriter(streamWriter))
                            {
                                // The header has three columns, matching the three fields written
                                // per item below.
                                csvWriter.WriteField(Obfuscator.Hidden.Text(78774));
                                csvWriter.WriteField(Obfuscator.Hidden.Text(78782));
                                csvWriter.WriteField(Obfuscator.Hidden.Text(78790));
                                csvWriter.NextRecord();
                                if (this._errorItems != null)
                                {
                                    if (this._errorItems.Count > 0)
                                    {
                                        // Each error becomes one record in the order DataType,
                                        // Name, Desc.
                                        foreach (var item in this._errorItems)
                                        {
                                            csvWriter.WriteField(item.DataType);
                                            csvWriter.WriteField(item.Name);
                                            csvWriter.WriteField(item.Desc);
                                            csvWriter.NextRecord();

                                        }

                                        // Progress is reported once the loop has finished, using
                                        // num as updated by MyTools.CountIncrement and the total
                                        // count.
                                        MyTools.CountIncrement(ref num);
                                        task.ReportValue(num, count, null);
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(78798), ex);
                // Marking the task cancelled makes the finally block report failure and stops
                // Button_Csv_Click from showing its completion message.
                task.IsCancel = true;
            }
            finally
            {
                // Runs on every path, so the progress window always gets a completion: false when
                // cancelled or failed, true otherwise.
                if (task.IsCancel)
                {
                    task.Complate(false, null, "", 0);

                }
                else
                {
                    task.Complate(true, null, "", 0);

                }
            }
        }
        #endregion

    }
}
