/*
 * Connects the senior booking action panel's buttons and quick-search combo box to checks, dialogs
 * and commands. Each button handler forwards to an internal method. That method runs CheckManager
 * gates, fetches the database key and selected record ids through delegates set by the owner, may
 * show a confirmation or editing dialog, and then hands everything to a command class. The combo
 * box sets the shared FilterManager template search for senior bookings and redisplays the centre
 * view. The three delegate fields must be assigned before any action runs, and _selectindex
 * carries the last applied search index between selection changes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Report;
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.Domain.CommEnum;
using Editor.Application.Search;
using Editor.Application.Manager;
using Editor.Application.Command;
using Editor.Application.Selector;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorBookingActionHelper
    {
        /// <summary>
        /// Set by the owning view after construction. If a delegate is left unassigned, invoking it
        /// throws a NullReferenceException, which the action's catch block logs, so the action does
        /// nothing.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Read only by UploadClick and ExportFileClick. It supplies every id in the list when the
        /// user confirms acting on all records with nothing selected.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Every action and the search handler stop early when this returns null.
        /// </summary>
        public Func<DBKey> GetKey;

        private SeniorBookingAction _control;
        private TemplateSearchAdd _templatesearch_win; //上一个搜索

        /// <summary>
        /// Index of the last search entry that was applied. The advanced-search branch uses it to
        /// put the combo box back where it was.
        /// </summary>
        private int _selectindex;

        /// <summary>
        /// Exceptions raised while wiring are logged, not rethrown, so a failure partway through
        /// Init leaves the panel only partly wired.
        /// </summary>
        public SeniorBookingActionHelper(SeniorBookingAction aControl)
        {
            try
            { 
                _control = aControl;

                Init();
            }
            catch (Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Handlers and the combo box data source are attached only when
        /// AuthorityCodeDefinition.AuthorityExit is true; otherwise this class attaches nothing to
        /// the control.
        /// </summary>
        void Init()
        {
            if (AuthorityCodeDefinition.AuthorityExit)
            {
                try
                {
                    _control.Button_Add.Click += _control_Add_Click;
                    _control.Button_Copy.Click += _control_Copy_Click;
                    _control.Button_Cut.Click += _control_Cut_Click;
                    _control.Button_Delete.Click += _control_Delete_Click;
                    _control.Button_DeleteReAdd.Click += _control_DeleteReAdd_Click;
                    _control.Button_Paste.Click += _control_Paste_Click;
                    _control.Button_BatchPaste.Click += _control_BatchPaste_Click;
                    _control.Button_Restore.Click += _control_Restore_Click;
                    _control.Button_Upload.Click += _control_Upload_Click;
                    _control.Button_URL.Click += _control_URL_Click;
                    _control.Button_WordEdit.Click += _control_WordEdit_Click;
                    _control.Button_Image.Click += _control_Image_Click;
                    _control.Button_Export.Click += _control_Export_Click;

                    // The items come from CommonDataSource.SeniorBookingSearchSource, and the
                    // selection handler reads each one as a CommonControlItem whose Value is an
                    // ETemplateSearch.
                    _control.comboBox_Search.SelectedValuePath = CommonDataSource.DisplayMemberShortPath;
                    _control.comboBox_Search.DisplayMemberPath = CommonDataSource.DisplayMemberName;
                    _control.comboBox_Search.ItemsSource = CommonDataSource.SeniorBookingSearchSource;

                    _control.comboBox_Search.SelectedItem = 0;
                    // The handler is subscribed after ItemsSource is assigned, so the assignments
                    // above never reach it.
                    _control.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
                }
                catch (Exception ex)
                { LogHelper.Log.Print.Error(ex); }
            }
        }

        #region 事件

        /// <summary>
        /// The click handlers only forward to the internal methods in the next region. Those
        /// methods hold the logic and, being internal, can also be called from other types in the
        /// assembly.
        /// </summary>
        void _control_Add_Click(Object sender, RoutedEventArgs e)
        {
            AddClick();
        }
        void _control_Copy_Click(Object sender, RoutedEventArgs e)
        {
            CopyCutPasteCopyClick();
        }
        void _control_Cut_Click(Object sender, RoutedEventArgs e)
        {
            CopyCutPasteCutClick();
        }
        void _control_Delete_Click(Object sender, RoutedEventArgs e)
        {
            DeleteClick();
        }
        void _control_DeleteReAdd_Click(Object sender, RoutedEventArgs e)
        {
            DeleteReAddClick();
        }
        void _control_Paste_Click(Object sender, RoutedEventArgs e)
        {
            PasteClick();
        }
        void _control_BatchPaste_Click(Object sender, RoutedEventArgs e)
        {
            BatchPasteClick();
        }
        void _control_Restore_Click(Object sender, RoutedEventArgs e)
        {
            Restore();
        }

        void _control_Upload_Click(Object sender, RoutedEventArgs e)
        {
            UploadClick();
        }

        void _control_URL_Click(Object sender, RoutedEventArgs e)
        {
            URLClick();
        }
        void _control_WordEdit_Click(Object sender, RoutedEventArgs e)
        {
            WordEditClick();
        }
        void _control_Image_Click(Object sender, RoutedEventArgs e)
        {
            ImageClick();
        }

        void _control_Export_Click(Object sender, RoutedEventArgs e)
        {
            ExportFileClick();
        }

        /// <summary>
        /// 快速搜索点击
        /// </summary>
        void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (AuthorityCodeDefinition.AuthorityExit) return;

            try
            {
                // Without a key no filter is changed and the display is not refreshed.
                var aKey = GetKey();
                if (aKey == null) { return; }

                if (_control.comboBox_Search.SelectedItem != null)
                {
                    // The `as` cast yields null for an item of another type; the next line then
                    // throws, and the exception is logged.
                    var aCItem = _control.comboBox_Search.SelectedItem as CommonControlItem;

                    var aValue = (ETemplateSearch)aCItem.Value;
                    // "All" removes the senior booking template search filter altogether.
                    if (aValue == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.SeniorBooking);
                    }
                    else if (aValue == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached so that resetting SelectedIndex below does not
                        // re-enter this method and open a second advanced search window.
                        _control.comboBox_Search.SelectionChanged -= new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);

                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        var getwin = tool.SetNewAdvancedWindows(_templatesearch_win, EDataType.SeniorBooking);

                        // This puts the combo box back on the previously applied entry rather than
                        // leaving the advanced-search entry selected. For example, if index 2 was
                        // active before, index 2 is shown again.
                        _control.comboBox_Search.SelectedIndex = _selectindex;
                        _control.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);

                        // When the window reports false, the display is not refreshed and
                        // _selectindex keeps its old value.
                        if (getwin == false) { return; }
                    }
                    else
                    {
                        // The default name comes from data attached to the enum value. An item
                        // that carries a saved advanced search replaces it with that search's own
                        // name.
                        var aName = aValue.GetAttachBinderData();
                        if (aCItem.AdSearch != null)
                        {
                            Domain.Common.Filter.MAdSearch aSearch;
                            // The old entry is removed first because TryAdd does not overwrite a
                            // key that is already present, so the new search would otherwise be
                            // ignored.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorBooking, out aSearch);

                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorBooking, aCItem.AdSearch);

                            aName = aCItem.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.SeniorBooking, aValue, aName);
                    }

                    //重新设置
                    if (aKey != null)
                    {
                        // Redisplays the centre view for this key so that the new template search
                        // takes effect.
                        MainManager.ToDisplayCenter(aKey);
                    }
                    // Recorded only after a successful apply, so the advanced-search branch can
                    // revert to it next time.
                    _selectindex = GetSelectIndex();
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private Int32 GetSelectIndex()
        {
            return _control.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// 设置下方记录数
        /// </summary>
        internal void SetBottomRecordCountText(Int32 aSelectCount, Int32 aRecordCount)
        {
            try
            {
                // InvokeHelper runs the update through the control at Normal dispatcher priority,
                // so callers may be off the UI thread. For example, (3, 120) shows "3" selected
                // and "120" records.
                InvokeHelper.Invoke(
                    _control,
                    () =>
                    {
                        _control.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                        _control.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                    },
                    System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            { LogHelper.Log.Print.Error(ex); }
        }
        #endregion

        #region 按钮事件

        /// <summary>
        /// Needs no selected records. The groups currently selected in the tree are passed as the
        /// branch for the new senior booking.
        /// </summary>
        internal void AddClick()
        {
            try
            {
                // GeneralCheck is the first gate in every action; a false result ends the action
                // before anything else is read.
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //组织架构
                var aBranch = MainManager.GetTreeSelectGroupIndex();

                //添加
                AddCommand.ShowSeniorBookingAdd(aKey, aBranch);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        internal void PasteClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit == false) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                // The model holds what a prior copy or cut stored through CopyCutPasteCommand;
                // null means there is nothing to paste.
                var aCopyCutPasteModel = CopyCutPasteHelper.GetModel();
                if (aCopyCutPasteModel != null)
                {
                    // Only clipboard content of senior booking type with at least one index is
                    // pasted. Any other content is ignored without a message.
                    if ((aCopyCutPasteModel.DataType == EDataType.SeniorBooking) && (aCopyCutPasteModel.Indexs.Count > 0))
                    {
                        //获取选择的台位树
                        var aSelectPlanUuids = MainManager.GetTreeSelectPlanIndex();
                        var aSelectGroupUuids = MainManager.GetTreeSelectGroupIndex();
                        // With exactly one group selected in the tree, the paste goes straight
                        // into it. Zero groups or two or more groups lead to the selector dialog
                        // instead.
                        if (aSelectGroupUuids != null && aSelectGroupUuids.Count == 1)
                        {
                            CopyCutPasteCommand.Paste(aKey, new List<Int64>() { aSelectGroupUuids[0] }, aCopyCutPasteModel);
                        }
                        else
                        {
                            GroupSelector aWindow = null;
                            // When exactly one plan is selected, the group selector is opened for
                            // that plan; otherwise it is opened with the key alone.
                            if (aSelectPlanUuids != null && aSelectPlanUuids.Count == 1)
                            {
                                aWindow = new GroupSelector(aKey, aSelectPlanUuids[0]);
                            }
                            else
                            {
                                aWindow = new GroupSelector(aKey);
                            }
                            aWindow.ShowDialog();
                            // Cancelling the selector ends the paste with nothing changed.
                            if (aWindow.ReturnResult == false) { return; }

                            Int64 aGroupuuid = aWindow.ReturnGroupuuid;

                            CopyCutPasteCommand.Paste(aKey, new List<Int64>() { aGroupuuid }, aCopyCutPasteModel);
                        }
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Unlike PasteClick, this always asks for targets through a group tree selector, and it
        /// pastes the same clipboard content into every group returned.
        /// </summary>
        internal void BatchPasteClick()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                var aCopyCutPasteModel = CopyCutPasteHelper.GetModel();
                if (aCopyCutPasteModel != null)
                {
                    if ((aCopyCutPasteModel.DataType == EDataType.SeniorBooking) && (aCopyCutPasteModel.Indexs.Count > 0))
                    {
                        //查询模块的UDI
                        TreeSelector aBranchWin = new TreeSelector(aKey, EDataType.Group);
                        aBranchWin.ShowDialog();
                        if (aBranchWin.ReturnResult == false) { return; }

                        var aBranchs = aBranchWin.ReturnUuids;
                        CopyCutPasteCommand.Paste(aKey, aBranchs, aCopyCutPasteModel);
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Stores the selected records for a later paste through CopyCacheGroup, together with an
        /// export model built from the current report filter.
        /// </summary>
        internal void CopyCutPasteCopyClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                // A false result from SelectCheck ends the copy. Permission_CopyCount then takes
                // the list by ref, so the ids copied afterwards are whatever the check leaves in
                // aSelectUuids.
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                //判断复制数量限制
                if (CheckManager.Permission_CopyCount(ref aSelectUuids) == false) { return; }

                //导出
                ExportSelectModel aExportModel = new ExportSelectModel();
                {
                    // NeedID is false for copy and cut, while file export sets it true.
                    aExportModel.Key = aKey;
                    aExportModel.NeedID = false;

                    // A new GridReportFilter is filled from the shared FilterManager.ReportFilter
                    // rather than using that shared instance itself.
                    aExportModel.ReportFilter = new GridReportFilter();
                    aExportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    aExportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    aExportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                }
                CopyCutPasteCommand.CopyCacheGroup(aKey, aSelectUuids, aExportModel);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Follows the same steps as CopyCutPasteCopyClick, including the ref count check, but
        /// stores the records through CutCacheGroup.
        /// </summary>
        internal void CopyCutPasteCutClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit == false) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                //判断剪切数量限制
                if (CheckManager.Permission_CopyCount(ref aSelectUuids) == false) { return; }

                //导出
                ExportSelectModel aExportModel = new ExportSelectModel();
                {
                    aExportModel.Key = aKey;
                    aExportModel.NeedID = false;

                    aExportModel.ReportFilter = new GridReportFilter();
                    aExportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    aExportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    aExportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                }
                CopyCutPasteCommand.CutCacheGroup(aKey, aSelectUuids, aExportModel);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Deletes the selected senior bookings after a Yes/No confirmation.
        /// </summary>
        internal void DeleteClick()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                // Only a Yes answer deletes. No, or closing the dialog, leaves the records
                // untouched.
                if (MessageDialog.Show(
                    "确定删除选择记录吗?",
                    "删除提示",
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorBooking(aKey, aSelectUuids);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Requires the Permission_DeleteAdd check on top of GeneralCheck, and it is tested before
        /// the key and selection are read. No confirmation is shown before DeleteSeniorBookingReAdd
        /// runs.
        /// </summary>
        internal void DeleteReAddClick()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }
                
                if (CheckManager.Permission_DeleteAdd() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                DeleteCommand.DeleteSeniorBookingReAdd(aKey, aSelectUuids);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Mirrors DeleteClick: the same checks and a Yes/No confirmation, then
        /// RestoreSeniorBooking on the selected ids.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                if (MessageDialog.Show(
                    "确定还原选择记录吗?",
                    "还原提示",
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorBooking(aKey, aSelectUuids);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }


        /// <summary>
        /// Does not use SelectCheck. An empty selection is turned into a choice to act on the whole
        /// list.
        /// </summary>
        internal void UploadClick()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                // A null list and an empty list are both treated as no selection.
                if (aSelectUuids == null || aSelectUuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(
                        "未选择记录,上传将更新整个列表的临床客户层级,请确认?",
                        "操作提示",
                        MessageBoxButton.YesNo))
                    {
                        // After a Yes, the upload covers every id the owner reports through
                        // GetAllUuid.
                        aSelectUuids = GetAllUuid();
                    }
                    else { return; }
                }

                // A No answer returns earlier, so this line runs only with the selected ids or,
                // after a Yes, all ids.
                UploadCommand.UploadRedLine(aKey, aSelectUuids);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }


        /// <summary>
        /// Applies a URL edit to the selected senior bookings after the user fills in the URL
        /// dialog.
        /// </summary>
        internal void URLClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit == false) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                // Both the advanced-edit and template-batch permissions must pass, in this order,
                // before the key or selection is read.
                if (CheckManager.Permission_AdvancedEdit() == false) { return; }
                if (CheckManager.Permission_TemplateBatch() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }


                //选择网址
                var aURLWindow = Advanced.URLEdit.GetInstance();
                aURLWindow.ToShowDialog(EDataType.SeniorBooking);
                // A false ReturnResult means the dialog was cancelled, and nothing is edited.
                if (aURLWindow.ReturnResult == false) { return; }

                var aURLModel = aURLWindow.ReturnData;


                // The selected ids and the dialog's ReturnData go to the batch URL edit command
                // together.
                URLEditCommand.BSeniorBookingURLEdit(aKey, aSelectUuids, aURLModel);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Applies a wildcard word edit chosen in the word edit dialog to the selected senior
        /// bookings, after the same permission and selection gates as URLClick.
        /// </summary>
        internal void WordEditClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit == false) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                if (CheckManager.Permission_AdvancedEdit() == false) { return; }
                if (CheckManager.Permission_TemplateBatch() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }

                var aWordWindow = Advanced.WordEdit.GetInstance();
                aWordWindow.ToShowDialog(EDataType.SeniorBooking);
                if (aWordWindow.ReturnResult == false) { return; }

                var aWordEditModel = aWordWindow.ReturnData;
                if (aWordEditModel != null)
                {
                    // EditType picks the command, and EditModel is cast to the matching model
                    // class. For example, Replace expects a WordReplaceEditModel, and a mismatched
                    // model throws, which is logged. An EditType not listed here does nothing.
                    switch (aWordEditModel.EditType)
                    {
                        case EWordEditType.Insert:
                            {
                                WordEditCommand.WildcardWordInsert(aKey, aSelectUuids, (WordInsertEditModel)aWordEditModel.EditModel);
                            } break;
                        case EWordEditType.Replace:
                            {
                                WordEditCommand.WildcardWordReplace(aKey, aSelectUuids, (WordReplaceEditModel)aWordEditModel.EditModel);
                            } break;
                        case EWordEditType.Delete:
                            {
                                WordEditCommand.WildcardWordDelete(aKey, aSelectUuids, (WordDeleteEditModel)aWordEditModel.EditModel);
                            } break;
                        case EWordEditType.Common:
                            {
                                WordEditCommand.WildcardWordCommon(aKey, aSelectUuids, (WordCommonEditModel)aWordEditModel.EditModel);
                            } break;
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }
        /// <summary>
        /// Applies an image edit from the image dialog to the selected senior bookings after the
        /// advanced-edit and template-batch permission checks.
        /// </summary>
        internal void ImageClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                if (CheckManager.Permission_AdvancedEdit() == false) { return; }
                if (CheckManager.Permission_TemplateBatch() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                if (CheckManager.SelectCheck(aSelectUuids) == false) { return; }


                Advanced.ImageEdit aImageWindow = Advanced.ImageEdit.GetInstance();
                // Unlike the URL and word dialogs, the image dialog also receives the database
                // key.
                aImageWindow.ToShowDialog(EDataType.SeniorBooking, aKey);
                if (aImageWindow.ReturnResult == false) { return; }
                var aImageModel = aImageWindow.ReturnData;

                ImageEditCommand.SeniorBookingImageEdit(aKey, aSelectUuids, aImageModel);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Exports senior booking records to an Excel file at a path the user picks.
        /// </summary>
        internal void ExportFileClick()
        {
            if (AuthorityCodeDefinition.AuthorityExit == false) return;

            try
            {
                if (CheckManager.GeneralCheck() == false) { return; }

                // The export permission is checked before the key and selection are read.
                if (CheckManager.Permission_Export() == false) { return; }

                //基础
                var aKey = GetKey();
                if (aKey == null) { return; }

                //获取选择id
                var aSelectUuids = GetSelectedUuid();
                // A null or empty selection is handled as in UploadClick: after a Yes, every id
                // from GetAllUuid is exported, and after a No, nothing is.
                if (aSelectUuids == null || aSelectUuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(
                        "未选择临床客户层级数据,导出全部相关临床客户层级的数据,请确定?",
                        "操作提示",
                        MessageBoxButton.YesNo))
                    {
                        aSelectUuids = GetAllUuid();
                    }
                    else { return; }
                }

                //导出
                Microsoft.Win32.SaveFileDialog aSaveWin = new Microsoft.Win32.SaveFileDialog();
                // The save dialog opens on the desktop.
                aSaveWin.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The file name is the current user's account name, a fixed label and a timestamp
                // with four fraction-of-second digits, which makes 18 digits in total. This keeps
                // repeated exports from colliding.
                aSaveWin.FileName = MainManager.CurrentUser.AccName + "临床客户层级信息_" + DateTime.Now.ToString("yyyyMMddHHmmssffff");
                // Extension and filter both come from ExportResource, so the dialog offers the
                // Excel file type.
                aSaveWin.DefaultExt = ExportResource.FileExtentionExcel;
                aSaveWin.Filter = ExportResource.FileTypeExcel;
                // RestoreDirectory makes the dialog restore the process's current directory after
                // the user browses elsewhere.
                aSaveWin.RestoreDirectory = true;
                // ShowDialog returns a nullable bool; comparing with true treats null the same as
                // a cancel.
                if (aSaveWin.ShowDialog() == true)
                {
                    ExportSelectModel aExportModel = new ExportSelectModel();
                    {
                        aExportModel.FilePath = aSaveWin.FileName;

                        aExportModel.Key = aKey;
                        // NeedID is true here, unlike the copy and cut models.
                        aExportModel.NeedID = true;

                        aExportModel.ReportFilter = new GridReportFilter();
                        aExportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                        aExportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                        aExportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    }
                    // The export command receives the chosen path inside the model, along with the
                    // ids and the senior booking data type.
                    ExportCommand.ExportTemplate(aKey, aSelectUuids, aExportModel, EDataType.SeniorBooking);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        #endregion
    }
}
