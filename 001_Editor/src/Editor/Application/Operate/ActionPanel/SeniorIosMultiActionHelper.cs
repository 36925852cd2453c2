/*
 * Backs a toolbar panel of SeniorIosMulti records with actions: add, copy, cut, paste, batch
 * paste, delete, copy to a new plan, restore, upload, bulk URL, text and image edits, Excel
 * export, and a search filter combo box. The owner must supply three delegates giving the current
 * key, the selected IDs and all IDs. Each button handler calls an internal Invoke method, and each
 * runs a chain of guard checks that return early on failure. Then it hands the key and IDs to a
 * command class. Every action catches and logs its own exceptions, so a failure never reaches the
 * WPF event loop.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using DMessageDialog = Pro.ExControls.Windows.MessageDialog;


namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Needs a SeniorIosMultiAction control with the buttons, combo box and RecordCount element.
    /// The owner must assign GetSelectedUuid, GetAllUuid and GetKey before any button is clicked.
    /// Calling an unassigned delegate throws NullReferenceException, which the surrounding catch
    /// only logs, so the click does nothing.
    /// </summary>
    public class SeniorIosMultiActionHelper
    {
        /// <summary>
        /// Returns the IDs the user has selected in the grid. It may return null or an empty list;
        /// each action treats that through SelectCheck or a "use all data" prompt.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Supplies the key for the current account or database. Every action and the search
        /// handler stop silently when it returns null.
        /// </summary>
        public Func<DBKey> GetKey;
        SeniorIosMultiAction mainControl;
        TemplateSearchAdd TemplateSearchAdvancedSearchControl;
        /// <summary>
        /// Index of the last search option that was applied, starting at 0. It lets the handler put
        /// the combo box back after the advanced search window closes.
        /// </summary>
        int comboBox_Search_Index;
        /// <summary>
        /// Keeps the control and attaches all event handlers. An exception while wiring is logged
        /// and not rethrown, so the helper can exist with some buttons left unwired.
        /// </summary>
        public SeniorIosMultiActionHelper(SeniorIosMultiAction aControl)
        {
            try
            {
                mainControl = aControl;
                InitEvents();
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Subscribes the thirteen buttons to their handlers and fills the search combo box from
        /// CommonDataSource.
        /// </summary>
        void InitEvents()
        {
            try
            {
                mainControl.Button_Add.Click += Button_Add_Click;
                mainControl.Button_Copy.Click += Button_Copy_Click;
                mainControl.Button_Cut.Click += Button_Cut_Click;
                mainControl.Button_Delete.Click += Button_Delete_Click;
                mainControl.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;//复制到新计划
                mainControl.Button_Paste.Click += Button_Paste_Click;
                mainControl.Button_BatchPaste.Click += Button_BatchPaste_Click;
                mainControl.Button_Restore.Click += Button_Restore_Click;
                mainControl.Button_Upload.Click += Button_Upload_Click;
                mainControl.Button_URL.Click += Button_URL_Click;
                mainControl.Button_WordEdit.Click += Button_WordEdit_Click;
                mainControl.Button_Image.Click += Button_Image_Click;
                mainControl.Button_Export.Click += Button_Export_Click;
                mainControl.comboBox_Search.SelectedValuePath = CommonDataSource.DisplayMemberShortPath;
                mainControl.comboBox_Search.DisplayMemberPath = CommonDataSource.DisplayMemberName;
                mainControl.comboBox_Search.ItemsSource = CommonDataSource.SeniorIosMultiSearchSource;
                // Sets the initial "All" selection before SelectionChanged is subscribed on the
                // next line, so setup does not trigger a filter change or a refresh.
                mainControl.comboBox_Search.SelectedItem = ETemplateSearch.All;
                mainControl.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// The Click handlers only forward to the matching internal method. Those methods can also
        /// be called from elsewhere in the assembly without a button click.
        /// </summary>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            Button_Add_Invoke();
        }

        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            Button_Copy_Invoke();
        }

        private void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            Button_Cut_Invoke();
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            Button_Delete_Invoke();
        }

        private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            Button_DeleteReAdd_Invoke();
        }

        private void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            Button_Paste_Invoke();
        }

        private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            Button_BatchPaste_Invoke();
        }

        private void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }

        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            Button_Upload_Invoke();
        }

        private void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            Button_URL_Invoke();
        }

        private void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            Button_WordEdit_Invoke();
        }

        private void Button_Image_Click(object sender, RoutedEventArgs e)
        {
            Button_Image_Invoke();
        }

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            Button_Export_Invoke();
        }

        /// <summary>
        /// Opens the add dialog for the groups selected in the tree, passing the index list exactly
        /// as returned, even if it is empty or null.
        /// </summary>
        internal void Button_Add_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                var indexs = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorIosMultiAdd(_key, indexs);

            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Pastes clipboard-style data into one target group. It does nothing unless the stored
        /// model exists, has DataType SeniorIosMulti and holds at least one index, so data copied
        /// from another record type is ignored.
        /// </summary>
        internal void Button_Paste_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                CopyCutPasteModel _model = CopyCutPasteHelper.GetModel();
                if (_model != null && _model.DataType == EDataType.SeniorIosMulti && _model.Indexs.Count > 0)//只处理IOSMULTI的数据
                {
                    var plans = MainManager.GetTreeSelectPlanIndex();
                    var indexs = MainManager.GetTreeSelectGroupIndex();
                    // If exactly one group is selected in the tree, it is the target and no dialog
                    // is shown. For any other count, including none or two, the user picks a group
                    // instead.
                    if (indexs != null && indexs.Count == 1)
                    {
                        CopyCutPasteCommand.PasteByPortal(_key, new List<long>() { indexs[0] }, _model);
                    }
                    else
                    {
                        GroupSelector s = null;
                        // The picker is scoped to the single selected plan when there is one.
                        // Otherwise it gets 0L, which is also used when several plans are
                        // selected.
                        if (plans != null && plans.Count == 1)
                        {
                            s = new GroupSelector(_key, plans[0]);
                        }
                        else
                        {
                            s = new GroupSelector(_key, 0L);
                        }
                        s.ShowDialog();
                        // Cancelling the picker aborts the paste with no message.
                        if (!s.ReturnResult)
                            return;
                        var index = s.ReturnGroupuuid;
                        CopyCutPasteCommand.PasteByPortal(_key, new List<long>() { index }, _model);
                    }
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Like Button_Paste_Invoke, but the user picks any number of groups in a TreeSelector. The
        /// same model is pasted into each of them in one PasteByPortal call.
        /// </summary>
        internal void Button_BatchPaste_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                CopyCutPasteModel _model = CopyCutPasteHelper.GetModel();
                if (_model != null && _model.DataType == EDataType.SeniorIosMulti && _model.Indexs.Count > 0)//只处理EDataType.IosMulti的数据
                {
                    var _dialog = new TreeSelector(_key, EDataType.Group);
                    _dialog.ShowDialog();
                    if (!_dialog.ReturnResult)
                        return;
                    var _selected = _dialog.ReturnUuids;
                    CopyCutPasteCommand.PasteByPortal(_key, _selected, _model);
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Copies the selection onto the paste model. The selection must pass SelectCheck and then
        /// the copy-count permission.
        /// </summary>
        internal void Button_Copy_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                // _selected is passed by ref, so the permission check may replace the list before
                // the copy uses it.
                if (!CheckManager.Permission_CopyCount(ref _selected, null, true))
                    return;
                ExportSelectModel _model = new ExportSelectModel();
                _model.Key = _key;
                // NeedID is false for copy and cut but true for export.
                _model.NeedID = false;
                // A new GridReportFilter is filled with the three values current in the global
                // filter at the moment of the click.
                _model.ReportFilter = new GridReportFilter();
                _model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                _model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                _model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CopyByPortal(_key, _selected, _model);
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Same steps as copy, but it ends in CutByPortal.
        /// </summary>
        internal void Button_Cut_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                if (!CheckManager.Permission_CopyCount(ref _selected, null, true))
                    return;
                ExportSelectModel _model = new ExportSelectModel();
                _model.Key = _key;
                _model.NeedID = false;
                _model.ReportFilter = new GridReportFilter();
                _model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                _model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                _model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CutByPortal(_key, _selected, _model);
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Deletes the selected records after a Yes/No confirmation. Any answer other than Yes
        /// leaves the data unchanged.
        /// </summary>
        internal void Button_Delete_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                if (DMessageDialog.Show("确认删除选中的IOS多文件创意?", "警告", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorIosMulti(_key, _selected);
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Checks the delete-and-add permission first, before the key or selection is read. A user
        /// without it is stopped even when nothing is selected.
        /// </summary>
        internal void Button_DeleteReAdd_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_DeleteAdd(null, true))
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                DeleteCommand.DeleteSeniorIosMultiReAdd(_key, _selected);
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Restores the selected records after a Yes/No confirmation. The guards are the same as
        /// for delete.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                if (DMessageDialog.Show("确认恢复选中的IOS创意?", "警告", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorIosMulti(_key, _selected);
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Uploads the selected records. Unlike most actions, an empty or null selection is not
        /// rejected. The user is asked whether to act on all data: Yes swaps in GetAllUuid, No
        /// aborts.
        /// </summary>
        internal void Button_Upload_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();

                if (_selected == null || _selected.Count == 0)
                {
                    if (DMessageDialog.Show("确认操作全部数据?", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                        _selected = GetAllUuid();   //没有选择进行全选，并询问
                    else
                        return;
                }

                UploadCommand.UploadCreativeAccelerateLimit(_key, _selected);
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Bulk URL edit. It needs both the advanced-edit and template-batch permissions, checked
        /// in that order, before the key and selection are read.
        /// </summary>
        internal void Button_URL_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                if (!CheckManager.Permission_TemplateBatch(null, true))
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                // The dialog comes from GetInstance and is shown modally. Its ReturnResult and
                // ReturnData are read after it closes.
                var _edit = URLEdit.GetInstance();
                _edit.ToShowDialog(EDataType.SeniorIosMulti);
                if (!_edit.ReturnResult)
                    return;
                var _model = _edit.ReturnData;
                URLEditCommand.BSeniorIosMultiURLEdit(_key, _selected, _model);//批量编辑URL    
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Bulk text edit with the same three guard checks as the URL edit. The dialog returns an
        /// edit type and a model whose concrete class depends on that type.
        /// </summary>
        internal void Button_WordEdit_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                if (!CheckManager.Permission_TemplateBatch(null, true))
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                var _edit = WordEdit.GetInstance();
                _edit.ToShowDialog(EDataType.SeniorIosMulti);
                if (!_edit.ReturnResult)
                    return;
                var _model = _edit.ReturnData;
                if (_model != null)
                {
                    // Each EWordEditType casts EditModel to its own model class. A model that does
                    // not match its type throws InvalidCastException, which is caught and logged.
                    // A type not listed here is ignored with no feedback.
                    switch (_model.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.IosMultiWordInsert(_key, _selected, (WordInsertEditModel)_model.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.IosMultiWordReplace(_key, _selected, (WordReplaceEditModel)_model.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.IosMultiWordDelete(_key, _selected, (WordDeleteEditModel)_model.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.IosMultiWordCommon(_key, _selected, (WordCommonEditModel)_model.EditModel);
                            break;
                    }
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Bulk image edit with the same guards. Unlike the URL and text dialogs, this one also
        /// receives the key.
        /// </summary>
        internal void Button_Image_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                if (!CheckManager.Permission_TemplateBatch(null, true))
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();
                if (!CheckManager.SelectCheck(_selected))
                    return;
                var _edit = ImageEdit.GetInstance();
                _edit.ToShowDialog(EDataType.SeniorIosMulti, _key);
                if (!_edit.ReturnResult)
                    return;
                var _model = _edit.ReturnData;
                ImageEditCommand.SeniorIosMultiImageEdit(_key, _selected, _model);//批量编辑图片    
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }

        /// <summary>
        /// Exports the records to an Excel file. It needs the export permission, and like upload it
        /// offers to use all data when nothing is selected.
        /// </summary>
        internal void Button_Export_Invoke()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_Export(null, true))
                    return;
                DBKey _key = GetKey();
                if (_key == null)
                    return;
                List<long> _selected = GetSelectedUuid();

                if (_selected == null || _selected.Count == 0)
                {
                    if (DMessageDialog.Show("确认操作全部数据?", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    {
                        _selected = GetAllUuid();
                    }   //没有选择进行全选，并询问
                    else
                        return;
                }

                // The save dialog opens on the Desktop. RestoreDirectory is set so the dialog
                // restores the process's current directory after the user browses.
                Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();

                sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                // The file name joins the current account name, a fixed label and the current time
                // formatted with ExportResource.FileNameDateTimeConvert.
                sfd.FileName = MainManager.CurrentUser.AccName + "_IosMulti导出文件_" + DateTime.Now.ToString(ExportResource.FileNameDateTimeConvert);
                sfd.DefaultExt = ExportResource.FileExtentionExcel;
                sfd.Filter = ExportResource.FileTypeExcel;
                sfd.RestoreDirectory = true;
                var _dr = sfd.ShowDialog();
                // ShowDialog returns a nullable bool, so comparing with true treats both Cancel
                // (false) and null as "do not export".
                if (_dr == true)
                {
                    ExportSelectModel _model = new ExportSelectModel();
                    _model.FilePath = sfd.FileName;
                    _model.Key = _key;
                    _model.NeedID = true;
                    _model.ReportFilter = new GridReportFilter();
                    _model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    _model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    _model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    ExportCommand.ExportTemplate(_key, _selected, _model, EDataType.SeniorIosMulti);
                }
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }


        /// <summary>
        /// Applies the search option chosen in the combo box to the SeniorIosMulti view, then
        /// refreshes the display for the current key. If the key is null, the selection stays
        /// visible in the combo box but nothing is applied.
        /// </summary>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var _key = GetKey();
                if (_key == null)
                    return;

                if (mainControl.comboBox_Search.SelectedItem != null)
                {
                    // A selected item that is not a CommonControlItem makes item null, and reading
                    // item.Value throws. The exception is caught and logged.
                    CommonControlItem item = mainControl.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch value = (ETemplateSearch)item.Value;
                    // "All" clears the template search for this data type.
                    if (value == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.SeniorIosMulti);
                    }
                    else if (value == ETemplateSearch.AdvancedSearch)//点击选择框，而且是全部时
                    {
                        // The handler is detached while the advanced search window is open and the
                        // previous index is restored. Setting SelectedIndex would otherwise
                        // re-enter this handler with the restored option. The combo box never
                        // stays on the AdvancedSearch entry itself.
                        mainControl.comboBox_Search.SelectionChanged -= comboBox_Search_SelectionChanged;
                        AdvancedSearchTool AdvancedSearchTool = new AdvancedSearchTool();
                        var _return = AdvancedSearchTool.SetNewAdvancedWindows(TemplateSearchAdvancedSearchControl, EDataType.SeniorIosMulti);
                        mainControl.comboBox_Search.SelectedIndex = comboBox_Search_Index;
                        mainControl.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
                        // When the advanced window reports false, the method returns with no
                        // refresh. comboBox_Search_Index keeps its old value.
                        if (!_return)
                            return;
                    }
                    else
                    {
                        // Any other option is applied with a name. The name comes from the enum's
                        // attached data unless the item carries a saved MAdSearch.
                        string _name = value.GetAttachBinderData();
                        if (item.AdSearch != null)
                        {
                            MAdSearch _Ad;
                            // The stored advanced search for this data type is replaced by
                            // removing and then adding it. TryAdd alone would fail when an entry
                            // already exists.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorIosMulti, out _Ad);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorIosMulti, item.AdSearch);
                            _name = item.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.SeniorIosMulti, value, _name);
                    }
                    if (_key != null)
                        MainManager.ToDisplayCenter(_key);
                    // This records the index shown after the change. After an advanced search,
                    // that is the restored earlier index, because the combo box was reset above.
                    comboBox_Search_Index = GetSearchSelectedIndex();
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private int GetSearchSelectedIndex()
        {
            return mainControl.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// Shows the selected and total record counts in the panel's RecordCount element. The
        /// writes go through InvokeHelper with the control and DispatcherPriority.Normal, not
        /// directly.
        /// </summary>
        internal void UpdateRecordCount(int selectCount, int recordCount)
        {
            try
            {
                InvokeHelper.Invoke(mainControl, () =>
                {
                    mainControl.RecordCount.SelectedCountTextStr = selectCount.ToString();
                    mainControl.RecordCount.RecordCountTextStr = recordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception e) { LogHelper.Log.Print.Error(e); }
        }
    }
}
