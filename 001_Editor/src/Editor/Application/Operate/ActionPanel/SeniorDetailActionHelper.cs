/*
 * Connects the buttons and the search combo box of a SeniorDetailAction control to command calls
 * that act on senior-detail records. The constructor stores the control and subscribes every
 * handler. Each Click handler only forwards to an internal Execute method, and most of those
 * follow one pipeline: CheckManager gates, then the key from GetKey, then the ids from
 * GetSelectedUuid, then one static command call. Every Execute method catches and logs its own
 * exceptions, so a failure never reaches the UI. The owner must assign the three delegates before
 * any action runs; otherwise invoking one throws, the catch logs it, and the action simply does
 * nothing.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using log4net;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorDetailActionHelper
    {
        /// <summary>
        /// The wrapped control, assigned once in the constructor; every handler that reads the
        /// combo box or writes the record counters goes through this reference.
        /// </summary>
        private SeniorDetailAction SeniorDetailActionUI = null;
        /// <summary>
        /// Handed as the first argument to AdvancedSearchTool.SetNewAdvancedWindows whenever the
        /// advanced-search entry of the combo box is chosen.
        /// </summary>
        private TemplateSearchAdd TemplateSearchAdd = null;
        /// <summary>
        /// Combo box index of the last search choice that was actually applied. Picking the
        /// advanced-search entry resets the box to this index, and it is rewritten after each
        /// handled selection. It starts at 0, the first entry of the search source.
        /// </summary>
        private int oldSelectedIndex = 0;

        /// <summary>
        /// Supplied by the owner and returns the ids of the rows selected in the grid. Most actions
        /// pass its result to CheckManager.SelectCheck, while Export and Upload treat null or an
        /// empty list as a prompt to act on every row.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Supplied by the owner and returns every row id; only Export and Upload call it, and only
        /// after the user agrees to act on all rows.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Supplied by the owner and returns the key of the current site; every action, and the
        /// search switch, returns early when it yields null.
        /// </summary>
        public Func<DBKey> GetKey;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public SeniorDetailActionHelper(SeniorDetailAction aControl)
        {
            // Any exception thrown while wiring up is logged, and the helper is still constructed,
            // possibly with only the handlers attached before the failure.
            try
            {
                SeniorDetailActionUI = aControl;
                UIEvent();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// UI事件
        /// </summary>
        private void UIEvent()
        {
            try
            {
                // Each handler is attached exactly once per helper, so a second helper built on
                // the same control would run every action twice per click.
                SeniorDetailActionUI.Button_Add.Click += Button_Add_Click;
                SeniorDetailActionUI.Button_Copy.Click += Button_Copy_Click;
                SeniorDetailActionUI.Button_Cut.Click += Button_Cut_Click;
                SeniorDetailActionUI.Button_Delete.Click += Button_Delete_Click;
                SeniorDetailActionUI.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                SeniorDetailActionUI.Button_Paste.Click += Button_Paste_Click;
                SeniorDetailActionUI.Button_BatchPaste.Click += Button_BatchPaste_Click;
                SeniorDetailActionUI.Button_Restore.Click += Button_Restore_Click;
                SeniorDetailActionUI.Button_Upload.Click += Button_Upload_Click;
                SeniorDetailActionUI.Button_URL.Click += Button_URL_Click;
                SeniorDetailActionUI.Button_WordEdit.Click += Button_WordEdit_Click;
                SeniorDetailActionUI.Button_Image.Click += Button_ImageEdit_Click;
                SeniorDetailActionUI.Button_Export.Click += Button_Export_Click;

                // Items in the search source are bound by their Value and Text properties. The
                // selection handler reads Value back as an ETemplateSearch.
                SeniorDetailActionUI.comboBox_Search.SelectedValuePath = "Value";
                SeniorDetailActionUI.comboBox_Search.DisplayMemberPath = "Text";
                // The order of items in this shared source fixes the indexes that oldSelectedIndex
                // stores and restores.
                SeniorDetailActionUI.comboBox_Search.ItemsSource = CommonDataSource.SeniorDetailSearchSource;
                SeniorDetailActionUI.comboBox_Search.SelectedItem = 0;
                // Subscribed only after ItemsSource and the initial selection are set, so this
                // setup does not itself trigger a search switch.
                SeniorDetailActionUI.comboBox_Search.SelectionChanged += ComboBox_Search_SelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 页面事件
        /// <summary>
        /// Click handlers only forward; the work sits in internal Execute methods so that other
        /// code in the assembly can run the same action without a click.
        /// </summary>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            Button_Add_Execute();
        }

        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            Button_Copy_Execute();
        }

        private void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            Button_Cut_Execute();
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            Button_Delete_Execute();
        }

        private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            Button_DeleteReAdd_Execute();
        }

        private void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            Button_Paste_Execute();
        }

        private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            Button_BatchPaste_Execute();
        }

        /// <summary>
        /// Forwards to Restore, which has no Execute suffix but follows the same check, key,
        /// selection and confirmation steps as Delete.
        /// </summary>
        private void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            this.Restore();
        }

        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            Button_Upload_Execute();
        }

        private void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            Button_URL_Execute();
        }

        private void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            Button_WordEdit_Execute();
        }

        private void Button_ImageEdit_Click(object sender, RoutedEventArgs e)
        {
            Button_ImageEdit_Execute();
        }

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            Button_Export_Execute();
        }

        /// <summary>
        /// Forwards to the search switch, which unhooks and rehooks this very handler while it
        /// resets the combo box index.
        /// </summary>
        private void ComboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox_Search_SelectionChanged_Execute();
        }
        #endregion

        #region 页面函数实现
        /// <summary>
        /// 【添加关键词组】执行体
        /// </summary>
        internal void Button_Add_Execute()
        {
            // Adding depends on the groups selected in the tree, read through MainManager, rather
            // than on grid rows, so GetSelectedUuid is never called here.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                var vWebSiteIndexs = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorDetailAdd(vWebSiteKey, vWebSiteIndexs);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组克隆】执行体
        /// </summary>
        internal void Button_Copy_Execute()
        {
            try
            {
                // The general check comes first; if it fails, nothing after it runs, including the
                // GetKey delegate.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The list is passed by ref, so CopyByFeature receives whatever this check leaves
                // in uuids, which may differ from the original selection.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                // NeedID is false for copying. The report filter is a new GridReportFilter rather
                // than the shared FilterManager.ReportFilter, holding only its start date, end
                // date and report flag.
                ExportSelectModel selectModel = new ExportSelectModel();
                selectModel.Key = vWebSiteKey;
                selectModel.NeedID = false;
                selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CopyByFeature(vWebSiteKey, uuids, selectModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组剪切】执行体
        /// </summary>
        internal void Button_Cut_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Cut runs the same checks as Copy and builds an identical model; only the final
                // command differs, so changes to one should be mirrored in the other.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                // The same model as in Copy, with NeedID false and the three report filter values
                // taken from FilterManager.ReportFilter.
                ExportSelectModel selectModel = new ExportSelectModel();
                selectModel.Key = vWebSiteKey;
                selectModel.NeedID = false;
                selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CutByFeature(vWebSiteKey, uuids, selectModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组删除】执行体
        /// </summary>
        internal void Button_Delete_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The delete command runs only on Yes; any other dialog result leaves the data
                // untouched and returns without a message.
                if (MessageDialog.Show("您确定删除吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorDetail(vWebSiteKey, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组删除重新添加】执行体
        /// </summary>
        internal void Button_DeleteReAdd_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // The delete-and-re-add permission is checked before the key and the selection are
                // read. Unlike plain Delete, this action asks for no confirmation.
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                DeleteCommand.DeleteSeniorDetailReAdd(vWebSiteKey, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【还原】执行体
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Same confirmation pattern as Delete: only Yes runs the restore command.
                if (MessageDialog.Show("您确定还原吗？", "提示", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorDetail(vWebSiteKey, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组粘贴】执行体
        /// </summary>
        internal void Button_Paste_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                // Paste works from the model held by CopyCutPasteHelper, not from the grid
                // selection. It returns silently when nothing was copied, when the copied data is
                // of another type, or when it holds no indexes.
                var copyData = CopyCutPasteHelper.GetModel();
                if (copyData == null || copyData.DataType != EDataType.SeniorDetail || copyData.Indexs.Count <= 0)
                {
                    return;
                }

                // The plan selection is used only to choose where the group selector opens when no
                // single group is selected.
                var vWebSiteIndexs = MainManager.GetTreeSelectPlanIndex();
                var currentPlanGropupIndexs = MainManager.GetTreeSelectGroupIndex(); 
                // Exactly one group selected in the tree means a direct paste into that group.
                // With null, none, or two or more groups selected, the user picks a single target
                // group in a dialog instead.
                if (currentPlanGropupIndexs != null && currentPlanGropupIndexs.Count == 1)
                {
                    CopyCutPasteCommand.PasteByFeature(vWebSiteKey, new List<long>() { currentPlanGropupIndexs[0] }, copyData);
                }
                else
                {
                    GroupSelector selector = null;
                    // With exactly one plan selected, the selector opens on that plan; in every
                    // other case it receives 0.
                    if (vWebSiteIndexs != null && vWebSiteIndexs.Count == 1)
                    {
                        selector = new GroupSelector(vWebSiteKey, vWebSiteIndexs[0]);
                    }
                    else
                    {
                        selector = new GroupSelector(vWebSiteKey, 0);
                    }
                    selector.ShowDialog();
                    // A cancelled or unsuccessful selector returns without pasting anything.
                    if (!selector.ReturnResult)
                    {
                        return;
                    }

                    long groupuuid = selector.ReturnGroupuuid;
                    CopyCutPasteCommand.PasteByFeature(vWebSiteKey, new List<long>() { groupuuid }, copyData);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组批量粘贴】执行体
        /// </summary>
        internal void Button_BatchPaste_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                var copyData = CopyCutPasteHelper.GetModel();
                if (copyData == null || copyData.DataType != EDataType.SeniorDetail || copyData.Indexs.Count <= 0)
                {
                    return;
                }

                // Unlike Paste, the user may pick any number of groups in a tree of
                // EDataType.Group nodes, and one PasteByFeature call receives all the returned
                // ids.
                TreeSelector selector = new TreeSelector(vWebSiteKey, EDataType.Group);
                selector.ShowDialog();
                if (!selector.ReturnResult)
                {
                    return;
                }

                var uuids = selector.ReturnUuids;
                CopyCutPasteCommand.PasteByFeature(vWebSiteKey, uuids, copyData);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【批量修改URL】执行体
        /// </summary>
        internal void Button_URL_Execute()
        {
            try
            {
                // The URL, Word and Image batch edits share three gates in the same order:
                // general, advanced edit, then template batch. All three run before the key or the
                // selection is read, and the first one that fails ends the action.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The window is obtained through its static GetInstance rather than constructed
                // here; a false ReturnResult after the dialog closes means the user cancelled.
                Advanced.URLEdit window = Advanced.URLEdit.GetInstance();
                window.ToShowDialog(EDataType.SeniorDetail);
                if (!window.ReturnResult)
                {
                    return;
                }
                URLEditModel editModel = window.ReturnData;

                // The edit settings returned by the dialog are applied to every selected id in one
                // command call.
                URLEditCommand.BSeniorDetailURLEdit(vWebSiteKey, uuids, editModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【批量修改Word】执行体
        /// </summary>
        internal void Button_WordEdit_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Same GetInstance pattern as the URL editor, opened for EDataType.SeniorDetail.
                Advanced.WordEdit window = Advanced.WordEdit.GetInstance();
                window.ToShowDialog(EDataType.SeniorDetail);
                if (!window.ReturnResult)
                {
                    return;
                }
                WordEditModel editModel = window.ReturnData;

                // A null edit model leaves the data unchanged; the action ends quietly.
                if (editModel != null)
                {
                    // EditType chooses both the command and the cast applied to EditModel; for
                    // example, Replace calls ExactWordReplace with a WordReplaceEditModel. Any
                    // EditType outside these four cases does nothing.
                    switch (editModel.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.ExactWordInsert(vWebSiteKey, uuids, (WordInsertEditModel)editModel.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.ExactWordReplace(vWebSiteKey, uuids, (WordReplaceEditModel)editModel.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.ExactWordDelete(vWebSiteKey, uuids, (WordDeleteEditModel)editModel.EditModel);
                            break;
                        case EWordEditType.Common:
                            // Common edits go to DetailWordCommon, whose name differs from the
                            // Exact prefix of the other three commands.
                            WordEditCommand.DetailWordCommon(vWebSiteKey, uuids, (WordCommonEditModel)editModel.EditModel);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【批量修改Image】执行体
        /// </summary>
        internal void Button_ImageEdit_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                Advanced.ImageEdit window = Advanced.ImageEdit.GetInstance();
                // Unlike the URL and Word editors, the image editor also receives the site key
                // when it opens.
                window.ToShowDialog(EDataType.SeniorDetail, vWebSiteKey);
                if (!window.ReturnResult)
                {
                    return;
                }
                ImageEditModel editModel = window.ReturnData;

                ImageEditCommand.SeniorDetailImageEdit(vWebSiteKey, uuids, editModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组导出】执行体
        /// </summary>
        internal void Button_Export_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // Export adds its own permission gate after the general check.
                if (!CheckManager.Permission_Export())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                // Instead of SelectCheck, an empty or null selection offers to export every row;
                // answering No ends the action.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("尚未选择，是否导出所有？", "提示", MessageBoxButton.YesNo))
                    {
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                SaveFileDialog dialog = new SaveFileDialog();
                // The dialog opens on the desktop and proposes the account name, a fixed label and
                // a yyyyMMdd_hhmmss timestamp of the current time as the file name.
                dialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                dialog.FileName = MainManager.CurrentUser.AccName + "_关键词组_" + DateTime.Now.ToString("yyyyMMdd_hhmmss");
                dialog.DefaultExt = "*.csv";
                dialog.Filter = "csv文件 (*.csv)|*.csv";
                dialog.RestoreDirectory = true;
                var dialogResult = dialog.ShowDialog();
                // SaveFileDialog.ShowDialog returns a nullable bool; only true continues, while
                // false or null means the dialog was dismissed and nothing is written.
                if (dialogResult == true)
                {
                    // Unlike Copy and Cut, the export model carries the chosen file path and sets
                    // NeedID to true. The report filter values are copied the same way.
                    ExportSelectModel selectModel = new ExportSelectModel();
                    selectModel.FilePath = dialog.FileName;
                    selectModel.Key = vWebSiteKey;
                    selectModel.NeedID = true;
                    selectModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                    selectModel.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    selectModel.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    selectModel.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

                    // The shared template export is told the data type explicitly as SeniorDetail.
                    ExportCommand.ExportTemplate(vWebSiteKey, uuids, selectModel, EDataType.SeniorDetail);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 【关键词组上传】执行体
        /// </summary>
        internal void Button_Upload_Execute()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                // Same empty-selection handling as Export, but only the general check guards the
                // upload.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("尚未选择，是否上传全部？", "提示", MessageBoxButton.YesNo))
                    {
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                UploadCommand.UploadPromote(vWebSiteKey, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        /// <summary>
        /// 搜索切换事件
        /// </summary>
        private void ComboBox_Search_SelectionChanged_Execute()
        {
            try
            {
                // With no key, the selection change is ignored: the box keeps its new value, no
                // filter is set, and oldSelectedIndex is not updated.
                var vWebSiteKey = this.GetKey();
                if (vWebSiteKey == null)
                {
                    return;
                }

                if (SeniorDetailActionUI.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem controlItem = SeniorDetailActionUI.comboBox_Search.SelectedItem as CommonControlItem;
                    // The Value of the item is unboxed straight to ETemplateSearch, which relies
                    // on every entry of the search source holding that enum.
                    ETemplateSearch seachKey = (ETemplateSearch)controlItem.Value;
                    if (seachKey == ETemplateSearch.All)
                    {
                        // The All entry removes any template search for SeniorDetail before the
                        // view refresh below.
                        FilterManager.CloseTemplateSearch(EDataType.SeniorDetail);
                    }
                    else if (seachKey == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached before SelectedIndex is reset and reattached
                        // right after. Without this, resetting the index would raise
                        // SelectionChanged again and re-run this method for the previous entry.
                        SeniorDetailActionUI.comboBox_Search.SelectionChanged -= ComboBox_Search_SelectionChanged;

                        AdvancedSearchTool advancedSearch = new AdvancedSearchTool();
                        bool isSuccess = advancedSearch.SetNewAdvancedWindows(TemplateSearchAdd, EDataType.SeniorDetail);
                        // The box always returns to the previous entry, whether or not the
                        // advanced window succeeded, so the advanced-search entry never stays
                        // selected.
                        SeniorDetailActionUI.comboBox_Search.SelectedIndex = oldSelectedIndex;

                        SeniorDetailActionUI.comboBox_Search.SelectionChanged += ComboBox_Search_SelectionChanged;

                        // On failure the view is not refreshed. On success the flow falls through
                        // to the refresh, and since the box was reset, oldSelectedIndex keeps its
                        // old value.
                        if (!isSuccess)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // Other entries take their attached text from the enum extension. An item
                        // that carries a saved advanced search overrides that text with the search
                        // name.
                        string attachContent = seachKey.GetAttachBinderData();
                        if (controlItem.AdSearch != null)
                        {
                            MAdSearch adSearch;
                            // TryAdd does not replace an existing key, so any earlier saved search
                            // for SeniorDetail is removed first; together the two calls act as an
                            // overwrite.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorDetail, out adSearch);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorDetail, controlItem.AdSearch);
                            attachContent = controlItem.AdSearch.Name;
                        }

                        // The entry, with its attached text, becomes the active template search
                        // for SeniorDetail.
                        FilterManager.SetTemplateSearch(EDataType.SeniorDetail, seachKey, attachContent);
                    }

                    if (vWebSiteKey != null)
                    {
                        // Redisplays the centre view so that it reflects the filter just applied.
                        MainManager.ToDisplayCenter(vWebSiteKey);
                    }

                    // Records the applied index, read live from the combo box, for the next
                    // advanced-search reset.
                    oldSelectedIndex = SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        // 搜索下拉框索引值
        private int SelectedIndex
        {
            // Reads the live index from the combo box each time, so it reflects any reset done
            // earlier in the same handler.
            get
            {
                return SeniorDetailActionUI.comboBox_Search.SelectedIndex;
            }
        }
        #endregion

        #region 操作状态事件
        /// <summary>
        /// 修改表格选中状态
        /// </summary>
        internal void ChangeRecordCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                // Both counters are updated inside one InvokeHelper call, given the control and
                // DispatcherPriority.Normal. The values are shown as plain ToString text; for
                // example, 3 selected of 120 rows appear as "3" and "120".
                InvokeHelper.Invoke(SeniorDetailActionUI, () =>
                {
                    SeniorDetailActionUI.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    SeniorDetailActionUI.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
    }
}
