/*
 * Connects the buttons and search combo box of an Android action panel to operations on its
 * records: add, copy, cut, paste, delete, restore, upload, URL, word and image batch edits, and
 * export. The host must assign GetKey, GetSelectedUuid and GetAllUuid before any click, because
 * the handlers call them without a null check. Most operations follow the same chain: a feature
 * flag, one or more CheckManager gates, a non-null key, a selection check, sometimes a dialog, and
 * then a static command class that does the work. Each handler catches and logs its exceptions, so
 * a failed operation never escapes into the WPF event. The only state kept between calls is
 * mSearchIndex, the last applied search choice.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Pro.Common;
using Editor.Domain.Common;
using Editor.Application.Manager;
using Editor.Domain.CommEnum;
using Editor.Application.Converter;
using Editor.Application.Command;
using Editor.Application.Search;
using Editor.Application.Selector;
using Pro.ExControls.Windows;
using Editor.Domain.Common.Export;
using Editor.Application.Operate.Advanced;
using Editor.Domain.Common.Report;
using Editor.Domain.Common.Filter;
using Microsoft.Win32;
using System.Windows.Controls;

namespace Editor.Application.Operate.ActionPanel
{
    public class SeniorAndroidActionHelper
    {
        /// <summary>
        /// Panel whose buttons, search combo box and record counter this helper drives; assigned
        /// once in the constructor and read by every handler.
        /// </summary>
        private SeniorAndroidAction uControl;
        private TemplateSearchAdd mAdSearchAdd;

        /// <summary>
        /// Supplied by the host and called at the moment an operation runs, so it reflects the
        /// current grid selection. Upload and Export treat a null or empty result as a cue to offer
        /// all rows instead.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// Read only by Upload and Export, and only after the user agrees to act on all rows
        /// because nothing was selected.
        /// </summary>
        public Func<List<long>> GetAllUuid;

        /// <summary>
        /// Returns the data context for each operation. Every handler returns without doing
        /// anything when it yields null. If the delegate itself is unassigned, the call throws and
        /// the surrounding catch logs the exception.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// Combo box index of the last applied search. The advanced search branch resets the combo
        /// to this index, so the box does not remain on the advanced search entry after its window
        /// closes.
        /// </summary>
        private int mSearchIndex = 0;

        /// <summary>
        /// Exceptions thrown while wiring are logged rather than rethrown, so the constructor
        /// always returns. In that case the panel may be only partly wired.
        /// </summary>
        public SeniorAndroidActionHelper(SeniorAndroidAction aControl)
        {
            try
            {
                uControl = aControl;
                Init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Attaches handlers only when the senior Android panel feature flag is on; with the flag
        /// off, no button or search change reaches this class. If one subscription throws, the ones
        /// after it in the try block are not attached.
        /// </summary>
        private void Init()
        {
            #region Add-on

            if (Editor.Domain.Common.FeatureControlMgr.Permisson_AndroidActionPanelSenior)
            {
                try
                {
                    uControl.Button_Add.Click += new RoutedEventHandler(Button_Addon_Click);
                    uControl.Button_Copy.Click += new RoutedEventHandler(Button_Copy_Click);
                    uControl.Button_Cut.Click += new RoutedEventHandler(Button_Cut_Click);
                    uControl.Button_Delete.Click += new RoutedEventHandler(Button_Delete_Click);
                    uControl.Button_DeleteReAdd.Click += new RoutedEventHandler(Button_DeleteReAdd_Click);
                    uControl.Button_Paste.Click += new RoutedEventHandler(Button_Paste_Click);
                    uControl.Button_BatchPaste.Click += new RoutedEventHandler(Button_BatchPaste_Click);
                    uControl.Button_Restore.Click += new RoutedEventHandler(Button_Restore_Click);
                    uControl.Button_Upload.Click += new RoutedEventHandler(Button_Upload_Click);
                    uControl.Button_URL.Click += new RoutedEventHandler(Button_URL_Click);
                    uControl.Button_WordEdit.Click += new RoutedEventHandler(Button_WordEdit_Click);
                    uControl.Button_Image.Click += new RoutedEventHandler(Button_Image_Click);
                    uControl.Button_Export.Click += new RoutedEventHandler(Button_Export_Click);

                    // The combo box shows each item's name and uses its short path as the selected
                    // value. Its items come from the shared search source list.
                    uControl.comboBox_Search.SelectedValuePath = Editor.Domain.Common.CommonDataSource.DisplayMemberShortPath;
                    uControl.comboBox_Search.DisplayMemberPath = Editor.Domain.Common.CommonDataSource.DisplayMemberName;
                    uControl.comboBox_Search.ItemsSource = Editor.Domain.Common.CommonDataSource.SeniorAndroidSearchSource;
                    uControl.comboBox_Search.SelectedItem = mSearchIndex;
                    // Subscribed after ItemsSource and SelectedItem are set, so filling the combo
                    // box here does not start a search.
                    uControl.comboBox_Search.SelectionChanged += new SelectionChangedEventHandler(comboBox_Search_SelectionChanged);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }

            #endregion
        }

        /// <summary>
        /// Each click handler only forwards to an internal method. Code elsewhere in the assembly
        /// can run the same operations without a click.
        /// </summary>
        void Button_Addon_Click(object sender, RoutedEventArgs e)
        {
            Addon();
        }

        void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            Copy();
        }

        void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            Cut();
        }

        void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            Delete();
        }

        void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            DeleteReAdd();
        }

        void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            Paste();
        }

        void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            BatchPaste();
        }

        void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }

        void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            Upload();
        }

        void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            URL();
        }

        void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            WordEdit();
        }

        void Button_Image_Click(object sender, RoutedEventArgs e)
        {
            ImageEdit();
        }

        void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            Export();
        }

        #region Add-on

        /// <summary>
        ///  添加
        /// </summary>
        internal void Addon()
        {
            try
            {
                // GeneralCheck runs first so that a failing environment check stops the operation
                // before the key delegate is called.
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                // Passes the groups currently selected in the tree to the add dialog, which can
                // then target them.
                List<long> aGroupuuid = MainManager.GetTreeSelectGroupIndex();
                AddCommand.ShowSeniorAndroidAdd(mKey, aGroupuuid);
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
            // Paste runs only when its feature permission is on; otherwise the click has no
            // effect.
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_FunctionPaste)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                    // Only a clipboard model holding SeniorAndroid data with at least one index is
                    // pasted. An empty clipboard or data of another type is ignored without a
                    // message.
                    if (model != null && model.DataType == EDataType.SeniorAndroid && model.Indexs.Count > 0)
                    {
                        List<long> aGroupuuid = MainManager.GetTreeSelectGroupIndex();
                        List<long> planuuids = MainManager.GetTreeSelectPlanIndex();
                        // When exactly one tree group is selected, the paste goes straight into
                        // it. With zero or several groups, for example two, the user must pick a
                        // single target group in a dialog.
                        if (aGroupuuid != null && aGroupuuid.Count == 1)
                        {
                            CopyCutPasteCommand.PasteAndroid(mKey, new List<long>() { aGroupuuid[0] }, model);
                        }
                        else
                        {
                            GroupSelector groupSelector = null; ;
                            // When exactly one plan is selected, the group picker is opened on
                            // that plan. Otherwise the picker is opened on the whole key.
                            if (planuuids != null && planuuids.Count == 1)
                            {
                                groupSelector = new GroupSelector(mKey, planuuids[0]);
                            }
                            else
                            {
                                groupSelector = new GroupSelector(mKey);
                            }
                            groupSelector.ShowDialog();

                            // A cancelled picker ends the paste; otherwise the single chosen group
                            // becomes the target list.
                            if (!groupSelector.ReturnResult) { return; }
                            long groupuuid = groupSelector.ReturnGroupuuid;

                            CopyCutPasteCommand.PasteAndroid(mKey, new List<long>() { groupuuid }, model);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 批量粘贴
        /// </summary>
        internal void BatchPaste()
        {
            // Unlike Paste, this method has no feature flag gate. It pastes the same clipboard
            // model into every plan chosen in a multi-select tree dialog, in a single command
            // call.
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                CopyCutPasteModel model = CopyCutPasteHelper.GetModel();
                if (model != null && model.DataType == EDataType.SeniorAndroid && model.Indexs.Count > 0)
                {
                    TreeSelector groupSelector = new TreeSelector(mKey, EDataType.Plan);
                    groupSelector.ShowDialog();

                    if (!groupSelector.ReturnResult) { return; }
                    List<long> planuuids = groupSelector.ReturnUuids;

                    CopyCutPasteCommand.PasteAndroid(mKey, planuuids, model);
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
            // Copy needs the level-two copy permission flag in addition to the general and
            // selection checks.
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_FunctionCopyLv2)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (!CheckManager.SelectCheck(uuids)) { return; }
                    // The list is passed by ref, so the ids copied afterwards are whatever this
                    // count check leaves in the list. A false result cancels the copy.
                    if (!CheckManager.Permission_CopyCount(ref uuids)) { return; }

                    // NeedID is false here, while Export sets it to true; the two paths ask the
                    // command layer for different content.
                    ExportSelectModel model = new ExportSelectModel();
                    model.Key = mKey;
                    model.NeedID = false;
                    // A new filter is built from the global report filter's start date, end date
                    // and show flag as they are at this moment, so the command receives those
                    // values rather than the shared filter object.
                    model.ReportFilter = new GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    };
                    CopyCutPasteCommand.CopyAndroid(mKey, uuids, model);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        internal void Cut()
        {
            // Matches Copy step for step, with the level-two cut permission flag as the gate and
            // CutAndroid as the final command.
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_FunctionCutLv2)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (!CheckManager.SelectCheck(uuids)) { return; }
                    // The copy count limit also bounds a cut, and the list can likewise be changed
                    // through the ref argument.
                    if (!CheckManager.Permission_CopyCount(ref uuids)) { return; }

                    ExportSelectModel model = new ExportSelectModel();
                    model.Key = mKey;
                    model.NeedID = false;
                    model.ReportFilter = new GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    };
                    CopyCutPasteCommand.CutAndroid(mKey, uuids, model);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        internal void Delete()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                // The records are deleted only when the user answers Yes in the confirmation
                // dialog. Any other answer leaves them untouched.
                if (MessageDialog.Show(Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.DeleteMessage), Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.DeleteMessageDesc), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeleteSeniorAndroid(mKey, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除并新建
        /// </summary>
        internal void DeleteReAdd()
        {
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                // Delete-and-re-add has its own permission check, and this check runs before the
                // key is read. The operation starts without asking the user to confirm.
                if (!CheckManager.Permission_DeleteAdd()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                DeleteCommand.DeleteSeniorAndroidReAdd(mKey, uuids);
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
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                List<long> uuids = GetSelectedUuid();
                if (!CheckManager.SelectCheck(uuids)) { return; }

                // As with Delete, the restore runs only on a Yes answer.
                if (MessageDialog.Show(Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.RestoreMessage), Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.RestoreMessageDesc), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestoreSeniorAndroid(mKey, uuids);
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
            try
            {
                if (!CheckManager.GeneralCheck()) { return; }
                DBKey mKey = GetKey();
                if (mKey == null) { return; }

                List<long> uuids = GetSelectedUuid();
                // When nothing is selected, the user is asked whether to act on all rows. The same
                // localized text is used for both the dialog title and its message. A No answer
                // ends the upload.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.IsAllXTip), Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.IsAllXTip), MessageBoxButton.YesNo))
                    {
                        uuids = GetAllUuid();
                    }
                    else
                    {
                        return;
                    }
                }

                // Receives either the selected ids or the full id list from GetAllUuid.
                UploadCommand.UploadUnitPlanKeyword(mKey, uuids);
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
            // URL editing needs its feature flag and must pass three gates: the general check, the
            // advanced edit check and the template batch check.
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_URLEdit)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    if (!CheckManager.Permission_AdvancedEdit()) { return; }
                    if (!CheckManager.Permission_TemplateBatch()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (!CheckManager.SelectCheck(uuids)) { return; }

                    // The dialog comes from GetInstance rather than being created here.
                    // ReturnResult is false when the user does not confirm, and the method then
                    // stops.
                    URLEdit dialog = Editor.Application.Operate.Advanced.URLEdit.GetInstance();
                    dialog.ToShowDialog(EDataType.SeniorAndroid);
                    if (!dialog.ReturnResult) { return; }

                    URLEditModel result = dialog.ReturnData;
                    URLEditCommand.BSeniorAndroidURLEdit(mKey, uuids, result);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// Shows the word edit dialog for SeniorAndroid records and applies the chosen edit to the
        /// selected ids. It is gated like URL by a feature flag and the same three checks.
        /// </summary>
        internal void WordEdit()
        {
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_WordEdit)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    if (!CheckManager.Permission_AdvancedEdit()) { return; }
                    if (!CheckManager.Permission_TemplateBatch()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (!CheckManager.SelectCheck(uuids)) { return; }

                    WordEdit dialog = Editor.Application.Operate.Advanced.WordEdit.GetInstance();
                    dialog.ToShowDialog(EDataType.SeniorAndroid);
                    if (!dialog.ReturnResult) { return; }

                    WordEditModel result = dialog.ReturnData;
                    if (result != null)
                    {
                        // The edit type picks the command, and EditModel is cast to the model type
                        // that matches it, for example Replace to WordReplaceEditModel. An edit
                        // type not listed here, or a null result, applies nothing.
                        switch (result.EditType)
                        {
                            case EWordEditType.Insert: WordEditCommand.AndroidWordInsert(mKey, uuids, (WordInsertEditModel)result.EditModel); break;
                            case EWordEditType.Replace: WordEditCommand.AndroidWordReplace(mKey, uuids, (WordReplaceEditModel)result.EditModel); break;
                            case EWordEditType.Delete: WordEditCommand.AndroidWordDelete(mKey, uuids, (WordDeleteEditModel)result.EditModel); break;
                            case EWordEditType.Common: WordEditCommand.AndroidWordCommon(mKey, uuids, (WordCommonEditModel)result.EditModel); break;
                            default: break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 图片修改
        /// </summary>
        internal void ImageEdit()
        {
            // Image editing uses the same gates as the URL and word edits.
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_ImageEdit)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    if (!CheckManager.Permission_AdvancedEdit()) { return; }
                    if (!CheckManager.Permission_TemplateBatch()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (!CheckManager.SelectCheck(uuids)) { return; }

                    ImageEdit dialog = Editor.Application.Operate.Advanced.ImageEdit.GetInstance();
                    // Unlike the URL and word dialogs, this dialog also receives the key.
                    dialog.ToShowDialog(EDataType.SeniorAndroid, mKey);
                    if (!dialog.ReturnResult) { return; }

                    ImageEditModel result = dialog.ReturnData;
                    ImageEditCommand.SeniorAndroidImageEdit(mKey, uuids, result);
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
        #endregion

        /// <summary>
        /// Exports the chosen rows, or all rows if the user agrees, to a zip file the user names.
        /// Without a selection it asks the same all-rows question as Upload.
        /// </summary>
        internal void Export()
        {
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_Export)
            {
                try
                {
                    if (!CheckManager.GeneralCheck()) { return; }
                    if (!CheckManager.Permission_Export()) { return; }
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    List<long> uuids = GetSelectedUuid();
                    if (uuids == null || uuids.Count == 0)
                    {
                        if (MessageBoxResult.Yes == MessageDialog.Show(Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.IsAllXTip), Editor.Domain.Lang.LangModelHelper.GetUiLangByKey(LangKey.IsAllXTip), MessageBoxButton.YesNo))
                        {
                            uuids = GetAllUuid();
                        }
                        else
                        {
                            return;
                        }
                    }

                    SaveFileDialog dialog = new SaveFileDialog();
                    dialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                    // The suggested file name is the current user's account name, an underscore,
                    // and the local time as 14 digits running from year to second.
                    dialog.FileName = MainManager.CurrentUser.AccName + "_" + DateTime.Now.ToString("yyyyMMddHHmmss");
                    dialog.DefaultExt = ".zip";
                    dialog.Filter = "Zip Files(.zip)|*.zip";
                    dialog.RestoreDirectory = true;

                    // ShowDialog returns a nullable bool, and only true starts the export. A
                    // cancelled dialog or a null result exports nothing.
                    if (dialog.ShowDialog() == true)
                    {
                        ExportSelectModel model = new ExportSelectModel();
                        model.FilePath = dialog.FileName;
                        model.Key = mKey;
                        // NeedID is true here, unlike Copy and Cut. The same snapshot of the
                        // report filter is attached.
                        model.NeedID = true;
                        model.ReportFilter = new GridReportFilter()
                            {
                                StartDate = FilterManager.ReportFilter.StartDate,
                                EndDate = FilterManager.ReportFilter.EndDate,
                                IsShowReport = FilterManager.ReportFilter.IsShowReport
                            };
                        ExportCommand.ExportTemplate(mKey, uuids, model, EDataType.SeniorAndroid);
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// Applies the search chosen in the combo box to the SeniorAndroid view, refreshes the
        /// display, and records the new index. Nothing happens when the search feature flag is off
        /// or the key is null.
        /// </summary>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Editor.Domain.Common.FeatureControlMgr.Permisson_Search)
            {
                try
                {
                    DBKey mKey = GetKey();
                    if (mKey == null) { return; }

                    if (uControl.comboBox_Search.SelectedItem != null)
                    {
                        CommonControlItem item = (uControl.comboBox_Search.SelectedItem) as CommonControlItem;
                        ETemplateSearch search = (ETemplateSearch)item.Value;
                        // The All entry clears the template search for SeniorAndroid instead of
                        // setting one.
                        if (search == ETemplateSearch.All)
                        {
                            FilterManager.CloseTemplateSearch(EDataType.SeniorAndroid);
                        }
                        else if (search == ETemplateSearch.AdvancedSearch)
                        {
                            // The handler is detached while the index is set back. Otherwise that
                            // assignment would raise SelectionChanged and re-enter this method.
                            uControl.comboBox_Search.SelectionChanged -= comboBox_Search_SelectionChanged;
                            AdvancedSearchTool tool = new AdvancedSearchTool();
                            bool sresult = tool.SetNewAdvancedWindows(mAdSearchAdd, EDataType.SeniorAndroid);
                            // The combo box returns to the previous search index whatever the
                            // advanced window returns. When that window reports false, the method
                            // stops before refreshing, so mSearchIndex keeps its old value.
                            uControl.comboBox_Search.SelectedIndex = mSearchIndex;
                            uControl.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
                            if (!sresult) { return; }
                        }
                        else
                        {
                            // By default the search label is the data attached to the enum value.
                            string str = search.GetAttachBinderData() as string;
                            // When the item carries a saved advanced search, it replaces the one
                            // stored for SeniorAndroid (remove, then add) and its name becomes the
                            // label.
                            if (item.AdSearch != null)
                            {
                                MAdSearch mad;
                                FilterManager.SelecedMadSearch.TryRemove(EDataType.SeniorAndroid, out mad);
                                FilterManager.SelecedMadSearch.TryAdd(EDataType.SeniorAndroid, item.AdSearch);
                                str = item.AdSearch.Name;
                            }
                            FilterManager.SetTemplateSearch(EDataType.SeniorAndroid, search, str);
                        }

                        if (mKey != null)
                        {
                            // Refreshes the central display under the new search. This is reached
                            // for All, for a normal search and for a successful advanced search.
                            MainManager.ToDisplayCenter(mKey);
                        }
                        // After an advanced search this reads the index that was just restored,
                        // not the advanced entry, so later reverts go back to the last real
                        // search.
                        mSearchIndex = GetSearchIndex();
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }

        private int GetSearchIndex()
        {
            return this.uControl.comboBox_Search.SelectedIndex;
        }

        /// <summary>
        /// Writes the selected count and the total record count as plain numbers into the panel's
        /// record counter. For example, 3 selected of 120 shows "3" and "120".
        /// </summary>
        internal void ShowRecord(int aSelectCount, int aRecordCount)
        {
            try
            {
                // The two text properties are set inside a lambda passed to InvokeHelper.Invoke
                // with the panel as its target, rather than assigned directly. Any exception from
                // that call is logged.
                InvokeHelper.Invoke(uControl, () =>
                {
                    uControl.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    uControl.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
