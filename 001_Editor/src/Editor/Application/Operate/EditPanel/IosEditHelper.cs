/*
 * Binds a panel for one or more iOS entries to its name, image, download URL and pause controls,
 * and turns user edits into EditCommand.Ios_Edit calls. A load request hands the key to a delayed
 * task timer. Its callback, under a lock, reads the selected ids through the GetSelectedUuid
 * delegate and picks a mode: with none selected it clears and disables the panel, with one it
 * loads that row through BIos.GetByIndex and binds it, and with several it shows placeholder text.
 * Edits pass EditCheck and are then compared with a model kept for the current mode, so an
 * unchanged value is not sent. Control updates are routed through InvokeHelper.Invoke on the
 * control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Pro.Common;
using log4net;
using System.Windows.Input;
using Editor.Application.Command;
using Editor.Domain.EditorDB;
using Editor.Domain.Common;
using Editor.Domain;
using Editor.BLL.EditorDB;
using Editor.BLL;
using Editor.Domain.SQL.Model;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.Error;
using Editor.Domain.CommEnum;
namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    //类名：IosEditHelper
    //功能描述：前台帮助类
    /// </summary>
    public class IosEditHelper
    {
        /// <summary>
        /// The edited control. Init points its editors at GetDBKey and Edit_Generic.
        /// </summary>
        IosEdit _UC;
        // IOS属性
        readonly string mNullText = "<数据为空>";
        /// <summary>
        /// 获取选中的Uuid【委托】
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Row loaded for a single selection, updated in place on each sent edit so later
        /// comparisons see the new value. It is null in multi-select or cleared state, and
        /// Edit_Generic and the combo box handler use that null to pick the multi-select path.
        /// </summary>
        MIos _OldModel;
        /// <summary>
        /// Tag from GetTag for the current multi-selection; empty when the panel is not in
        /// multi-select mode.
        /// </summary>
        String _MultiSelectedUuid = "";
        /// <summary>
        /// Values already sent for the current multi-selection. It starts as an empty MIos and is
        /// only replaced when the selection tag changes, so selecting the same set again keeps
        /// suppressing repeated values.
        /// </summary>
        MIos _OldModel_Mul;
        bool _CanEdit;
        /// <summary>
        /// False from ToLoadData until LoadDataX finishes a load of one or more entries, so
        /// EditCheck drops edits raised while a load is pending.
        /// </summary>
        bool _IsOk;
        /// <summary>
        /// Key of the database being edited. ToLoadData sets it, ToClear nulls it, and editors read
        /// it through GetDBKey.
        /// </summary>
        DBKey _CurrentKey;
        LIFOTaskTimer _DelayTask;
        /// <summary>
        /// Ids selected at the last load; every Ios_Edit call targets this list.
        /// </summary>
        List<long> _SelectedUuid;
        /// <summary>
        /// Lock that keeps a load and a clear in the delayed callback from overlapping.
        /// </summary>
        object _LockObj;
        public IosEditHelper(IosEdit aControl)
        {
            _SelectedUuid = new List<long>();
            _LockObj = MyTools.NewGuid();
            _UC = aControl;
            Init();
        }

        #region 初始化
        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            try
            {
                // The timer calls Callback_DelayTask with each queued LIFOTaskState.
                _DelayTask = new LIFOTaskTimer(Callback_DelayTask);
                // ------ 事件订阅 start --------
                _UC.TextBox_AppnameH1.GetDBKey = GetDBKey;
                // Edit_Generic switches on sender.ToString(), so each editor's string form has to
                // equal the MIos property name it edits.
                _UC.TextBox_AppnameH1.ValueChanged = Edit_Generic;
                _UC.ImageItem_PicImg.GetDBKey = GetDBKey;
                _UC.ImageItem_PicImg.ValueChanged = Edit_Generic;//“应用图片”
                _UC.TextBox_IosdownloadUrl.GetDBKey = GetDBKey;
                _UC.TextBox_IosdownloadUrl.ValueChanged = Edit_Generic;
                _UC.MouseLeftButtonDown += UC_MouseLeftButtonDown;
                // 暂停修改
                _UC.ComboBox_Pause.SelectedValuePath = "Value";
                _UC.ComboBox_Pause.DisplayMemberPath = "Text";
                _UC.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Nothing is selected until data loads; the selection handler ignores a null item.
                _UC.ComboBox_Pause.SelectedItem = null;
                _UC.ComboBox_Pause.SelectionChanged += ComboBox_SelectionChanged;
                // ------ 事件订阅 end --------
                _UC.Label_Status.Content = "";
                // Set last, so if wiring above throws, the error is logged and editing stays off.
                _CanEdit = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 事件
        /// <summary>
        /// Clicking the panel background moves focus away from its editors through ClearFocus.
        /// </summary>
        void UC_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ClearFocus(_UC);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Changes made while no row is loaded, or before a load finishes, are not sent.
                if (!EditCheck())
                { return; }
                // ClearControlData and SetControlMulti set the selection to null, which ends up
                // here and sends nothing.
                if (_UC.ComboBox_Pause.SelectedItem == null)
                {
                    return;
                }
                EPause value = (EPause)((_UC.ComboBox_Pause.SelectedItem as CommonControlItem).Value);
                // One entry: only send when the value differs from the loaded model. Several
                // entries: always sent, because the entries may hold different values.
                if (_OldModel != null)
                {
                    if (_OldModel.Pause != value)
                    {
                        EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, "Pause", value);
                    }
                }
                else
                {
                    EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, "Pause", value);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 绑定数据
        /// <summary>
        /// 加载数据,IOS专用
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Blocks edits until the delayed load completes.
                _IsOk = false;
                _CurrentKey = aKey;
                // Both branches queue a LIFOTaskState; only the key given to it differs.
                if (aKey == null)
                {
                    LIFOTaskState state = new LIFOTaskState(null);
                    _DelayTask.AddTask(state);
                }
                else
                {
                    LIFOTaskState state = new LIFOTaskState(_CurrentKey);
                    _DelayTask.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 延迟回调
        /// </summary>
        void Callback_DelayTask(LIFOTaskState aState)
        {
            try
            {
                // A state whose parameter is an object array carries the key as its first element
                // and leads to a load; any other state clears and disables the panel.
                if (aState != null && aState.TaskParam as object[] != null)
                {
                    // TaskCancel is checked before and after reading the key, so a state cancelled
                    // in between is still skipped.
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    var mIos_Key = (aState.TaskParam as object[])[0] as DBKey;
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    // 加锁防止操作过快造成数据错乱
                    lock (_LockObj)
                    {
                        // Held across the whole load so that a clear or another load cannot
                        // interleave with it.
                        LoadDataX(mIos_Key);
                    }
                }
                else
                {
                    if (aState.TaskCancel)
                    {
                        return;
                    }
                    lock (_LockObj)
                    {
                        // Clearing nulls _CurrentKey and empties the selection, so EditCheck fails
                        // until the next load.
                        ToClear();
                        EnableControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载数据,IOS专用
        /// </summary>
        private void LoadDataX(DBKey aKey)
        {
            try
            {
                // 选中
                _SelectedUuid = new List<long>();

                // Without a GetSelectedUuid delegate the list stays empty and the panel is cleared
                // and disabled.
                if (GetSelectedUuid != null)
                {
                    _SelectedUuid = GetSelectedUuid();
                }

                if (_SelectedUuid == null || _SelectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                MIos mModel = null;

                // Several entries: no row is read, because the entries may hold different values.
                if (_SelectedUuid.Count > 1)
                {
                    EnableControl(true);
                    ShowError_Punish(null);
                    // Controls are reset to placeholders only when the selection changes, so
                    // loading the same set again does not wipe what the user typed.
                    String mCurrentSelectedUuid = GetTag(_SelectedUuid);
                    if (mCurrentSelectedUuid != _MultiSelectedUuid)
                    {
                        _MultiSelectedUuid = mCurrentSelectedUuid;
                        _OldModel_Mul = new MIos();
                        SetControlMulti();
                    }
                    // A null _OldModel marks multi-select mode for Edit_Generic and the combo box
                    // handler.
                    _OldModel = null;
                    _IsOk = true;
                }
                else if (_SelectedUuid.Count == 1)
                {
                    EnableControl(true);
                    // One entry: its row is read from the key's database by its id.
                    mModel = BIos.GetByIndex(aKey, _SelectedUuid[0]);
                    if (mModel != null)
                    {
                        ShowError_Punish(mModel);
                        // The previous row is passed so only differing controls are rewritten; for
                        // example, moving between two entries with the same download URL leaves
                        // that text box untouched.
                        SetUcData(_OldModel, mModel);
                        _OldModel = mModel;
                    }
                    // Leaving multi-select resets its tag, so coming back to the same
                    // multi-selection rebuilds the placeholders and a fresh _OldModel_Mul.
                    _MultiSelectedUuid = "";
                    _OldModel_Mul = null;
                    _IsOk = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 返回tag选中
        /// </summary>
        /// <param name="aSelectedUuid"></param>
        /// <returns></returns>
        string GetTag(List<long> aSelectedUuid)
        {
            string mResult = "";
            try
            {
                // The signature is the count plus a few ids: one id gives "1_id", two give both
                // ids, more give first, middle and last. For example, [5, 8, 9, 12] has middle
                // index 4 / 2 = 2, giving "4_5_9_12". An empty list throws in the default branch,
                // is logged and yields "".
                var mCount = aSelectedUuid.Count;
                switch (mCount)
                {
                    case 1:
                        mResult = mCount + "_" + aSelectedUuid[0];
                        break;
                    case 2:
                        mResult = mCount + "_" +
                          aSelectedUuid[0] + "_" +
                          aSelectedUuid[1];
                        break;
                    default:
                        Int32 mMiddle = (Int32)mCount / 2;
                        mResult = mCount + "_" +
                          aSelectedUuid[0] + "_" +
                          aSelectedUuid[mMiddle] + "_" +
                          aSelectedUuid[mCount - 1];
                        break;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return mResult;
        }
        #endregion

        #region 修改数据
        /// <summary>
        /// 修改操作
        /// </summary>
        void Edit_Generic(object sender, string newValue)
        {
            try
            {
                if (!EditCheck())
                { return; }
                // The editor's ToString names the field. A null sender gives an empty tag, which
                // matches no case, so nothing is sent.
                var mNewValue = newValue;
                String mTag = "";
                if (sender != null)
                {
                    mTag = sender.ToString();
                }
                // One entry compares against the loaded row; several entries compare against the
                // values already sent for this selection.
                if (_OldModel != null)
                {
                    switch (mTag)
                    {
                        case "AppnameH1":
                            if (_OldModel.AppnameH1 == mNewValue)
                            {
                                break;
                            }
                            // Stored before sending, so the same value reported again is skipped.
                            _OldModel.AppnameH1 = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;
                        case "PicImg":
                            if (_OldModel.PicImg == mNewValue)
                            {
                                break;
                            }
                            _OldModel.PicImg = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;
                        case "IosdownloadUrl":
                            if (_OldModel.IosdownloadUrl == mNewValue)
                            {
                                break;
                            }
                            _OldModel.IosdownloadUrl = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;

                    }
                }
                else
                {
                    switch (mTag)
                    {
                        case "AppnameH1":
                            // _OldModel_Mul starts as a new MIos, so the first value for a field
                            // in a multi-selection is compared against that new object's field.
                            if (_OldModel_Mul.AppnameH1 == mNewValue)
                            {
                                break;
                            }
                            _OldModel_Mul.AppnameH1 = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;
                        case "PicImg":
                            if (_OldModel_Mul.PicImg == mNewValue)
                            {
                                break;
                            }
                            _OldModel_Mul.PicImg = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;
                        case "IosdownloadUrl":
                            if (_OldModel_Mul.IosdownloadUrl == mNewValue)
                            {
                                break;
                            }
                            _OldModel_Mul.IosdownloadUrl = mNewValue;
                            EditCommand.Ios_Edit(_CurrentKey, _SelectedUuid, mTag, mNewValue);
                            break;

                    }
                }
                ;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("IosEditHelper.Edit_Generic", ex);
            }
        }
        /// <summary>
        /// Given to the editors so they read the current key each time they call it.
        /// </summary>
        DBKey GetDBKey()
        {
            return _CurrentKey;
        }

        #endregion

        #region 检查
        /// <summary>
        /// 修改检查
        /// </summary>
        public bool EditCheck()
        {
            // True only when editing is on, the last load has finished, at least one id is
            // selected and a key is set.
            try
            {
                // 验证是否是可编辑
                if (_CanEdit && _IsOk
                    && _SelectedUuid != null &&
                    _SelectedUuid.Count > 0
                    && _CurrentKey != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        #endregion

        #region 控件操作
        /// <summary>
        /// 清空
        /// </summary>
        public void ToClear()
        {
            // A null key makes EditCheck fail until the next load.
            _CurrentKey = null;
            // Takes a new empty list; the old one may be the one returned by GetSelectedUuid, so
            // the caller's list is left as it is.
            _SelectedUuid = new List<long>();
            _OldModel = null;
            _MultiSelectedUuid = "";
            _OldModel_Mul = null;
            ShowError_Punish(null);
            ClearControlData();
        }
        /// <summary>
        /// 是否可以使用
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                // Runs through InvokeHelper.Invoke on the control at Normal priority, like every
                // control update in this class.
                InvokeHelper.Invoke(_UC, () =>
                {
                    _UC.IsEnabled = value;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        ///  错误信息处理：惩罚和锁定
        /// </summary>
        void ShowError_Punish(MIos aModel)
        {
            try
            {
                //惩罚和锁定
                if (aModel == null)
                {
                    // No model: show an empty error list.
                    InvokeHelper.Invoke(_UC, () =>
                    {
                        _UC.Record_Error.ErrorSource = new List<string>();
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                var mError = new List<string>();
                // Nonzero conflict and repeat codes are turned into messages by ErrorManager; zero
                // adds nothing.
                if (aModel.ConflictsStatus != 0)
                {
                    mError.Add(ErrorManager.GetValidationResult(aModel.ConflictsStatus).Message);
                }
                if (aModel.RepeatStatus != 0)
                {
                    mError.Add(ErrorManager.GetValidationResult(aModel.RepeatStatus).Message);
                }
                //本地规则验证
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                var mLocalStatus = new List<LocalStatusModel>();
                if (mLocalStatus != null && mLocalStatus.Count > 0)
                {
                    foreach (var item in mLocalStatus)
                    {
                        mError.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }
                // The message list is built first and then set on the error control in one step.
                InvokeHelper.Invoke(_UC, () =>
                {
                    _UC.Record_Error.ErrorSource = mError;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 绑定数据到控件
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Blank text and empty placeholders mean no entry; the combo box's null selection
                // is ignored by its handler.
                InvokeHelper.Invoke(_UC, () =>
                {
                    _UC.TextBox_AppnameH1.Text = "";
                    _UC.ImageItem_PicImg.ClearImagePath();
                    _UC.TextBox_IosdownloadUrl.Text = "";
                    _UC.TextBox_AppnameH1.DefaultText = "";
                    _UC.TextBox_IosdownloadUrl.DefaultText = "";
                    _UC.Label_Status.Content = "";
                    _UC.ComboBox_Pause.SelectedItem = null;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 绑定数据到控件
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(_UC, () =>
                {
                    _UC.TextBox_AppnameH1.Text = "";
                    _UC.ImageItem_PicImg.ClearImagePath();
                    _UC.TextBox_IosdownloadUrl.Text = "";
                    // The placeholder shows that the selected entries' values are not displayed.
                    _UC.TextBox_AppnameH1.DefaultText = mNullText;
                    _UC.TextBox_IosdownloadUrl.DefaultText = mNullText;
                    _UC.Label_Status.Content = mNullText;
                    _UC.ComboBox_Pause.SelectedItem = null;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 绑定数据到控件
        /// </summary>
        void SetUcData(MIos aSource, MIos aTarget)
        {
            try
            {
                InvokeHelper.Invoke(_UC, () =>
                {
                    _UC.TextBox_AppnameH1.DefaultText = "";
                    _UC.TextBox_IosdownloadUrl.DefaultText = "";
                    // A null source, as on the first load or after a clear, writes every control.
                    // Otherwise each control is written only when its field differs from the
                    // previous row.
                    if (aSource == null || aSource.AppnameH1 != aTarget.AppnameH1)
                    {
                        _UC.TextBox_AppnameH1.Text = aTarget.AppnameH1;
                    }
                    if (aSource == null || aSource.PicImg != aTarget.PicImg)
                    {

                        _UC.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                    }
                    if (aSource == null || aSource.IosdownloadUrl != aTarget.IosdownloadUrl)
                    {
                        _UC.TextBox_IosdownloadUrl.Text = aTarget.IosdownloadUrl;
                    }
                    if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                    {
                        // The status label shows the OnlineStatus value mapped through
                        // GetAttachBinderData.
                        _UC.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                    }
                    if (aSource == null || aSource.Pause != aTarget.Pause)
                    {
                        // Selects the item whose EPause equals the row's Pause; if none matches,
                        // the current selection stays.
                        foreach (CommonControlItem item in _UC.ComboBox_Pause.ItemsSource)
                        {
                            if ((EPause)(item.Value) == aTarget.Pause)
                            {
                                _UC.ComboBox_Pause.SelectedItem = item;
                                break;
                            }
                        }
                    }

                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 清除TextBox的焦点
        /// </summary>
        void ClearFocus(FrameworkElement aTextBox)
        {
            if (_UC == null)
            {
                return;
            }
            InvokeHelper.Invoke(_UC, () =>
            {
                // Walks up from the element's parent to the first ancestor that is a focusable
                // input element.
                var parent = (FrameworkElement)aTextBox.Parent;
                while (parent != null && !(parent is IInputElement && ((IInputElement)parent).Focusable))
                {
                    parent = (FrameworkElement)parent.Parent;
                }
                // Focus in the element's focus scope moves to that ancestor, or to null if none
                // was found, which takes focus away from an editor inside the panel.
                DependencyObject scope = FocusManager.GetFocusScope(aTextBox);
                FocusManager.SetFocusedElement(scope, parent as IInputElement);
            }, System.Windows.Threading.DispatcherPriority.Normal);
        }
        #endregion

    }
}
