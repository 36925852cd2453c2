/*
 * Collects an import request: a platform, a source type (CSV file or account plans) and import
 * settings, each gathered from the child controls MyImportCsv, MyImportPlan and MyImportSetting.
 * The platform combo box and the two radio buttons decide which child is shown, and a platform
 * change refreshes both the account list and the CSV column source. On Import the choices are
 * packed into an ImportSelectResult and run through file, column, size and permission checks. Only
 * a request that passes every check reaches the host through ReturnFun(true, result). Cancel
 * reports ReturnFun(false, null).
 */
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportSelect.xaml 的交互逻辑
    /// </summary>
    public partial class ImportSelect : UserControl
    {
        /// <summary>
        /// This callback is the only way results leave the control; if the host never sets it,
        /// Import and Cancel have no effect outside it.
        /// </summary>
        public Action<bool, ImportSelectResult> ReturnFun;

        public ImportSelect()
        {
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// The host window is passed on to the plan control, which the control needs in order to
        /// own its dialogs.
        /// </summary>
        public void SetOwnerWindow(Window aWindow)
        {
            try
            {
                InvokeHelper.Invoke(this, () =>
                {
                    MyImportPlan.SetOwnerWindow(aWindow);
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The handlers are attached before IsChecked and SelectedIndex are set, so those two
        /// assignments fire them at once. The CSV view is shown, and the account list and column
        /// source are loaded for the first platform.
        /// </summary>
        void Init()
        {
            try
            {
                this.comboBox_Platform.ItemsSource = CommonDataSource.ImportPlatformSource;
                this.comboBox_Platform.SelectionChanged += ComboBox_Platform_SelectionChanged;

                this.radioButton_File.Checked += RadioButton_File_Checked;
                this.radioButton_Account.Checked += RadioButton_Account_Checked;

                this.radioButton_File.IsChecked = true;
                this.comboBox_Platform.SelectedIndex = 0;

                this.Button_Import.Click += Button_Import_Click;
                this.Button_Cancel.Click += Button_Cancel_Click;

                // The CSV control is given a delegate so it can read the current platform when it
                // needs it, rather than a value copied at startup.
                this.MyImportCsv.GetPlatformType = GetPlatformType;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds the result from the current UI state. Only the fields for the chosen source type
        /// are filled (path and columns for a file, selected plans for an account), and the
        /// settings are always filled. Any exception, such as a missing selection, is logged and
        /// turned into a null return, which Button_Import_Click treats as a silent stop.
        /// </summary>
        ImportSelectResult GetData()
        {
            try
            {
                ImportSelectResult result = new ImportSelectResult();

                // Items in the combo box are expected to be CommonControlItem objects whose Value
                // casts to EPlatformType. If the selection is null or of another type, this line
                // throws and the catch returns null.
                EPlatformType platformType = (EPlatformType)(this.comboBox_Platform.SelectedItem as CommonControlItem).Value;
                result.PlatformType = platformType;

                if (this.radioButton_File.IsChecked == true)
                {
                    result.ImportType = EImportType.File;
                    result.CsvPath = this.MyImportCsv.GetPath();
                    result.CsvColumns = this.MyImportCsv.GetCsvColumns();
                }
                else
                {
                    result.ImportType = EImportType.Account;
                    result.PlanSelect = this.MyImportPlan.GetSelectPlans();
                }

                result.Setting = this.MyImportSetting.GetSetting();

                return result;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// Unlike the other platform reads in this class, this one does not throw when nothing is
        /// selected and falls back to BingPC instead.
        /// </summary>
        EPlatformType GetPlatformType()
        {
            if (this.comboBox_Platform.SelectedItem == null) return EPlatformType.BingPC;
            return (EPlatformType)(this.comboBox_Platform.SelectedItem as CommonControlItem).Value;
        }

        /// <summary>
        /// Each platform requires one particular column key in the mapped CSV columns. When the key
        /// is missing, a platform-specific message is shown and false is returned. Any platform
        /// without its own case is rejected outright with a general message.
        /// </summary>
        bool CheckCsvColumns(Dictionary<string, string> aCsvColumns)
        {
            switch ((EPlatformType)(this.comboBox_Platform.SelectedItem as CommonControlItem).Value)
            {
                case EPlatformType.Baidu:
                    {
                        if (aCsvColumns.ContainsKey(Obfuscator.Hidden.Text(103438))) return true;
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103454));
                        return false;
                    }
                case EPlatformType.Shenma:
                    {
                        if (aCsvColumns.ContainsKey(Obfuscator.Hidden.Text(103484))) return true;
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103500));
                        return false;
                    }
                case EPlatformType.BingPC:
                    {
                        if (aCsvColumns.ContainsKey(Obfuscator.Hidden.Text(103530))) return true;
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103546));
                        return false;
                    }
                case EPlatformType.BingMobile:
                    {
                        if (aCsvColumns.ContainsKey(Obfuscator.Hidden.Text(103576))) return true;
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103592));
                        return false;
                    }
                default:
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103622));
                        return false;
                    }
            }
        }

        #region 事件处理

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.ReturnFun != null)
                {
                    this.ReturnFun(false, null);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Validation runs in a fixed order, and the first failure shows a message (or lets the
        /// permission check speak) and returns without calling ReturnFun. For a file the order is
        /// path present, file openable, columns mapped, required column present, size allowed, then
        /// platform allowed. For an account the order is plans selected, then platform allowed.
        /// </summary>
        private void Button_Import_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ImportSelectResult result = GetData();
                if (result == null) return;

                if (result.ImportType == EImportType.File)
                {
                    if (string.IsNullOrEmpty(result.CsvPath))
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103656));
                        return;
                    }

                    try
                    {
                        // The file is opened and closed straight away only to prove it exists and
                        // can be read. Any error message from opening it is appended to the dialog
                        // text.
                        using (FileStream fs = new FileStream(result.CsvPath, FileMode.Open, FileAccess.Read))
                        {
                        }
                    }
                    catch (Exception ex)
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103678) + ex.Message);
                        return;
                    }

                    // CSV columns are checked for null or empty before CheckCsvColumns, which
                    // calls ContainsKey and would throw on a null dictionary.
                    if (result.CsvColumns == null || result.CsvColumns.Count == 0)
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103696));
                        return;
                    }

                    if (!CheckCsvColumns(result.CsvColumns)) return;

                    // The file is opened a second time to read its length in bytes, which
                    // GetFileSize turns into a megabyte figure for the size permission check.
                    double size = 0;
                    using (FileStream fs = new FileStream(result.CsvPath, FileMode.Open, FileAccess.Read))
                    {
                        size = Pro.Common.MyTools.GetFileSize(fs.Length, Pro.Common.MyTools.FileSizeType.MB);
                    }

                    if (!Manager.CheckManager.Permission_ImportSize(size)) return;

                    if (!Manager.CheckManager.Permission_ImportType(result.PlatformType)) return;
                }
                // GetData only ever sets File or Account, so exactly one of these two blocks runs
                // for any result.
                if (result.ImportType == EImportType.Account)
                {
                    // An empty selection is caught at every level: no PlanSelect object, no
                    // dictionary, or a dictionary with zero entries.
                    if (result.PlanSelect == null || result.PlanSelect.DicSelectPlans == null || result.PlanSelect.DicSelectPlans.Count == 0)
                    {
                        Pro.ExControls.Windows.MessageDialog.Show(Obfuscator.Hidden.Text(103716));
                        return;
                    }

                    if (!Manager.CheckManager.Permission_ImportType(result.PlatformType)) return;
                }

                // Reaching this point means every check for the chosen source type has passed.
                if (this.ReturnFun != null)
                {
                    this.ReturnFun(true, result);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Only one source panel is visible at a time. Choosing accounts hides the CSV picker and
        /// shows the plan picker.
        /// </summary>
        private void RadioButton_Account_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.MyImportCsv.Visibility = Visibility.Collapsed;
                this.MyImportPlan.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// This handler is the mirror of the account one: the CSV picker is shown and the plan
        /// picker is hidden.
        /// </summary>
        private void RadioButton_File_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.MyImportCsv.Visibility = Visibility.Visible;
                this.MyImportPlan.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// A platform change reloads the accounts for that platform and refreshes the CSV column
        /// choices, since the required columns differ by platform. A null selection throws here,
        /// and the exception is only logged.
        /// </summary>
        private void ComboBox_Platform_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                EPlatformType platform_Type = (EPlatformType)(this.comboBox_Platform.SelectedItem as CommonControlItem).Value;

                this.MyImportPlan.SetAccountList(platform_Type);
                this.MyImportCsv.UpdateColumnSource();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
    }
}
