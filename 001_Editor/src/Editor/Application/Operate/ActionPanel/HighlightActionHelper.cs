/*
 * Connects a highlight action panel's buttons and saved-search combo box to highlight commands.
 * The constructor stores the panel and subscribes the handlers, and each click handler forwards to
 * an internal method. That method runs the general check, reads the key through GetKey, and
 * gathers target ids from the tree selection or from the GetSelectedUuid or GetAllUuid delegates.
 * It then hands them to a command class. The owner must assign the three public delegates before
 * any action gets past its general check, since every button action calls GetKey. The combo
 * handler keeps search_index as the last applied selection, so the advanced-search branch can
 * restore it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.CommEnum;
using Editor.Application.Search;
using System.Windows.Controls;
using Editor.Domain.Common.Filter;
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.Application.Operate.Advanced;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Wires the buttons and the saved-search combo box of a HighlightAction panel to highlight
    /// operations. Every entry point catches and logs its own exceptions, so a failure in one
    /// action never reaches the UI thread's handler.
    /// </summary>
    public class HighlightActionHelper
    {
        /// <summary>
        /// Supplied by the owner and returns the current selection, which Copy, Cut, Delete,
        /// DeleteReAdd, Restore, Upload and LogoEdit act on; a null or empty list stops every one
        /// of these except Upload.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Used only by Upload, to fetch every id when nothing is selected and the user confirms.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Every action passes the key it returns to its command, and a null result makes the
        /// action return without doing anything.
        /// </summary>
        public Func<DBKey> GetKey;

        HighlightAction MainControl;
        TemplateSearchAdd _ViewAdd;
        /// <summary>
        /// Combo box index of the last selection applied by OnSelectionChanged; the advanced-search
        /// branch puts the combo back to this index after its window closes.
        /// </summary>
        int search_index = 0;
        /// <summary>
        /// The panel is stored before RegeistAction runs, because registration reads the panel's
        /// buttons and combo box.
        /// </summary>
        public HighlightActionHelper(HighlightAction aControl)
        {
            try
            {
                this.MainControl = aControl;
                RegeistAction();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Handlers are added here and never removed, so the panel's events keep this helper
        /// reachable for as long as the panel lives.
        /// </summary>
        void RegeistAction()
        {
            try
            {
                MainControl.Button_Add.Click += Button_Add_Click;
                MainControl.Button_Copy.Click += Button_Copy_Click;
                MainControl.Button_Cut.Click += Button_Cut_Click;
                MainControl.Button_Delete.Click += Button_Delete_Click;
                MainControl.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                MainControl.Button_Paste.Click += Button_Paste_Click;
                MainControl.Button_BatchPaste.Click += Button_BatchPaste_Click;
                MainControl.Button_Restore.Click += Button_Restore_Click;
                MainControl.Button_Upload.Click += Button_Upload_Click;
                MainControl.Button_LogoEdit.Click += Button_LogoEdit_Click;
                // OnSelectionChanged casts SelectedItem to CommonControlItem and its Value to
                // ETemplateSearch, so items of HighlightSearchSource must match these paths.
                MainControl.comboBox_Search.SelectedValuePath = "Value";
                MainControl.comboBox_Search.DisplayMemberPath = "Text";
                MainControl.comboBox_Search.ItemsSource = Editor.Domain.Common.CommonDataSource.HighlightSearchSource;
                MainControl.comboBox_Search.SelectedItem = 0;
                // Subscribed only after ItemsSource and the initial selection are set, so filling
                // the list does not start a search.
                MainControl.comboBox_Search.SelectionChanged += OnSelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        void Button_Add_Click(object sender, RoutedEventArgs e) { Add(); }
        void Button_Copy_Click(object sender, RoutedEventArgs e) { Copy(); }
        void Button_Cut_Click(object sender, RoutedEventArgs e) { Cut(); }
        void Button_Delete_Click(object sender, RoutedEventArgs e) { Delete(); }
        void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e) { DeleteReAdd(); }
        void Button_Paste_Click(object sender, RoutedEventArgs e) { Paste(); }
        void Button_BatchPaste_Click(object sender, RoutedEventArgs e) { BatchPaste(); }
        void Button_Restore_Click(object sender, RoutedEventArgs e) { Restore(); }
        void Button_Upload_Click(object sender, RoutedEventArgs e) { Upload(); }
        void Button_LogoEdit_Click(object sender, RoutedEventArgs e)
        {
            LogoEdit();
        }

        internal void Add()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey key = this.GetKey();

                if (key == null) { return; }

                // Add targets the groups selected in the tree rather than the grid selection from
                // GetSelectedUuid.
                List<long> UUIDS = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowHighlightAdd(key, UUIDS);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void Paste()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();

                // Only a non-empty highlight clipboard is pasted. Anything else, including a null
                // model, returns silently with no message.
                if (model != null && model.DataType == EDataType.Highlight && model.Indexs.Count > 0)
                {
                    // This is only used when the tree does not hold exactly one group: then one
                    // selected plan seeds the group picker, and any other plan selection starts it
                    // from 0.
                    List<long> SingleSelecteds = MainManager.GetTreeSelectPlanIndex();

                    List<long> GroupUUIDs = MainManager.GetTreeSelectGroupIndex();
                    // Exactly one selected group pastes straight into it. With zero or two groups
                    // selected, the user picks a single target group in the dialog instead.
                    if (GroupUUIDs != null && GroupUUIDs.Count == 1)
                    {
                        CopyCutPasteCommand.PasteHighlight(key, new List<long> { GroupUUIDs[0] }, model);
                    }
                    else
                    {
                        GroupSelector groupSelect = null;

                        if (SingleSelecteds != null && SingleSelecteds.Count == 1)
                        {
                            groupSelect = new GroupSelector(key, SingleSelecteds[0]);
                        }
                        else
                        {
                            groupSelect = new GroupSelector(key, 0);
                        }
                        groupSelect.ShowDialog();
                        // Cancelling the picker returns without pasting.
                        if (!groupSelect.ReturnResult)
                        {
                            return;
                        }

                        long GroupUUID = groupSelect.ReturnGroupuuid;
                        CopyCutPasteCommand.PasteHighlight(key, new List<long> { GroupUUID }, model);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Unlike Paste, always asks for the target groups through a tree selector and pastes the
        /// same clipboard model into every group it returns.
        /// </summary>
        internal void BatchPaste()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();

                // Same clipboard rule as Paste: only a non-null highlight model with at least one
                // index goes on.
                if (model != null && model.DataType == EDataType.Highlight && model.Indexs.Count > 0)
                {
                    TreeSelector groupSelect = new TreeSelector(key, EDataType.Group);
                    groupSelect.ShowDialog();
                    if (!groupSelect.ReturnResult)
                    {
                        return;
                    }

                    List<long> GroupUUIDs = groupSelect.ReturnUuids;
                    CopyCutPasteCommand.PasteHighlight(key, GroupUUIDs, model);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void Copy()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                // SelectCheck gates on the selection before the copy-count permission check.
                // Permission_CopyCount takes the list by ref, so it can hand back a different
                // list, and the list left after that call is what gets copied.
                List<long> TheSelectedUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(TheSelectedUuids)) { return; }

                if (!CheckManager.Permission_CopyCount(ref TheSelectedUuids)) { return; }


                // The export model carries the report filter's start date, end date and
                // show-report flag from FilterManager, with NeedID false; Cut builds the same
                // model.
                ExportSelectModel model = new ExportSelectModel();
                model.Key = key;
                model.NeedID = false;
                model.ReportFilter = new Domain.Common.Report.GridReportFilter();
                model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

                CopyCutPasteCommand.CopyHighlight(key, TheSelectedUuids, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }



        /// <summary>
        /// Same checks and export model as Copy, ending in CutHighlight instead of CopyHighlight.
        /// </summary>
        internal void Cut()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                List<long> TheSelectedUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(TheSelectedUuids)) { return; }
                if (!CheckManager.Permission_CopyCount(ref TheSelectedUuids)) { return; }

                ExportSelectModel model = new ExportSelectModel();
                model.Key = key;
                model.NeedID = false;
                model.ReportFilter = new Domain.Common.Report.GridReportFilter();
                model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

                CopyCutPasteCommand.CutHighlight(key, TheSelectedUuids, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void Delete()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                List<long> TheSelectedUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(TheSelectedUuids)) { return; }

                // Only a Yes answer deletes; any other dialog result leaves the selection as it
                // is.
                if (MessageDialog.Show("确定加入回收站", "告知", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteHighlight(key, TheSelectedUuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void DeleteReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                // The delete-and-re-add permission is checked before the key is read, and unlike
                // Delete no confirmation is asked.
                if (!CheckManager.Permission_DeleteAdd()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                List<long> TheSelectedUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(TheSelectedUuids)) { return; }

                DeleteCommand.DeleteHighlightReAdd(key, TheSelectedUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();

                if (key == null) { return; }

                List<long> uuids = this.GetSelectedUuid();

                if (!CheckManager.SelectCheck(uuids)) { return; }

                // As in Delete, only a Yes answer runs the restore command.
                if (MessageDialog.Show("确定从回收站恢复", "告知", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreHighlight(key, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void Upload()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> TheSelectedUuids = GetSelectedUuid();
                // An empty or null selection does not stop the upload. After a Yes answer the full
                // list from GetAllUuid is uploaded instead, and No returns without uploading.
                if (TheSelectedUuids == null || TheSelectedUuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(" 没有选中数据，是否立即发布全部数据 ? \n 只能计划以分组或者关键词对象进行选中发布。", "告知", MessageBoxButton.YesNo))
                    {
                        TheSelectedUuids = GetAllUuid();
                    }
                    else { return; }
                }

                UploadCommand.UploadPlanNegativeKeyword(key, TheSelectedUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        internal void LogoEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }

                // Requires the template-batch permission on top of the general check.
                if (!CheckManager.Permission_TemplateBatch()) { return; }

                DBKey key = this.GetKey();
                if (key == null) { return; }

                List<long> TheSelectedUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(TheSelectedUuids)) { return; }

                // The dialog instance comes from GetInstance and is shown for the highlight type.
                // ReturnResult and ReturnData are read after ToShowDialog returns, so the logo
                // edit applies only when the dialog reports success.
                Editor.Application.Operate.Advanced.LogoEdit ww = Editor.Application.Operate.Advanced.LogoEdit.GetInstance();
                ww.ToShowDialog(EDataType.Highlight, key);
                if (!ww.ReturnResult) { return; }

                LogoEditModel SuffixEditModel = ww.ReturnData;
                LogoEditCommand.EditLogo(key, TheSelectedUuids, SuffixEditModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null key skips the whole handler, including the display refresh and the update
                // of search_index.
                DBKey key = this.GetKey();
                if (key == null) { return; }
                if (MainControl.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem item = MainControl.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch _ETemplateSearch = (ETemplateSearch)item.Value;
                    // All clears the highlight template search, AdvancedSearch opens the
                    // advanced-search window, and any other value applies that search under a
                    // name.
                    if (_ETemplateSearch == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.Highlight);
                    }
                    else if (_ETemplateSearch == ETemplateSearch.AdvancedSearch)
                    {
                        //防止ComboBox的值提前改变，这里提前去掉事件，然后以前的老值去执行搜索
                        MainControl.comboBox_Search.SelectionChanged -= OnSelectionChanged;
                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        // A false result returns before ToDisplayCenter and before search_index is
                        // updated.
                        bool Result = tool.SetNewAdvancedWindows((TemplateSearchAdd)_ViewAdd, EDataType.Highlight);
                        // Restoring the previous index means AdvancedSearch never stays selected.
                        // For example, with index 2 applied before, choosing AdvancedSearch puts
                        // the combo back on 2, and search_index stays 2.
                        MainControl.comboBox_Search.SelectedIndex = search_index;
                        MainControl.comboBox_Search.SelectionChanged += OnSelectionChanged;
                        if (!Result) { return; }
                    }
                    else
                    {
                        // The default name comes from the enum's binder data. A saved search
                        // attached to the item overrides it with its own name and becomes the
                        // stored search for the highlight type.
                        string name = _ETemplateSearch.GetAttachBinderData();
                        if (item.AdSearch != null)
                        {
                            MAdSearch model;
                            // Remove then add replaces the saved search stored for the highlight
                            // type. TryAdd alone would fail when an entry already exists.
                            FilterManager.SelecedMadSearch.TryRemove((EDataType.Highlight), out model);
                            FilterManager.SelecedMadSearch.TryAdd((EDataType.Highlight), item.AdSearch);
                            name = item.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.Highlight, _ETemplateSearch, name);
                    }

                    if (key != null)
                    {
                        // Refreshes the display for the key after the template search has been
                        // set, cleared or changed.
                        MainManager.ToDisplayCenter(key);
                    }
                    // Records the index just applied, so the next AdvancedSearch choice can
                    // restore it.
                    search_index = GetIndex();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        int GetIndex()
        {
            return MainControl.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// Both counts are turned into text and set together in one delegate, run through
        /// InvokeHelper against the panel at Normal dispatcher priority.
        /// </summary>
        internal void UpdateRecordCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                InvokeHelper.Invoke(this.MainControl, () =>
                {
                    this.MainControl.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    this.MainControl.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
