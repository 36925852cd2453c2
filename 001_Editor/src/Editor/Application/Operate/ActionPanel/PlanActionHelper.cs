/*
 * Connects the buttons and search combo box of a PlanAction panel to plan operations: add, paste,
 * copy, cut, delete, delete-and-re-add, export, restore, upload and text editing. The owner must
 * assign GetKey, GetSelectedUuid and GetAllUuid before the panel is used, because every button
 * action and the search handler call GetKey and most actions call one of the id delegates; an
 * unassigned delegate throws, and the surrounding catch only logs it. Most actions follow one
 * chain: general check, an optional permission check, key lookup where null ends the action, a
 * selection check, an optional Yes/No confirmation, then a static command call. Exceptions from
 * any handler are logged and swallowed. The combo box handler applies the plan template filter and
 * remembers the last applied index so the box can return to it after advanced search.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Manager;
using Editor.Application.Command;
using Editor.Domain.Common;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;
using Pro.Common;
using Editor.Domain.Common.Export;
using Editor.Application.Search;
using Editor.Application.ImportExport.Export;
using Editor.Application.Operate.Advanced;
using Pro.ExControls.Windows;
using System.Windows.Threading;
using Pro.ExControls.UserControls;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 计划操作栏
    /// </summary>
    public class PlanActionHelper
    {
        #region 事件

        /// <summary>
        /// 获取选中的文件/计划Ids
        /// </summary>
        /// <returns></returns>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 获取全部文件/计划Ids
        /// </summary>
        /// <returns></returns>
        public Func<List<long>> GetAllUuid;


        /// <summary>
        /// 获取需保存的Key
        /// </summary>
        /// <returns></returns>
        public Func<DBKey> GetKey;

        #endregion

        /// <summary>
        /// The panel whose controls are wired here; the search handler and DoUpdateTotal also read
        /// and write its controls.
        /// </summary>
        private PlanAction m_PlanActions;
        /// <summary>
        /// Passed as it stands to AdvancedSearchTool.SetNewAdvancedWindows when the advanced search
        /// option is chosen.
        /// </summary>
        private TemplateSearchAdd TemplateSearchAdd;
        /// <summary>
        /// Index of the last applied search option. Advanced search puts the box back to this
        /// index. For example, if option 2 was active and the user picks advanced search, the box
        /// returns to 2 whether or not the search is applied.
        /// </summary>
        private int _LastSelectedIndex = 0;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl"></param>
        public PlanActionHelper(PlanAction aControl)
        {
            // All wiring sits in one try, so an exception part way through is logged and the
            // subscriptions after it are not made.
            try
            {
                m_PlanActions = aControl;
                m_PlanActions.Button_Add.Click += new System.Windows.RoutedEventHandler(Button_Add_Click);
                m_PlanActions.Button_Copy.Click += new System.Windows.RoutedEventHandler(Button_Copy_Click);
                m_PlanActions.Button_Cut.Click += new System.Windows.RoutedEventHandler(Button_Cut_Click);
                m_PlanActions.Button_Delete.Click += new System.Windows.RoutedEventHandler(Button_Delete_Click);
                m_PlanActions.Button_DeleteReAdd.Click += new System.Windows.RoutedEventHandler(Button_DeleteReAdd_Click);
                m_PlanActions.Button_Export.Click += new System.Windows.RoutedEventHandler(Button_Export_Click);
                m_PlanActions.Button_Paste.Click += new System.Windows.RoutedEventHandler(Button_Paste_Click);
                m_PlanActions.Button_Restore.Click += new System.Windows.RoutedEventHandler(Button_Restore_Click);
                m_PlanActions.Button_Upload.Click += new System.Windows.RoutedEventHandler(Button_Upload_Click);
                m_PlanActions.Button_WordEdit.Click += new System.Windows.RoutedEventHandler(Button_WordEdit_Click);

                // Items are read back as CommonControlItem by the search handler, so their Value
                // and Text properties back the selection and the display.
                m_PlanActions.comboBox_Search.SelectedValuePath = "Value";
                m_PlanActions.comboBox_Search.DisplayMemberPath = "Text";
                m_PlanActions.comboBox_Search.ItemsSource = CommonDataSource.PlanSearchSource;
                m_PlanActions.comboBox_Search.SelectedItem = 0;
                // Subscribed only after ItemsSource and the initial selection are set, so those
                // assignments do not run the search handler.
                m_PlanActions.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 事件响应

        /// <summary>
        /// 添加监听
        /// </summary>
        void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            DoSingleAdd();
        }
        /// <summary>
        /// 复制添加监听
        /// </summary>
        void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            DoSingleCopyAdd();
        }
        /// <summary>
        /// 剪切添加监听
        /// </summary>
        void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            DoSingleCutAdd();
        }
        /// <summary>
        /// 删除监听
        /// </summary>
        void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            DoDelete();
        }
        /// <summary>
        /// 删除再添加监听
        /// </summary>
        void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            DoDeleteAdd();
        }
        /// <summary>
        /// 导出监听
        /// </summary>
        void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            DoExport();
        }
        /// <summary>
        /// 粘贴到监听
        /// </summary>
        void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            DoPaste();
        }
        /// <summary>
        /// 恢复监听
        /// </summary>
        void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }
        /// <summary>
        /// 一键上传监听
        /// </summary>
        void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            DoUpload();
        }
        /// <summary>
        /// 文字处理监听
        /// </summary>
        void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            DoWordEdit();
        }

        #endregion

        #region 按钮监听

        /// <summary>
        /// 单条添加
        /// </summary>
        internal void DoSingleAdd()
        {
            try
            {
                // Every button action starts with this check; a false result ends the action with
                // nothing more done here.
                if (!CheckManager.GeneralCheck())
                    return;

                // The key names the data the commands act on; a null key means there is no target,
                // so the action stops.
                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                AddCommand.ShowPlanAdd(dbKey);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 粘贴到
        /// </summary>
        internal void DoPaste()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                // Reads the model held by CopyCutPasteHelper; the paste proceeds only when it
                // holds plan data with at least one index, otherwise nothing happens.
                var model = CopyCutPasteHelper.GetModel();
                if (model != null)
                {
                    if (model.DataType == EDataType.Plan && model.Indexs.Count > 0)
                        CopyCutPasteCommand.PlanPaste(dbKey, model);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 复制添加
        /// </summary>
        internal void DoSingleCopyAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;
                // The selection is passed by ref, so the check can replace the list; whatever list
                // it leaves is what gets copied.
                if (!CheckManager.Permission_CopyCount(ref selectUuids))
                    return;

                // The report filter is a new object copying only start date, end date and the show
                // flag from FilterManager's current filter, so the copy uses the dates now in
                // effect without sharing FilterManager's object. NeedID is set to false.
                ExportSelectModel model = new ExportSelectModel();
                model.Key = dbKey;
                model.NeedID = false;
                model.ReportFilter = new Domain.Common.Report.GridReportFilter();
                model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.PlanCopy(dbKey, selectUuids, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 剪切添加
        /// </summary>
        internal void DoSingleCutAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;
                if (!CheckManager.Permission_CopyCount(ref selectUuids))
                    return;

                // Builds the same model as DoSingleCopyAdd; only the final command differs,
                // PlanCut instead of PlanCopy.
                ExportSelectModel model = new ExportSelectModel();
                model.Key = dbKey;
                model.NeedID = false;
                model.ReportFilter = new Domain.Common.Report.GridReportFilter();
                model.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                model.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                model.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.PlanCut(dbKey, selectUuids, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        internal void DoDelete()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;

                // DeleteAd runs only on Yes; any other answer leaves the selected plans untouched.
                if (MessageDialog.Show("确定删除选中计划?", "删除计划", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    DeleteCommand.DeleteAd(dbKey, selectUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 删除再添加
        /// </summary>
        internal void DoDeleteAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                // Unlike DoDelete, this action checks a permission first, passing null, before the
                // key and selection are read.
                if (!CheckManager.Permission_DeleteAdd(null))
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;

                // No confirmation is asked here, in contrast to DoDelete and Restore.
                DeleteCommand.DeleteReAddAd(dbKey, selectUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 导出
        /// </summary>
        internal void DoExport()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                // Export permission is checked before the key, so a refused permission never
                // reaches the selection or the dialog.
                if (!CheckManager.Permission_Export(null))
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                // A null or empty selection is not rejected. The user is asked whether to export
                // everything: Yes replaces the selection with GetAllUuid, No ends. For example,
                // with no rows selected and Yes chosen, every id that GetAllUuid returns is
                // exported.
                if (selectUuids == null || selectUuids.Count == 0)
                {
                    if(MessageBoxResult.Yes == MessageDialog.Show("未选中任何方案,效果等同于【数据导出】.要继续吗?", "提示", MessageBoxButton.YesNo))
                        selectUuids = GetAllUuid();
                    else
                        return;
                }

                // The export dialog is modal and centred on the main window; when it returns a
                // false ReturnResult the action ends before anything is exported.
                PlanExportWindow dialog = new PlanExportWindow(dbKey);
                dialog.Owner = System.Windows.Application.Current.MainWindow;
                dialog.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dialog.ShowDialog();
                if (!dialog.ReturnResult)
                    return;

                // Export settings come from the dialog's ReturnData, not from FilterManager as in
                // copy and cut.
                ExportSelectModel model = dialog.ReturnData;
                ExportCommand.ExportPlans(dbKey, selectUuids, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 恢复
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;

                // The restore runs only on Yes; the prompt asks the user to close web pages first
                // so a web-page save does not undo the restore.
                if (MessageDialog.Show("确定恢复选中计划?恢复时，请注意关闭网页，避免出现网页保存导致恢复失效", "恢复计划", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                    RestoreCommand.Restore(dbKey, selectUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        internal void DoUpload()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                // Same fallback as export: an empty or null selection becomes all ids after a Yes,
                // and No ends the action.
                if (selectUuids == null || selectUuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("未选中任何方案,效果等同于【一键上传】.要继续吗?", "提示", MessageBoxButton.YesNo))
                        selectUuids = GetAllUuid();
                    else
                        return;
                }

                UploadCommand.UploadBuild(dbKey, selectUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 文字处理
        /// </summary>
        internal void DoWordEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                    return;

                // Text editing needs the advanced edit permission, checked with null before the
                // key and selection are read.
                if (!CheckManager.Permission_AdvancedEdit(null))
                    return;

                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                var selectUuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectUuids))
                    return;

                // The dialog comes from WordEdit.GetInstance and is shown for plan data; a false
                // ReturnResult or a null ReturnData ends the action.
                WordEdit dialog = WordEdit.GetInstance();
                dialog.ToShowDialog(EDataType.Plan);

                if (!dialog.ReturnResult)
                    return;

                WordEditModel model = dialog.ReturnData;
                if (model == null)
                    return;

                // Each edit type casts EditModel to its matching model class; a mismatched model
                // makes the cast throw, which is logged. An EditType outside these four cases does
                // nothing.
                switch (model.EditType)
                {
                    case EWordEditType.Insert:
                        WordEditCommand.PlanWordInsert(dbKey, selectUuids, (WordInsertEditModel)model.EditModel);
                        break;
                    case EWordEditType.Replace:
                        WordEditCommand.PlanWordReplace(dbKey, selectUuids, (WordReplaceEditModel)model.EditModel);
                        break;
                    case EWordEditType.Common:
                        WordEditCommand.PlanWordCommon(dbKey, selectUuids, (WordCommonEditModel)model.EditModel);
                        break;
                    case EWordEditType.Delete:
                        WordEditCommand.PlanWordDelete(dbKey, selectUuids, (WordDeleteEditModel)model.EditModel);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 应用高级搜索
        /// </summary>
        void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null key ends the handler before any filter change, though the combo box keeps
                // the newly picked item.
                DBKey dbKey = GetKey();
                if (dbKey == null)
                    return;

                if (m_PlanActions.comboBox_Search.SelectedItem != null)
                {
                    // An item that is not a CommonControlItem gives null here, and the following
                    // Value access throws into the catch.
                    var item = m_PlanActions.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch eSearch = (ETemplateSearch)item.Value;
                    // Choosing All removes the plan template search rather than setting one.
                    if (eSearch == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.Plan);
                    }
                    else if (eSearch == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is unsubscribed while SelectedIndex is reset, so the reset
                        // does not run this handler again; it is subscribed again right after.
                        m_PlanActions.comboBox_Search.SelectionChanged -= comboBox_Search_SelectionChanged;

                        AdvancedSearchTool advancedSearchTool = new AdvancedSearchTool();
                        var sresult = advancedSearchTool.SetNewAdvancedWindows(TemplateSearchAdd, EDataType.Plan);

                        m_PlanActions.comboBox_Search.SelectedIndex = _LastSelectedIndex;
                        m_PlanActions.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;

                        // When the advanced search is not applied, the handler ends before the
                        // display refresh and before _LastSelectedIndex is updated.
                        if (!sresult)
                            return;
                    }
                    else
                    {
                        // The content defaults to data attached to the enum value. An item that
                        // carries a saved AdSearch replaces the plan entry in SelecedMadSearch,
                        // removed first so TryAdd can succeed, and its name becomes the content.
                        var content = eSearch.GetAttachBinderData();
                        if (item.AdSearch != null)
                        {
                            MAdSearch value;
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.Plan, out value);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.Plan, item.AdSearch);
                            content = item.AdSearch.Name;
                        }
                        FilterManager.SetTemplateSearch(EDataType.Plan, eSearch, content);
                    }
                    // Refreshes the display for the key after All, an applied advanced search, or
                    // any other option.
                    if (dbKey != null)
                        MainManager.ToDisplayCenter(dbKey);

                    // On the advanced search path the box was already reset, so this stores the
                    // same index again.
                    _LastSelectedIndex = SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Current combo box index, read after a selection has been applied.
        /// </summary>
        int SelectedIndex
        {
            get
            {
                return m_PlanActions.comboBox_Search.SelectedIndex;
            }
        }

        /// <summary>
        /// 更新统计
        /// </summary>
        internal void DoUpdateTotal(int aSelectCount, int aRecordCount)
        {
            try
            {
                // The update is passed to InvokeHelper.Invoke with the panel and
                // DispatcherPriority.Normal instead of being set directly. Both counts are shown
                // as plain text; for example 3 selected of 120 shows 3 and 120.
                InvokeHelper.Invoke(m_PlanActions, new Action(delegate
                    {
                        m_PlanActions.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                        m_PlanActions.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                    }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
    }
}
