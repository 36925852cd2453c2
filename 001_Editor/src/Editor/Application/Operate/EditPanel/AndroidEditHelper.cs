/*
 * Connects an AndroidEdit panel's controls to the editing of MAndroid records. Init gives each
 * text and image control this helper's key provider and value-change handler, and fills the pause
 * combo box. ToLoadData stores the source key and queues a task on _TaskTimer. Its handler, under
 * _QueryLock, reads the selected ids from GetSelectedUuid and then does one of three things: it
 * clears and disables the panel when nothing is selected, shows placeholder multi-edit state when
 * several ids are selected, or loads the single record and copies its changed fields into the
 * controls. User edits must pass EditCheck, which needs _EditAble set by a finished load, and are
 * then sent to EditCommand.Android_Edit with the current key and ids.
 */
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.Common;
using System.ComponentModel;

namespace Editor.Application.Operate.EditPanel
{
    public class AndroidEditHelper
    {
        /// <summary>
        /// Panel whose controls this helper drives. It is assigned once in the constructor before
        /// Init runs, because Init dereferences it immediately.
        /// </summary>
        private AndroidEdit _UI;

        /// <summary>
        /// Supplied by the owner and read on every query. If it is unset, or returns null or an
        /// empty list, the query clears and disables the panel.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        #region 字段

        /// <summary>
        /// Placeholder shown as DefaultText in the three text boxes and as the status label while
        /// several records are selected.
        /// </summary>
        private readonly string DefaultHolder = "显示默认值请留空";

        /// <summary>
        /// Record loaded for a single selection; null in multi-selection or after clearing. Edits
        /// are compared against it to skip unchanged values, and ApplyConfig diffs against the
        /// previous one.
        /// </summary>
        private MAndroid _CurAndroid;
        /// <summary>
        /// Fingerprint from TransformToText of the last multi-selection. It is reset to "" on
        /// single selection or clear, so the next multi-selection always re-initialises the preset.
        /// </summary>
        private string _LastSelected = "";
        /// <summary>
        /// Blank MAndroid that records the values already sent in multi-selection mode. It is
        /// recreated only when the selection fingerprint changes and is null otherwise.
        /// </summary>
        private MAndroid _CurChangeAndroid;
        /// <summary>
        /// Set only when Init completes without an exception. EditCheck requires it, so designer
        /// mode or a failed Init blocks every edit.
        /// </summary>
        private bool _Inited = false;
        /// <summary>
        /// Cleared at once by ToLoadData and set again only by a query that finds at least one id.
        /// In the single branch it is set after ApplyConfig has been called, so edit events raised
        /// before that point are rejected by EditCheck.
        /// </summary>
        private bool _EditAble = false;

        /// <summary>
        /// Source key passed to every Android_Edit call and handed to the controls through
        /// GetCurrentDBKey.
        /// </summary>
        private DBKey _CurSrcKey;
        private LIFOTaskTimer _TaskTimer;
        /// <summary>
        /// Ids that every edit is applied to. The list is replaced on each query and on clear.
        /// </summary>
        private List<long> _CurUuids;
        /// <summary>
        /// Lock object that serialises TaskTimerHandle's query and clear work.
        /// </summary>
        private object _QueryLock;

        #endregion 字段

        #region 构造函数

        public AndroidEditHelper(AndroidEdit aControl)
        {
            // Both fields are created before Init, so nothing that Init wires up can see them as
            // null.
            _CurUuids = new List<long>();
            _QueryLock = MyTools.NewGuid();
            _UI = aControl;
            Init();
        }

        #endregion 构造函数

        #region 基础组件信号接收

        #region 初始化方法

        private void Init()
        {
            // In the designer this returns before _TaskTimer exists and leaves _Inited false, so
            // no edit can pass EditCheck.
            if (ExInterface.IsDesigner) return;
            try
            {
                // Every queued load task is handed back to TaskTimerHandle, the callback given
                // here.
                _TaskTimer = new LIFOTaskTimer(TaskTimerHandle);

                #region 编辑框-应用名称 信号接受

                // Every control gets the same key provider and handler. ValueChanged_Handle tells
                // them apart by sender.ToString(), so a control only has effect if that string
                // matches one of its case labels.
                _UI.TextBox_AppnameH1.GetDBKey = GetCurrentDBKey;
                _UI.TextBox_AppnameH1.ValueChanged = ValueChanged_Handle;

                #endregion

                #region 图片框-应用图片 信号接受

                _UI.ImageItem_PicImg.GetDBKey = GetCurrentDBKey;
                _UI.ImageItem_PicImg.ValueChanged = ValueChanged_Handle;

                #endregion

                #region 编辑框-安卓APK下载URL 信号接受

                _UI.TextBox_AndroiddownloadUrl.GetDBKey = GetCurrentDBKey;
                _UI.TextBox_AndroiddownloadUrl.ValueChanged = ValueChanged_Handle;

                #endregion

                #region 编辑框-安卓APK详情URL 信号接受

                _UI.TextBox_AndroiddetailUrl.GetDBKey = GetCurrentDBKey;
                _UI.TextBox_AndroiddetailUrl.ValueChanged = ValueChanged_Handle;

                #endregion

                #region 单击
                // Clicking the panel moves focus to the nearest focusable ancestor through
                // FocusSelf.
                _UI.MouseLeftButtonDown += UserControl_LeftClickSignal;

                #endregion 单击

                #region 下拉框-是否暂停 信号接受初始化
                // The items bind Text for display and Value for the EPause value. The selection
                // starts empty so that no pause value is implied before a load.
                _UI.ComboBox_Pause.SelectedValuePath = "Value";
                _UI.ComboBox_Pause.DisplayMemberPath = "Text";
                _UI.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                _UI.ComboBox_Pause.SelectedItem = null;
                _UI.ComboBox_Pause.SelectionChanged += SelectionChanged_Handle;
                #endregion 下拉框-是否暂停 信号接受初始化

                #region 复合控件状态初始化
                _UI.Label_Status.Content = "";
                #endregion 复合控件状态初始化

                // Reached only if every wiring step above succeeded.
                _Inited = true;
            }
            catch (Exception ex)
            {
                // A failure here leaves _Inited false, so all later edits are rejected.
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 单击方法:不执行任何操作，结束编辑时保存
        private void UserControl_LeftClickSignal(object sender, MouseButtonEventArgs e)
        {
            try
            {
                FocusSelf(_UI);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 下拉框:选项/取消选项时 执行参数修改
        /// <summary>
        /// Sends a pause change when the user picks an item. A null selection, as set by
        /// ClearControlData and SetControlMulti, sends nothing.
        /// </summary>
        private void SelectionChanged_Handle(object sender, SelectionChangedEventArgs e)
        {
            if (ExInterface.IsDesigner) return;
            try
            {
                if (!EditCheck()) return;

                if (_UI.ComboBox_Pause.SelectedItem != null)
                {
                    // The item's Value is cast to EPause, relying on PauseSource items carrying
                    // EPause values.
                    var aPause = (EPause)(_UI.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    if (_CurAndroid != null)
                    {
                        // With one record loaded, the value is sent only if it differs from the
                        // loaded Pause.
                        if (_CurAndroid.Pause != aPause)
                        {
                            EditCommand.Android_Edit(_CurSrcKey, _CurUuids, MAndroid.DBProperty.Pause, aPause);
                        }
                    }
                    else
                    {
                        // In multi-selection there is no loaded value to compare against, so every
                        // pick is sent to all ids in _CurUuids.
                        EditCommand.Android_Edit(_CurSrcKey, _CurUuids, nameof(MAndroid.Pause), aPause);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 基础框:数值改变时 执行参数修改
        /// <summary>
        /// Shared handler for all text and image controls. The property name comes from the sender,
        /// and the value is sent only when it differs from the tracked copy.
        /// </summary>
        private void ValueChanged_Handle(object sender, string value)
        {
            if (ExInterface.IsDesigner) return;
            try
            {
                if (!EditCheck()) return;

                // 根据发送方确定属性名，解决跨控件问题
                var aValue = value;
                var aProperty = "";
                // A null sender leaves aProperty as "", which matches no case, so nothing is sent.
                if (sender != null) aProperty = sender.ToString();
                if (_CurAndroid != null) // 如果有选中项 在当前数据上修改
                {
                    switch (aProperty)
                    {
                        case MAndroid.DBProperty.AppnameH1:
                            {
                                if (_CurAndroid.AppnameH1 != aValue)
                                {
                                    // The local copy is updated before sending, so re-entering the
                                    // same value is not sent twice.
                                    _CurAndroid.AppnameH1 = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case MAndroid.DBProperty.AndroiddownloadUrl:
                            {
                                if (_CurAndroid.AndroiddownloadUrl != aValue)
                                {
                                    _CurAndroid.AndroiddownloadUrl = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case MAndroid.DBProperty.AndroiddetailUrl:
                            {
                                if (_CurAndroid.AndroiddetailUrl != aValue)
                                {
                                    _CurAndroid.AndroiddetailUrl = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case MAndroid.DBProperty.PicImg:
                            {
                                if (_CurAndroid.PicImg != aValue)
                                {
                                    _CurAndroid.PicImg = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                    }
                }
                else // 如果没有选中项 在预设中修改
                {
                    // Multi-selection path: values are compared against _CurChangeAndroid, which
                    // starts as a new MAndroid for each new selection. For example, with ids 5 and
                    // 9 selected, typing "A" as the app name sends it to both; typing "A" again is
                    // skipped.
                    switch (aProperty)
                    {
                        case nameof(MAndroid.AppnameH1):
                            {
                                if (_CurChangeAndroid.AppnameH1 != aValue)
                                {
                                    _CurChangeAndroid.AppnameH1 = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case nameof(MAndroid.AndroiddownloadUrl):
                            {
                                if (_CurChangeAndroid.AndroiddownloadUrl != aValue)
                                {
                                    _CurChangeAndroid.AndroiddownloadUrl = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case nameof(MAndroid.AndroiddetailUrl):
                            {
                                if (_CurChangeAndroid.AndroiddetailUrl != aValue)
                                {
                                    _CurChangeAndroid.AndroiddetailUrl = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                        case nameof(MAndroid.PicImg):
                            {
                                if (_CurChangeAndroid.PicImg != aValue)
                                {
                                    _CurChangeAndroid.PicImg = aValue;
                                    EditCommand.Android_Edit(_CurSrcKey, _CurUuids, aProperty, aValue);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("控件编辑功能错误", ex);
            }
        }
        #endregion

        #endregion 基础组件信号接收

        #region 获取数据源

        /// <summary>
        /// Key provider given to the controls; it returns null after ToClear or before the first
        /// load.
        /// </summary>
        private DBKey GetCurrentDBKey()
        {
            return _CurSrcKey;
        }

        #endregion 获取数据源

        #region 数据开放方法
        /// <summary>
        /// Public entry point for loading a source. Editing is disabled immediately so that control
        /// events arriving before the queued query finishes are rejected, and the key is stored at
        /// once.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                _EditAble = false;
                _CurSrcKey = aKey;
                if (aKey == null)
                {
                    // A null key is queued as well, so clearing goes through the same task path
                    // and lock as loading.
                    var aTaskState = new LIFOTaskState(null);
                    _TaskTimer.AddTask(aTaskState);
                }
                else
                {
                    var aTaskState = new LIFOTaskState(_CurSrcKey);
                    _TaskTimer.AddTask(aTaskState);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs queued load tasks. A task whose parameter is an object[] has its first element read
        /// as the key and queried; any other task clears and disables the panel. TaskCancel is
        /// checked before each step, so a task that has been cancelled stops early.
        /// </summary>
        private void TaskTimerHandle(LIFOTaskState aTaskState)
        {
            try
            {
                if (aTaskState != null && aTaskState.TaskParam as object[] != null)
                {
                    if (aTaskState.TaskCancel) return;
                    var aDBKey = ((object[])aTaskState.TaskParam)[0] as DBKey;

                    if (aTaskState.TaskCancel) return;
                    // Holding the lock keeps two handler runs on different threads from
                    // interleaving their updates to _CurUuids, _CurAndroid and the controls.
                    lock (_QueryLock)
                    {
                        TaskTimerQueryManaged(aDBKey);
                    }
                }
                else
                {
                    if (aTaskState.TaskCancel) return;
                    lock (_QueryLock)
                    {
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
        /// Decides the edit mode from the count of selected ids and loads the matching state.
        /// </summary>
        private void TaskTimerQueryManaged(DBKey aSrcKey)
        {
            try
            {
                _CurUuids = new List<long>();
                if (this.GetSelectedUuid != null)
                {
                    _CurUuids = this.GetSelectedUuid.Invoke();
                }
                if (_CurUuids == null || _CurUuids.Count == 0)
                {
                    // When nothing is selected, ToClear also nulls _CurSrcKey and _EditAble stays
                    // false, so editing waits for the next ToLoadData.
                    ToClear();
                    EnableControl(false);
                    return;
                }
                else if (_CurUuids.Count > 1)
                {
                    EnableControl(true);
                    // Passing null empties the error display, because several records have no
                    // single status to show.
                    ValidateResult(null);
                    // 多选模式下只有切换编辑对象数量时才重新声明预设器
                    var aSelectedInfo = TransformToText(_CurUuids);
                    // An unchanged fingerprint keeps _CurChangeAndroid and the placeholders, so
                    // reloading the same selection does not wipe values already sent.
                    if (aSelectedInfo != this._LastSelected)
                    {
                        this._LastSelected = aSelectedInfo;
                        this._CurChangeAndroid = new MAndroid();
                        SetControlMulti();
                    }
                    // A null _CurAndroid sends later edits through the preset branch of
                    // ValueChanged_Handle.
                    this._CurAndroid = null;
                    this._EditAble = true;
                }
                else if (_CurUuids.Count == 1)
                {
                    EnableControl(true);
                    // Single selection: the record is fetched by the only selected id.
                    var aNew = BAndroid.GetByIndex(aSrcKey, _CurUuids[0]);
                    if (aNew != null)
                    {
                        ValidateResult(aNew);
                        // ApplyConfig receives the previous record before _CurAndroid is replaced,
                        // so only differing fields are rewritten; on a first load the previous
                        // record is null and every field is written.
                        ApplyConfig(this._CurAndroid, aNew);
                        this._CurAndroid = aNew;
                    }
                    // Clearing the fingerprint guarantees that a later multi-selection re-creates
                    // the preset and placeholders.
                    this._LastSelected = "";
                    this._CurChangeAndroid = null;
                    this._EditAble = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a selection fingerprint from the count plus the first, middle and last ids. For
        /// [3, 8, 12, 20], center is 4 / 2 = 2, giving "4-3-12-20". Two selections with the same
        /// count and the same ids at those positions produce the same text.
        /// </summary>
        private string TransformToText(List<long> aSelectedUuid)
        {
            string aResult = "";
            try
            {
                int aSelected = aSelectedUuid.Count;
                switch (aSelected)
                {
                    case 1: aResult = $"{aSelected}-{aSelectedUuid[0].ToString()}"; break;
                    case 2: aResult = $"{aSelected}-{aSelectedUuid[0].ToString()}-{aSelectedUuid[1].ToString()}"; break;
                    default:
                        {
                            int center = aSelected / 2;
                            aResult = $"{aSelected}-{aSelectedUuid[0].ToString()}-{aSelectedUuid[center].ToString()}-{aSelectedUuid[aSelected - 1].ToString()}"; break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aResult;
        }

        /// <summary>
        /// 用于检查是否可编辑
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            try
            {
                // All five conditions must hold: a load has finished, Init succeeded, at least one
                // id is selected and a key is set.
                if (this._EditAble && this._Inited && this._CurUuids != null && this._CurUuids.Count > 0 && this._CurSrcKey != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 用于清除状态
        /// </summary>
        public void ToClear()
        {
            // ToClear does not change _EditAble; callers pair it with EnableControl(false). With
            // _CurSrcKey null, EditCheck fails until the next ToLoadData.
            _CurSrcKey = null;
            _CurUuids = new List<long>();
            _CurAndroid = null;
            _LastSelected = "";
            _CurChangeAndroid = null;
            ValidateResult(null);
            ClearControlData();
        }

        /// <summary>
        /// 用于设置是否可用
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // The change is marshalled through InvokeHelper on the panel, so this method can
                // be called from TaskTimerHandle.
                InvokeHelper.Invoke(this._UI, () =>
                {
                    this._UI.IsEnabled = value;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion 数据开放方法

        #region 内部方法
        /// <summary>
        /// Builds the error messages shown for a record from its nonzero ConflictsStatus and
        /// RepeatStatus codes via ErrorManager. A null record yields an empty list, which clears
        /// the display.
        /// </summary>
        private void ValidateResult(MAndroid aMod)
        {
            try
            {
                var aErrors = new List<string>();
                if(aMod!=null)
                {
                    if (aMod.ConflictsStatus != 0)
                    {
                        var aConflicts = ErrorManager.GetValidationResult((long)aMod.ConflictsStatus);
                        aErrors.Add(aConflicts.Message);
                    }
                    if (aMod.RepeatStatus != 0)
                    {
                        var aRepeat = ErrorManager.GetValidationResult((long)aMod.RepeatStatus);
                        aErrors.Add(aRepeat.Message);
                    }
                    // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                    // error list is stored, so this adds none.
                    var aStatus = new List<LocalStatusModel>();
                    if (aStatus != null)
                    {
                        if (aStatus.Count > 0)
                        {
                            foreach (var aItem in aStatus)
                            {
                                var aResult = ErrorManager.GetValidationResult(aItem.ErrorCode);
                                aErrors.Add(aResult.Message);
                            }
                        }
                    }
                }
                // The whole list is assigned at once, replacing any earlier errors.
                InvokeHelper.Invoke(this._UI, () =>
                {
                    this._UI.Record_Error.ErrorSource = aErrors;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Empties the values, DefaultText placeholders, status label and pause selection. Clearing
        /// the combo selection sends no edit, because SelectionChanged_Handle ignores a null item.
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                InvokeHelper.Invoke(this._UI, () =>
                {
                    this._UI.ImageItem_PicImg.ClearImagePath();
                    this._UI.TextBox_AppnameH1.Text = "";
                    this._UI.TextBox_AndroiddownloadUrl.Text = "";
                    this._UI.TextBox_AndroiddetailUrl.Text = "";
                    this._UI.TextBox_AppnameH1.DefaultText = "";
                    this._UI.TextBox_AndroiddownloadUrl.DefaultText = "";
                    this._UI.TextBox_AndroiddetailUrl.DefaultText = "";

                    this._UI.Label_Status.Content = "";
                    this._UI.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Same as ClearControlData except that DefaultHolder is shown as the placeholder and
        /// status, marking the fields as shared by several records.
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(this._UI, () =>
                {
                    this._UI.ImageItem_PicImg.ClearImagePath();
                    this._UI.TextBox_AppnameH1.Text = "";
                    this._UI.TextBox_AndroiddownloadUrl.Text = "";
                    this._UI.TextBox_AndroiddetailUrl.Text = "";
                    this._UI.TextBox_AppnameH1.DefaultText = DefaultHolder;
                    this._UI.TextBox_AndroiddownloadUrl.DefaultText = DefaultHolder;
                    this._UI.TextBox_AndroiddetailUrl.DefaultText = DefaultHolder;

                    this._UI.Label_Status.Content = DefaultHolder;
                    this._UI.ComboBox_Pause.SelectedItem = null;
                });

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Copies aTarget into the controls, skipping every field whose value equals aSource; a
        /// null aSource writes them all.
        /// </summary>
        private void ApplyConfig(MAndroid aSource, MAndroid aTarget)
        {
            try
            {
                InvokeHelper.Invoke(this._UI, () =>
                {
                    try
                    {
                        // Placeholders left over from multi-selection mode are cleared on every
                        // single load.
                        this._UI.TextBox_AppnameH1.DefaultText = "";
                        this._UI.TextBox_AndroiddownloadUrl.DefaultText = "";
                        this._UI.TextBox_AndroiddetailUrl.DefaultText = "";
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                        {
                            this._UI.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }
                        if (aSource == null || aSource.AppnameH1 != aTarget.AppnameH1)
                        {
                            this._UI.TextBox_AppnameH1.Text = aTarget.AppnameH1;
                        }
                        if (aSource == null || aSource.AndroiddownloadUrl != aTarget.AndroiddownloadUrl)
                        {
                            this._UI.TextBox_AndroiddownloadUrl.Text = aTarget.AndroiddownloadUrl;
                        }
                        if (aSource == null || aSource.AndroiddetailUrl != aTarget.AndroiddetailUrl)
                        {
                            this._UI.TextBox_AndroiddetailUrl.Text = aTarget.AndroiddetailUrl;
                        }
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // The status label shows the text GetAttachBinderData produces for
                            // OnlineStatus.
                            this._UI.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // Selects the combo item whose Value, as an int, equals Pause; with no
                            // match the selection is left as it is.
                            foreach (CommonControlItem aItem in this._UI.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)aItem.Value == (int)aTarget.Pause)
                                {
                                    // Setting SelectedItem raises SelectionChanged, which still
                                    // has to pass EditCheck before anything is sent.
                                    this._UI.ComboBox_Pause.SelectedItem = aItem;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("控件赋值失败", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Walks up the Parent chain from aSelf to the first focusable FrameworkElement and makes
        /// it the focused element in aSelf's focus scope; if no ancestor is focusable, null is
        /// passed.
        /// </summary>
        private void FocusSelf(FrameworkElement aSelf)
        {
            if (this._UI != null)
            {
                InvokeHelper.Invoke(this._UI, () =>
                {
                    var aRootParent = aSelf.Parent as FrameworkElement;
                    while (aRootParent != null)
                    {
                        if (aRootParent != null && aRootParent.Focusable) break;
                        aRootParent = aRootParent.Parent as FrameworkElement;
                    }
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aSelf), aRootParent);
                });
            }
        }

        #endregion 内部方法
    }
}
