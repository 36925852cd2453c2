/*
 * Connects each button of a sublink action panel to a permission-checked action. Each action then
 * runs a static command on the current database key and the selected sublink uuids. The owner
 * supplies the selection and key at click time through three delegates. Most handlers follow the
 * same sequence: a general check, any extra permission checks, resolving the key, validating the
 * selection, an optional dialog, and finally the command call. Exceptions are caught and logged
 * inside each method, so a failing action never reaches the UI event loop. The search combo box
 * handler also remembers the last committed index, so choosing advanced search can put the box
 * back where it was.
 */
using Editor.Application.Command;
using Editor.Application.Manager;
using Editor.Application.Operate.Advanced;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Privonex.MainSDK;
using Pro.Common;
using Pro.ExControls.Windows;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

using MessageBox = Pro.ExControls.Windows.MessageDialog;

namespace Editor.Application.Operate.ActionPanel
{
    /// <summary>
    /// Apart from the panel and the last search index, the helper stores nothing. The selection and
    /// key are pulled through the delegates below each time an action runs, so the helper acts on
    /// whatever grid state is current when the user clicks.
    /// </summary>
    public class SublinkActionHelper
    {
        /// <summary>
        /// Supplies the selected sublink uuids. Most actions pass this list to
        /// CheckManager.SelectCheck. Upload and export instead treat a null or empty list as a cue
        /// to offer all records.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Read only by upload and export, and only when nothing is selected and the user answers
        /// Yes to the select-all prompt.
        /// </summary>
        public Func<List<long>> GetAllUuid;
        /// <summary>
        /// Every action and the search handler invoke this first and stop quietly when it returns
        /// null. If the delegate was never assigned, Invoke throws, and the surrounding catch only
        /// logs the error.
        /// </summary>
        public Func<DBKey> GetKey;

        /// <summary>
        /// The panel whose buttons and search combo box Init subscribes to. It is also the target
        /// of SetSelectedAndRecordCount.
        /// </summary>
        SublinkAction _SublinkAction;

        /// <summary>
        /// 高级筛选窗口
        /// </summary>
        Editor.Application.Search.TemplateSearchAdd _AdvancedSearchWindows = null;
        /// <summary>
        /// Index of the last search choice that was fully handled. Choosing the advanced search
        /// item resets the combo box to this index.
        /// </summary>
        int _CurrentSelectIndex = 0;

        /// <summary>
        /// The panel must be stored before Init runs, because Init dereferences it. If anything
        /// throws, the error is logged and the helper may be left with only some buttons wired.
        /// </summary>
        public SublinkActionHelper(SublinkAction aControl)
        {
            try
            {
                _SublinkAction = aControl;

                this.Init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 公共操作
        /// <summary>
        /// Every Click is routed through a thin private wrapper to an internal OnClick method.
        /// Calling Init a second time would add duplicate subscriptions, and each click would then
        /// run its action twice.
        /// </summary>
        private void Init()
        {
            try
            {
                _SublinkAction.Button_Add.Click += Button_Add_Click;
                _SublinkAction.Button_Copy.Click += Button_Copy_Click;
                _SublinkAction.Button_Cut.Click += Button_Cut_Click;
                _SublinkAction.Button_Delete.Click += Button_Delete_Click;
                _SublinkAction.Button_DeleteReAdd.Click += Button_DeleteReAdd_Click;
                _SublinkAction.Button_Paste.Click += Button_Paste_Click;
                _SublinkAction.Button_BatchPaste.Click += Button_BatchPaste_Click;
                _SublinkAction.Button_Restore.Click += Button_Restore_Click;
                _SublinkAction.Button_Upload.Click += Button_Upload_Click;
                _SublinkAction.Button_URL.Click += Button_URL_Click;
                _SublinkAction.Button_WordEdit.Click += Button_WordEdit_Click;
                _SublinkAction.Button_Export.Click += Button_Export_Click;

                // Search set
                _SublinkAction.comboBox_Search.SelectedValuePath = "Value";
                _SublinkAction.comboBox_Search.DisplayMemberPath = "Text";
                _SublinkAction.comboBox_Search.ItemsSource = CommonDataSource.SublinkSearchSource;
                _SublinkAction.comboBox_Search.SelectedItem = 0;
                // The change handler is attached only after ItemsSource and the initial selection
                // are set, so filling the box during setup does not trigger a search change.
                _SublinkAction.comboBox_Search.SelectionChanged += OnSearchChangeHandler;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The wrappers only forward. The internal OnClick methods carry the logic and can also be
        /// called by other code in the assembly without a routed event.
        /// </summary>
        private void Button_Add_Click(object sender, RoutedEventArgs e)
        {
            Button_Add_OnClick();
        }

        private void Button_Copy_Click(object sender, RoutedEventArgs e)
        {
            Button_Copy_OnClick();
        }

        private void Button_Cut_Click(object sender, RoutedEventArgs e)
        {
            Button_Cut_OnClick();
        }

        private void Button_Delete_Click(object sender, RoutedEventArgs e)
        {
            Button_Delete_OnClick();
        }

        private void Button_DeleteReAdd_Click(object sender, RoutedEventArgs e)
        {
            Button_DeleteReAdd_OnClick();
        }

        private void Button_Paste_Click(object sender, RoutedEventArgs e)
        {
            Button_Paste_OnClick();
        }

        private void Button_BatchPaste_Click(object sender, RoutedEventArgs e)
        {
            Button_BatchPaste_OnClick();
        }

        /// <summary>
        /// The restore button forwards to Restore, which follows the same check, select and confirm
        /// sequence as delete.
        /// </summary>
        private void Button_Restore_Click(object sender, RoutedEventArgs e)
        {
            Restore();
        }

        private void Button_Upload_Click(object sender, RoutedEventArgs e)
        {
            Button_Upload_OnClick();
        }

        private void Button_URL_Click(object sender, RoutedEventArgs e)
        {
            Button_URL_OnClick();
        }

        private void Button_WordEdit_Click(object sender, RoutedEventArgs e)
        {
            Button_WordEdit_OnClick();
        }

        private void Button_Export_Click(object sender, RoutedEventArgs e)
        {
            Button_Export_OnClick();
        }

        /// <summary>
        /// 添加
        /// </summary>
        internal void Button_Add_OnClick() 
        {
            // Order: general check, then key, then the tree's selected groups. The group list is
            // passed to the add dialog unchanged, with no count check.
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // A null key means there is nothing to act on, so the method returns without a
                // message.
                DBKey tDBKey = GetKey.Invoke();
                if (tDBKey == null)
                {
                    return;
                }

                // 选择群组
                List<long> _GroupUuids = MainManager.GetTreeSelectGroupIndex();

                // The add dialog receives the key and the group uuids read from the tree just
                // above.
                AddCommand.ShowSublinkAdd(tDBKey, _GroupUuids);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 粘贴
        /// </summary>
        internal void Button_Paste_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                // Unlike copy and cut, paste reads no grid selection. The data comes from the
                // clipboard model and the target comes from the tree or a dialog.
                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                // 获取model
                CopyCutPasteModel tModel = CopyCutPasteHelper.GetModel();
                // The clipboard model must hold sublinks with at least one index. If the model
                // holds another data type, for example after copying something other than
                // sublinks, the paste is dropped silently.
                if (tModel == null 
                    || tModel.DataType != EDataType.Sublink 
                    || tModel.Indexs.Count <= 0)
                {
                    return;
                }

                List<long> _GroupUuids = null;
                // When exactly one group is selected in the tree, the paste goes there with no
                // dialog. With zero or two selected groups, the code falls through to the group
                // selector.
                if (MainManager.GetTreeSelectGroupIndex() is List<long> _List && _List.Count == 1)
                {
                    _GroupUuids = new List<long>() { _List[0] };
                }
                else
                {
                    // 选择群组
                    List<long> _IndexUuids = MainManager.GetTreeSelectPlanIndex();

                    Selector.GroupSelector _GroupSelector = null;
                    // The selector is seeded with the plan uuid only when exactly one plan is
                    // selected in the tree. Otherwise it receives 0.
                    if (_IndexUuids != null && _IndexUuids.Count == 1)
                    {
                        _GroupSelector = new Selector.GroupSelector(tDBKey, _IndexUuids[0]);
                    }
                    else
                    {
                        _GroupSelector = new Selector.GroupSelector(tDBKey, 0);
                    }

                    _GroupSelector.ShowDialog();
                    // If the selector dialog is cancelled, no paste is performed.
                    if (!_GroupSelector.ReturnResult)
                    {
                        return;
                    }

                    long _GroupUuid = _GroupSelector.ReturnGroupuuid;
                    // The single chosen group is wrapped in a one-element list, so PasteSublink
                    // gets the same shape as from batch paste.
                    _GroupUuids = new List<long>() { _GroupUuid };
                }

                // 粘贴
                CopyCutPasteCommand.PasteSublink(tDBKey, _GroupUuids, tModel);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 批量粘贴
        /// </summary>
        internal void Button_BatchPaste_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();
                if (tDBKey == null)
                {
                    return;
                }

                // 获取model
                CopyCutPasteModel tModel = CopyCutPasteHelper.GetModel();
                // Batch paste accepts the same clipboard model as single paste.
                if (tModel == null
                    || tModel.DataType != EDataType.Sublink
                    || tModel.Indexs.Count <= 0)
                {
                    return;
                }

                // 选择群组
                Selector.TreeSelector _GroupSelector = new Selector.TreeSelector(tDBKey, EDataType.Account);
                // Unlike single paste, batch paste ignores the tree selection and always opens a
                // TreeSelector of type Account, which can return several targets.
                _GroupSelector.ShowDialog();
                if (!_GroupSelector.ReturnResult)
                {
                    return;
                }

                // All returned uuids go to PasteSublink in one call, so each chosen target
                // receives the pasted sublinks.
                List<long> _GroupUuids = _GroupSelector.ReturnUuids;

                // 粘贴
                CopyCutPasteCommand.PasteSublink(tDBKey, _GroupUuids, tModel);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        internal void Button_Copy_OnClick() 
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();
                if (tDBKey == null)
                {
                    return;
                }

                // The selection must pass SelectCheck before any permission-count check runs.
                List<long> tIndexs = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // 权限检测
                if (!CheckManager.Permission_CopyCount(ref tIndexs))
                {
                    return;
                }

                // The export model has NeedID set to false. Its report filter is a new object
                // filled from the current FilterManager start date, end date and show flag at the
                // moment of the click.
                Domain.Common.Export.ExportSelectModel model = new Domain.Common.Export.ExportSelectModel()
                {
                    Key = tDBKey,

                    NeedID = false,

                    ReportFilter = new Domain.Common.Report.GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    }
                };


                // 复制
                CopyCutPasteCommand.CopySublink(tDBKey, tIndexs, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        internal void Button_Cut_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                // Cut validates the selection exactly as copy does.
                List<long> tIndexs = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // 权限检测
                if (!CheckManager.Permission_CopyCount(ref tIndexs))
                {
                    return;
                }

                // Cut builds the same export model as copy; only the command differs.
                Domain.Common.Export.ExportSelectModel model = new Domain.Common.Export.ExportSelectModel()
                {
                    Key = tDBKey,

                    NeedID = false,

                    ReportFilter = new Domain.Common.Report.GridReportFilter()
                    {
                        StartDate = FilterManager.ReportFilter.StartDate,
                        EndDate = FilterManager.ReportFilter.EndDate,
                        IsShowReport = FilterManager.ReportFilter.IsShowReport
                    }
                };

                // 剪切
                CopyCutPasteCommand.CutSublink(tDBKey, tIndexs, model);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        internal void Button_Delete_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                // Delete needs a selection that passes SelectCheck before confirmation is asked.
                List<long> tIndexs = GetSelectedUuid.Invoke();

                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // Only a Yes answer deletes. No, or closing the dialog, leaves the data untouched.
                if (MessageBox.Show(BaseLang.SedExecuteDelete,
                        BaseLang.SedPromptInfo, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // 删除
                    DeleteCommand.DeleteSublink(tDBKey, tIndexs);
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
        internal void Button_DeleteReAdd_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // 权限不足
                if (!CheckManager.Permission_DeleteAdd())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();

                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // 删除并新建
                DeleteCommand.DeleteSublinkReAdd(tDBKey, tIndexs);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 还原
        /// </summary>
        internal void Restore()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();

                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // As with delete, the restore command runs only after the user answers Yes.
                if (MessageBox.Show(BaseLang.SedSublinkRestore,
                        BaseLang.SedPromptInfo, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    // 还原
                    RestoreCommand.RestoreSublink(tDBKey, tIndexs);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 一键上传
        /// </summary>
        internal void Button_Upload_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }
                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();
                // With no selection, the user is asked whether to use all records. Yes replaces
                // the list with GetAllUuid's result; any other answer aborts. This path has no
                // SelectCheck.
                if (tIndexs == null || tIndexs.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageBox.Show(BaseLang.SedSelectAll, BaseLang.SedPromptInfo, MessageBoxButton.YesNo))
                    {
                        tIndexs = GetAllUuid.Invoke();
                    }
                    else
                    {
                        return;
                    }
                }

                // 一键上传
                UploadCommand.UploadIdealNegativeKeyword(tDBKey, tIndexs);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// URL批量编辑
        /// </summary>
        internal void Button_URL_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // 权限检测
                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }
                // 权限检测
                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // URL批量编辑
                URLEdit _URLEdit = URLEdit.GetInstance();
                _URLEdit.ToShowDialog(EDataType.Sublink);
                if (!_URLEdit.ReturnResult)
                {
                    return;
                }

                // The dialog's ReturnData is passed straight to the batch URL command together
                // with the key and the selection.
                URLEditModel _Model = _URLEdit.ReturnData;

                // URL批量编辑
                URLEditCommand.BSublinkURLEdit(tDBKey, tIndexs, _Model);

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 文本编辑
        /// </summary>
        internal void Button_WordEdit_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // 权限检测
                if (!CheckManager.Permission_AdvancedEdit())
                {
                    return;
                }
                // 权限检测
                if (!CheckManager.Permission_TemplateBatch())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();
                if (!CheckManager.SelectCheck(tIndexs))
                {
                    return;
                }

                // Word editing uses the same three permission gates and selection check as URL
                // editing.
                WordEdit _Model = WordEdit.GetInstance();
                _Model.ToShowDialog(EDataType.Sublink);
                if (!_Model.ReturnResult)
                {
                    return;
                }

                WordEditModel tWordEditModel = _Model.ReturnData;
                // The null-conditional turns a null ReturnData into a null switch value, which
                // falls to default and does nothing. Each case casts EditModel to the matching
                // model type; a mismatch throws InvalidCastException, which the catch below logs.
                switch (tWordEditModel?.EditType)
                {
                    case EWordEditType.Insert:
                        WordEditCommand.WordInsertLink(tDBKey, tIndexs, (WordInsertEditModel)tWordEditModel.EditModel);
                        break;
                    case EWordEditType.Replace:
                        WordEditCommand.WordReplaceLink(tDBKey, tIndexs, (WordReplaceEditModel)tWordEditModel.EditModel);
                        break;
                    case EWordEditType.Common:
                        WordEditCommand.WordCommon(tDBKey, tIndexs, (WordCommonEditModel)tWordEditModel.EditModel);
                        break;
                    case EWordEditType.Delete:
                        WordEditCommand.WordDeleteLink(tDBKey, tIndexs, (WordDeleteEditModel)tWordEditModel.EditModel);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 导出
        /// </summary>
        internal void Button_Export_OnClick()
        {
            try
            {
                // 权限检测
                if (!CheckManager.GeneralCheck())
                {
                    return;
                }

                // 权限检测
                if (!CheckManager.Permission_Export())
                {
                    return;
                }

                DBKey tDBKey = GetKey.Invoke();

                if (tDBKey == null)
                {
                    return;
                }

                List<long> tIndexs = GetSelectedUuid.Invoke();

                // Same select-all prompt as upload: an empty or null selection becomes all records
                // on Yes, and any other answer aborts.
                if (tIndexs == null || tIndexs.Count == 0)
                {
                    if (MessageBoxResult.Yes == MessageBox.Show(BaseLang.SedSelectAll, BaseLang.SedPromptInfo, MessageBoxButton.YesNo))
                    {
                        tIndexs = GetAllUuid.Invoke();
                    }
                    else
                    {
                        return;
                    }
                }

                // 选择路径
                Microsoft.Win32.SaveFileDialog tDlg = new Microsoft.Win32.SaveFileDialog();
                // The save dialog opens on the desktop.
                tDlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                // The default file name is the account name, then the localized export name, then
                // a timestamp in the form yyyyMMddHHmmss.
                tDlg.FileName = MainManager.CurrentUser.AccName + BaseLang.SedSublinkExportFileName + DateTime.Now.ToString("yyyyMMddHHmmss");
                // DefaultExt and Filter restrict the save to .csv. RestoreDirectory restores the
                // process working directory after the dialog closes.
                tDlg.DefaultExt = ".csv";
                tDlg.Filter = "CSV (逗号分隔)(*.csv)|*.csv";
                tDlg.RestoreDirectory = true;

                // ShowDialog returns a nullable bool, and only an explicit true proceeds. A false
                // or null result cancels the export with nothing written.
                if (tDlg.ShowDialog() == true)
                {
                    // 参数
                    Domain.Common.Export.ExportSelectModel model = new Domain.Common.Export.ExportSelectModel()
                    {
                        FilePath = tDlg.FileName,
                        Key = tDBKey,

                        NeedID = true,

                        ReportFilter = new Domain.Common.Report.GridReportFilter()
                        {
                            StartDate = FilterManager.ReportFilter.StartDate,
                            EndDate = FilterManager.ReportFilter.EndDate,
                            IsShowReport = FilterManager.ReportFilter.IsShowReport
                        }
                    };

                    // 导出子链
                    ExportCommand.ExportSublinks(tDBKey, tIndexs, model);
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 筛选变动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSearchChangeHandler(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A null key stops the handler before any filter state changes, and
                // _CurrentSelectIndex is not updated.
                DBKey tDbKey = GetKey.Invoke();
                if (tDbKey == null)
                {
                    return;
                }

                // 高级筛选窗口控制是否显示
                if (_SublinkAction.comboBox_Search.SelectedItem != null)
                {
                    // Because of the as cast, an item that is not a CommonControlItem gives null
                    // here. Reading Value then throws, and the catch logs it.
                    CommonControlItem _DataItem = _SublinkAction.comboBox_Search.SelectedItem as CommonControlItem;
                    ETemplateSearch tType = (Editor.Domain.CommEnum.ETemplateSearch)_DataItem.Value;
                    // The All choice clears the sublink template filter, then falls through to
                    // refresh the display and record the index.
                    if (tType == ETemplateSearch.All)
                    {
                        // 关闭模版筛选
                        FilterManager.CloseTemplateSearch(EDataType.Sublink);
                    }
                    else if (tType == ETemplateSearch.AdvancedSearch)
                    {
                        // 打开高级筛选窗口
                        this._SublinkAction.comboBox_Search.SelectionChanged -= this.OnSearchChangeHandler;
                        // The handler is detached on the line above so that resetting
                        // SelectedIndex below does not re-enter this method; it is reattached
                        // right after.
                        Search.AdvancedSearchTool _NewMod = new Editor.Application.Search.AdvancedSearchTool();
                        var _Flag = _NewMod.SetNewAdvancedWindows(_AdvancedSearchWindows, EDataType.Sublink);
                        // Returns the box to the last committed choice. For example, if index 2
                        // was active and the user picks advanced search, the box shows index 2
                        // again once the window has been set up.
                        this._SublinkAction.comboBox_Search.SelectedIndex = _CurrentSelectIndex;
                        this._SublinkAction.comboBox_Search.SelectionChanged += this.OnSearchChangeHandler;

                        // When SetNewAdvancedWindows returns false, the handler returns before
                        // refreshing the display or recording the index. Otherwise it falls
                        // through, and the recorded index is the restored one.
                        if (_Flag == false)
                        {
                            return;
                        }
                    }
                    else
                    {
                        // 设置模版筛选
                        String _FilterName = EnumExtensions.GetAttachBinderData(tType);
                        // An item carrying a saved advanced search replaces the Sublink entry in
                        // SelecedMadSearch. The old entry is removed first because TryAdd does not
                        // overwrite an existing key. The filter name then comes from the saved
                        // search rather than the enum binding.
                        if (_DataItem.AdSearch != null)
                        {
                            // 设置当前选中的筛选
                            FilterManager.SelecedMadSearch.TryRemove(EDataType.Sublink, out var _);
                            FilterManager.SelecedMadSearch.TryAdd(EDataType.Sublink, _DataItem.AdSearch);
                            _FilterName = _DataItem.AdSearch.Name;
                        }

                        // The template filter is set with the enum value and whichever name was
                        // chosen above.
                        FilterManager.SetTemplateSearch(EDataType.Sublink, tType, _FilterName);
                    }

                    // After any filter change, the display is refreshed for the current key.
                    if (tDbKey != null)
                    {
                        // 过滤后选择第一项显示
                        MainManager.ToDisplayCenter(tDbKey);
                    }


                    // The index is recorded only after the choice has been handled, so a throw
                    // earlier keeps the previous value.
                    this._CurrentSelectIndex = _SublinkAction.comboBox_Search.SelectedIndex;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// Both counts are converted to strings and written to the panel's RecordCount display. The
        /// update is wrapped in a delegate handed to InvokeHelper with the panel and
        /// DispatcherPriority.Normal, rather than assigned directly.
        /// </summary>
        internal void SetSelectedAndRecordCount(int aSelectCount, int aRecordCount)
        {
            try
            {
                InvokeHelper.Invoke(_SublinkAction, () =>
                {
                    _SublinkAction.RecordCount.SelectedCountTextStr = aSelectCount.ToString();
                    _SublinkAction.RecordCount.RecordCountTextStr = aRecordCount.ToString();
                },
                    DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
