/*
 * Connects the buttons and the quick-search combo box of a GroupAction panel to group-level
 * commands such as add, batch add, copy, cut, paste, delete, export, price edit, restore, upload
 * and word edit. The owner supplies the current DBKey and the selected or all uuids through three
 * delegates, which must be assigned before any button is clicked. Each action runs the same guard
 * chain: CheckManager.GeneralCheck, an optional permission check, a non-null key, and usually a
 * selection check. After that, some actions show a confirmation or option dialog, and then one
 * static command is called. Every action catches and logs its own exceptions, so a failure never
 * leaves the handler. The combo box handler updates FilterManager's group template search, and
 * lastSelectedIndex lets the combo roll back after the advanced-search entry.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.ImportExport.Export;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
namespace Editor.Application.Operate.ActionPanel
{
    public class GroupActionHelper
    {
        /// <summary>
        /// Panel whose buttons and search combo box are wired in InitializeEvent; it is set once by
        /// the constructor and read by every handler.
        /// </summary>
        private GroupAction _control;
        /// <summary>
        /// Passed to AdvancedSearchTool.SetNewAdvancedWindows when the advanced-search entry is
        /// chosen in the combo box.
        /// </summary>
        private TemplateSearchAdd tmpSearcherAdd;
        /// <summary>
        /// Combo box index of the last selection that was fully applied; it starts at 0. The
        /// advanced-search entry resets the combo to this index, so that entry never stays
        /// selected.
        /// </summary>
        private int lastSelectedIndex = 0;
        /// <summary>
        /// Set by the owner. Every action and the search handler return early when it yields null.
        /// If the delegate itself is unassigned, invoking it throws, and the surrounding catch only
        /// logs the error.
        /// </summary>
        public Func<DBKey> GetKey;
        /// <summary>
        /// Used only by Export and Upload, when nothing is selected and the user confirms acting on
        /// the whole current result.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Source of the grid selection for most actions. A null or empty list is rejected by
        /// CheckManager.SelectCheck, except in Export and Upload.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aControl"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GroupActionHelper(GroupAction aControl)
        {
            // The control must be stored before InitializeEvent runs, because that method reaches
            // every button and the combo box through _control.
            try
            {
                _control = aControl;
                InitializeEvent();
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// 事件初始化
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeEvent()
        {
            try
            {
                // Each click handler ignores sender and args and only forwards to an internal
                // method, so the same actions can also be started by other code in the assembly
                // that holds this helper.
                _control.Button_Add.Click += Button_Add_OnClick;
                _control.Button_BatchAdd.Click += Button_BatchAdd_OnClick;
                _control.Button_Copy.Click += Button_Copy_OnClick;
                _control.Button_Cut.Click += Button_Cut_OnClick;
                _control.Button_Delete.Click += Button_Delete_OnClick;
                _control.Button_DeleteReAdd.Click += Button_DeleteReAdd_OnClick;
                _control.Button_Export.Click += Button_Export_OnClick;
                _control.Button_Paste.Click += Button_Paste_OnClick;
                _control.Button_BatchPaste.Click += Button_BatchPaste_OnClick;
                _control.Button_Price.Click += Button_Price_OnClick;
                _control.Button_Restore.Click += Button_Restore_OnClick;
                _control.Button_Upload.Click += Button_Upload_OnClick;
                _control.Button_WordEdit.Click += Button_WordEdit_OnClick;
                // The data source items are read by property name: "Value" for the selected value
                // and "Text" for the displayed text.
                _control.comboBox_Search.SelectedValuePath = "Value";
                _control.comboBox_Search.DisplayMemberPath = "Text";
                // The item list comes from CommonDataSource.GroupSearchSource;
                // TemplateSearcher_OnSelectionChanged casts each selected item to
                // CommonControlItem.
                _control.comboBox_Search.ItemsSource = CommonDataSource.GroupSearchSource;
                _control.comboBox_Search.SelectedItem = 0;
                // The handler is subscribed only after ItemsSource and the initial selection are
                // set, so this setup does not trigger a search change.
                _control.comboBox_Search.SelectionChanged += TemplateSearcher_OnSelectionChanged;
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        #region 按钮事件
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Add_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Add();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_BatchAdd_OnClick(object sender, RoutedEventArgs e)
        {
            Button_BatchAdd();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_BatchPaste_OnClick(object sender, RoutedEventArgs e)
        {
            Button_BatchPaste();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Copy_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Copy();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Cut_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Cut();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Delete_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Delete();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_DeleteReAdd_OnClick(object sender, RoutedEventArgs e)
        {
            Button_DeleteReAdd();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Export_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Export();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Paste_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Paste();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Price_OnClick(object sender, RoutedEventArgs e)
        {
            Price();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Restore_OnClick(object sender, RoutedEventArgs e)
        {
            Restore();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Upload_OnClick(object sender, RoutedEventArgs e)
        {
            Button_Upload();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_WordEdit_OnClick(object sender, RoutedEventArgs e)
        {
            Button_WordEdit();
        }
        #endregion
        #region 按钮方法
        /// <summary>
        /// Opens the group add dialog for the current key. The target comes from the plan selection
        /// in MainManager's tree, not from the grid selection.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Add()
        {
            try
            {
                // GeneralCheck comes first in every action, and a false result ends the action
                // without any further step here.
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                var selectUuids = MainManager.GetTreeSelectPlanIndex();
                AddCommand.ShowGroupAdd(key, selectUuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Needs batch-edit permission but no selection; it only opens the batch word dialog for
        /// the key.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_BatchAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_BatchEdit(null))
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                BatchCommand.ShowWordBatch(key);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Pastes the held group data into several targets chosen in a tree selector, in contrast
        /// to Button_Paste, which pastes into a single plan.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_BatchPaste()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                CopyCutPasteModel copyCutPasteModel = CopyCutPasteHelper.GetModel();
                // The paste only proceeds when the held model contains group data with at least
                // one index; any other content makes the method finish silently.
                if (copyCutPasteModel != null && copyCutPasteModel.DataType == EDataType.Group && copyCutPasteModel.Indexs.Count > 0)
                {
                    // The selector is built with EDataType.Plan, and the uuids it returns are
                    // passed to GroupPaste as paste targets.
                    TreeSelector selector = new TreeSelector(key, EDataType.Plan);
                    selector.ShowDialog();
                    // Cancelling the selector ends the paste with nothing changed.
                    if (!selector.ReturnResult)
                        return;
                    List<long> groupUuids = selector.ReturnUuids;
                    //选定
                    CopyCutPasteCommand.GroupPaste(key, groupUuids, copyCutPasteModel);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Copy and Cut go through identical steps and differ only in the final call, GroupCopy or
        /// GroupCut.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Copy()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                //dataCount
                if (!CheckManager.Permission_CopyCount(ref uuids, null))
                    return;
                // The export model asks for no IDs and gets a new GridReportFilter that holds only
                // the start date, end date and IsShowReport taken from FilterManager.ReportFilter.
                // Because it is a separate filter object, later changes to the global filter
                // object's fields do not alter it.
                ExportSelectModel exportModel = new ExportSelectModel();
                exportModel.Key = key;
                exportModel.NeedID = false;
                exportModel.ReportFilter = new GridReportFilter() { StartDate = FilterManager.ReportFilter.StartDate, EndDate = FilterManager.ReportFilter.EndDate, IsShowReport = FilterManager.ReportFilter.IsShowReport };
                CopyCutPasteCommand.GroupCopy(key, uuids, exportModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Cut()
        {
            try
            {                if (!CheckManager.GeneralCheck())
                    return;
                // The order of steps matches Button_Copy; see there for why uuids may change in
                // the count check.
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                //dataCount
                if (!CheckManager.Permission_CopyCount(ref uuids, null))
                    return;
                ExportSelectModel exportModel = new ExportSelectModel();
                exportModel.Key = key;
                exportModel.NeedID = false;
                exportModel.ReportFilter = new GridReportFilter() { StartDate = FilterManager.ReportFilter.StartDate, EndDate = FilterManager.ReportFilter.EndDate, IsShowReport = FilterManager.ReportFilter.IsShowReport };
                CopyCutPasteCommand.GroupCut(key, uuids, exportModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Deletes the selected groups together with their contents, but only after an explicit Yes
        /// in a confirmation dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Delete()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                // Any result other than Yes, including closing the dialog, leaves the data
                // untouched.
                if (MessageDialog.Show("确认介质删除","该操作直接删除介质及介质下的广告,\n\n确认直接删除吗？\n\n", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteGroup(key, uuids);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Unlike Button_Delete, there is no confirmation dialog here. The DeleteAdd permission is
        /// checked even before the key is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_DeleteReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_DeleteAdd(null))
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                DeleteCommand.DeleteGroupReAdd(key, uuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Requires export permission. The export options come from GroupExportWindow, and the uuid
        /// set is either the selection or, after confirmation, the whole query result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Export()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_Export(null))
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                // A null or empty selection is not rejected here as in other actions. Instead, the
                // user is asked whether to export everything; answering No ends the method.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("确认导出介质", "导出介质范围为当前查询结果的所有介质\n\n是否导出？", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                        return;
                }
                // The window is owned by the application's main window and centered on it. If the
                // user cancels, nothing is exported, and ReturnData carries the chosen export
                // settings.
                GroupExportWindow window = new GroupExportWindow(key);
                window.Owner = System.Windows.Application.Current.MainWindow;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                window.ShowDialog();
                if (!window.ReturnResult)
                    return;
                ExportSelectModel exportModel = window.ReturnData;
                ExportCommand.ExportGroups(key, uuids, exportModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Pastes the held group data into exactly one plan.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Paste()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                CopyCutPasteModel copyCutPasteModel = CopyCutPasteHelper.GetModel();
                if (copyCutPasteModel != null && copyCutPasteModel.DataType == EDataType.Group && copyCutPasteModel.Indexs.Count > 0)
                {
                    // If exactly one plan is selected in the tree, the paste goes there without a
                    // prompt. With zero or several plans selected, for example two, PlanSelector
                    // asks for a single plan.
                    var selectUuids = MainManager.GetTreeSelectPlanIndex();
                    if (selectUuids != null && selectUuids.Count == 1)
                    {
                        CopyCutPasteCommand.GroupPaste(key, new List<long>() { selectUuids[0] }, copyCutPasteModel);
                    }
                    else
                    {
                        PlanSelector selector = new PlanSelector(key);
                        selector.ShowDialog();
                        // Cancelling PlanSelector ends the paste; otherwise its single
                        // ReturnPlanuuid is wrapped in a one-item list.
                        if (!selector.ReturnResult)
                            return;
                        long selectPlanUuid = selector.ReturnPlanuuid;
                        //选定
                        CopyCutPasteCommand.GroupPaste(key, new List<long>() { selectPlanUuid }, copyCutPasteModel);
                    }
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Requires advanced-edit permission and a selection. The price settings come from the
        /// dialog returned by PriceEdit.GetInstance and are applied to every selected group.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Price()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_AdvancedEdit(null))
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                PriceEdit price = PriceEdit.GetInstance();
                // Only a confirmed dialog leads to EditPriceGroup; otherwise the method returns
                // before reading ReturnData.
                price.ToShowDialog();
                if (!price.ReturnResult)
                    return;
                PriceEditModel priceModel = price.ReturnData;
                PriceEditCommand.EditPriceGroup(key, uuids, priceModel);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Like Button_Delete, this calls RestoreCommand.RestoreGroup only after an explicit Yes in
        /// a confirmation dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                if (MessageDialog.Show("确认介质还原","该操作直接覆盖介质下的广告,\n\n确认直接还原吗？\n\n", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreGroup(key, uuids);
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Has the same empty-selection fallback as Button_Export: after confirmation, all uuids of
        /// the current result are uploaded. It has no permission check beyond GeneralCheck.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_Upload()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("确认上传", "上传范围为当前查询结果的所有介质\n\n是否上传？", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                        return;
                }
                UploadCommand.UploadIdeal(key, uuids);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Requires advanced-edit permission and a selection. The dialog opened for EDataType.Group
        /// returns an edit type plus a model, and the pair picks one of four group word commands.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void Button_WordEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;
                if (!CheckManager.Permission_AdvancedEdit(null))
                    return;
                DBKey key = GetKey();
                if (key == null)
                    return;
                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                    return;
                WordEdit wordEdit = WordEdit.GetInstance();
                wordEdit.ToShowDialog(EDataType.Group);
                if (!wordEdit.ReturnResult)
                    return;
                var data = wordEdit.ReturnData;
                if (data != null)
                {
                    // The EditModel is cast to the model class that matches the edit type. An
                    // object of another class would throw InvalidCastException, which the outer
                    // catch logs.
                    switch (data.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.GroupWordInsert(key, uuids, (WordInsertEditModel)data.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.GroupWordReplace(key, uuids, (WordReplaceEditModel)data.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.GroupWordDelete(key, uuids, (WordDeleteEditModel)data.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.GroupWordCommon(key, uuids, (WordCommonEditModel)data.EditModel);
                            break;
                        // Any other edit type is ignored, and nothing is changed.
                        default:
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
        #region 模板查询
        /// <summary>
        /// 快速查询选择改变后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TemplateSearcher_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Handles three cases of the chosen item. "All" clears the group template search, the
            // advanced-search entry opens a dialog and rolls the combo back, and every other value
            // sets a template search. Each case that goes on redisplays and records the index.
            try
            {
                DBKey key = GetKey();
                if (key == null)
                    return;
                if (_control.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem item = _control.comboBox_Search.SelectedItem as CommonControlItem;
                    // The item value is read as an ETemplateSearch, so every entry in
                    // GroupSearchSource is expected to carry a value of that enum.
                    ETemplateSearch value = (ETemplateSearch)item.Value;
                    if (value == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.Group);
                    }
                    else if (value == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached while SelectedIndex is reset so that the
                        // rollback does not re-enter this method, and it is reattached afterwards.
                        // Example: with lastSelectedIndex 2, picking the advanced entry shows the
                        // dialog and puts the combo back on 2 whatever the dialog result.
                        _control.comboBox_Search.SelectionChanged -= this.TemplateSearcher_OnSelectionChanged;
                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        bool isSet = tool.SetNewAdvancedWindows(tmpSearcherAdd, EDataType.Group);
                        _control.comboBox_Search.SelectedIndex = lastSelectedIndex;
                        _control.comboBox_Search.SelectionChanged += this.TemplateSearcher_OnSelectionChanged;
                        // If the advanced search was not set, the method returns before redisplay
                        // and before lastSelectedIndex is updated.
                        if (!isSet)
                            return;
                    }
                    else
                    {
                        // The label passed to FilterManager defaults to the data bound to the enum
                        // value. When the item carries an AdSearch, its Name is used instead.
                        var type = EnumExtensions.GetAttachBinderData(value);
                        if (item.AdSearch != null)
                        {
                            MAdSearch search;
                            // The old group entry is removed first so that TryAdd, which does not
                            // overwrite an existing key, can store this item's search.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.Group, out search);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.Group, item.AdSearch);
                            type = item.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.Group, value, type);
                    }
                    // Refreshes the main display for the key so that the new filter takes effect.
                    if (key != null)
                        MainManager.ToDisplayCenter(key);
                    // Runs after every applied case. After the advanced-search case, it records
                    // the index the combo was rolled back to.
                    lastSelectedIndex = ToSaveIndex();
                }
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        /// <summary>
        /// Returns the combo box's current SelectedIndex, which is stored as lastSelectedIndex.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int ToSaveIndex()
        {
            return _control.comboBox_Search.SelectedIndex;
        }
        #endregion
        #region 选择统计
        /// <summary>
        /// Writes the selected count and the total record count as text on the panel's RecordCount
        /// element. For example, ShowSelectCount(3, 120) shows "3" and "120". The write runs
        /// through InvokeHelper.Invoke with the control and DispatcherPriority.Normal instead of
        /// setting the properties directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal void ShowSelectCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                InvokeHelper.Invoke(_control, () =>
                {
                    _control.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    _control.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception err)
            {
                LogHelper.Log.Print.Error(err);
            }
        }
        #endregion
    }
}
