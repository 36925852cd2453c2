/*
 * Shows a popup where the user picks an import template type with radio buttons spread over two
 * tabs, then saves a copy of the matching template file to a place the user chooses. The
 * constructor builds the XAML controls and then hooks the save, cancel and tab-change handlers.
 * Switching tabs unchecks the radio buttons on the tab being left and checks a default on the new
 * one. Saving maps the checked button to a localized file name, builds a path under the configured
 * template folder, checks that the file exists and copies it. Each handler catches its own
 * exceptions and logs them instead of letting them reach WPF.
 */
using Pro.ExControls.Windows;
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Log = Pro.Common.Log;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class ImportTemplate : PopupWindow
    {
        public ImportTemplate()
        {
            // InitializeComponent must run first, because InitSubscribe reads Button_Save,
            // Button_Cancel and ImportTemplateTab, which are created from the XAML.
            InitializeComponent();
            InitSubscribe();
        }

        private void InitSubscribe()
        {
            try
            {
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                ImportTemplateTab.SelectionChanged += ImportTemplateTab_SelectionChanged;
            }
            catch (Exception ex)
            {
                // A failure here is logged and the window still opens, but some buttons may then
                // have no handler.
                LogHelper.Log.Print.Error(EditorLang.Get(EditorLang.IMPORT_EXPORT_ERROR) + GetType().Name + "InitSubscribe", ex);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Closing the window ends it without copying anything.
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EditorLang.Get(EditorLang.IMPORT_EXPORT_CLOSE_FAILED) + GetType().Name + "Button_Cancel_Click", ex);
            }
        }

        private void ImportTemplateTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged is a routed event that bubbles, so a selection inside a nested
                // selector can reach this handler. Its added item is then not a TabItem, the
                // as-cast gives null, and nothing is changed. Only the first added item is looked
                // at.
                if (e.AddedItems.Count > 0)
                {
                    var tab = e.AddedItems[0] as TabItem;
                    if (tab != null)
                    {
                        // The selected tab's Name is compared with NormalIdeas; SeniorIdeas falls to
                        // the else branch, which clears the standard choices and selects Style.
                        if (tab.Name.Equals("NormalIdeas"))
                        {
                            // Only RadioButton children directly inside the Seniors panel are
                            // unchecked; any other kind of child is skipped.
                            foreach (var c in this.Seniors.Children)
                            {
                                if (c is RadioButton)
                                {
                                    (c as RadioButton).IsChecked = false;
                                }
                            }
                            // With the other tab's buttons cleared, checking Plan gives
                            // Button_Save_Click a checked button to find on this tab.
                            RadioButton_Plan.IsChecked = true;
                        }
                        else
                        {
                            // Same reset as above, applied to the direct RadioButton children of
                            // the PlanToSublink panel.
                            foreach (var c in this.PlanToSublink.Children)
                            {
                                if (c is RadioButton)
                                {
                                    (c as RadioButton).IsChecked = false;
                                }
                            }
                            RadioButton_SeniorCss.IsChecked = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(EditorLang.Get(EditorLang.IMPORT_EXPORT_TAB_SWITCH_FAILED) + GetType().Name + "ImportTemplateTab_SelectionChanged", ex);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string fileName = "";
                // IsChecked is a bool?, so comparing with true treats null as unchecked. The chain
                // takes the first checked button in this order, so its order decides which
                // template wins if more than one is checked. If none is checked, fileName stays
                // empty.
                if (this.RadioButton_Plan.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_PLAN);
                }
                else if (this.RadioButton_Group.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_UNITGROUP);
                }
                else if (this.RadioButton_Keyword.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_KEYWORD);
                }
                else if (this.RadioButton_Idea.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_CREATIVE);
                }
                else if (this.RadioButton_Sublink.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_SUBLINK);
                }
                else if (this.RadioButton_SeniorCss.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_CSS);
                }
                else if (this.RadioButton_SeniorAndroid.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_ANDROID);
                }
                else if (this.RadioButton_SeniorImgLink.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_PICTURE_LINK);
                }
                else if (this.RadioButton_SeniorGolden.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_THREE_SCREENS);
                }
                else if (this.RadioButton_SeniorAndroidMulti.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_MULTI_ANDROID);
                }
                else if (this.RadioButton_SeniorBooth.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_FLOOR);
                }
                else if (this.RadioButton_SeniorBanner.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_BAIDU_BANNER);
                }
                else if (this.RadioButton_SeniorBooking.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_RESERVATION);
                }
                else if (this.RadioButton_SeniorDetail.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_SITE_DETAIL);
                }
                else if (this.RadioButton_SeniorIos.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_IOS);
                }
                else if (this.RadioButton_SeniorIosMulti.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_MULTI_IOS_LINK);
                }
                else if (this.RadioButton_SeniorHunter.IsChecked == true)
                {
                    fileName = EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NEW_ORPHAN);
                }


                // The template extension is appended to the name before combining. For a name N,
                // the path is the configured template folder joined with N followed by that
                // extension. An empty name leaves only the extension as the file part.
                var filePath = Path.Combine(Editor.Domain.Config.EditorConfig.EditorImportTemplate, fileName + Editor.Domain.Config.EditorConfig.EditorImportTemplateExe);

                // A missing template shows a message and returns before any dialog appears, and
                // the window stays open so the user can choose again.
                if (!File.Exists(filePath))
                {
                    MessageDialog.Show(EditorImportExportLang.Get(EditorImportExportLang.IMPORT_EXPORT_TEMPLATE_NOT_EXIST));
                    return;
                }
                Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();
                // The dialog opens on the desktop and suggests the template's own name, with the
                // default extension and filter read from the language resources.
                fileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                fileDialog.FileName = fileName;
                fileDialog.DefaultExt = DefaultLang.Get(DefaultLang.EXCEL_SUFFIX);
                fileDialog.Filter = DefaultLang.Get(DefaultLang.EXCEL_SUFFIX_NAME);
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so choosing a folder here does not change where later relative paths
                // resolve.
                fileDialog.RestoreDirectory = true;
                // ShowDialog returns bool?, and both cancel and null count as not confirmed, so
                // nothing is copied.
                if (fileDialog.ShowDialog() == true)
                {
                    // Overwrite is true, so an existing file at the chosen path is replaced. The
                    // window closes only after the copy succeeds. If the copy throws, the catch
                    // below logs it and the window stays open.
                    File.Copy(filePath, fileDialog.FileName, true);
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, this one logs only the exception, with no localized
                // message or method name.
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
