/*
 * Connects the buttons and search combo of a SeniorAndroidMultiAction panel to commands for the
 * SeniorAndroidMulti data type. Each button handler calls an internal method that runs the same
 * checks in order: CheckManager.GeneralCheck, then any extra permission check, then a DBKey from
 * GetKey, then a uuid list from GetSelectedUuid, GetAllUuid or the clipboard model, and finally a
 * static command class. The three public delegates are the helper's only link to the grid, so the
 * owner must set them before any click or search change. The constructor, the internal methods and
 * the search handler each catch and log their own exceptions. The search handler keeps the last
 * combo index so it can undo an advanced-search pick.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.ActionPanel;
using Editor.Application.Operate.Advanced;
using Editor.Application.Search;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.Common.Export;
using Editor.Domain.Common.Filter;
using Editor.Domain.Common.Report;
using Editor.Domain.CommEnum;
using Privonex.Ads;
using Microsoft.Win32;
using Pro.Common;
using Pro.ExControls.Controls;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using StringResources = Editor.Domain.StringResources;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// 高级操作辅助类
    /// </summary>
    public class SeniorAndroidMultiActionHelper
    {
        /// <summary>
        /// 获取选择列表UUID委托方法
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 获取所有列表UUID委托方法
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// 获取列表DBkey委托方法
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// 高面板高级操作控件
        /// </summary>
        private SeniorAndroidMultiAction actionControl;

        /// <summary>
        /// 高级搜索窗口
        /// </summary>
        private TemplateSearchAdd adsWindow;

        /// <summary>
        /// 搜索栏当前选择索引
        /// </summary>
        private int selectIndex;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aControl">高面板高级操作控件</param>
        public SeniorAndroidMultiActionHelper(SeniorAndroidMultiAction aControl)
        {
            // The constructor only stores the control and wires events. Init has its own catch, so
            // this catch only sees an exception raised outside Init.
            try
            {
                // The control must be stored before Init runs, because Init reaches every button
                // and the combo through this field. With a null control, Init fails on its first
                // line and logs, and nothing gets wired.
                this.actionControl = aControl;

                // After this call, the helper can still do nothing useful until the owner assigns
                // GetKey, GetSelectedUuid and GetAllUuid.
                this.Init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化方法
        /// </summary>
        private void Init()
        {
            try
            {
                // Each button is bound to a thin handler that calls the matching internal method,
                // so code in the same assembly can run the same actions without a click. All
                // handlers are attached in sequence inside one try, so an exception at any step
                // leaves every later button and the search box without a handler, and the error is
                // only logged.
                this.actionControl.Button_Add.Click += this.Add_Click;
                this.actionControl.Button_Copy.Click += this.Copy_Click;
                this.actionControl.Button_Cut.Click += this.Cut_Click;
                this.actionControl.Button_Delete.Click += this.Delete_Click;
                this.actionControl.Button_DeleteReAdd.Click += this.DeleteReAdd_Click;
                this.actionControl.Button_Paste.Click += this.Paste_Click;
                this.actionControl.Button_BatchPaste.Click += this.BatchPaste_Click;
                this.actionControl.Button_Restore.Click += this.Restore_Click;
                this.actionControl.Button_Upload.Click += this.Upload_Click;
                this.actionControl.Button_URL.Click += this.URL_Click;
                this.actionControl.Button_WordEdit.Click += this.WordEdit_Click;
                this.actionControl.Button_Image.Click += this.Image_Click;
                this.actionControl.Button_Export.Click += this.Export_Click;

                // The combo items expose Text and Value. Value is read back as an ETemplateSearch
                // in the selection handler, so the items in the source must carry values of that
                // enum.
                this.actionControl.comboBox_Search.SelectedValuePath = "Value";
                // Each combo entry shows its Text, and the entries come from
                // CommonDataSource.SeniorAndroidMultiSearchSource.
                this.actionControl.comboBox_Search.DisplayMemberPath = "Text";
                this.actionControl.comboBox_Search.ItemsSource = CommonDataSource.SeniorAndroidMultiSearchSource;
                this.actionControl.comboBox_Search.SelectedItem = 0;
                // The selection handler is attached last, after the items and the initial
                // selection are set, so setting them does not fire a search change during wiring.
                this.actionControl.comboBox_Search.SelectionChanged += this.comboBox_Search_SelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 添加select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            // The click handlers add nothing of their own; all checks and error logging happen in
            // the method they call.
            this.Add();
        }

        /// <summary>
        /// 复制select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Copy_Click(object sender, RoutedEventArgs e)
        {
            this.Copy();
        }

        /// <summary>
        /// 剪切select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Cut_Click(object sender, RoutedEventArgs e)
        {
            this.Cut();
        }

        /// <summary>
        /// 删除select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Delete_Click(object sender, RoutedEventArgs e)
        {
            this.Delete();
        }

        /// <summary>
        /// 删除原创添加select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            this.DeleteReAdd();
        }

        /// <summary>
        /// 粘贴select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Paste_Click(object sender, RoutedEventArgs e)
        {
            this.Paste();
        }

        /// <summary>
        /// 批量粘贴select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            this.BatchPaste();
        }

        /// <summary>
        /// 还原select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Restore_Click(object sender, RoutedEventArgs e)
        {
            this.Restore();
        }

        /// <summary>
        /// 分流URL上传select
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Upload_Click(object sender, RoutedEventArgs e)
        {
            this.Upload();
        }

        /// <summary>
        /// 更改URL方法
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void URL_Click(object sender, RoutedEventArgs e)
        {
            this.URLEdit();
        }

        /// <summary>
        /// 词库替换方法
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void WordEdit_Click(object sender, RoutedEventArgs e)
        {
            this.WordEdit();
        }

        /// <summary>
        /// 图片编辑方法
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Image_Click(object sender, RoutedEventArgs e)
        {
            this.ImageEdit();
        }

        /// <summary>
        /// 导出方案方法
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void Export_Click(object sender, RoutedEventArgs e)
        {
            this.Export();
        }

        /// <summary>
        /// 添加select
        /// </summary>
        internal void Add()
        {
            try
            {
                // GeneralCheck runs first in every action, and when it returns false the action
                // stops with no further work.
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // The GetKey delegate is called without a null check, so an owner that never set
                // it causes an exception that the catch below logs. A null DBKey means no list is
                // available and ends the action.
                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                // Add needs no row selection. It passes the groups currently selected in the main
                // tree as the parents for the new items, whatever their count.
                List<long> parentsList = MainManager.GetTreeSelectGroupIndex();

                AddCommand.ShowSeniorAndroidMultiAdd(key, parentsList);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 批量粘贴select
        /// </summary>
        internal void BatchPaste()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                // The action only proceeds when CopyCutPasteHelper holds a model of the
                // SeniorAndroidMulti type with at least one index. An empty clipboard, content of
                // another data type, or an empty index list does nothing.
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null)
                {
                    if (model.DataType == EDataType.SeniorAndroidMulti && model.Indexs.Count > 0)
                    {
                        // Unlike Paste, this method does not take the target from the main tree.
                        // It shows a TreeSelector over groups, and the whole returned uuid list
                        // becomes the paste target.
                        TreeSelector tselector = new TreeSelector(key, EDataType.Group);

                        tselector.ShowDialog();

                        // Cancelling the selector returns before any paste. On OK,
                        // PasteBannerGroup receives the same clipboard model with every chosen
                        // group uuid.
                        if (!tselector.ReturnResult)
                        {
                            return;
                        }

                        List<long> targetUuids = tselector.ReturnUuids;

                        CopyCutPasteCommand.PasteBannerGroup(
                            key,
                            targetUuids,
                            model);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 分流URL上传select
        /// </summary>
        internal void Upload()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                // Upload and Export handle an empty or null selection differently from the other
                // actions: instead of SelectCheck, they ask whether to use every row. For example,
                // with nothing selected and Yes chosen, uuids becomes the list from GetAllUuid;
                // any other answer ends the action.
                List<long> uuids = this.GetSelectedUuid();
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(StringResources.SelectNone, StringResources.AllSelect, MessageBoxButton.YesNo))
                    {
                        // The list from GetAllUuid is passed on as returned, with no further check
                        // on its contents.
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                UploadCommand.UploadPlanNegativeLimitMap(key, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出select
        /// </summary>
        internal void Export()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // Export also requires the export permission, and this check runs before the key
                // is read or any dialog opens.
                if (!CheckManager.Permission_Export())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                // The selection follows the same rule as in Upload: if it is empty, the user is
                // asked whether to take all rows.
                List<long> uuids = this.GetSelectedUuid();
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(StringResources.SelectNone, StringResources.AllSelect, MessageBoxButton.YesNo))
                    {
                        uuids = this.GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                // The save dialog starts on the desktop. It suggests a name made of the current
                // account name, a localized marker and a timestamp in the pattern yyyyMMdd-HHmmss
                // (eight date digits, a dash, six time digits), so names sort by creation time.
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                saveFileDialog.FileName = MainManager.CurrentUser.AccName + StringResources.ExportSelected + DateTime.Now.ToString("yyyyMMdd-HHmmss");
                saveFileDialog.DefaultExt = ".cvs";
                saveFileDialog.Filter = "CVS file (.cvs)|*.cvs";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes, so choosing a folder here does not change the working directory.
                saveFileDialog.RestoreDirectory = true;

                // ShowDialog returns a nullable bool, and only an explicit true runs the export;
                // false or null does nothing.
                if (saveFileDialog.ShowDialog() == true)
                {
                    // The model carries the chosen file path and the key, and its NeedID is true,
                    // whereas Copy and Cut set it to false. ExportTemplate gets the model with the
                    // uuids and the SeniorAndroidMulti data type.
                    ExportSelectModel export = new ExportSelectModel();
                    export.FilePath = saveFileDialog.FileName;
                    export.Key = key;
                    export.NeedID = true;
                    // A new GridReportFilter is created and given only three values from the
                    // shared FilterManager.ReportFilter: the start date, the end date and the
                    // show-report flag. The shared instance itself is not handed over.
                    export.ReportFilter = new GridReportFilter();
                    export.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                    export.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                    export.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;

                    ExportCommand.ExportTemplate(key, uuids, export, EDataType.SeniorAndroidMulti);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除原创添加select
        /// </summary>
        internal void DeleteReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // DeleteReAdd also requires the delete-and-re-add permission. Unlike Delete, this
                // method shows no confirmation before calling the command.
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                // SelectCheck takes the place of the all-rows prompt used by Upload and Export.
                // When it returns false, the action stops without using the list.
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                DeleteCommand.DeleteSeniorAndroidMultiReAdd(key, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除select
        /// </summary>
        internal void Delete()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Only a Yes answer to the confirmation calls DeleteSeniorAndroidMulti; any other
                // result leaves the rows as they are.
                if (MessageBoxResult.Yes == MessageDialog.Show(Domain.StringResources.DeleteAsking, Domain.StringResources.DeleteAskingDetail, MessageBoxButton.YesNo))
                {
                    DeleteCommand.DeleteSeniorAndroidMulti(key, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制案例
        /// </summary>
        internal void Copy()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Permission_CopyCount receives the list by ref, so it can replace uuids. Whatever
                // list it leaves there is the one that gets copied.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                // Copy builds an export model with no file path, NeedID set to false and a new
                // filter holding the shared report dates and flag. CopyShape receives this model
                // together with the key and the uuids.
                ExportSelectModel export = new ExportSelectModel();
                export.Key = key;
                export.NeedID = false;
                export.ReportFilter = new GridReportFilter();
                export.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                export.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                export.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.CopyShape(key, uuids, export);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切select
        /// </summary>
        internal void Cut()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Cut runs the same checks, including the by-ref count check, and builds the same
                // export model as Copy. The only difference is that it calls CutBannerGroup
                // instead of CopyShape.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                ExportSelectModel export = new ExportSelectModel();
                export.Key = key;
                export.NeedID = false;
                export.ReportFilter = new GridReportFilter();
                export.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                export.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                export.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                // The export model is passed along with the uuids, so the clipboard entry created
                // by Cut is built from the same report filter values as a Copy.
                CopyCutPasteCommand.CutBannerGroup(key, uuids, export);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原select
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Restore asks for confirmation in the same way as Delete, and only a Yes calls
                // RestoreSeniorAndroidMulti.
                if (MessageBoxResult.Yes == MessageDialog.Show(Domain.StringResources.RestoreAsking, Domain.StringResources.RestoreAskingDetail, MessageBoxButton.YesNo))
                {
                    RestoreCommand.RestoreSeniorAndroidMulti(key, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴案例
        /// </summary>
        internal void Paste()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                // Paste applies the same clipboard test as BatchPaste: the model must be of the
                // SeniorAndroidMulti type and hold at least one index.
                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null)
                {
                    if (model.DataType == EDataType.SeniorAndroidMulti && model.Indexs.Count > 0)
                    {
                        // Both tree selections are read up front. The plan selection is only used
                        // when the group selection does not settle the target.
                        List<long> selectPlan = MainManager.GetTreeSelectPlanIndex();
                        List<long> selectGroup = MainManager.GetTreeSelectGroupIndex();

                        // When exactly one group is selected, it becomes the target with no
                        // dialog. With zero or several groups, a GroupSelector is shown, limited
                        // to the selected plan if exactly one plan is selected. For example, two
                        // selected groups and one selected plan open the selector for that plan.
                        if (selectGroup != null && selectGroup.Count == 1)
                        {
                            CopyCutPasteCommand.PasteBannerGroup(
                                key,
                                new List<long> { selectGroup[0] },
                                model);
                        }
                        else
                        {
                            GroupSelector gselector = null;
                            if (selectPlan != null && selectPlan.Count == 1)
                            {
                                gselector = new GroupSelector(key, selectPlan[0]);
                            }
                            else
                            {
                                gselector = new GroupSelector(key);
                            }

                            gselector.ShowDialog();

                            // Cancelling the selector leaves the clipboard unpasted. Paste always
                            // targets a single group, while BatchPaste can target several.
                            if (!gselector.ReturnResult)
                            {
                                return;
                            }

                            long targetUuid = gselector.ReturnGroupuuid;

                            CopyCutPasteCommand.PasteBannerGroup(
                                key,
                                new List<long> { targetUuid },
                                model);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 高级批量替换监听
        /// </summary>
        internal void WordEdit()
        {
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // The three advanced edit actions (word, URL and image) each require both the
                // AdvancedEdit and TemplateBatch permissions. Both are checked before the key and
                // the selection are read.
                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }

                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // The dialog object comes from GetInstance rather than from a new instance. Its
                // ReturnResult and ReturnData are read right after ToShowDialog returns.
                WordEdit wordEdit = Advanced.WordEdit.GetInstance();
                wordEdit.ToShowDialog(EDataType.SeniorAndroidMulti);
                if (!wordEdit.ReturnResult)
                {
                    return;
                }

                WordEditModel edit = wordEdit.ReturnData;
                // A confirmed dialog with null ReturnData ends the action without calling any
                // command.
                if (edit != null)
                {
                    // EditType picks the command, and EditModel is cast to the matching model
                    // class. A model of another class throws InvalidCastException, which the catch
                    // below logs. An EditType outside the four listed cases does nothing.
                    switch (edit.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.WordInsert_Mobl(key, uuids, (WordInsertEditModel)edit.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.WordReplace_Mobl(key, uuids, (WordReplaceEditModel)edit.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.WordCommon_Mobl(key, uuids, (WordCommonEditModel)edit.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.WordDelete_Mobl(key, uuids, (WordDeleteEditModel)edit.EditModel);
                            break;
                        default:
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
        /// 高级批量URL监听
        /// </summary>
        internal void URLEdit()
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

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // URLEdit follows the same pattern as WordEdit: it gets the shared dialog
                // instance, shows it for SeniorAndroidMulti, and reads the result after it
                // returns.
                URLEdit urlEdit = Advanced.URLEdit.GetInstance();
                urlEdit.ToShowDialog(EDataType.SeniorAndroidMulti);
                if (!urlEdit.ReturnResult)
                {
                    return;
                }

                URLEditModel edit = urlEdit.ReturnData;
                // Here the returned edit data goes to a single command as a whole, with no switch
                // over edit types.
                URLEditCommand.BSeniorAndroidMultiURLEdit(key, uuids, edit);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 高级批量Img监听
        /// </summary>
        internal void ImageEdit()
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

                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                List<long> uuids = this.GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                ImageEdit imageEdit = Advanced.ImageEdit.GetInstance();
                // Unlike the word and URL dialogs, the image dialog also receives the DBKey when
                // it is shown.
                imageEdit.ToShowDialog(EDataType.SeniorAndroidMulti, key);
                if (!imageEdit.ReturnResult)
                {
                    return;
                }

                ImageEditModel edit = imageEdit.ReturnData;
                ImageEditCommand.SeniorAndroidMultiImageEdit(key, uuids, edit);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索栏更改监听
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">附带属性</param>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null key stops the handler before anything changes, and in that case
                // selectIndex is not updated either.
                DBKey key = this.GetKey();
                if (key == null)
                {
                    return;
                }

                if (this.actionControl.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem item = this.actionControl.comboBox_Search.SelectedItem as CommonControlItem;

                    // The item's Value is cast directly to ETemplateSearch, which relies on the
                    // Value path set in Init. Three cases follow: All clears the template search,
                    // AdvancedSearch opens the advanced search tool, and any other value applies
                    // that search.
                    ETemplateSearch searchType = (ETemplateSearch)item.Value;
                    if (searchType == Domain.CommEnum.ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.SeniorAndroidMulti);
                    }
                    else if (searchType == Domain.CommEnum.ETemplateSearch.AdvancedSearch)
                    {
                        // The handler detaches itself before resetting SelectedIndex, so moving
                        // the combo back does not re-enter this method, and it re-attaches right
                        // after. For example, if selectIndex is 2 and the user picks
                        // AdvancedSearch, the tool runs and the combo returns to index 2 whatever
                        // the outcome.
                        this.actionControl.comboBox_Search.SelectionChanged -= this.comboBox_Search_SelectionChanged;

                        AdvancedSearchTool tool = new AdvancedSearchTool();
                        // adsWindow is passed by value, so SetNewAdvancedWindows cannot change
                        // which window this field refers to.
                        bool result = tool.SetNewAdvancedWindows(this.adsWindow, Domain.CommEnum.EDataType.SeniorAndroidMulti);
                        this.actionControl.comboBox_Search.SelectedIndex = this.selectIndex;
                        this.actionControl.comboBox_Search.SelectionChanged += this.comboBox_Search_SelectionChanged;
                        // A false result returns before the display refresh and before selectIndex
                        // is read again. The combo has already been put back to the old index at
                        // this point.
                        if (!result)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // The default search name comes from data attached to the enum value. If
                        // the item carries its own AdSearch, that search is stored for
                        // SeniorAndroidMulti in SelecedMadSearch and its Name is used instead.
                        string searchName = searchType.GetAttachBinderData() as string;
                        if (item.AdSearch != null)
                        {
                            MAdSearch outAdd;
                            // The remove runs first so that the add stores the new search rather
                            // than finding the key already present; the removed entry is
                            // discarded.
                            FilterManager.SelecedMadSearch.TryRemove(Domain.CommEnum.EDataType.SeniorAndroidMulti, out outAdd);
                            FilterManager.SelecedMadSearch.TryAdd(Domain.CommEnum.EDataType.SeniorAndroidMulti, item.AdSearch);
                            searchName = item.AdSearch.Name;
                        }

                        // SetTemplateSearch receives the data type, the chosen search type and the
                        // resolved name, which is either the attached default or the AdSearch
                        // name.
                        FilterManager.SetTemplateSearch(EDataType.SeniorAndroidMulti, searchType, searchName);
                    }

                    if (key != null)
                    {
                        // The display is refreshed for every case that reaches this line,
                        // including All and a successful advanced search.
                        MainManager.ToDisplayCenter(key);
                    }
                }

                // The index is recorded after each handled change so that the next AdvancedSearch
                // pick can restore it. If SelectedItem is null, the current index, which WPF
                // reports as -1 when nothing is selected, is stored.
                this.selectIndex = this.GetSelectIndex();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Reads the combo's current SelectedIndex, and it is the only source for the selectIndex
        /// field.
        /// </summary>
        private int GetSelectIndex()
        {
            return this.actionControl.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// 更新记录条数
        /// </summary>
        /// <param name="aSelectCount">选择数</param>
        /// <param name="aRecordCount">总记录数</param>
        internal void UpdateRecordCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                // Both counters are set inside one delegate that is passed to InvokeHelper.Invoke
                // together with the control. Each number is shown as its plain ToString text; for
                // example, 3 selected out of 120 shows "3" and "120".
                InvokeHelper.Invoke(this.actionControl, () =>
                {
                    this.actionControl.RecordCount.SelectedCountTextStr = aSelectCount.ToString();

                    this.actionControl.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
