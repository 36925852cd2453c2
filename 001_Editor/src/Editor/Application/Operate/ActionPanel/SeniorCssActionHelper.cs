/*
 * Turns clicks on a SeniorCss action panel into editor commands, and keeps the panel's search box
 * and record counters in step with the rest of the editor. The constructor attaches one handler
 * per button. Each handler forwards to an internal action method, which runs the shared
 * CheckManager checks, gets the database key and the selected or all ids through delegates the
 * owner assigns, may show a confirmation or editor dialog, and then passes the ids to a command
 * class. Every step sits inside try/catch, so a failure is logged and never reaches the event
 * loop. The search combo box writes the chosen filter into FilterManager and asks MainManager to
 * redisplay.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.CommEnum;
using Pro.Common;
using Pro.ExControls.Windows;
using Microsoft.Win32;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain.Common.Report;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorCssActionHelper
    {
        #region 初始化实体

        /// <summary>
        /// The panel whose buttons, search box and counters this helper drives; set once in the
        /// constructor.
        /// </summary>
        SeniorCssAction CurAction;

        /// <summary>
        /// The owner assigns these three delegates after construction, and every action reads them.
        /// The constructor never sets them, so an action that runs while one is unassigned throws a
        /// NullReferenceException, which the surrounding catch logs. GetAllUuid is read only by
        /// Upload and Export, as the fallback when nothing is selected.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// A null key makes each action return quietly, without a message.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// Passed as it is to AdvancedSearchTool.SetNewAdvancedWindows when the advanced search
        /// entry is chosen.
        /// </summary>
        private TemplateSearchAdd safDicProject;
        /// <summary>
        /// Index of the last search entry whose selection finished; the advanced-search branch puts
        /// the combo box back to this index.
        /// </summary>
        private int oldSearchSelectIndex;

        /// <summary>
        /// 绑定所有事件
        /// </summary>
        /// <param name="aControl"></param>
        public SeniorCssActionHelper(SeniorCssAction aControl)
        {
            // Keeps the control before binding, because every handler reads CurAction. An
            // exception while binding is logged, and the handlers attached before it stay
            // attached.
            try
            {
                this.CurAction = aControl;
                this.BindAllEvents();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 绑定所有事件
        /// </summary>
        private void BindAllEvents()
        {
            try
            {
                //添加
                CurAction.Button_Add.Click += this.AddItem;
                //复制
                CurAction.Button_Copy.Click += this.CopyItem;
                //剪切
                CurAction.Button_Cut.Click += this.CutPeoject;
                //删除
                CurAction.Button_Delete.Click += this.DeleteItem;
                //批量删除并归档
                CurAction.Button_DeleteReAdd.Click += this.DeleteReAdd;
                //粘贴
                CurAction.Button_Paste.Click += this.PastePeoject;
                //多个粘贴
                CurAction.Button_BatchPaste.Click += this.BatchPaste;
                //批量恢复
                CurAction.Button_Restore.Click += this.RestoreListInfo;
                //上传
                CurAction.Button_Upload.Click += this.UploadData;
                //URL修改
                CurAction.Button_URL.Click += this.UrlBatchEdit;
                //段落
                CurAction.Button_WordEdit.Click += this.ParagraphBatchEdit;
                //图片
                CurAction.Button_Image.Click += this.ImageBatchEdit;
                //导出
                CurAction.Button_Export.Click += this.ExportData;

                //搜索
                CurAction.comboBox_Search.SelectedValuePath = "Value";
                // Each entry of SeniorCssSearchSource shows its Text and is keyed by its Value;
                // Search_SelectionChanged reads that Value as an ETemplateSearch.
                CurAction.comboBox_Search.DisplayMemberPath = "Text";
                CurAction.comboBox_Search.ItemsSource = CommonDataSource.SeniorCssSearchSource;
                CurAction.comboBox_Search.SelectedItem = 0;
                // The handler is subscribed only after the source and the first selection are set,
                // so setting up the box does not start a search.
                CurAction.comboBox_Search.SelectionChanged += this.Search_SelectionChanged;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion

        #region 各按钮点击后的事件
        /// <summary>
        /// 添加
        /// </summary>
        private void AddItem(object sender, RoutedEventArgs e)
        {
            // Each click handler only forwards to the internal method of the same name and
            // purpose, so a click and a direct call from elsewhere in the assembly run the same
            // checks.
            Add();
        }

        /// <summary>
        /// 复制
        /// </summary>
        private void CopyItem(object sender, RoutedEventArgs e)
        {
            Copy();
        }

        /// <summary>
        /// 剪切
        /// </summary>
        private void CutPeoject(object sender, RoutedEventArgs e)
        {
            Cut();
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteItem(object sender, RoutedEventArgs e)
        {
            Delete();
        }

        /// <summary>
        /// 批量删除并归档
        /// </summary>
        private void DeleteReAdd(object sender, RoutedEventArgs e)
        {
            BatchDelete();
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        private void PastePeoject(object sender, RoutedEventArgs e)
        {
            CutPaste();
        }

        /// <summary>
        /// 多个粘贴
        /// </summary>
        private void BatchPaste(object sender, RoutedEventArgs e)
        {
            Paste();
        }

        /// <summary>
        /// 批量恢复
        /// </summary>
        private void RestoreListInfo(object sender, RoutedEventArgs e)
        {
            Restore();
        }

        /// <summary>
        /// 上传
        /// </summary>
        private void UploadData(object sender, RoutedEventArgs e)
        {
            Upload();
        }

        /// <summary>
        /// URL修改
        /// </summary>
        private void UrlBatchEdit(object sender, RoutedEventArgs e)
        {
            UrlEdit();
        }

        /// <summary>
        /// 段落
        /// </summary>
        private void ParagraphBatchEdit(object sender, RoutedEventArgs e)
        {
            WordEdit();
        }

        /// <summary>
        /// 图片
        /// </summary>
        private void ImageBatchEdit(object sender, RoutedEventArgs e)
        {
            ImageEdit();
        }

        /// <summary>
        /// 导出
        /// </summary>
        private void ExportData(object sender, RoutedEventArgs e)
        {
            Export();
        }

        #endregion

        #region 执行方法

        /// <summary>
        /// 添加
        /// </summary>
        internal void Add()
        {
            try
            {
                // Every action keeps this order: general check, then key, then selection. When an
                // early step fails, nothing later is read or shown.
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                // The group ids currently picked in the tree are handed to the add dialog as its
                // starting groups.
                List<long> grpuuid = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorCssAdd(key, grpuuid);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 剪切后粘贴
        /// </summary>
        internal void CutPaste()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();

                // Only a clipboard model of SeniorCss type with at least one index is pasted; any
                // other clipboard content makes this a silent no-op.
                if (model != null && model.DataType == EDataType.SeniorCss)
                {
                    if (model.Indexs.Count > 0)
                    {
                        List<long> planuuids = MainManager.GetTreeSelectPlanIndex();
                        List<long> grpuuids = MainManager.GetTreeSelectGroupIndex();
                        // With exactly one group picked in the tree, the paste goes there without
                        // asking. With none or with two or more, the group selector is shown.
                        if (grpuuids != null && grpuuids.Count == 1)
                        {
                            CopyCutPasteCommand.PasteDefinitionItem(key, new List<long> { grpuuids[0] }, model);
                        }
                        else
                        {
                            GroupSelector aList;
                            // The selector is scoped to the plan only when exactly one plan is
                            // picked; otherwise it is given 0 instead of a plan id.
                            if (planuuids != null && planuuids.Count == 1)
                            {
                                aList = new GroupSelector(key, planuuids[0]);
                            }
                            else
                            {
                                aList = new GroupSelector(key, 0);
                            }
                            aList.ShowDialog();
                            // Closing the selector without confirming pastes nothing.
                            if (!aList.ReturnResult) return;
                            long result = aList.ReturnGroupuuid;

                            CopyCutPasteCommand.PasteDefinitionItem(key, new List<long> { result }, model);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        internal void Paste()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();

                if (model != null && model.DataType == EDataType.SeniorCss)
                {
                    if (model.Indexs.Count > 0)
                    {
                        // Unlike CutPaste, this always asks, and it lets the user choose several
                        // groups; the same clipboard model is pasted into each returned group.
                        TreeSelector aList = new TreeSelector(key, EDataType.Group);
                        aList.ShowDialog();
                        if (!aList.ReturnResult) return;
                        List<long> result = aList.ReturnUuids;

                        CopyCutPasteCommand.PasteDefinitionItem(key, result, model);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量复制
        /// </summary>
        internal void Copy()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                // The list is passed by ref, so the count check can replace it before it is
                // copied. A false result stops the copy.
                if (!CheckManager.Permission_CopyCount(ref selectuuidlist, null, true)) return;
                // NeedID is false here, unlike Export. The report date range and the show-report
                // flag are copied field by field from FilterManager, so the clipboard model keeps
                // the filter that was current at copy time.
                ExportSelectModel exportModel = new ExportSelectModel();
                exportModel.Key = key;
                exportModel.NeedID = false;
                exportModel.ReportFilter = new GridReportFilter();
                exportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                exportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                exportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CopyDefinitionItem(key, selectuuidlist, exportModel);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        internal void Cut()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                if (!CheckManager.Permission_CopyCount(ref selectuuidlist, null, true)) return;
                ExportSelectModel exportModel = new ExportSelectModel();
                exportModel.Key = key;
                exportModel.NeedID = false;
                exportModel.ReportFilter = new GridReportFilter();
                exportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                exportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                exportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                // Apart from this call, Cut runs the same steps and builds the same model as Copy.
                CopyCutPasteCommand.CutDefinitionItem(key, selectuuidlist, exportModel);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        internal void Delete()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                // Records are deleted only after the user answers Yes; any other answer leaves
                // them untouched.
                if (MessageDialog.Show("是否删除选中记录？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorCss(key, selectuuidlist);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量删除并归档
        /// </summary>
        internal void BatchDelete()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                // This permission check runs before the key is read. Unlike Delete, no
                // confirmation is asked before the records are deleted and archived.
                if (!CheckManager.Permission_DeleteAdd(null, true)) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                DeleteCommand.DeleteSeniorCssReAdd(key, selectuuidlist);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量恢复
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                // As with Delete, the restore runs only after a Yes answer.
                if (MessageDialog.Show("是否恢复选中的记录？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorCss(key, selectuuidlist);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        internal void Upload()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                // A null or empty selection offers to upload every record, and No cancels. Any
                // non-empty selection skips the prompt and uploads just those ids.
                if (selectuuidlist == null || selectuuidlist.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("未选中记录，是否上传全部记录？", "提示", MessageBoxButton.YesNo))
                    {
                        selectuuidlist = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                UploadCommand.UploadUnitNegativeKeyword(key, selectuuidlist);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// URL修改
        /// </summary>
        internal void UrlEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                // The three checks run in this order, and the first that fails ends the action
                // before the key or the selection is read. The same order is used in WordEdit and
                // ImageEdit.
                if (!CheckManager.Permission_AdvancedEdit(null, true)) return;
                if (!CheckManager.Permission_TemplateBatch(null, true)) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                // The dialog comes from GetInstance and is shown for the SeniorCss data type.
                // ReturnResult is false when the user closes it without confirming, and ReturnData
                // is read only after that test.
                URLEdit urlEdit = URLEdit.GetInstance();
                urlEdit.ToShowDialog(EDataType.SeniorCss);
                if (!urlEdit.ReturnResult) return;
                URLEditModel model = urlEdit.ReturnData;
                URLEditCommand.BSeniorCssURLEdit(key, selectuuidlist, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 段落修改
        /// </summary>
        internal void WordEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                if (!CheckManager.Permission_AdvancedEdit(null, true)) return;
                if (!CheckManager.Permission_TemplateBatch(null, true)) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                // Inside this class the bare name WordEdit means this method, so the dialog type
                // must be written with its Advanced namespace prefix. ImageEdit below works the
                // same way.
                WordEdit wordEdit = Advanced.WordEdit.GetInstance();
                wordEdit.ToShowDialog(EDataType.SeniorCss);
                if (!wordEdit.ReturnResult) return;
                WordEditModel model = wordEdit.ReturnData;
                if (model != null)
                {
                    // The edit type chooses the command. Each case casts EditModel to the model
                    // class that matches it, so a mismatched model throws InvalidCastException,
                    // which is logged. Any edit type not listed here does nothing.
                    switch (model.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.SeniorCssWordInsert(key, selectuuidlist, (WordInsertEditModel)model.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.SeniorCssWordReplace(key, selectuuidlist, (WordReplaceEditModel)model.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.SeniorCssWordDelete(key, selectuuidlist, (WordDeleteEditModel)model.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.SeniorCssWordCommon(key, selectuuidlist, (WordCommonEditModel)model.EditModel);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 图片修改
        /// </summary>
        internal void ImageEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                if (!CheckManager.Permission_AdvancedEdit(null, true)) return;
                if (!CheckManager.Permission_TemplateBatch(null, true)) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(selectuuidlist)) return;
                ImageEdit imageEdit = Advanced.ImageEdit.GetInstance();
                // Unlike the URL and paragraph dialogs, the image dialog also receives the
                // database key.
                imageEdit.ToShowDialog(EDataType.SeniorCss, key);
                if (!imageEdit.ReturnResult) return;
                ImageEditModel model = imageEdit.ReturnData;
                ImageEditCommand.SeniorCssImageEdit(key, selectuuidlist, model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        internal void Export()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) return;
                // The export permission is checked before the key or the selection is read.
                if (!CheckManager.Permission_Export(null, true)) return;
                DBKey key = this.GetKey();
                if (key == null) return;
                List<long> selectuuidlist = this.GetSelectedUuid();
                // Same fallback as Upload: an empty selection asks whether to export every record,
                // and No ends the export.
                if (selectuuidlist == null || selectuuidlist.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("未选中记录，是否导出全部记录？", "提示", MessageBoxButton.YesNo))
                    {
                        selectuuidlist = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }
                // The suggested file name is the current account name, the fixed Chinese suffix,
                // and a 14-digit local timestamp in yyyyMMddHHmmss form. The dialog opens on the
                // desktop and offers only .xlsx.
                SaveFileDialog sfd = new SaveFileDialog
                {
                    InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                    FileName = MainManager.CurrentUser.AccName + "的创意导出文件" + DateTime.Now.ToString("yyyyMMddHHmmss"),
                    DefaultExt = ".xlsx",
                    Filter = "Excel表格(.xlsx)|*.xlsx",
                    RestoreDirectory = true
                };
                // ShowDialog returns a nullable bool, so comparing with true treats both false and
                // null as a cancel.
                if (sfd.ShowDialog() == true)
                {
                    ExportSelectModel exportModel = new ExportSelectModel();
                    exportModel.FilePath = sfd.FileName;
                    exportModel.Key = key;
                    // Export sets NeedID to true, where Copy and Cut set it to false, and it
                    // carries the chosen file path in the model.
                    exportModel.NeedID = true;
                    exportModel.ReportFilter = new GridReportFilter();
                    exportModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    exportModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    exportModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                    ExportCommand.ExportTemplate(key, selectuuidlist, exportModel, EDataType.SeniorCss);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region 搜索
        /// <summary>
        /// 搜索内容改变
        /// </summary>
        private void Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // With no key, the change is ignored entirely, and oldSearchSelectIndex keeps its
                // earlier value.
                DBKey key = this.GetKey();
                if (key == null) return;
                if (CurAction.comboBox_Search.SelectedItem != null)
                {
                    var curItem = CurAction.comboBox_Search.SelectedItem as CommonControlItem;
                    // The unboxing cast needs Value to hold the enum. If Value holds another type,
                    // or the selected item is not a CommonControlItem, an exception is thrown and
                    // logged.
                    ETemplateSearch etype = (ETemplateSearch)(object)curItem.Value;
                    if (etype == ETemplateSearch.All)
                    {
                        // Picking All removes the SeniorCss template filter rather than setting
                        // one.
                        FilterManager.CloseTemplateSearch(EDataType.SeniorCss);
                    }
                    else if (etype == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached while SelectedIndex is reset. Otherwise the
                        // reset would re-enter this method with the old entry and apply that entry
                        // as a new search.
                        CurAction.comboBox_Search.SelectionChanged -= this.Search_SelectionChanged;
                        var search = new AdvancedSearchTool();
                        var isSet = search.SetNewAdvancedWindows(safDicProject, EDataType.SeniorCss);
                        CurAction.comboBox_Search.SelectedIndex = oldSearchSelectIndex;
                        CurAction.comboBox_Search.SelectionChanged += this.Search_SelectionChanged;

                        // When the advanced window sets nothing, the grid is not redisplayed and
                        // the stored index stays as it is.
                        if (!isSet) return;
                    }
                    else
                    {
                        // The tag comes from the enum value's attached data by default. An item
                        // that carries a saved search replaces it with that search's name and
                        // makes that search the selected one for SeniorCss.
                        string tag = etype.GetAttachBinderData();
                        if (curItem.AdSearch != null)
                        {
                            MAdSearch removeSearch;
                            // The old entry for SeniorCss is removed first, so that the add stores
                            // this item's search in its place.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorCss, out removeSearch);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorCss, curItem.AdSearch);
                            tag = curItem.AdSearch.Name;
                        }

                        FilterManager.SetTemplateSearch(EDataType.SeniorCss, etype, tag);
                    }

                    // Redisplays the view for this key so that the new filter takes effect.
                    if (key != null) MainManager.ToDisplayCenter(key);

                    // Records the current index as the one to go back to. After the advanced
                    // branch, this is the index that was just restored.
                    oldSearchSelectIndex = oldSelectIndex;
                }
            }
            catch (Exception exc)
            {
                LogHelper.Log.Print.Error(exc);
            }
        }

        /// <summary>
        /// Read fresh from the combo box on each access; it holds no value of its own.
        /// </summary>
        private int oldSelectIndex => this.CurAction.comboBox_Search.SelectedIndex;

        /// <summary>
        /// Shows the selected count and the total record count as plain numbers on the panel's
        /// RecordCount element.
        /// </summary>
        internal void UpdateCountTextBlock(int aSelectCount, int aRecordCount)
        {
            try
            {
                // Both setters run inside InvokeHelper.Invoke against the control at
                // DispatcherPriority.Normal, rather than directly on the calling thread.
                InvokeHelper.Invoke(this.CurAction, () =>
                {
                    this.CurAction.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    this.CurAction.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
    }
}
