/*
 * Wires the buttons and search combo box of a senior booth action panel to editor commands, acting
 * on the rows the host view reports as selected. The host supplies the current database key and
 * the selected or all row ids through three delegates, and every action reads them at click time
 * rather than caching them. Each action follows the same order: run the general check, then any
 * permission checks, fetch the key and stop on null, gather ids, confirm or collect input through
 * a dialog, and finally call one command class. Exceptions from any step are caught and logged, so
 * a failed action leaves the panel usable.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Selector;
using Editor.Application.Search;
using Editor.Application.Operate.Advanced;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Report;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorBoothActionHelper
    {
        /// <summary>
        /// Supplied by the owner to return the ids of the rows currently selected; it is invoked
        /// without a null check, so it must be assigned before any button is clicked.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// Supplied by the owner to return every row id; only Upload and Export call it, and only
        /// after the user agrees to act on all rows when nothing is selected.
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// Supplied by the owner to return the key for the current data source; every action stops
        /// quietly when it returns null.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// 操作面板
        /// </summary>
        SeniorBoothAction actionPanel;

        /// <summary>
        /// 模板搜索添加
        /// </summary>
        TemplateSearchAdd templateSearch;

        /// <summary>
        /// Index of the last search entry that was fully applied; the advanced search branch uses
        /// it to put the combo box back after the dialog closes.
        /// </summary>
        int lastSelectIndex = 0;

        /// <summary>
        /// Only stores the panel and hooks its events; the three delegates are still unset when
        /// this returns, so they must be assigned before the first click.
        /// </summary>
        public SeniorBoothActionHelper(SeniorBoothAction aControl)
        {
            try
            {
                actionPanel = aControl;
                this.RegisterEvent();
            }
            catch (Exception err)
            {
                // A null panel makes RegisterEvent fail inside its own try, so this catch guards
                // only the assignment.
                LogHelper.Log.Print.Error(err);
            }
        }

        #region 注册事件

        /// <summary>
        /// Hooks each button to its handler and fills the search combo box; the combo's
        /// SelectionChanged is attached last, after ItemsSource is set, so loading the items does
        /// not run a search.
        /// </summary>
        private void RegisterEvent()
        {
            try
            {
                actionPanel.Button_Add.Click += this.button_Add_Click;
                actionPanel.Button_Copy.Click += this.button_Copy_Click;
                actionPanel.Button_Cut.Click += this.button_Cut_Click;
                actionPanel.Button_Delete.Click += this.button_Delete_Click;
                actionPanel.Button_DeleteReAdd.Click += this.button_DeleteReAdd_Click;
                actionPanel.Button_Paste.Click += this.button_Paste_Click;
                actionPanel.Button_BatchPaste.Click += this.button_BatchPaste_Click;
                actionPanel.Button_Restore.Click += this.button_Restore_Click;
                actionPanel.Button_Upload.Click += this.button_Upload_Click;
                actionPanel.Button_URL.Click += this.button_URL_Click;
                actionPanel.Button_WordEdit.Click += this.button_WordEdit_Click;
                actionPanel.Button_Image.Click += this.button_Image_Click;
                actionPanel.Button_Export.Click += this.button_Export_Click;

                // Items are bound through their StringValue and Text members, while the handler
                // later reads the selected item's Value member directly.
                actionPanel.comboBox_Search.SelectedValuePath = "StringValue";
                actionPanel.comboBox_Search.DisplayMemberPath = "Text";
                actionPanel.comboBox_Search.ItemsSource = CommonDataSource.SeniorBoothSearchSource;
                actionPanel.comboBox_Search.SelectedItem = (int)0;
                actionPanel.comboBox_Search.SelectionChanged += this.comboBox_Search_SelectionChanged;
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 添加

        /// <summary>
        /// Each click handler only forwards to an internal method, so other code in the assembly
        /// can run the same action without the button.
        /// </summary>
        private void button_Add_Click(object sender, RoutedEventArgs e)
        {
            this.AddElement();
        }

        /// <summary>
        /// Opens the add dialog for the groups selected in the tree; no row selection is needed, so
        /// GetSelectedUuid is not called.
        /// </summary>
        internal void AddElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                // The group ids come from the tree through MainManager, not from the grid
                // delegates.
                List<long> groupUuids = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorBoothAdd(key, groupUuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 复制

        private void button_Copy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyElement();
        }

        /// <summary>
        /// Copies the selected rows to the editor clipboard together with the report date range and
        /// report flag currently in effect.
        /// </summary>
        internal void CopyElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }
                // The id list is passed by ref, so this permission check may replace the list
                // before the copy; a false result aborts with no copy.
                if (!CheckManager.Permission_CopyCount(ref uuids, null, true)) { return; }

                ExportSelectModel selectModel = new ExportSelectModel();
                selectModel.Key = key;
                // IDs are left out of clipboard data, unlike Export, which sets NeedID to true.
                selectModel.NeedID = false;
                // A new GridReportFilter is filled field by field from the shared FilterManager
                // filter rather than handing over the shared object itself.
                selectModel.ReportFilter = new GridReportFilter();
                selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CopyTextGroup(key, uuids, selectModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 剪切

        private void button_Cut_Click(object sender, RoutedEventArgs e)
        {
            this.CutElement();
        }

        /// <summary>
        /// Same steps as CopyElement; only the final command differs, calling CutTextGroup instead
        /// of CopyTextGroup.
        /// </summary>
        internal void CutElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }
                if (!CheckManager.Permission_CopyCount(ref uuids, null, true)) { return; }

                ExportSelectModel selectModel = new ExportSelectModel();
                selectModel.Key = key;
                selectModel.NeedID = false;
                selectModel.ReportFilter = new GridReportFilter();
                selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CutTextGroup(key, uuids, selectModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 删除

        private void button_Delete_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteElement();
        }

        /// <summary>
        /// Deletes the selected rows only after the user answers Yes; any other answer leaves the
        /// data untouched.
        /// </summary>
        internal void DeleteElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                if (MessageDialog.Show("", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorBooth(key, uuids);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 删除并新建

        private void button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteAndReAdd();
        }

        /// <summary>
        /// Unlike DeleteElement, this runs an extra permission check before reading the key and
        /// asks for no confirmation before calling the command.
        /// </summary>
        internal void DeleteAndReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                if (!CheckManager.Permission_DeleteAdd(null, true)) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                DeleteCommand.DeleteSeniorBoothReAdd(key, uuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 粘贴

        private void button_Paste_Click(object sender, RoutedEventArgs e)
        {
            this.PasteElement();
        }

        /// <summary>
        /// Pastes clipboard content into a single target group and does nothing unless the
        /// clipboard holds senior booth rows.
        /// </summary>
        internal void PasteElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                // All three conditions must hold: a clipboard model exists, it was copied from
                // senior booth data, and it holds at least one index; otherwise the method ends
                // with no message.
                if (model != null && model.DataType == EDataType.SeniorBooth && model.Indexs.Count > 0)
                {
                    List<long> planUuids = MainManager.GetTreeSelectPlanIndex();
                    List<long> groupUuids = MainManager.GetTreeSelectGroupIndex();
                    // With exactly one group selected in the tree the paste goes straight there;
                    // with zero or several groups, for example two, the user must pick a target in
                    // the dialog.
                    if (groupUuids != null && groupUuids.Count == 1)
                    {
                        CopyCutPasteCommand.PasteTextGroup(key, new List<long>() { groupUuids[0] }, model);
                    }
                    else
                    {
                        GroupSelector selector = null;
                        // When exactly one plan is selected the group picker opens on that plan;
                        // otherwise it is given 0L as the plan id.
                        if (planUuids != null && planUuids.Count == 1)
                        {
                            selector = new GroupSelector(key, planUuids[0]);
                        }
                        else
                        {
                            selector = new GroupSelector(key, 0L);
                        }
                        selector.ShowDialog();
                        // Closing the picker without confirming ends the paste with nothing
                        // written.
                        if (!selector.ReturnResult) { return; }

                        long groupUuid = selector.ReturnGroupuuid;
                        CopyCutPasteCommand.PasteTextGroup(key, new List<long>() { groupUuid }, model);
                    }
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 批量粘贴

        private void button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            this.BatchPasteElement();
        }

        /// <summary>
        /// Pastes the same clipboard content into every group chosen in a multi-select tree dialog,
        /// under the same clipboard conditions as PasteElement.
        /// </summary>
        internal void BatchPasteElement()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == EDataType.SeniorBooth && model.Indexs.Count > 0)
                {
                    // The selector is opened for Group data, so the returned ids are group ids and
                    // are passed as paste targets.
                    TreeSelector selector = new TreeSelector(key, EDataType.Group);
                    selector.ShowDialog();
                    if (!selector.ReturnResult) { return; }

                    List<long> targetUuids = selector.ReturnUuids;
                    CopyCutPasteCommand.PasteTextGroup(key, targetUuids, model);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 还原

        private void button_Restore_Click(object sender, RoutedEventArgs e)
        {
            this.Restore();
        }

        /// <summary>
        /// Restores the selected rows after a Yes answer, following the same guard and confirmation
        /// order as DeleteElement.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                if (MessageDialog.Show("", "", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorBooth(key, uuids);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 上传

        private void button_Upload_Click(object sender, RoutedEventArgs e)
        {
            this.Upload();
        }

        /// <summary>
        /// Uploads the selected rows, or all rows if the user agrees when nothing is selected.
        /// </summary>
        internal void Upload()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                // A null or empty selection is not rejected as in other actions; the Yes/No dialog
                // decides between using all rows and returning without upload.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("", "", MessageBoxButton.YesNo))
                    {
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // The id list here is either the selection or the full list from GetAllUuid.
                UploadCommand.UploadBalance(key, uuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        #endregion

        #region 批量网址

        private void button_URL_Click(object sender, RoutedEventArgs e)
        {
            this.BatchURLSet();
        }

        /// <summary>
        /// Applies one URL edit to every selected row after three checks: general, advanced edit
        /// permission and template batch permission, in that order.
        /// </summary>
        internal void BatchURLSet()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                if (!CheckManager.Permission_AdvancedEdit(null, true)) { return; }
                if (!CheckManager.Permission_TemplateBatch(null, true)) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                // The edit window is obtained through GetInstance and opened for senior booth
                // data; its ReturnResult decides whether the command runs.
                URLEdit editWindow = URLEdit.GetInstance();
                editWindow.ToShowDialog(EDataType.SeniorBooth);
                if (!editWindow.ReturnResult) { return; }

                URLEditModel model = editWindow.ReturnData;
                URLEditCommand.BSeniorBoothURLEdit(key, uuids, model);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 文本编辑

        private void button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            this.BatchWordEdit();
        }

        /// <summary>
        /// Runs one of four batch text edits on the selected rows, with the same three checks as
        /// BatchURLSet before the key is read.
        /// </summary>
        internal void BatchWordEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                if (!CheckManager.Permission_AdvancedEdit(null, true)) { return; }
                if (!CheckManager.Permission_TemplateBatch(null, true)) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                WordEdit editWindow = WordEdit.GetInstance();
                editWindow.ToShowDialog(EDataType.SeniorBooth);
                if (!editWindow.ReturnResult) { return; }

                WordEditModel model = editWindow.ReturnData;
                // A null model ends the action even when the dialog returned a positive result.
                if (model != null)
                {
                    // EditType picks the command and the subtype EditModel is cast to; an
                    // EditModel that does not match its EditType throws on the cast and is logged
                    // by the catch below, and an EditType outside the four cases does nothing.
                    switch (model.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.WordInsert_Booth(key, uuids, (WordInsertEditModel)model.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.WordReplace_Booth(key, uuids, (WordReplaceEditModel)model.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.WordDelete_Booth(key, uuids, (WordDeleteEditModel)model.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.WordCommon_Booth(key, uuids, (WordCommonEditModel)model.EditModel);
                            break;
                    }
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 图片编辑

        private void button_Image_Click(object sender, RoutedEventArgs e)
        {
            this.BatchImageEdit();
        }

        /// <summary>
        /// Applies one image edit to the selected rows; unlike the URL and text edits, the window
        /// also receives the key when opened.
        /// </summary>
        internal void BatchImageEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                if (!CheckManager.Permission_AdvancedEdit(null, true)) { return; }
                if (!CheckManager.Permission_TemplateBatch(null, true)) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                ImageEdit editWindow = ImageEdit.GetInstance();
                editWindow.ToShowDialog(EDataType.SeniorBooth, key);
                if (!editWindow.ReturnResult) { return; }

                ImageEditModel model = editWindow.ReturnData;
                ImageEditCommand.SeniorBoothImageEdit(key, uuids, model);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 导出

        private void button_Export_Click(object sender, RoutedEventArgs e)
        {
            this.Export();
        }

        /// <summary>
        /// Writes the chosen rows to a file picked in a save dialog, after the general and export
        /// permission checks.
        /// </summary>
        internal void Export()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                if (!CheckManager.Permission_Export(null, true)) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();
                // As in Upload, an empty selection turns into a choice between exporting all rows
                // and cancelling.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("", "", MessageBoxButton.YesNo))
                    {
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                // The save dialog starts on the user's desktop and restores the working directory
                // after it closes.
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The suggested file name joins the current account name with the current time
                // formatted as text.
                dialog.FileName = MainManager.CurrentUser.AccName + "" + DateTime.Now.ToString("");
                dialog.DefaultExt = "";
                dialog.Filter = "";
                dialog.RestoreDirectory = true;
                // ShowDialog returns a nullable bool, so only an explicit true counts as a
                // confirmed path; cancel and close both skip the export.
                if (dialog.ShowDialog() == true)
                {
                    ExportSelectModel selectModel = new ExportSelectModel();
                    selectModel.FilePath = dialog.FileName;
                    selectModel.Key = key;
                    // Export includes row IDs, while copy and cut leave them out; the report
                    // filter values are copied the same way as in CopyElement.
                    selectModel.NeedID = true;
                    selectModel.ReportFilter = new GridReportFilter();
                    selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    ExportCommand.ExportTemplate(key, uuids, selectModel, EDataType.SeniorBooth);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        #endregion



        #region 高级搜索选择框

        /// <summary>
        /// Applies the search entry chosen in the combo box to senior booth data and refreshes the
        /// centre display for the current key.
        /// </summary>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                DBKey key = this.GetKey();
                if (key == null) { return; }

                if (actionPanel.comboBox_Search.SelectedItem != null)
                {
                    // The selected item is cast with as, so an item of another type gives null and
                    // the Value read below throws into the catch.
                    CommonControlItem commonControlItem = actionPanel.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch searchType = (ETemplateSearch)commonControlItem.Value;
                    // Choosing All turns the template search off for senior booth data instead of
                    // setting a filter.
                    if (searchType == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.SeniorBooth);
                    }
                    else if (searchType == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached while the combo is reset; otherwise setting
                        // SelectedIndex below would re-enter this method and reapply the previous
                        // search.
                        this.actionPanel.comboBox_Search.SelectionChanged -= this.comboBox_Search_SelectionChanged;
                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        // The advanced search window is opened through the tool; back reports
                        // whether the user applied a search.
                        bool back = tool.SetNewAdvancedWindows(this.templateSearch, EDataType.SeniorBooth);
                        // The combo always returns to the previous entry. Example: entry 2 is
                        // active and the user picks the advanced entry at index 5; the box shows
                        // entry 2 again, and lastSelectIndex stays 2.
                        this.actionPanel.comboBox_Search.SelectedIndex = this.lastSelectIndex;
                        this.actionPanel.comboBox_Search.SelectionChanged += this.comboBox_Search_SelectionChanged;
                        // When the advanced window is cancelled, the method returns before the
                        // display refresh and before lastSelectIndex is written.
                        if (back == false)
                        { return; }
                    }
                    else
                    {
                        // By default the filter text is the attached binder data of the search
                        // type.
                        String value = searchType.GetAttachBinderData();
                        // An entry that carries a saved advanced search replaces whatever search
                        // is stored for senior booth data, and its name becomes the filter text.
                        if (commonControlItem.AdSearch != null)
                        {
                            MAdSearch madSerch;
                            // The old entry is removed first because TryAdd does nothing when the
                            // key is already present, which would keep the previous saved search.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorBooth, out madSerch);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorBooth, commonControlItem.AdSearch);
                            value = commonControlItem.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.SeniorBooth, searchType, value);
                    }
                    if (key != null)
                    {
                        // Every applied branch, including All and an accepted advanced search,
                        // ends with this refresh of the centre display.
                        MainManager.ToDisplayCenter(key);
                    }

                    // Recorded only after a search has been applied, so the advanced branch can go
                    // back to it next time.
                    this.lastSelectIndex = actionPanel.comboBox_Search.SelectedIndex; ;
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }

        #endregion

        #region 数量

        /// <summary>
        /// 设置更新数量信息
        /// </summary>
        /// <param name="aSelectCount">选择的数量</param>
        /// <param name="aRecordCount">项目数量</param>
        internal void SetRecordCoutInfo(int aSelectCount, int aRecordCount)
        {
            // Writes the selected count and total count into the panel's record count display as
            // strings.
            try
            {
                // The update runs inside a delegate handed to InvokeHelper with the panel and
                // Normal dispatcher priority instead of setting the properties directly.
                InvokeHelper.Invoke(actionPanel, () =>
                {
                    actionPanel.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    actionPanel.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        #endregion
    }
}
