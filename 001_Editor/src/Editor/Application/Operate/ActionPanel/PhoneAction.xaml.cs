/*
 * Connects the buttons and search combo box of a phone action panel to operations on phone
 * records: add, copy, cut, paste, batch paste, delete, delete-and-re-add, restore, upload and
 * batch edit. The host must assign the three delegate fields of PhoneActionHelper before any
 * button is used, because every operation calls GetKey and most call GetSelectedUuid. Each
 * operation follows the same path: it runs the general check, gets the key and the selection, may
 * show a confirmation or picker dialog, and then hands the work to a command class. Exceptions are
 * logged instead of being passed on. ChangedCount pushes the selected and total counts back into
 * the panel.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Manager;
using Editor.Application.Selector;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Pro.ExControls.UserControls;
using System.Collections.Generic;
using Pro.ExControls.Windows;
using Editor.Application.Command;
using Editor.Domain.Common.Export;
using Pro.Common;
using Editor.Application.Search;
using Editor.Domain.Common.Filter;
using System.Linq;
using Editor.Application.Operate.Advanced;

namespace Editor.Application.Operate.ActionPanel
{
    public partial class PhoneAction : UserControl
    {
        /// <summary>
        /// InitializeComponent creates the named elements (Button_Add, comboBox_Search, RecordCount
        /// and others) that PhoneActionHelper reaches through the control, so the helper can only
        /// be built after this has run.
        /// </summary>
        public PhoneAction()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// Holds the behaviour for a PhoneAction panel. The panel itself has no logic beyond its
    /// constructor, and this helper subscribes to its controls and runs the matching commands.
    /// </summary>
    public class PhoneActionHelper
    {
        /// <summary>
        /// Supplied by the host. Until it is assigned, calling it throws a NullReferenceException,
        /// which each handler's catch logs, and the action then silently does nothing.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Used only by ToClickUpload, when nothing is selected and the user agrees to upload
        /// everything.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// A null result makes every action and the search handler return early without doing
        /// anything.
        /// </summary>
        public Func<DBKey> GetKey;
        #region 私有变量
        private PhoneAction _aControl;
        /// <summary>
        /// 搜索子窗口委托，先前
        /// </summary>
        private TemplateSearchAdd ASearchAdd;
        /// <summary>
        /// 记录上个模板索引
        /// </summary>
        private int _preTempateSearchIndex = 0;
        #endregion
        #region 构造函数
        /// <summary>
        /// Errors during wiring are logged rather than thrown, so construction never fails, but a
        /// bad control can leave the helper only partly subscribed.
        /// </summary>
        public PhoneActionHelper(PhoneAction aControl)
        {
            try
            {
                _aControl = aControl;
                SetEvent();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        } 
        #endregion
        #region 私有函数
        /// <summary>
        /// Each call adds another set of subscriptions, so calling it twice would run every action
        /// twice per click. The constructor calls it once.
        /// </summary>
        private void SetEvent()
        {
            try
            {
                _aControl.Button_Add.Click += Button_Add_Click;
                _aControl.Button_Copy.Click += Button_Copy_Click;
                _aControl.Button_Cut.Click += Button_Cut_Click;
                _aControl.Button_Delete.Click += Button_Delete_Click;
                _aControl.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                _aControl.Button_Paste.Click += Button_Paste_Click;
                _aControl.Button_BatchPaste.Click += Button_BatchPaste_Click;
                _aControl.Button_Restore.Click += Button_Restore_Click;
                _aControl.Button_Upload.Click += Button_Upload_Click;
                _aControl.Button_PhoneEdit.Click += Button_PhoneEdit_Click;
                // Items are bound by their Key and shown by their Text.
                _aControl.comboBox_Search.SelectedValuePath = "Key";
                _aControl.comboBox_Search.DisplayMemberPath = "Text";
                _aControl.comboBox_Search.ItemsSource = CommonDataSource.PhoneSearchSource;
                _aControl.comboBox_Search.SelectedItem = ETemplateSearch.All;
                // The handler is attached only after ItemsSource and the initial selection are
                // set, so this setup does not trigger a filter change or a redisplay.
                _aControl.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The Click handlers only forward to the internal ToClick methods, which other code in the
        /// assembly can also call directly without an event.
        /// </summary>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            ToClickAdd();
        }
        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            ToClickCopy();
        }
        private void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            ToClickCut();
        }
        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            ToClickDelete();
        }
        private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            ToClickDeleteReAdd();
        }
        private void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            ToClickPaste();
        }
        private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            ToClickBatchPaste();
        }
        private void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }
        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            ToClickUpload();
        }
        private void Button_PhoneEdit_Click(object sender, RoutedEventArgs e)
        {
            ToClickPhoneEdit();
        }

        /// <summary>
        /// No row selection is needed here. The add window receives the key and whatever group
        /// indexes are currently selected in the tree.
        /// </summary>
        internal void ToClickAdd()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> groupIndex = Manager.MainManager.GetTreeSelectGroupIndex();
                //打开子窗口
                AddCommand.ShowPhoneAdd(aKey, groupIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Pastes the clipboard model only when it holds Phone data with at least one index. The
        /// target is the single selected tree group, or a group the user picks in a dialog.
        /// </summary>
        internal void ToClickPaste()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                //数据模型
                CopyCutPasteModel aModel = CopyCutPasteHelper.GetModel();
                //判断复制的数据类型是否符合
                if (aModel == null || aModel.DataType != EDataType.Phone)
                { return; }
                //目前数据中的数据集
                if (aModel.Indexs.Count <= 0)
                { return; }
                List<long> planIndex = Manager.MainManager.GetTreeSelectPlanIndex();
                List<long> groupUuids = Manager.MainManager.GetTreeSelectGroupIndex();
                // With exactly one group selected, the paste goes straight into it. With zero
                // groups or two or more, the code falls through to the picker. For example,
                // selecting two groups opens the dialog.
                if (groupUuids != null && groupUuids.Count == 1)
                {
                    CopyCutPasteCommand.PastePhone(aKey, new List<long>() { groupUuids[0] }, aModel);
                }
                else//如果未选择树形节点，需要打开树形窗口
                {
                    GroupSelector aSelector = null;
                    // The picker is scoped to the plan only when exactly one plan is selected;
                    // otherwise 0 is passed.
                    if (planIndex != null && planIndex.Count == 1)
                    {
                        aSelector = new GroupSelector(aKey, planIndex[0]);
                    }
                    else
                    {
                        aSelector = new GroupSelector(aKey, 0);
                    }
                    aSelector.ShowDialog();
                    // If the dialog is cancelled, nothing is pasted.
                    if (!aSelector.ReturnResult)
                    { return; }
                    long aGroupUuid = aSelector.ReturnGroupuuid;//eTable_2_Group.uuid
                    CopyCutPasteCommand.PastePhone(aKey, new List<long>() { aGroupUuid }, aModel);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Unlike ToClickPaste, this ignores the tree selection and always asks for targets through
        /// a TreeSelector for groups. It then pastes the same model into every group returned.
        /// </summary>
        internal void ToClickBatchPaste()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                //数据模型
                CopyCutPasteModel aModel = CopyCutPasteHelper.GetModel();
                //判断复制的数据类型是否符合
                if (aModel == null || aModel.DataType != EDataType.Phone)
                { return; }
                //目前数据中的数据集
                if (aModel.Indexs.Count <= 0)
                { return; }
                TreeSelector aSelector = new TreeSelector(aKey, EDataType.Group);
                aSelector.ShowDialog();
                if (!aSelector.ReturnResult)
                { return; }
                List<long> itemUuids = aSelector.ReturnUuids;
                CopyCutPasteCommand.PastePhone(aKey, itemUuids, aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Permission_CopyCount takes the list by ref, so the copy command receives whatever list
        /// that check leaves behind.
        /// </summary>
        internal void ToClickCopy()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                if (!Manager.CheckManager.Permission_CopyCount(ref uuids))
                { return; }
                ExportSelectModel aModel = new ExportSelectModel();
                aModel.Key = aKey;
                aModel.NeedID = false;
                // A new filter is built and filled field by field from FilterManager. The model
                // therefore carries the current start date, end date and report flag without
                // holding the manager's own filter object.
                aModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                aModel.ReportFilter.StartDate = Manager.FilterManager.ReportFilter.StartDate;
                aModel.ReportFilter.EndDate = Manager.FilterManager.ReportFilter.EndDate;
                aModel.ReportFilter.IsShowReport = Manager.FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.ShenMaAdsCopy(aKey, uuids, aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Follows exactly the same steps as ToClickCopy and only ends in ShenMaAdsCut, so a change
        /// to the checks or the model setup belongs in both methods.
        /// </summary>
        internal void ToClickCut()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                if (!Manager.CheckManager.Permission_CopyCount(ref uuids))
                { return; }
                ExportSelectModel aModel = new ExportSelectModel();
                aModel.Key = aKey;
                aModel.NeedID = false;
                aModel.ReportFilter = new Domain.Common.Report.GridReportFilter();
                aModel.ReportFilter.StartDate = Manager.FilterManager.ReportFilter.StartDate;
                aModel.ReportFilter.EndDate = Manager.FilterManager.ReportFilter.EndDate;
                aModel.ReportFilter.IsShowReport = Manager.FilterManager.ReportFilter.IsShowReport;
                CopyCutPasteCommand.ShenMaAdsCut(aKey, uuids, aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Asks for confirmation and shows the selected count between the begin and end messages.
        /// For example, 3 selected rows put "3" into the message. Only Yes deletes.
        /// </summary>
        internal void ToClickDelete()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                //询问
                if (MessageDialog.Show(LanguageHelper.Message(NameHelper.Operate),
                    LanguageHelper.Advertisment + Environment.NewLine +
                    LanguageHelper.Message_DeleteBegin + uuids.Count + LanguageHelper.Message_DeleteEnd,
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    DeleteCommand.DeletePhone(aKey, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The delete-add permission is checked before the key and the selection are read. Unlike
        /// plain delete, this runs without a confirmation dialog.
        /// </summary>
        internal void ToClickDeleteReAdd()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                if (!Manager.CheckManager.Permission_DeleteAdd()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                DeleteCommand.DeletePhoneReAdd(aKey, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Same flow as delete: the selection count appears in the prompt, and only Yes runs the
        /// restore.
        /// </summary>
        internal void Restore()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                if (MessageDialog.Show(LanguageHelper.Message(NameHelper.Restore),
                    LanguageHelper.Phone + Environment.NewLine +
                    LanguageHelper.Message_RestoreBegin + uuids.Count + LanguageHelper.Message_RestoreEnd,
                     MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    RestoreCommand.RestorePhone(aKey, uuids);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// There is no SelectCheck here, so an empty or null selection is allowed.
        /// </summary>
        internal void ToClickUpload()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                //选择项
                List<long> uuids = GetSelectedUuid();
                // With no selection, the user is asked whether to upload everything. Yes replaces
                // the list with GetAllUuid, and No cancels.
                if (uuids == null || uuids.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageDialog.Show(LanguageHelper.Message(NameHelper.Upload),
                        "无选择项，发布全部？", MessageBoxButton.YesNo))
                    { uuids = GetAllUuid(); }
                    else
                    { return; }
                }
                UploadCommand.UploadPromoteUnmout(aKey, uuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// The batch-template permission is checked first. The edit dialog opens only after the
        /// selection has passed SelectCheck.
        /// </summary>
        internal void ToClickPhoneEdit()
        {
            try
            {
                if (!Editor.Application.Manager.CheckManager.GeneralCheck()) { return; }
                if (!Manager.CheckManager.Permission_TemplateBatch()) { return; }
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                List<long> uuids = GetSelectedUuid();
                if (!Editor.Application.Manager.CheckManager.SelectCheck(uuids))
                { return; }
                // The edit window is obtained through GetInstance rather than being constructed
                // here, and its result is read back from the same object after ToShowDialog
                // returns.
                PhoneEdit aPhoneEdit = PhoneEdit.GetInstance();
                aPhoneEdit.ToShowDialog(EDataType.Phone, aKey);
                if (!aPhoneEdit.ReturnResult)
                { return; }
                PhoneEditModel aModel = aPhoneEdit.ReturnData;
                // The single edit model from the dialog is applied to every selected uuid.
                PhoneEditCommand.EditPhone(aKey, uuids, aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Turns the chosen combo entry into a filter on phone records and then refreshes the
        /// centre display. It also remembers the chosen index so the advanced-search entry can jump
        /// back to it.
        /// </summary>
        private void comboBox_Search_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                //关键字
                DBKey aKey = GetKey();
                if (aKey == null) { return; }
                if (_aControl.comboBox_Search.SelectedItem != null)
                {
                    CommonControlItem aItem = _aControl.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch key = (ETemplateSearch)aItem.Value;
                    // "All" removes any template search filter for phones.
                    if (key == ETemplateSearch.All)
                    {
                        Manager.FilterManager.CloseTemplateSearch(EDataType.Phone);
                    }
                    else if (key == ETemplateSearch.AdvancedSearch)
                    {
                        // The handler is detached while SelectedIndex is set back to the previous
                        // entry, so the reset does not call this method again. The combo returns
                        // to the prior entry whether or not the advanced window succeeds.
                        _aControl.comboBox_Search.SelectionChanged -= comboBox_Search_SelectionChanged;
                        AdvancedSearchTool aTool = new AdvancedSearchTool();
                        bool success = aTool.SetNewAdvancedWindows(ASearchAdd, EDataType.Phone);
                        _aControl.comboBox_Search.SelectedIndex = _preTempateSearchIndex;
                        _aControl.comboBox_Search.SelectionChanged += comboBox_Search_SelectionChanged;
                        // On failure, the method returns before refreshing and before
                        // _preTempateSearchIndex is updated.
                        if (!success)
                        { return; }
                    }
                    else
                    {
                        // The default filter name comes from the enum's attached data. When the
                        // item carries a saved search, that search's name is used instead.
                        string name = key.GetAttachBinderData();
                        if (aItem.AdSearch != null)
                        {
                            MAdSearch aSearch;
                            // The entry for Phone is removed before the add, so the new saved
                            // search is stored even when an earlier one was there.
                            Manager.FilterManager.SelecedMadSearch.TryRemove(EDataType.Phone, out aSearch);
                            Manager.FilterManager.SelecedMadSearch.TryAdd(EDataType.Phone, aItem.AdSearch);
                            name = aItem.AdSearch.Name;
                        }
                        Manager.FilterManager.SetTemplateSearch(EDataType.Phone, key, name);
                    }
                    if (aKey != null)
                    { Manager.MainManager.ToDisplayCenter(aKey); }
                    // This is the index the advanced-search branch restores next time. After a
                    // successful advanced search, it is the index that was just restored.
                    _preTempateSearchIndex = _aControl.comboBox_Search.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        } 
        #endregion
        #region 改变值
        /// <summary>
        /// 改变控件显示数量
        /// </summary>
        internal void ChangedCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                InvokeHelper.Invoke(_aControl, () =>
                {
                    // The counts are shown as plain decimal text, so 5 selected out of 120 becomes
                    // "5" and "120".
                    _aControl.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    _aControl.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        } 
        #endregion
    }
}
