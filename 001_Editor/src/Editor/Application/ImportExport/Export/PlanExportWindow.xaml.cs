/*
 * Collects export settings for a single record key and a destination file, returning them to the
 * caller through ReturnData and ReturnResult. Construction stores the key, then InitExportModel
 * applies default selections and attaches the button handlers. Cancel only closes the window. Save
 * opens a save-file dialog, and on confirmation fills ReturnData from the current control states
 * plus the chosen path, sets ReturnResult to true and closes. ReturnData is null whenever
 * ReturnResult is false.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Manager;
using Editor.BLL;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using log4net;

namespace Editor.Application.ImportExport.Export
{
    public partial class PlanExportWindow
    {
        private DBKey _aKey;

        /// <summary>
        /// Assigned only in the Save handler after the user confirms a file.
        /// </summary>
        public ExportSelectModel ReturnData;

        public bool ReturnResult = false;

        public PlanExportWindow(DBKey aKey)
        {
            InitializeComponent();

            _aKey = aKey;

            InitExportModel();
        }

        private void InitExportModel()
        {
            try
            {
                // Initial selections are all-info export and include children; the ID checkbox is
                // left as the markup defines it.
                radioButton_All.IsChecked = true;
                checkBox_Child.IsChecked = true;

                Button_Cancel.Click += (s, e) =>
                {
                    try
                    {
                        Close();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };
                Button_Save.Click += (s, e) =>
                {
                    try
                    {
                        var vDialog = new Microsoft.Win32.SaveFileDialog();
                        vDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                        // Default file name: account name, then a localized text, then today's
                        // date formatted yyyyMMdd.
                        vDialog.FileName = MainManager.CurrentUser.AccName + StringResTool.Gettext("SaveFile") + DateTime.Now.ToString("yyyyMMdd");
                        vDialog.DefaultExt = ".xlsx";
                        vDialog.Filter = "Excel 97-2003 (*.xls)|*.xls";
                        vDialog.RestoreDirectory = true;

                        var result = vDialog.ShowDialog();
                        // A null or false result means the file dialog was dismissed, and the
                        // window stays open.
                        if (result == true)
                        {
                            ReturnData = GetExportData(_aKey);
                            ReturnData.FilePath = vDialog.FileName;
                            ReturnResult = true;

                            this.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private ExportSelectModel GetExportData(DBKey aKey)
        {
            var temp = new ExportSelectModel();

            try
            {
                temp.Key = aKey;

                // Basic wins if checked; with neither radio button checked, ExportType is left
                // unset on the model.
                if (radioButton_Basic.IsChecked == true)
                {
                    temp.ExportType = EExportSelectType.BasicInfo;
                }
                else if (radioButton_All.IsChecked == true)
                {
                    temp.ExportType = EExportSelectType.AllInfo;
                }

                if (checkBox_ID.IsChecked == true)
                {
                    temp.NeedID = true;
                }
                else
                {
                    temp.NeedID = false;
                }

                if (checkBox_Child.IsChecked == true)
                {
                    temp.NeedChild = true;
                }
                else
                {
                    temp.NeedChild = false;
                }

                // The report filter is built fresh from FilterManager's current start date, end
                // date and show-report flag, read at Save time.
                temp.ReportFilter = new GridReportFilter();
                temp.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                temp.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                temp.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
            }
            catch (Exception ex)
            {
                // Errors are logged and the partly filled model is returned anyway.
                LogHelper.Log.Print.Error(ex);
            }

            return temp;
        }
    }
}
