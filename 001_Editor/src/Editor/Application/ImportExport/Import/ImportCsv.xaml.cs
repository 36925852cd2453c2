/*
 * Lets the user pick a CSV file, reads only its header row, and lists in a grid the header names
 * the current platform accepts, each of which the user can switch between import and ignore.
 * DataGridColumnChange does the loading: it empties the shared CsvColumns collection and the grid,
 * probes that the file opens for reading, detects the encoding, picks a comma or tab delimiter
 * from the first line, then filters headers through GetHasImport using the platform from
 * GetPlatformType. The host reads the outcome through GetPath and GetCsvColumns, and
 * UpdateColumnSource repeats the load for the path already shown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using CsvHelper;
using Microsoft.Win32;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.ExControls.Windows;
using Editor.Domain.Common.Import;
using Editor.Application.CustomControls.CustomProgressBar;
using System.IO.IsolatedStorage;
using Editor.BLL.ImportExport.Import;
using Pro.Common;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportCsv.xaml 的交互逻辑
    /// </summary>
    public partial class ImportCsv : UserControl
    {
        /// <summary>
        /// Must be assigned by the host before a file is loaded: DataGridColumnChange calls it
        /// without a null check, so an unset delegate throws there and the load is logged and
        /// reported as failed.
        /// </summary>
        public Func<EPlatformType> GetPlatformType = null;
        /// <summary>
        /// CSV列数据
        /// </summary>
        ObservableCollection<ImportCsvColumn> CsvColumns = new ObservableCollection<ImportCsvColumn>();

        #region Construct

        /// <summary>
        /// Construct
        /// </summary>
        public ImportCsv()
        {
            InitializeComponent();

            this.Init();

        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {

            try
            {
                this.button_Path.Click += new RoutedEventHandler(Button_Path_Click);
                this.Button_Download.Click += new RoutedEventHandler(Button_Download_Click);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void Button_Download_Click(object sender, RoutedEventArgs e)
        {
            // Modal template window owned by the main window, so it centres on it and blocks this
            // control until closed.
            ImportTemplate t = new ImportTemplate();
            t.Owner = System.Windows.Application.Current.MainWindow;
            t.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            t.ShowDialog();
        }

        #endregion

        #region 事件

        private void Button_Path_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                OpenFileDialog dialog = new OpenFileDialog();
                dialog.DereferenceLinks = false;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                dialog.DefaultExt = ".csv";
                dialog.Filter = "CSV File (.csv)|*.csv";
                dialog.RestoreDirectory = true;

                // ShowDialog returns a nullable bool; only true means a file was chosen, so
                // cancelling leaves the current path and grid untouched.
                if (dialog.ShowDialog() == true)
                {
                    // The path is kept only when the header load succeeded; on failure the box is
                    // cleared, so GetPath returns an empty string and UpdateColumnSource does
                    // nothing.
                    if (this.DataGridColumnChange(dialog.FileName)==true)
                    {
                        this.textBox_Path.Text = dialog.FileName;
                    }
                    else 
                    { 
                        this.textBox_Path.Text = "";
                    }

                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 业务
        /// <summary>
        /// Marks the selected grid row for import; GetCsvColumns returns only rows whose IsIgnore
        /// is 0, and the status text changes with the flag so the grid shows the choice.
        /// </summary>
        private void ImportIgnore_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataGrid_CsvColumn.SelectedItem ==null)
            {
                return;
            }
            ImportCsvColumn c = this.DataGrid_CsvColumn.SelectedItem as ImportCsvColumn;
            if (c==null)
            {
                return;
            }
            c.IsIgnore = 0;
            c.ImportStatus = "导入";
        }

        /// <summary>
        /// Mirror of ImportIgnore_Click: IsIgnore 1 drops the row from GetCsvColumns; with no
        /// selection, or a selection that is not an ImportCsvColumn, nothing changes.
        /// </summary>
        private void ImportNoIgnore_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataGrid_CsvColumn.SelectedItem == null)
            {
                return;
            }
            ImportCsvColumn c = this.DataGrid_CsvColumn.SelectedItem as ImportCsvColumn;
            if (c == null)
            {
                return;
            }
            c.IsIgnore = 1;
            c.ImportStatus = "忽略";
        }

        /// <summary>
        /// 加入CSV列名到界面
        /// </summary>
        /// <param name="aPath"></param>
        private bool DataGridColumnChange(string aPath)
        {
            try
            {
                //清除
                this.DataGrid_CsvColumn.ItemsSource =null;
                // Cleared before any check, so every failed load leaves an empty, unbound grid
                // rather than the columns of the previous file.
                this.CsvColumns.Clear();
                this.ShowMessage("");
                if (string.IsNullOrEmpty(aPath))
                {
                    ShowMessage("文件打开失败，请确认文件没有打开！");
                   
                    return false;
                }
                //判断文件是否已经打开 
                try 
                {
                    // The stream is opened and closed at once purely as a probe: a missing file,
                    // or one held open for writing by another process, fails here and its
                    // exception text is shown to the user.
                    using (FileStream tFileStream = new FileStream(aPath, FileMode.Open, System.IO.FileAccess.Read))
                    {

                    }
                }
                catch (Exception ex) 
                {
                    ShowMessage("文件打开失败，请确认文件格式正确！" + ex.Message);
                    return false;
                }
               


                Encoding encoding = Encoding.Default;
                // The same detected encoding is used for both reads below, so the delimiter test
                // and the parsed header see the same text.
                encoding = Pro.Common.MyTools.GetFileType(aPath);

                string headLine = "";
                using (StreamReader sr = new StreamReader(aPath, encoding))
                {
                    headLine = sr.ReadLine();
                }

                string delimiter = "\t";
                // Any comma anywhere in the first line selects comma, e.g. "Name,Note\tX" splits
                // on commas; a line with no comma uses tab. An empty file gives a null first line,
                // which throws here and ends in the outer catch with false.
                if (headLine.Contains(","))
                {
                    delimiter = ",";
                }
                else
                {
                    delimiter = "\t";
                }

                EPlatformType aType = this.GetPlatformType();

                Dictionary<string, string> dic = new Dictionary<string, string>();

                // A second reader reopens the file so CsvReader starts at the first line again.
                using (StreamReader sr = new StreamReader(aPath, encoding))
                {
                    using (var csv = new CsvReader(sr))
                    {
                        csv.Configuration.Delimiter = delimiter;
                        csv.Read();
                        // CsvHelper needs Read before ReadHeader; the first row then becomes
                        // Context.HeaderRecord.
                        csv.ReadHeader();

                        string[] arr = csv.Context.HeaderRecord;
                        if (arr != null && arr.Length > 0)
                        {
                            foreach (string column in arr)
                            {
                                // Names are trimmed before matching and display; blank names and
                                // names the platform does not accept are skipped.
                                string aColumn = column.Trim();
                                if (string.IsNullOrEmpty(aColumn))
                                {
                                    continue;
                                }
                                //其他列不能导入
                                if (!this.GetHasImport(aType, aColumn))
                                {
                                    continue;
                                }
                                // dic remembers names already added, so repeated headers appear
                                // once, e.g. "A"," A ","B" gives rows A and B.
                                if (dic.ContainsKey(aColumn))
                                {
                                    continue;
                                }
                                ImportCsvColumn newColumn = new ImportCsvColumn();
                                newColumn.Column = aColumn;
                                newColumn.ImportStatus = "导入";
                                newColumn.IsEnable = 1;
                                newColumn.IsIgnore = 0;
                                this.CsvColumns.Add(newColumn);
                                dic[aColumn] = aColumn;
                            }
                            this.DataGrid_CsvColumn.ItemsSource = this.CsvColumns;
                        }


                    }
                }

                // True even when no header was accepted: the grid is then bound to an empty
                // collection and GetCsvColumns returns null.
                return true;
            }
            catch (Exception ex)
            {
                // Any other failure is only logged; the caller sees false and clears the path box.
                LogHelper.Log.Print.Error("打开CSV失败      原因分析请看console日志", ex);
            }

            return false;
        }

        /// <summary>
        /// 当前列是否要支持
        /// </summary>
        /// <param name="aColumn"></param>
        private bool GetHasImport(EPlatformType aType, string aColumn)
        {
            if (string.IsNullOrEmpty(aColumn))
                return false;

            // Each supported platform has its own ImportColumnSource dictionary, and a column is
            // accepted only if it is a key there; any other platform value accepts no column.
            switch (aType)
            {
                case Editor.Domain.CommEnum.EPlatformType.QH360:
                    if (ImportColumnSource.QH360Column.ContainsKey(aColumn))
                    {
                        return true;
                    }
                    break;
                case Editor.Domain.CommEnum.EPlatformType.Baidu:
                    if (ImportColumnSource.BaiduColumn.ContainsKey(aColumn))
                    {
                        return true;
                    }
                    break;
                case Editor.Domain.CommEnum.EPlatformType.Shenma:
                    if (ImportColumnSource.ShenmaColumn.ContainsKey(aColumn))
                    {
                        return true;
                    }
                    break;
                case Editor.Domain.CommEnum.EPlatformType.Sogou:
                    if (ImportColumnSource.SogouColumn.ContainsKey(aColumn))
                    {
                        return true;
                    }
                    break;

                default: break;
            }
            return false;
        }

        private void ShowMessage(string aMessage)
        {
            // Empty text collapses the message block so it takes no space; any other text shows
            // it.
            Action A = () =>
            {
                if (string.IsNullOrEmpty(aMessage))
                {
                    this.TextBlock_Message.Visibility = Visibility.Collapsed;
                    this.TextBlock_Message.Text = "";
                }
                else
                {
                    this.TextBlock_Message.Visibility = Visibility.Visible;
                    this.TextBlock_Message.Text = aMessage;
                }
            };

          
            try
            {
                // Run through InvokeHelper on the control's dispatcher so the message can be set
                // from a non-UI thread.
                InvokeHelper.Invoke(this, A, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("ImportExcel ShowMessage 错误！", ex);
            }

        }
        #endregion

        /// <summary>
        /// 更新文件列
        /// </summary>
        public void UpdateColumnSource()
        {
            // Reloading rebuilds every row with import selected, so earlier ignore choices are
            // lost; unlike the browse handler, a failed reload leaves the path in the box while
            // the grid is emptied.
            string aPath = this.textBox_Path.Text;
            if (string.IsNullOrEmpty(aPath))
            {
                return;
            }
            this.DataGridColumnChange(aPath);
        }
        public string GetPath()
        {
            string path = "";
            // The text box is read inside a dispatcher call so the host can ask for the path from
            // a worker thread; if the call fails, the empty string is returned.
            Action A = () =>
            {
                path = this.textBox_Path.Text.Trim();
            };

            try
            {
                InvokeHelper.Invoke(this, A, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }


            return path;
        }

        /// <summary>
        /// 获取支持导入的列
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, string> GetCsvColumns()
        {
            try
            {

                // Name-to-same-name map of rows marked for import, e.g. A imported and B ignored
                // gives {A: A}; when nothing is marked, or on error, null is returned, so callers
                // must treat null as no columns.
                Dictionary<string, string> columns = new Dictionary<string, string>();
                foreach (ImportCsvColumn c in this.CsvColumns)
                {
                    if (c.IsIgnore == 0)
                    {
                        columns[c.Column] = c.Column;
                    }
                }

                if (columns.Count > 0)
                {
                    return columns;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("获取导入列失败", ex);
            }

            return null;
        }
    }
}
