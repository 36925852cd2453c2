/*
 * Connects the buttons and the search combo of an IdeaAction panel to operations on idea records.
 * The host supplies three delegates: GetKey for the current database, and GetSelectedUuid and
 * GetAllUuid for record ids. They are read again on every call, so they must be assigned before
 * the first click; an unassigned delegate throws, and the error is only logged. Each operation
 * runs in the same order: CheckManager.GeneralCheck, any permission check, the key, any selection
 * check and dialog, then a static command class. Every method catches and logs its own exceptions,
 * so no failure escapes a UI event handler.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Selector;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.Export;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using Editor.Application.Command;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Editor.Domain;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// ActionPanel帮助类
    /// </summary>
    public class IdeaActionHelper
    {
        #region 事件和方法
        /// <summary>
        /// 获取选择战略UUID
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 获取全部战略UUID
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// 获取当前标记的数据库
        /// </summary>
        public Func<DBKey> GetKey;

        #endregion

        #region 绑定控件
        /// <summary>
        /// Action操作面板
        /// </summary>
        private IdeaAction _ActionControl = null;
        #endregion

        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aControl">操作面板</param>
        public IdeaActionHelper(IdeaAction aControl)
        {
            // Init has its own try/catch and logs its own failures. So if one button is missing,
            // the handlers attached before it stay in place and the constructor still returns
            // normally.
            try
            {
                // The control must be stored before Init runs, because Init reaches every button
                // through this field. A null aControl makes the first subscription in Init fail,
                // and that failure is logged there.
                _ActionControl = aControl;
                Init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Handed unchanged to AdvancedSearchTool.SetNewAdvancedWindows each time the
        /// advanced-search entry is picked in the combo.
        /// </summary>
        private TemplateSearchAdd _TemplateSearchAdd = null;

        /// <summary>
        /// Index of the last combo entry whose search was applied. Starts at 0, the first entry.
        /// The combo is set back to this index after the advanced-search dialog. For example, if
        /// entry 2 was applied and the user picks the advanced entry, the combo returns to 2.
        /// </summary>
        private int _IndexCacheKey = 0;
        #endregion

        #region 事件绑定

        /// <summary>
        /// Subscribes each of the thirteen buttons to a handler, then fills the search combo. It is
        /// called only from the constructor. Calling it a second time would subscribe every handler
        /// twice, and each click would then run its operation twice.
        /// </summary>
        private void Init()
        {
            try
            {
                // Each click handler below only forwards to an internal method of the same
                // purpose. The host can call those methods directly, for example from menus or
                // shortcuts, and get the same checks.
                _ActionControl.Button_Add.Click += Button_Add_Click;
                _ActionControl.Button_BatchAdd.Click += Button_BatchAdd_Click;
                _ActionControl.Button_Copy.Click += Button_Copy_Click;
                _ActionControl.Button_Cut.Click += Button_Cut_Click;
                _ActionControl.Button_Delete.Click += Button_Delete_Click;
                _ActionControl.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                _ActionControl.Button_Export.Click += Button_Export_Click;
                _ActionControl.Button_Paste.Click += Button_Paste_Click;
                _ActionControl.Button_BatchPaste.Click += Button_BatchPaste_Click;
                _ActionControl.Button_Restore.Click += Button_Restore_Click;
                _ActionControl.Button_Upload.Click += Button_Upload_Click;
                _ActionControl.Button_URL.Click += Button_URL_Click;
                _ActionControl.Button_WordEdit.Click += Button_WordEdit_Click;
                // The combo items are read by their Value and Text members. The selection handler
                // casts SelectedItem to CommonControlItem and reads its Value as an
                // ETemplateSearch.
                _ActionControl.comboBox_Search.SelectedValuePath = "Value";
                _ActionControl.comboBox_Search.DisplayMemberPath = "Text";
                // The entries come from the shared CommonDataSource.IdeaSearchSource list, so
                // every panel that uses this source shows the same search choices.
                _ActionControl.comboBox_Search.ItemsSource = CommonDataSource.IdeaSearchSource;
                _ActionControl.comboBox_Search.SelectedItem = 0;
                // The handler is attached only after ItemsSource and the initial selection are
                // set. Filling the combo therefore cannot start a search or a display refresh
                // while the helper is being built.
                _ActionControl.comboBox_Search.SelectionChanged += ComboBox_Search_SelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 列表控件

        #region ActionBar
        /// <summary>
        /// 追加按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            // Adds a new idea through append, which opens the add dialog for the tree's current
            // group selection.
            append();
        }

        /// <summary>
        /// 批量新增按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_BatchAdd_Click(object sender, RoutedEventArgs e)
        {
            // Batch checks batch-edit permission as well as the general check.
            Batch();
        }

        /// <summary>
        /// 复制按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            Copy();
        }

        /// <summary>
        /// 剪切按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            Cut();
        }

        /// <summary>
        /// 删除按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            // Delete asks for confirmation before anything is removed.
            Delete();
        }

        /// <summary>
        /// 删除并新增按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            // DeleteReadd requires its own permission and shows no confirmation.
            DeleteReadd();
        }

        /// <summary>
        /// 导出按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            // Export may fall back to the whole list when nothing is selected, after asking.
            Export();
        }

        /// <summary>
        /// 粘贴按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// 批量粘贴（置入）按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            BatchPaste();
        }

        /// <summary>
        /// 恢复按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }

        /// <summary>
        /// 上传按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            // Upload, like Export, can send the whole list when the selection is empty and the
            // user agrees.
            Upload();
        }

        /// <summary>
        /// URL批量修改按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            URLEdit();
        }

        /// <summary>
        /// 标题批量替换按钮点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            WordEdit();
        }
        #endregion

        #region Combox事件
        /// <summary>
        /// 高级查询下拉框
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The order is fixed: resolve the key, apply the chosen search mode, refresh the
            // central display, then remember the combo index. An early return skips the refresh
            // and leaves the cached index unchanged.
            try
            {
                var Key = GetKey.Invoke();
                // With no current database, the selection change is ignored. The filter stays as
                // it was, and _IndexCacheKey still holds the previous index.
                if (Key == null)
                {
                    return;
                }
                if (_ActionControl.comboBox_Search.SelectedItem != null)
                {
                    var Value = _ActionControl.comboBox_Search.SelectedItem as CommonControlItem;
                    // Each entry's Value must hold an ETemplateSearch so this cast can pick the
                    // branch. The entry object itself may also carry a saved AdSearch.
                    ETemplateSearch SearchType = (ETemplateSearch)Value.Value;
                    //关闭模板查询
                    if (SearchType == ETemplateSearch.All)
                    {
                        // Choosing All removes the template filter for idea data. Control then
                        // falls through to the display refresh and the index update.
                        FilterManager.CloseTemplateSearch(EDataType.Idea);
                    }
                    //高级查询
                    else if (SearchType == ETemplateSearch.AdvancedSearch)
                    {
                        //因为SelectedIndex的设置也可以触发SelectionChange，所以需要设置的时候去除事件绑定
                        _ActionControl.comboBox_Search.SelectionChanged -= ComboBox_Search_SelectionChanged;
                        // The combo is reset to the cached index while this handler is detached.
                        // Otherwise the reset would re-enter this method, select the advanced
                        // entry again and reopen the dialog.
                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        var IsSuccess = tool.SetNewAdvancedWindows(_TemplateSearchAdd, EDataType.Idea);
                        _ActionControl.comboBox_Search.SelectedIndex = _IndexCacheKey;
                        _ActionControl.comboBox_Search.SelectionChanged += ComboBox_Search_SelectionChanged;
                        // If the advanced tool reports failure, the method stops before
                        // refreshing. On success the display is refreshed, and the cached index is
                        // re-read from the already-reset combo. For example, with a cached 2 and a
                        // pick at 5, the combo goes back to 2 and the cache stays 2.
                        if (IsSuccess == false)
                        {
                            return;
                        }
                    }
                    //已包含的高级搜索
                    else
                    {
                        // By default the search key is the binder data attached to the enum value.
                        // For a saved advanced-search entry, the entry's AdSearch name is used
                        // instead.
                        var Key1 = SearchType.GetAttachBinderData();
                        if (Value.AdSearch != null)
                        {
                            //先删除
                            MAdSearch MAd;
                            // The previous saved search for idea data is removed first. A TryAdd
                            // of this form does not overwrite an existing key, so without the
                            // removal the earlier search would stay selected.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.Idea, out MAd);
                            //插入
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.Idea, Value.AdSearch);
                            Key1 = Value.AdSearch.Name;
                        }
                        // Applies the chosen template search to idea data, using either the enum's
                        // binder data or the saved search name as its key.
                        FilterManager.SetTemplateSearch(EDataType.Idea, SearchType, Key1);
                    }
                    if (Key != null)
                    {
                        // This is reached by the All branch, the successful advanced branch and
                        // the saved-search branch. The central view is redrawn for the current
                        // database with the new filter.
                        MainManager.ToDisplayCenter(Key);
                    }
                    // The index is stored only after the search has been applied. A later
                    // advanced-search dialog can then return the combo to the last entry that
                    // actually took effect.
                    _IndexCacheKey = SelectedIndex();
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Returns the combo's current index. WPF reports -1 when nothing is selected, and that
        /// value would then be cached.
        /// </summary>
        private int SelectedIndex()
        {
            return _ActionControl.comboBox_Search.SelectedIndex;
        }

        #endregion

        /// <summary>
        /// 刷新数量
        /// </summary>
        internal void UpdateRecordCount(int aSelectCount, int aRecordCount)
        {
            // The counts are written to the panel through InvokeHelper, so this method can be
            // called from code that is not on the control's own thread.
            try
            {
                InvokeHelper.Invoke(_ActionControl, new Action(() =>
                {
                    // Both values are shown as plain integer text. For example, 3 selected out of
                    // 120 records displays "3" and "120".
                    _ActionControl.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    _ActionControl.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 相关功能实现

        #region 追加
        /// <summary>
        /// 追加
        /// </summary>
        internal void append()
        {
            // The general check always comes first. A failed check or a missing database ends the
            // call without opening any dialog.
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                //获置当前选择的文件夹
                var CurGroup = MainManager.GetTreeSelectGroupIndex();

                // The tree's current group selection is passed on as it is: it may be empty, one
                // group or several. The add dialog decides how to use it.
                AddCommand.ShowIdeaAdd(Key, CurGroup);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 批量追加
        internal void Batch()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                // Batch editing needs its own permission. It is checked before the key is read, so
                // a user without it never reaches the batch dialog.
                if (CheckManager.Permission_BatchEdit() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }

                // Opens the batch dialog for the current database. All later work happens inside
                // that dialog.
                BatchCommand.ShowPosterBatch(Key);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 粘贴

        internal void Paste()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var Model = CopyCutPasteHelper.GetModel();
                // Pasting goes ahead only when the clipboard model holds idea data with at least
                // one index. Anything else, including copied data of another type, is silently
                // ignored.
                if (Model != null && Model.DataType == EDataType.Idea && Model.Indexs.Count > 0)
                {
                    //获取当前操作计划
                    var CurPlan = MainManager.GetTreeSelectPlanIndex();
                    //获置当前选择的文件夹
                    var CurGroup = MainManager.GetTreeSelectGroupIndex();
                    // When exactly one group is selected in the tree, the paste goes straight into
                    // it. Zero or several groups lead to the group picker below.
                    if (CurGroup != null && CurGroup.Count == 1)
                    {
                        CopyCutPasteCommand.PasteIdea(Key, new List<long>() { CurGroup[0] }, Model);
                    }
                    else
                    {
                        //弹出组选择,插入战略中的组需要选择,置入到策略中，可以不用选择组
                        GroupSelector GSelecor = null;
                        // With exactly one plan selected, the picker is limited to that plan's
                        // groups. Otherwise it is opened with plan 0L.
                        if (CurPlan != null && CurPlan.Count == 1)
                        {
                            GSelecor = new GroupSelector(Key, CurPlan[0]);
                        }
                        else
                        {
                            //置入战略
                            GSelecor = new GroupSelector(Key, 0L);
                        }
                        GSelecor.ShowDialog();
                        // Closing or cancelling the picker ends the paste, and the clipboard model
                        // is left unchanged.
                        if (!GSelecor.ReturnResult)
                        {
                            return;
                        }
                        var aGroupuuid = GSelecor.ReturnGroupuuid;
                        // The paste target is always a single group uuid, whichever path produced
                        // it.
                        CopyCutPasteCommand.PasteIdea(Key, new List<long>() { aGroupuuid }, Model);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 批量粘贴

        /// <summary>
        /// Unlike Paste, which targets one group, this lets the user pick one or more plans, and
        /// the clipboard ideas are pasted into every plan returned.
        /// </summary>
        internal void BatchPaste()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var Model = CopyCutPasteHelper.GetModel();
                if (Model != null && Model.DataType == EDataType.Idea && Model.Indexs.Count > 0)
                {
                    //统一获取计划选择框
                    //置入战略选择战略
                    TreeSelector _PlanSelecor = new TreeSelector(Key, EDataType.Plan);
                    _PlanSelecor.ShowDialog();
                    // Cancelling the plan picker ends the call before any paste.
                    if (_PlanSelecor.ReturnResult == false)
                    {
                        return;
                    }
                    var aplansUuids = _PlanSelecor.ReturnUuids;
                    CopyCutPasteCommand.PasteIdea(Key, aplansUuids, Model);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 复制
        /// <summary>
        /// The selected ideas are placed on the clipboard model for later Paste or BatchPaste
        /// calls. No record ids are included.
        /// </summary>
        internal void Copy()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }

                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                // Permission_CopyCount takes the list by ref, so it can replace or trim the
                // selection. The copy then uses whatever list it leaves behind.
                if (CheckManager.Permission_CopyCount(ref rSelect) == false)
                {
                    return;
                }
                //设置导出的数据
                ExportSelectModel ExportTarget = new ExportSelectModel();
                ExportTarget.Key = Key;
                //不需要ID
                ExportTarget.NeedID = false;
                // A new filter object is built and filled from the shared
                // FilterManager.ReportFilter. The command receives the current date range and
                // report flag without holding the shared filter itself.
                ExportTarget.ReportFilter = new GridReportFilter();
                ExportTarget.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                ExportTarget.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                ExportTarget.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CreativeCopy(Key, rSelect, ExportTarget);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 删除
        /// <summary>
        /// Deletion happens only after the user answers Yes. No, or closing the dialog, leaves the
        /// data untouched.
        /// </summary>
        internal void Delete()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                // The confirmation does not show the number of selected items. The same text
                // appears for one record or many.
                if (MessageDialog.Show("确定要删除选中的项目吗？", "删除项", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteIdea(Key, rSelect);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 删除并复制
        /// <summary>
        /// The permission check runs before the key is read. Unlike Delete, the selected records go
        /// to the command without any confirmation prompt.
        /// </summary>
        internal void DeleteReadd()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                if (CheckManager.Permission_DeleteAdd() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();
                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }

                DeleteCommand.DeleteIdeaReAdd(Key, rSelect);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 剪切
        /// <summary>
        /// Prepares the selection and export settings exactly as Copy does, including the ref
        /// trimming by Permission_CopyCount. It then hands them to CutIdea instead of CreativeCopy.
        /// </summary>
        internal void Cut()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                if (CheckManager.Permission_CopyCount(ref rSelect) == false)
                {
                    return;
                }

                ExportSelectModel ExportTarget = new ExportSelectModel();
                ExportTarget.Key = Key;
                //不需要ID
                ExportTarget.NeedID = false;
                ExportTarget.ReportFilter = new GridReportFilter();
                ExportTarget.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                ExportTarget.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                ExportTarget.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

                //当前需要操作的战略列表
                CopyCutPasteCommand.CutIdea(Key, rSelect, ExportTarget);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 导出

        /// <summary>
        /// Exports the selected ideas to a CSV file chosen by the user. The export includes record
        /// ids, unlike the copy and cut paths.
        /// </summary>
        internal void Export()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                if (CheckManager.Permission_Export() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                // ----------数据选择----------
                var ss = GetSelectedUuid();
                // A null or empty selection is treated as "nothing chosen". The user can then
                // export every idea returned by GetAllUuid, or cancel.
                if (ss == null || ss.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("导出没有选择任何项. 你希望导出整个清单吗?", "您没有选择任何项", MessageBoxButton.YesNo))
                    {
                        ss = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // ----------目标系统路径选择文件----------

                var sfd = new Microsoft.Win32.SaveFileDialog();
                // The dialog starts on the desktop. The suggested name joins the account name, a
                // fixed label and a 14-digit local timestamp, so two exports made in different
                // seconds get different names.
                sfd.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                sfd.FileName = MainManager.CurrentUser.AccName + "创意导出" + DateTime.Now.ToString("yyyyMMddHHmmss");
                sfd.DefaultExt = ".csv";
                sfd.Filter = "CSV(逗号分隔)(*.csv)|*.csv";
                sfd.RestoreDirectory = true;
                // ShowDialog returns a nullable bool. Only true, meaning a file was confirmed,
                // goes on to export. Cancel or close ends the method quietly.
                var Bl = sfd.ShowDialog();
                if (Bl == true)
                {
                    //设置导出的数据
                    ExportSelectModel ExportTarget = new ExportSelectModel();
                    ExportTarget.FilePath = sfd.FileName;
                    ExportTarget.Key = Key;
                    //主键ID
                    ExportTarget.NeedID = true;
                    // The report filter is copied the same way as in Copy, so the exported
                    // statistics use the date range set in the shared filter.
                    ExportTarget.ReportFilter = new GridReportFilter();
                    ExportTarget.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    ExportTarget.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    ExportTarget.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    //当前需要操作的战略列表
                    ExportCommand.ExportIdeas(Key, ss, ExportTarget);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 恢复
        /// <summary>
        /// Resets the selected ideas to their initial state after the user confirms. Their
        /// collected statistics are cleared.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                // Any answer other than Yes leaves the records and their statistics as they are.
                if (MessageDialog.Show("选中项数据将恢复成不带统计的初始状态? 这将清除掉选中项已产生的统计数据。", "恢复选中项", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreIdea(Key, rSelect);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 上传
        /// <summary>
        /// Like Export, but with no permission check and no file choice. A null or empty selection
        /// can be widened to every idea after confirmation.
        /// </summary>
        internal void Upload()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                // ----------数据选择----------
                var ss = GetSelectedUuid();
                if (ss == null || ss.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("没有选择任何项. 你希望上传整个清单吗?", "您没有选择任何项", MessageBoxButton.YesNo))
                    {
                        ss = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // The chosen ids go to the upload command for the current database as they are,
                // whether they came from the selection or from GetAllUuid.
                UploadCommand.UploadPlan(Key, ss);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region URL
        /// <summary>
        /// Applies a batch URL change to the selected ideas. It requires the advanced-edit
        /// permission and a non-empty selection before the dialog opens.
        /// </summary>
        internal void URLEdit()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                if (CheckManager.Permission_AdvancedEdit() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                // The dialog object comes from GetInstance and is shown for idea data. Its result
                // and data are read from that same object after it closes.
                URLEdit URLEdit = Advanced.URLEdit.GetInstance();
                URLEdit.ToShowDialog(EDataType.Idea);
                // Only an explicit true result applies the change. The returned URLEditModel goes
                // to the command along with the selection that was taken before the dialog opened.
                if (URLEdit.ReturnResult == true)
                {
                    URLEditModel URLEditModel = URLEdit.ReturnData;
                    URLEditCommand.BIdeaURLEdit(Key, rSelect, URLEditModel);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 标题替换
        /// <summary>
        /// Applies a batch title edit. It follows the same checks as URLEdit, then chooses the
        /// command from the edit type the dialog returns.
        /// </summary>
        internal void WordEdit()
        {
            try
            {
                if (CheckManager.GeneralCheck() == false)
                {
                    return;
                }
                if (CheckManager.Permission_AdvancedEdit() == false)
                {
                    return;
                }
                var Key = GetKey();
                if (Key == null)
                {
                    return;
                }
                var rSelect = default(List<long>);
                rSelect = GetSelectedUuid();

                if (CheckManager.SelectCheck(rSelect) == false)
                {
                    return;
                }
                WordEdit URLEdit = Advanced.WordEdit.GetInstance();
                URLEdit.ToShowDialog(EDataType.Idea);
                if (URLEdit.ReturnResult == true)
                {
                    WordEditModel URLEditModel = URLEdit.ReturnData;
                    // A confirmed dialog with no model does nothing.
                    if (URLEditModel != null)
                    {
                        // Each edit type is paired with its own model class. If EditModel is not
                        // the class that matches EditType, the cast throws, and the error is
                        // logged by the catch below. An unknown edit type is ignored.
                        switch (URLEditModel.EditType)
                        {
                            case EWordEditType.Insert:
                                WordEditCommand.WordIdeaInsert(Key, rSelect, (WordInsertEditModel)URLEditModel.EditModel);
                                break;
                            case EWordEditType.Replace:
                                WordEditCommand.WordIdeaReplace(Key, rSelect, (WordReplaceEditModel)URLEditModel.EditModel);
                                break;
                            case EWordEditType.Delete:
                                WordEditCommand.WordIdeaDelete(Key, rSelect, (WordDeleteEditModel)URLEditModel.EditModel);
                                break;
                            case EWordEditType.Common:
                                WordEditCommand.WordIdeaCommon(Key, rSelect, (WordCommonEditModel)URLEditModel.EditModel);
                                break;
                            default:
                                break;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #endregion

    }
}
