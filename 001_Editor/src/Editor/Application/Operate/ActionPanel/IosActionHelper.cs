/*
 * Connects the iOS grid toolbar's buttons and its saved-search combo box to the editor's command
 * classes. Each click handler forwards to an internal action method. That method passes
 * CheckManager gates, reads the database key and uuid lists through delegates the grid supplies,
 * may show a confirmation or editing dialog, and then hands the result to a static command class.
 * The search combo switches the iOS template filter in FilterManager, refreshes the centre view
 * and remembers the last handled index. Exceptions in the actions, the search handler and
 * SetSelectedCount are logged rather than passed to the caller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Report;
using System.Windows.Threading;
using Editor.Domain.Common.Filter;
using Editor.Application.Search;
using Editor.Domain.Common.Export;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Toolbar helper for the iOS grid. It wires the action buttons and the saved-search combo,
    /// and runs every action as general check, then key, then selection and permission checks, then
    /// a dialog, then the command. The grid owner must assign GetKey, GetSelectedUuid and
    /// GetAllUuid before any button is clicked, since each action invokes them without a null
    /// check.
    /// </summary>
    public class IosActionHelper
    {
        #region  变量
        /// <summary>
        /// Supplies the uuids of the grid rows the user has selected. Each selection-based action
        /// and Upload read it. Copy and Cut pass the result by ref to Permission_CopyCount, so the
        /// list they send on may be one that check put in its place.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Only Upload reads this, and only when nothing is selected and the user answers Yes to
        /// acting on all rows.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Returns the database key that every action and the search handler need. A null result
        /// makes the caller return without a message.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// The toolbar control whose buttons, search combo and record counter this helper drives.
        /// It is set once in the constructor, before init subscribes to its events.
        /// </summary>
        private IosAction control = null;
        private TemplateSearchAdd spSearchAdd = null;
        /// <summary>
        /// Combo index of the last handled search selection, starting at 0. After the
        /// advanced-search entry is picked, the combo is set back to this index so it does not stay
        /// on that entry.
        /// </summary>
        private int selectIndex = 0;
        #endregion

        public IosActionHelper(IosAction aControl)
        {
            // Stores the control and wires its events at once. Errors are logged here, so a failed
            // setup leaves a constructed helper rather than an exception for the caller.
            try
            {
                control = aControl;
                init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void init()
        {
            // Subscribes each button's Click to its handler and binds the search combo. Calling
            // this a second time would subscribe again, and each click would then run its action
            // twice. SelectionChanged is attached only after ItemsSource and the initial selection
            // are set, so filling the combo does not reach the handler.
            try
            {
                control.Button_Add.Click += new RoutedEventHandler(Button_Add_OnClick);
                control.Button_Copy.Click += new RoutedEventHandler(Button_Copy_OnClick);
                control.Button_Cut.Click += new RoutedEventHandler(Button_Cut_OnClick);
                control.Button_Delete.Click += new RoutedEventHandler(Button_Delete_OnClick);
                control.Button_DeleteReAdd.Click += new RoutedEventHandler(Button_DELReAdd_OnClick);
                control.Button_Paste.Click += new RoutedEventHandler(Button_Paste_OnClick);
                control.Button_BatchPaste.Click += new RoutedEventHandler(Button_BatchPaste_OnClick);                
                control.Button_Restore.Click += new RoutedEventHandler(Button_Restore_OnClick);
                control.Button_Upload.Click += new RoutedEventHandler(Button_Upload_OnClick);
                control.Button_URL.Click += new RoutedEventHandler(Button_URL_OnClick);
                control.Button_WordEdit.Click += new RoutedEventHandler(Button_WordEdit_OnClick);
                control.Button_Image.Click += new RoutedEventHandler(Button_Image_OnClick);

                // Items are read as CommonControlItem, with Value holding an ETemplateSearch and
                // Text the display text.
                this.control.comboBox_Search.SelectedValuePath = "Value";
                this.control.comboBox_Search.DisplayMemberPath = "Text";
                this.control.comboBox_Search.ItemsSource = CommonDataSource.IosSearchSource;
                this.control.comboBox_Search.SelectedItem = 0;
                this.control.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 按钮
        /// <summary>
        /// 新建
        /// </summary>
        private void Button_Add_OnClick(object sender, RoutedEventArgs e)
        {
            Add();
        }
        /// <summary>
        /// 复制
        /// </summary>
        private void Button_Copy_OnClick(object sender, RoutedEventArgs e)
        {
            Copy();
        }
        /// <summary>
        /// 剪切
        /// </summary>
        private void Button_Cut_OnClick(object sender, RoutedEventArgs e)
        {
            Cut();
        }
        /// <summary>
        /// 删除
        /// </summary>
        private void Button_Delete_OnClick(object sender, RoutedEventArgs e)
        {
            Delete();
        }
        /// <summary>
        /// 删除并放入回收站
        /// </summary>
        private void Button_DELReAdd_OnClick(object sender, RoutedEventArgs e)
        {
            DeleteAdd();
        }
        /// <summary>
        /// 粘贴
        /// </summary>
        private void Button_Paste_OnClick(object sender, RoutedEventArgs e)
        {
            Paste();
        }
        /// <summary>
        /// 批量粘贴
        /// </summary>
        private void Button_BatchPaste_OnClick(object sender, RoutedEventArgs e)
        {
            BatchPaste();
        }
        /// <summary>
        /// 回收站还原
        /// </summary>
        private void Button_Restore_OnClick(object sender, RoutedEventArgs e)
        {
            Restore();
        }
        /// <summary>
        /// 上传
        /// </summary>
        private void Button_Upload_OnClick(object sender, RoutedEventArgs e)
        {
            Upload();
        }
        /// <summary>
        /// URL
        /// </summary>
        private void Button_URL_OnClick(object sender, RoutedEventArgs e)
        {
            URL();
        }
        /// <summary>
        /// Word编辑
        /// </summary>
        private void Button_WordEdit_OnClick(object sender, RoutedEventArgs e)
        {
            WordEdit();
        }
        /// <summary>
        /// 图片链接替换
        /// </summary>
        private void Button_Image_OnClick(object sender, RoutedEventArgs e)
        {
            Image();
        }
        #endregion

        #region 实现
        /// <summary>
        /// 新建
        /// </summary>
        internal void Add()
        {
            // After the general check and the key, opens the iOS add dialog. No grid selection is
            // needed for this action.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                // Despite the variable's name, this holds the tree's selected group indexes, and
                // it is passed to ShowIosAdd unchecked.
                var planuuids = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowIosAdd(salt, planuuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        internal void Paste()
        {
            // Pastes the clipboard model into exactly one group. That group is the single group
            // selected in the tree, or else one the user picks in a GroupSelector dialog.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                var model = CopyCutPasteHelper.GetModel();
                // Pasting goes ahead only when the clipboard model holds iOS ads and at least one
                // index; otherwise the click does nothing, without a message.
                if (model != null && model.DataType == EDataType.IOS && model.Indexs.Count > 0)
                {
                    List<long> planuuids = MainManager.GetTreeSelectPlanIndex();
                    List<long> groupuuids = MainManager.GetTreeSelectGroupIndex();
                    // With exactly one group selected in the tree, the paste goes straight there.
                    // No group, several groups or a null list fall through to the selector dialog.
                    if (groupuuids != null && groupuuids.Count == 1)
                    {
                        CopyCutPasteCommand.IOSPaste(salt, new List<long>() { groupuuids[0] }, model);
                    }
                    else
                    {
                        GroupSelector gs = null;
                        // The selector is scoped by plan. Example: exactly one plan A selected
                        // gives GroupSelector(salt, A); none or two plans give GroupSelector(salt,
                        // 0).
                        if (planuuids != null && planuuids.Count == 1)
                        {
                            gs = new GroupSelector(salt, planuuids[0]);
                        }
                        else
                        {
                            gs = new GroupSelector(salt, 0);
                        }
                        gs.ShowDialog();
                        // If the dialog's ReturnResult is false, the paste ends with nothing sent.
                        if (!gs.ReturnResult)
                        {
                            return;
                        }
                        long groupuuid = gs.ReturnGroupuuid;
                        CopyCutPasteCommand.IOSPaste(salt, new List<long>() { groupuuid }, model);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 批量粘贴
        /// </summary>
        internal void BatchPaste()
        {
            // Uses the same clipboard gate as Paste, but always asks through a group TreeSelector,
            // which returns a list of groups. The model is then pasted into all of them in one
            // IOSPaste call.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                var model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == EDataType.IOS && model.Indexs.Count > 0)
                {
                    TreeSelector gs = new TreeSelector(salt, EDataType.Group);
                    gs.ShowDialog();
                    if (!gs.ReturnResult)
                    {
                        return;
                    }

                    // The returned group list goes to IOSPaste without a count check.
                    List<long> groupuuidList = gs.ReturnUuids;
                    CopyCutPasteCommand.IOSPaste(salt, groupuuidList, model);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        internal void Copy()
        {
            // Copies the selected iOS ads after the general, key, selection and copy-count checks.
            // The export settings are built here from the global report filter.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid.Invoke();
                // SelectCheck decides whether the selection is usable. On false, the action stops
                // here and sends nothing.
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                // Because uuids is passed by ref, the count check may put a different list in it.
                // The copy then works on whatever list the check leaves.
                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                // Export settings for the copy: NeedID is false, and a fresh report filter is
                // used. That filter takes only StartDate, EndDate and IsShowReport from
                // FilterManager.ReportFilter, so the copy carries the current global report range
                // and flag.
                ExportSelectModel eem = new ExportSelectModel();
                eem.Key = salt;
                eem.NeedID = false;
                eem.ReportFilter = new GridReportFilter();
                eem.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                eem.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                eem.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.IOSCopy(salt, uuids, eem);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        internal void Cut()
        {
            // Runs the same checks and builds the same export settings as Copy; only the final
            // call, IOSCut, differs. Keep the two methods in step when changing either.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (!CheckManager.Permission_CopyCount(ref uuids))
                {
                    return;
                }

                ExportSelectModel eem = new ExportSelectModel();
                eem.Key = salt;
                eem.NeedID = false;
                eem.ReportFilter = new GridReportFilter();
                eem.ReportFilter.StartDate = FilterManager.ReportFilter.StartDate;
                eem.ReportFilter.EndDate = FilterManager.ReportFilter.EndDate;
                eem.ReportFilter.IsShowReport = FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.IOSCut(salt, uuids, eem);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        internal void Delete()
        {
            // After the key and selection checks, asks for confirmation with a Yes/No dialog. Any
            // answer other than Yes leaves the ads untouched.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (MessageDialog.Show("确定要删除吗？", "询问", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // Only runs after an explicit Yes, with the list SelectCheck accepted.
                    DeleteCommand.DeleteIos(salt, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 放入回收站
        /// </summary>
        internal void DeleteAdd()
        {
            // Moves the selection to the recycle bin. Unlike most actions, it checks its
            // permission before reading the key, and it shows no confirmation dialog.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Permission_DeleteAdd needs neither key nor selection, so a refusal here happens
                // before the grid delegates are called.
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                DeleteCommand.DeleteIosReAdd(salt, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// TrashRestore
        /// </summary>
        internal void Restore()
        {
            // Works like Delete, but the confirmation asks about restoring. RestoreIos is called
            // only on Yes.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }

                if (MessageDialog.Show("是否还原回收站选中条目？", "询问", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreIos(salt, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 上传
        /// </summary>
        internal void Upload()
        {
            // Does not use SelectCheck. A null or empty selection leads to a prompt that offers to
            // act on every row instead.
            try
            {
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                // Example: no rows selected and the user clicks Yes, so uuids becomes
                // GetAllUuid(). If the user clicks No, the method returns without uploading.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show("没有选中任何记录，是否替换全部？", "询问", MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid.Invoke();
                    }
                    else
                    {
                        return;
                    }
                }

                // The list reaches UploadCommand without further checks. After the all-rows
                // branch, it is whatever GetAllUuid returned.
                UploadCommand.UploadUnit(salt, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// URL
        /// </summary>
        internal void URL()
        {
            // Needs both the advanced-edit and template-batch permissions, checked in that order,
            // before the key and the selection are read.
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
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // The dialog is obtained through GetInstance and opened for iOS. If ReturnResult
                // is false, nothing is sent.
                URLEdit ue = URLEdit.GetInstance();
                ue.ToShowDialog(EDataType.IOS);
                if (!ue.ReturnResult)
                {
                    return;
                }
                // ReturnData goes to the command without a null check.
                URLEditModel UEM = ue.ReturnData;

                URLEditCommand.BIosURLEdit(salt, uuids, UEM);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Word编辑
        /// </summary>
        internal void WordEdit()
        {
            // Uses the same permission, key, selection and dialog gates as URL. The dialog's
            // result is then sent to the command that matches its edit type.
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
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                // The dialog type is fully qualified because, inside this class, the simple name
                // WordEdit in an expression resolves to this method.
                WordEdit we = global::Editor.Application.Operate.Advanced.WordEdit.GetInstance();
                we.ToShowDialog(EDataType.IOS);
                if (!we.ReturnResult)
                {
                    return;
                }
                WordEditModel wem = we.ReturnData;

                // A null result from an accepted dialog sends nothing.
                if (wem != null)
                {
                    // Each case casts EditModel to the model for its edit type. A model of another
                    // type throws InvalidCastException, which is caught and logged below. An edit
                    // type not listed falls through and sends nothing.
                    switch (wem.EditType)
                    {
                        case EWordEditType.Insert:
                            WordEditCommand.WordInsertIos(salt, uuids, (WordInsertEditModel)wem.EditModel);
                            break;
                        case EWordEditType.Replace:
                            WordEditCommand.WordReplaceIos(salt, uuids, (WordReplaceEditModel)wem.EditModel);
                            break;
                        case EWordEditType.Delete:
                            WordEditCommand.WordDeleteIos(salt, uuids, (WordDeleteEditModel)wem.EditModel);
                            break;
                        case EWordEditType.Common:
                            WordEditCommand.WordCommonIos(salt, uuids, (WordCommonEditModel)wem.EditModel);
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
        /// 图片链接替换
        /// </summary>
        internal void Image()
        {
            // Uses the same permission, key and selection gates as URL. Here the dialog also
            // receives the database key.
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
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }
                List<long> uuids = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(uuids))
                {
                    return;
                }
                ImageEdit we = ImageEdit.GetInstance();
                we.ToShowDialog(EDataType.IOS, salt);
                if (!we.ReturnResult)
                {
                    return;
                }
                ImageEditModel wem = we.ReturnData;

                // Sends the dialog's ReturnData for the selected ads only if the dialog returned
                // true.
                ImageEditCommand.IosImageEdit(salt, uuids, wem);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Applies the saved-search choice for iOS ads. The key must be present before anything
        /// happens. After the filter is applied, the centre view is refreshed and the index is
        /// recorded.
        /// </summary>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                DBKey salt = GetKey.Invoke();
                if (salt == null)
                {
                    return;
                }

                if (this.control.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem cci = this.control.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch searchType = (ETemplateSearch)cci.Value;
                    // All clears the iOS template search instead of setting one.
                    if (searchType == ETemplateSearch.All)
                    {
                        FilterManager.CloseTemplateSearch(EDataType.IOS);
                    }
                    else if (searchType == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached while the advanced window runs and the index is
                        // reset, so setting SelectedIndex does not re-enter it. Example:
                        // selectIndex is 2 and the user picks advanced search. The window is
                        // shown, the combo returns to index 2 silently, and the handler is
                        // reattached. If the result is false, the method returns before the
                        // refresh.
                        this.control.comboBox_Search.SelectionChanged -= new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
                        AdvancedSearchTool adt = new AdvancedSearchTool();
                        bool succ = adt.SetNewAdvancedWindows(spSearchAdd, EDataType.IOS);
                        // The reset runs whatever the window returned, so the combo never remains
                        // on the advanced-search entry.
                        this.control.comboBox_Search.SelectedIndex = selectIndex;
                        this.control.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
                        if (!succ)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // The default filter name comes from the enum's attached data. It is
                        // replaced by the saved search's Name when the item carries one.
                        string name = searchType.GetAttachBinderData();
                        if (cci.AdSearch != null)
                        {
                            MAdSearch mas;
                            // The saved search for iOS ads is replaced rather than added, so at
                            // most one entry per data type is held; TryRemove succeeds or fails
                            // quietly when none exists.
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.IOS, out mas);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.IOS, cci.AdSearch);
                            name = cci.AdSearch.Name;
                        }
                        // Runs for every choice other than All and advanced search, using either
                        // the enum name or the saved search name.
                        FilterManager.SetTemplateSearch(EDataType.IOS, searchType, name);
                    }

                    if (salt != null)
                    {
                        // Refreshes the centre view after All, after a successful advanced search,
                        // and after a normal choice.
                        MainManager.ToDisplayCenter(salt);
                    }

                    // Read after any reset, so after advanced search this stores the restored
                    // index rather than the advanced entry's.
                    selectIndex = GetCurrentSearchIndex();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private int GetCurrentSearchIndex()
        {
            // Reads the combo's SelectedIndex directly, with no caching.
            return this.control.comboBox_Search.SelectedIndex;
        }

        internal void SetSelectedCount(int aSelectCount, int aRecordCount)
        {
            // Shows the selected and total counts in the control's record counter as plain
            // ToString text; for example, 3 and 120 become "3" and "120".
            try
            {
                // The update is handed to InvokeHelper with the control and Normal dispatcher
                // priority rather than set directly on the control.
                InvokeHelper.Invoke(control, new Action(() =>
                {
                    control.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    control.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
