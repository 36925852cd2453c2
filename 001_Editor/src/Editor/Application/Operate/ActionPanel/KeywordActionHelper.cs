/*
 * Binds a keyword action panel's buttons and template-search combo box to handlers that check
 * state and then hand the work to command classes. Most actions follow the same gate sequence:
 * CheckManager.GeneralCheck, an optional permission check, the host's GetKey delegate, a selection
 * check, and then one command call. The host must assign GetKey, GetSelectedUuid and GetAllUuid
 * before any click, because handlers call them without a null check. SelectIndex holds the last
 * accepted combo index so it can be put back after an advanced search, and edataType is cleared by
 * the repeat-keyword handlers and read through ReturnEDataType. Each handler catches its
 * exceptions and logs them rather than letting them reach WPF.
 */
using Editor.Domain.Common;
using System;
using System.Windows;


using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using Pro.Common;

namespace Editor.Application.Operate.ActionPanel
{
    public class KeywordActionHelper
    {
        #region 变量定义
        /// <summary>
        /// The panel passed to the constructor; its buttons, combo box and RecordCount are the only
        /// UI this helper touches.
        /// </summary>
        KeywordAction control;
        /// <summary>
        /// Nullable data type exposed by ReturnEDataType; the repeat-keyword button and
        /// RunRepeatConfig both set it to null.
        /// </summary>
        Editor.Domain.CommEnum.EDataType? edataType;
        /// <summary>
        /// Handed unchanged to AdvancedSearchTool.SetNewAdvancedWindows when the advanced-search
        /// entry is chosen.
        /// </summary>
        Editor.Application.Search.TemplateSearchAdd TemplateSearchAdd;
        /// <summary>
        /// Combo index last accepted by the search handler. It starts at 0 and is written back to
        /// the combo after the advanced-search dialog, so the combo moves off that entry.
        /// </summary>
        int SelectIndex;
        #endregion

        #region 事件区域
        /// <summary>
        /// A null result makes every action and the search handler return without doing anything.
        /// </summary>
        public Func<DBKey> GetKey;//取得主Key
        /// <summary>
        /// Can yield null or an empty list. Export and Upload then offer to use GetAllUuid, and the
        /// other actions pass it to SelectCheck, which decides whether to go on.
        /// </summary>
        public Func<System.Collections.Generic.List<long>> GetSelectedUuid;//取得选中的Uuid
        /// <summary>
        /// Read only by Export and Upload, and only after the user agrees to act on everything.
        /// </summary>
        public Func<System.Collections.Generic.List<long>> GetAllUuid;//取得所有的指定Uuid
        #endregion

        #region 构造函数

        /// <summary>
        /// Wiring happens right away. If a subscription throws, the error is logged, and the
        /// handlers attached before the failure stay attached.
        /// </summary>
        public KeywordActionHelper(KeywordAction aControl)
        {
            try
            {
                control = aControl;
                InitLoaded();
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        #region InitLoaded
        /// <summary>
        /// Called only from the constructor. Calling it again would subscribe every handler a
        /// second time, so each click would run its action twice.
        /// </summary>
        private void InitLoaded()
        {
            try
            {
                //添加添加按钮事件
                control.Button_Add.Click += Button_Add_Click;

                //添加批量添加按钮事件
                control.Button_BatchAdd.Click += Button_BatchAdd_Click;

                //添加复制按钮事件
                control.Button_Copy.Click += Button_Copy_Click;

                //添加剪切按钮事件
                control.Button_Cut.Click += Button_Cut_Click;

                //添加删除按钮事件
                control.Button_Delete.Click += Button_Delete_Click;

                //添加删除重添按钮事件
                control.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;

                //添加导出到Excel按钮事件
                control.Button_Export.Click += Button_Export_Click;

                //添加粘贴按钮事件
                control.Button_Paste.Click += Button_Paste_Click;

                //添加批量粘贴按钮事件
                control.Button_BatchPaste.Click += Button_BatchPaste_Click;

                //添加价格按钮事件
                control.Button_Price.Click += Button_Price_Click;

                //添加还原按钮事件
                control.Button_Restore.Click += Button_Restore_Click;

                //添加上传按钮事件
                control.Button_Upload.Click += Button_Upload_Click;

                //添加URL替换按钮事件
                control.Button_URL.Click += Button_URL_Click;

                //添加词编辑按钮事件
                control.Button_WordEdit.Click += Button_WordEdit_Click;

                // These two buttons work on the template search directly, so they skip the shared
                // gate sequence.
                control.Button_RepeatKeyword.Click += Button_RepeatKeyword_Click;

                control.Button_Config.Click += Button_Config_Click;

                //模板搜索绑定
                control.comboBox_Search.SelectedValuePath = "Value";
                // Items in KeywordSearchSource must expose Value and Text; the search handler
                // later casts each selected item to CommonControlItem and Value to
                // ETemplateSearch.
                control.comboBox_Search.DisplayMemberPath = "Text";
                control.comboBox_Search.ItemsSource = Editor.Domain.Common.CommonDataSource.KeywordSearchSource;
                control.comboBox_Search.SelectedItem = 0;
                // The handler is attached after ItemsSource and SelectedItem are set, so selection
                // changes made during setup never reach it.
                control.comboBox_Search.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
        #region Event

        /// <summary>
        /// 添加按钮事件
        /// </summary>
        private void Button_Add_Click(object a, System.Windows.RoutedEventArgs b)
        {
            // Each click handler ignores sender and arguments and calls the matching internal
            // action, which does its own checks and logging.
            AddAction();
        }
        /// <summary>
        /// 批量添加按钮事件
        /// </summary>
        private void Button_BatchAdd_Click(object a, System.Windows.RoutedEventArgs b)
        {
            BatchAdd();
        }
        /// <summary>
        /// 批量粘贴按钮事件
        /// </summary>
        private void Button_BatchPaste_Click(object a, System.Windows.RoutedEventArgs b)
        {
            BatchPaste();
        }
        /// <summary>
        /// 复制按钮事件
        /// </summary>
        private void Button_Copy_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Copy();
        }
        /// <summary>
        /// 剪切按钮事件
        /// </summary>
        private void Button_Cut_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Cut();
        }
        /// <summary>
        /// 删除按钮事件
        /// </summary>
        private void Button_Delete_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Delete();
        }
        /// <summary>
        /// 删除重添按钮事件
        /// </summary>
        private void Button_DeleteReAdd_Click(object a, System.Windows.RoutedEventArgs b)
        {
            DeleteReAdd();
        }
        /// <summary>
        /// 导出按钮事件
        /// </summary>
        private void Button_Export_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Export();
        }
        /// <summary>
        /// 粘贴按钮事件
        /// </summary>
        private void Button_Paste_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Pasted();
        }
        /// <summary>
        /// 价格按钮事件
        /// </summary>
        private void Button_Price_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Price();
        }
        /// <summary>
        /// 还原按钮事件
        /// </summary>
        private void Button_Restore_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Restore();
        }
        /// <summary>
        /// 上传按钮事件
        /// </summary>
        private void Button_Upload_Click(object a, System.Windows.RoutedEventArgs b)
        {
            Upload();
        }
        /// <summary>
        /// URL按钮
        /// </summary>
        private void Button_URL_Click(object a, System.Windows.RoutedEventArgs b)
        {
            ReplaceURL();
        }
        /// <summary>
        /// WordEdit按钮
        /// </summary>
        private void Button_WordEdit_Click(object a, System.Windows.RoutedEventArgs b)
        {
            WordEdit();
        }

        #region 操作

        /// <summary>
        /// 添加
        /// </summary>
        internal void AddAction()
        {
            try
            {
                // A false result ends the action quietly here. Any message to the user has to come
                // from CheckManager.
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                // Add needs no selected keywords. It passes the groups selected in the tree as
                // they are, which may be none or several, to the add dialog.
                System.Collections.Generic.List<long> GroupIndex = Editor.Application.Manager.MainManager.GetTreeSelectGroupIndex();
                Editor.Application.Command.AddCommand.ShowKeywordAdd(Key, GroupIndex, false);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量添加
        /// </summary>
        internal void BatchAdd()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                // The permission is checked before GetKey is called, so a user without batch-edit
                // rights never triggers the host's key lookup.
                if (!Editor.Application.Manager.CheckManager.Permission_BatchEdit(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                // Only the key is passed; the current grid selection plays no part in batch add.
                Editor.Application.Command.BatchCommand.ShowVideoBatch(Key);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 批量粘贴
        /// </summary>
        internal void BatchPaste()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                Editor.Domain.Common.CopyCutPasteModel Model = Editor.Domain.Common.CopyCutPasteHelper.GetModel();
                // All three conditions must hold: a clipboard model exists, it holds keywords, and
                // it has at least one index. Otherwise nothing happens. The null test comes first
                // so DataType is never read on a null model.
                if (Model != null && Model.DataType == Editor.Domain.CommEnum.EDataType.Keyword && Model.Indexs.Count > 0)
                {
                    // Unlike a plain paste, batch paste always asks for targets in a tree dialog.
                    // It can return several uuids, and the same clipboard content is pasted into
                    // each one.
                    Editor.Application.Selector.TreeSelector Selector = new Editor.Application.Selector.TreeSelector(Key, Editor.Domain.CommEnum.EDataType.Keyword);
                    Selector.ShowDialog();
                    // Cancelling the selector ends the action before anything is pasted.
                    if (!Selector.ReturnResult)
                        return;
                    System.Collections.Generic.List<long> Uuids = Selector.ReturnUuids;
                    Editor.Application.Command.CopyCutPasteCommand.KeywordPaste(Key, Uuids, Model);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        internal void Copy()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                // SelectCheck decides whether the selection (possibly null or empty) is enough to
                // continue.
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;
                // Uuids is passed by ref, so Permission_CopyCount can replace the list. The copy
                // then acts on whatever list it leaves behind.
                if (!Editor.Application.Manager.CheckManager.Permission_CopyCount(ref Uuids, null, true))
                    return;

                // NeedID is false for copy and cut and true for export; the command receives this
                // flag in the model.
                Editor.Domain.Common.Export.ExportSelectModel SelectModel = new Editor.Domain.Common.Export.ExportSelectModel();
                SelectModel.Key = Key;
                SelectModel.NeedID = false;
                SelectModel.ReportFilter = new Editor.Domain.Common.Report.GridReportFilter();
                // The report date range and IsShowReport flag are read from FilterManager's global
                // filter at the moment of the copy.
                SelectModel.ReportFilter.StartDate = Editor.Application.Manager.FilterManager.ReportFilter.StartDate;
                SelectModel.ReportFilter.EndDate = Editor.Application.Manager.FilterManager.ReportFilter.EndDate;
                SelectModel.ReportFilter.IsShowReport = Editor.Application.Manager.FilterManager.ReportFilter.IsShowReport;
                Editor.Application.Command.CopyCutPasteCommand.KeywordCopy(Key, Uuids, SelectModel);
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
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;
                if (!Editor.Application.Manager.CheckManager.Permission_CopyCount(ref Uuids, null, true))
                    return;

                // Cut builds the same model and runs the same checks as Copy; only the final
                // command call is different.
                Editor.Domain.Common.Export.ExportSelectModel SelectModel = new Editor.Domain.Common.Export.ExportSelectModel();
                SelectModel.Key = Key;
                SelectModel.NeedID = false;
                SelectModel.ReportFilter = new Editor.Domain.Common.Report.GridReportFilter();
                SelectModel.ReportFilter.StartDate = Editor.Application.Manager.FilterManager.ReportFilter.StartDate;
                SelectModel.ReportFilter.EndDate = Editor.Application.Manager.FilterManager.ReportFilter.EndDate;
                SelectModel.ReportFilter.IsShowReport = Editor.Application.Manager.FilterManager.ReportFilter.IsShowReport;
                Editor.Application.Command.CopyCutPasteCommand.KeywordCut(Key, Uuids, SelectModel);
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
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                // Deletion goes ahead only on an explicit Yes; No or closing the dialog leaves the
                // keywords untouched.
                if (Pro.ExControls.Windows.MessageDialog.Show("确定要删除选中的关键词吗？", "提示", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    Editor.Application.Command.DeleteCommand.DeleteKeyword(Key, Uuids);
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 删除重添
        /// </summary>
        internal void DeleteReAdd()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                // Delete-and-re-add checks its own permission and, unlike Delete, asks for no
                // confirmation before calling the command.
                if (!Editor.Application.Manager.CheckManager.Permission_DeleteAdd(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                Editor.Application.Command.DeleteCommand.DeleteKeywordReAdd(Key, Uuids);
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
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                if (!Editor.Application.Manager.CheckManager.Permission_Export(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                // An empty or missing selection is not rejected. The user is asked whether to
                // export everything: Yes replaces the list with GetAllUuid, and No ends the
                // export.
                if (Uuids == null || Uuids.Count == 0)
                {
                    if (System.Windows.MessageBoxResult.Yes == Pro.ExControls.Windows.MessageDialog.Show("未选择数据，是否导出全部？", "提示", System.Windows.MessageBoxButton.YesNo))
                        Uuids = GetAllUuid();
                    else
                        return;
                }

                Microsoft.Win32.SaveFileDialog SaveDialog = new Microsoft.Win32.SaveFileDialog();
                SaveDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The default name is the current account name, an underscore, and a 14-digit
                // local timestamp running from year to second, so two exports a second apart get
                // different names.
                SaveDialog.FileName = Editor.Application.Manager.MainManager.CurrentUser.AccName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                SaveDialog.DefaultExt = ".xlsx";
                SaveDialog.Filter = "Excel|*.xlsx";
                SaveDialog.RestoreDirectory = true;
                // ShowDialog returns a nullable bool. Comparing with true treats both false and
                // null as a cancel.
                if (SaveDialog.ShowDialog() == true)
                {
                    Editor.Domain.Common.Export.ExportSelectModel SelectModel = new Editor.Domain.Common.Export.ExportSelectModel();
                    SelectModel.FilePath = SaveDialog.FileName;
                    SelectModel.Key = Key;
                    // Export asks for IDs to be included, where copy and cut do not; the file path
                    // from the dialog goes along in the same model.
                    SelectModel.NeedID = true;
                    SelectModel.ReportFilter = new Editor.Domain.Common.Report.GridReportFilter();
                    SelectModel.ReportFilter.StartDate = Editor.Application.Manager.FilterManager.ReportFilter.StartDate;
                    SelectModel.ReportFilter.EndDate = Editor.Application.Manager.FilterManager.ReportFilter.EndDate;
                    SelectModel.ReportFilter.IsShowReport = Editor.Application.Manager.FilterManager.ReportFilter.IsShowReport;
                    Editor.Application.Command.ExportCommand.ExportKeywords(Key, Uuids, SelectModel);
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
        internal void Pasted()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                Editor.Domain.Common.CopyCutPasteModel Model = Editor.Domain.Common.CopyCutPasteHelper.GetModel();
                // Paste uses the same clipboard test as batch paste, but it always pastes into
                // exactly one group.
                if (Model != null && Model.DataType == Editor.Domain.CommEnum.EDataType.Keyword && Model.Indexs.Count > 0)
                {
                    System.Collections.Generic.List<long> PlanIndex = Editor.Application.Manager.MainManager.GetTreeSelectPlanIndex();
                    System.Collections.Generic.List<long> GroupIndex = Editor.Application.Manager.MainManager.GetTreeSelectGroupIndex();
                    // With exactly one group selected in the tree, the paste goes straight into it
                    // with no dialog. Zero or several selected groups open the group selector
                    // instead.
                    if (GroupIndex != null && GroupIndex.Count == 1)
                    {
                        Editor.Application.Command.CopyCutPasteCommand.KeywordPaste(Key, new System.Collections.Generic.List<long>() { GroupIndex[0] }, Model);
                    }
                    else
                    {
                        Editor.Application.Selector.GroupSelector Selector = null;
                        // The selector is limited to the selected plan only when exactly one plan
                        // is selected. Otherwise it gets 0L. For example, with two groups and one
                        // plan selected, it opens scoped to that plan.
                        if (PlanIndex != null && PlanIndex.Count == 1)
                            Selector = new Editor.Application.Selector.GroupSelector(Key, PlanIndex[0]);
                        else
                            Selector = new Editor.Application.Selector.GroupSelector(Key, 0L);
                        Selector.ShowDialog();
                        // Cancelling the group selector ends the paste before anything is written.
                        if (!Selector.ReturnResult)
                            return;
                        long GroupUuid = Selector.ReturnGroupuuid;
                        Editor.Application.Command.CopyCutPasteCommand.KeywordPaste(Key, new System.Collections.Generic.List<long>() { GroupUuid }, Model);
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 价格
        /// </summary>
        internal void Price()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                // The advanced-edit permission also guards URL replacement and word editing.
                if (!Editor.Application.Manager.CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                // The dialog is obtained through GetInstance, and its result is read after
                // ToShowDialog returns. A false ReturnResult means the user cancelled, so no price
                // change is sent.
                Editor.Application.Operate.Advanced.PriceEdit Edit = Editor.Application.Operate.Advanced.PriceEdit.GetInstance();
                Edit.ToShowDialog();
                if (!Edit.ReturnResult)
                    return;
                Editor.Domain.Common.PriceEditModel Data = Edit.ReturnData;
                Editor.Application.Command.PriceEditCommand.EditPriceKeyword(Key, Uuids, Data);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                if (Pro.ExControls.Windows.MessageDialog.Show("确定要还原选中的关键词吗？", "提示", System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                {
                    // Restore needs an explicit Yes, like Delete, before the command runs.
                    Editor.Application.Command.RestoreCommand.RestoreKeyword(Key, Uuids);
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
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                // Upload uses the same fallback as Export: with nothing selected, Yes uploads
                // every uuid from GetAllUuid and No ends the action.
                if (Uuids == null || Uuids.Count == 0)
                {
                    if (System.Windows.MessageBoxResult.Yes == Pro.ExControls.Windows.MessageDialog.Show("未选择数据，是否上传全部？", "提示", System.Windows.MessageBoxButton.YesNo))
                        Uuids = GetAllUuid();
                    else
                        return;
                }
                // The final uuid list, whether selected or all, goes to UploadCreative together
                // with the key.
                Editor.Application.Command.UploadCommand.UploadCreative(Key, Uuids);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// URL替换
        /// </summary>
        internal void ReplaceURL()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                if (!Editor.Application.Manager.CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                Editor.Application.Operate.Advanced.URLEdit Edit = Editor.Application.Operate.Advanced.URLEdit.GetInstance();
                // The dialog is opened for the Keyword data type, and its result model is passed
                // unchanged to KeywordURLEdit.
                Edit.ToShowDialog(Editor.Domain.CommEnum.EDataType.Keyword);
                if (!Edit.ReturnResult)
                    return;
                Editor.Domain.Common.URLEditModel Data = Edit.ReturnData;
                Editor.Application.Command.URLEditCommand.KeywordURLEdit(Key, Uuids, Data);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 词编辑
        /// </summary>
        internal void WordEdit()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck())
                    return;
                if (!Editor.Application.Manager.CheckManager.Permission_AdvancedEdit(null, true))
                    return;
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                System.Collections.Generic.List<long> Uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(Uuids))
                    return;

                Editor.Application.Operate.Advanced.WordEdit Edit = Editor.Application.Operate.Advanced.WordEdit.GetInstance();
                Edit.ToShowDialog(Editor.Domain.CommEnum.EDataType.Keyword);
                if (!Edit.ReturnResult)
                    return;
                Editor.Domain.Common.WordEditModel Data = Edit.ReturnData;
                // A confirmed dialog can still return null data; in that case no command runs.
                if (Data != null)
                {
                    // EditModel is cast to the concrete model that matches EditType. A model that
                    // does not match its type throws InvalidCastException, which is caught and
                    // logged below. EditType values not listed here fall through and change
                    // nothing.
                    switch (Data.EditType)
                    {
                        case Editor.Domain.CommEnum.EWordEditType.Insert:
                            Editor.Application.Command.WordEditCommand.WordKeywordInsert(Key, Uuids, (Editor.Domain.Common.WordInsertEditModel)Data.EditModel);
                            break;
                        case Editor.Domain.CommEnum.EWordEditType.Replace:
                            Editor.Application.Command.WordEditCommand.WordKeywordReplace(Key, Uuids, (Editor.Domain.Common.WordReplaceEditModel)Data.EditModel);
                            break;
                        case Editor.Domain.CommEnum.EWordEditType.Delete:
                            Editor.Application.Command.WordEditCommand.WordKeywordDelete(Key, Uuids, (Editor.Domain.Common.WordDeleteEditModel)Data.EditModel);
                            break;
                        case Editor.Domain.CommEnum.EWordEditType.Common:
                            Editor.Application.Command.WordEditCommand.WordKeywordCommon(Key, Uuids, (Editor.Domain.Common.WordCommonEditModel)Data.EditModel);
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        #endregion

        /// <summary>
        /// 模板搜索事件
        /// </summary>
        private void comboBox_Search_SelectionChanged(object a, System.Windows.Controls.SelectionChangedEventArgs b)
        {
            try
            {
                // With no key, the selection change is ignored entirely, and SelectIndex keeps its
                // old value.
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                if (control.comboBox_Search.SelectedItem != null)
                {
                    Editor.Domain.Common.CommonControlItem selectItem = control.comboBox_Search.SelectedItem as Editor.Domain.Common.CommonControlItem;
                    Editor.Domain.CommEnum.ETemplateSearch _ETemplateSearch = (Editor.Domain.CommEnum.ETemplateSearch)selectItem.Value;

                    if (_ETemplateSearch == Editor.Domain.CommEnum.ETemplateSearch.All)
                    {
                        // Choosing All switches the template search for keywords off.
                        Editor.Application.Manager.FilterManager.CloseTemplateSearch(Editor.Domain.CommEnum.EDataType.Keyword);
                    }
                    else if (_ETemplateSearch == Editor.Domain.CommEnum.ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached before SelectedIndex is restored, so putting the
                        // old index back does not run this handler again. It is attached again
                        // right after.
                        control.comboBox_Search.SelectionChanged -= new System.Windows.Controls.SelectionChangedEventHandler(comboBox_Search_SelectionChanged);

                        Editor.Application.Search.AdvancedSearchTool AdvancedSearchTool = new Search.AdvancedSearchTool();
                        bool IsReast = AdvancedSearchTool.SetNewAdvancedWindows(TemplateSearchAdd, Editor.Domain.CommEnum.EDataType.Keyword);

                        // The combo returns to the previous entry, so the advanced-search item
                        // never stays selected.
                        control.comboBox_Search.SelectedIndex = SelectIndex;
                        control.comboBox_Search.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
                        // If the advanced-search dialog reports no change, the display is not
                        // refreshed and SelectIndex stays as it was.
                        if (!IsReast) return;
                    }
                    else
                    {
                        // The field name comes from the enum's attached data. It is replaced by
                        // the saved search's name when the selected item carries one.
                        string FieldName = _ETemplateSearch.GetAttachBinderData();
                        if (selectItem.AdSearch != null)
                        {
                            Editor.Domain.Common.Filter.MAdSearch OutData;
                            // The keyword entry is removed and then added, because TryAdd alone
                            // does not overwrite a key that is already present. This way the newly
                            // chosen saved search replaces the old one.
                            Editor.Application.Manager.FilterManager.SelecedMadSearch.TryRemove(Editor.Domain.CommEnum.EDataType.Keyword, out OutData);
                            Editor.Application.Manager.FilterManager.SelecedMadSearch.TryAdd(Editor.Domain.CommEnum.EDataType.Keyword, selectItem.AdSearch);
                            FieldName = selectItem.AdSearch.Name;
                        }
                        // Both the built-in searches and the saved advanced searches end in this
                        // one SetTemplateSearch call for keywords.
                        Editor.Application.Manager.FilterManager.SetTemplateSearch(Editor.Domain.CommEnum.EDataType.Keyword, _ETemplateSearch, FieldName);
                    }
                    // The display is refreshed for the key after the filter has changed.
                    if (Key != null)
                        Editor.Application.Manager.MainManager.ToDisplayCenter(Key);

                    // The newly accepted index is saved, so a later advanced-search pick can
                    // return the combo to it.
                    SelectIndex =GetKeyWordSearchSelectedIndex();
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        private int GetKeyWordSearchSelectedIndex()
        {
            return control.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// 重复关键词
        /// </summary>
        private void Button_RepeatKeyword_Click(object a, System.Windows.RoutedEventArgs b)
        {
            try
            {
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                // The repeated-keyword search is applied without changing the combo box, so the
                // combo may still show an earlier choice.
                string FieldName = Editor.Domain.CommEnum.ETemplateSearch.重复关键词.GetAttachBinderData();

                Editor.Application.Manager.FilterManager.SetTemplateSearch(Editor.Domain.CommEnum.EDataType.Keyword, Editor.Domain.CommEnum.ETemplateSearch.重复关键词, FieldName);
                // Any stored data type is cleared here, so ReturnEDataType gives null after this
                // button.
                if (edataType != null)
                    edataType = null;
                if (Key != null)
                    Editor.Application.Manager.MainManager.ToDisplayCenter(Key);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// 重复关键词设置按钮
        /// </summary>
        private void Button_Config_Click(object a, System.Windows.RoutedEventArgs b)
        {

           // The config click runs only the dialog routine, which has its own key check and error
           // handling.
           RunRepeatConfig();
        }

        private void RunRepeatConfig()
        {
            try
            {
                // A null key stops the dialog from opening.
                DBKey Key = GetKey();
                if (Key == null)
                    return;

                edataType = null;
                // The modal dialog is created and shown inside InvokeHelper.Invoke against the
                // control. It is owned by and centred on the application's main window.
                InvokeHelper.Invoke(control ,()=> {
                    Editor.Application.Operate.Advanced.RepeatKeywordConfig RepeatKeyword = new Advanced.RepeatKeywordConfig(Key);
                    RepeatKeyword.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;
                    RepeatKeyword.Owner = System.Windows.Application.Current.MainWindow;
                    RepeatKeyword.ShowDialog();
                });
               
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
        #endregion
        /// <summary>
        /// Returns the stored data type, which is null after either repeat-keyword handler has run.
        /// </summary>
        public Domain.CommEnum.EDataType? ReturnEDataType()
        {
            return edataType;
        }

        /// <summary>
        /// count1 goes to the selected-count text and count2 to the record-count text. For example,
        /// (3, 120) shows "3" and "120". The assignment runs inside InvokeHelper.Invoke against the
        /// control, the same way the config dialog is opened.
        /// </summary>
        internal void UpdateSelectedCount(int count1, int count2)
        {
            try
            {
                InvokeHelper.Invoke(control, () =>
                {
                    control.RecordCount.SelectedCountTextStr = count1.ToString();
                    control.RecordCount.RecordCountTextStr = count2.ToString();
                });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
          
        }
    }
}
