/*
 * Connects an edit panel to MSeniorBanner records: it wires the panel's text boxes, image item and
 * pause combo box, fills them from the selected records and turns user changes into
 * EditCommand.SeniorBanner_Edit calls. ToLoadData stores the key and queues it on a LIFOTaskTimer
 * whose callback, DoTaskLoadData, runs DoLoadData under _Lock. DoLoadData picks a mode by the id
 * count from GetSelectedUuid: none clears and disables the panel, one loads the record into the
 * controls, several blank them and track edits in a shared object. Edits pass EditCheck only after
 * a finished load, and each is sent only when it differs from the stored value.
 */
using Editor.Application.Command;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using log4net;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;

using Enum = System.Enum;
using Editor.Domain.Error;
using Pro.Common;
using Editor.Application;
using Editor.Domain.SQL.Model;
using Editor.Domain.SQL;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 大图栏编辑Helper
    /// </summary>
    public class SeniorBannerEditHelper
    {
        #region 字段
        /// <summary>
        /// 取得选中ID列表
        /// </summary>
        public Func<List<long>> GetSelectedUuid;

        /// <summary>
        /// 大图栏编辑窗口
        /// </summary>
        private SeniorBannerEdit _SeniorBannerEdit;

        /// <summary>
        /// Placeholder文本
        /// </summary>
        private readonly string _placeholderText;

        /// <summary>
        /// 是否可编辑
        /// </summary>
        private bool _CapEdit = false;
        /// <summary>
        /// 是否可编辑判断
        /// </summary>
        private bool _CapEditCheck = false;
        /// <summary>
        /// 对象KEY
        /// </summary>
        private DBKey _Key = null;
        /// <summary>
        /// 子任务管理
        /// </summary>
        private LIFOTaskTimer _Scheduler;
        /// <summary>
        /// 多選項目數量標識
        /// </summary>
        private string _MultiFlag = "";
        /// <summary>
        /// 线程锁对象
        /// </summary>
        private object _Lock = Pro.Common.MyTools.NewGuid();
        /// <summary>
        /// 多选时编辑数据对象
        /// </summary>
        private MSeniorBanner _MultiObject;
        /// <summary>
        /// ID鍵列表
        /// </summary>
        private List<long> _Ids = new List<long>();
        /// <summary>
        /// 当前原始数据对象
        /// </summary>
        private MSeniorBanner _Object;
        #endregion

        #region 构造

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aControl">大图栏编辑窗口</param>
        public SeniorBannerEditHelper(SeniorBannerEdit aControl)
        {
            // _placeholderText is set once here and is written as DefaultText into every text box,
            // and as content into the status label, by SetControlMulti; SetControlData and
            // ClearControlData reset those DefaultText values to empty.
            _placeholderText = "[多值]";   //多选时需要使用该内容填充
            // The panel must be stored before InitControl runs, because InitControl reads its
            // child controls.
            this._SeniorBannerEdit = aControl;
            // InitControl builds the scheduler and hooks the handlers; if it fails, _CapEdit stays
            // false and EditCheck rejects every edit.
            InitControl();
        } 
        #endregion

        #region 方法
        /// <summary>
        /// 初始化Other（继续初始化控件）
        /// </summary>
        private void InitControl()
        {
            // With the switch set, nothing is wired: _Scheduler is never created and _CapEdit
            // stays false.
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // The scheduler calls DoTaskLoadData with each state that ToLoadData adds; that
                // callback is the only path from ToLoadData to DoLoadData.
                _Scheduler = new LIFOTaskTimer(s => { DoTaskLoadData(s); });
                // Each edit control gets GetDBKey, which returns whatever _Key holds at call time,
                // so a control sees the key of the latest ToLoadData, or null after ToClear. Its
                // ValueChanged goes to ChkContentDataChanged, which finds the field from the
                // sender.
                this._SeniorBannerEdit.TextBox_Title.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_Title.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_DescText.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_DescText.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_TargetUrl.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_TargetUrl.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_ShowUrl.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_ShowUrl.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                // The image item follows the same pattern as the text boxes, so a new image path
                // reaches ChkContentDataChanged as a string under the PicImg field.
                this._SeniorBannerEdit.ImageItem_PicImg.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.ImageItem_PicImg.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathH11.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathH11.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathUrl1.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathUrl1.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathH12.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathH12.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathUrl2.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathUrl2.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathH13.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathH13.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                this._SeniorBannerEdit.TextBox_SubpathUrl3.GetDBKey = GetDBKey;
                this._SeniorBannerEdit.TextBox_SubpathUrl3.ValueChanged = ((sender, value) =>
                {
                    ChkContentDataChanged(sender, value);
                });
                // A left click on the panel runs ChgFocus, which moves focus away from the control
                // being edited.
                this._SeniorBannerEdit.MouseLeftButtonDown += OnLeftMouseDown;
                // The pause items are bound by their Value and Text members. SetControlData and
                // the pause handler both read Value as EPause.
                this._SeniorBannerEdit.ComboBox_Pause.SelectedValuePath = "Value";
                this._SeniorBannerEdit.ComboBox_Pause.DisplayMemberPath = "Text";
                this._SeniorBannerEdit.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Clearing the selection before the SelectionChanged subscription below means this
                // first reset reaches no handler; later null selections from ClearControlData and
                // SetControlMulti do reach the handler but are dropped by its null check.
                this._SeniorBannerEdit.ComboBox_Pause.SelectedItem = null;
                this._SeniorBannerEdit.ComboBox_Pause.SelectionChanged += ((sender, e) =>
                {
                    ComboBox_Pause_SelectionChanged(sender, e);
                });
                // _CapEdit is set last so that it is true only when every step above ran without
                // an exception.
                this._SeniorBannerEdit.Label_Status.Content = "";
                _CapEdit = true;
            }
            catch (Exception ex)
            {
                // A failure during wiring is only logged, leaving the panel partly wired and
                // _CapEdit false.
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        #region 事件
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With the switch set, a new selection is never sent.
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // EditCheck fails while a load is pending (ToLoadData clears _CapEditCheck), after
                // ToClear (no key or ids) and when InitControl did not finish.
                if (!this.EditCheck()) return;
                // A null selection, as set by InitControl, ClearControlData and SetControlMulti,
                // sends nothing.
                if (this._SeniorBannerEdit.ComboBox_Pause.SelectedItem != null)
                {
                    // The item's Value is the same EPause that SetControlData matches against; if
                    // the selected item is not a CommonControlItem carrying an EPause, the
                    // exception is caught and logged below.
                    EPause value = (EPause)(this._SeniorBannerEdit.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    // In single mode the edit is sent only when the value differs from the loaded
                    // record's Pause; unlike the text fields, _Object.Pause is not updated here,
                    // so the comparison stays against the loaded value until the next load.
                    if (_Object != null)
                    {
                        if (_Object.Pause != value)
                        {
                            Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, nameof(MSeniorBanner.Pause), value);
                        }
                    }
                    else
                    {
                        // In multi mode _Object is null and no pause value is tracked, so every
                        // non-null selection is sent for all ids in _Ids.
                        Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, nameof(MSeniorBanner.Pause), value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        /// <summary>
        /// 栏位头左键按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The panel itself is passed, so the search for a focusable element starts at the
                // panel's parent.
                ChgFocus(this._SeniorBannerEdit);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        #endregion

        #region 数据显示

        /// <summary>
        /// 开始同步选中的ID并显示信息
        /// </summary>
        /// <param name="aKey">数据关键值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Clearing _CapEditCheck first makes EditCheck reject edits until DoLoadData for
                // this request sets it again.
                this._CapEditCheck = false;
                // _Key is replaced at once, before the queued load runs, so GetDBKey and any edit
                // already use the new key.
                this._Key = aKey;
                if (aKey == null)
                {
                    // A null key is also handed to the scheduler instead of being handled here, so
                    // its work runs in DoTaskLoadData under _Lock, as every load does.
                    LIFOTaskState state = new LIFOTaskState(null);
                    _Scheduler.AddTask(state);
                }
                else
                {
                    LIFOTaskState state = new LIFOTaskState(this._Key);
                    _Scheduler.AddTask(state);
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        /// <summary>
        /// 取得编辑状态标识
        /// </summary>
        /// <param name="aSelectedUuid">选中ID列表</param>
        /// <returns></returns>
        private string GetMultiFlag(List<long> aSelectedUuid)
        {
            // The flag stands for a selection by its count and up to three ids (first, middle,
            // last); DoLoadData compares it with _MultiFlag to decide whether the multi-select
            // controls must be reset.
            string result = "";
            try
            {
                int count = aSelectedUuid.Count;
                switch (count)
                {
                    // Example: ids [7] give "1#7".
                    case 1:
                        result = count + "#" + aSelectedUuid[0].ToString();
                        break;
                    // Example: ids [7, 9] give "2#7#9".
                    case 2:
                        result = count + "#" + aSelectedUuid[0].ToString() + "#" + aSelectedUuid[1].ToString();
                        break;
                    default:
                        // For three or more ids, mid = count / 2 with integer division; ids [10,
                        // 20, 30, 40, 50] give mid 2 and "5#10#30#50". Two selections with the
                        // same count and the same first, middle and last id give the same flag. An
                        // empty list also lands here; index 0 throws, which is caught, and the
                        // result stays "".
                        int mid = count / 2;
                        result = count + "#" + aSelectedUuid[0].ToString() + "#" + aSelectedUuid[mid].ToString() + "#" + aSelectedUuid[count - 1].ToString();
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
            return result;
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="aKey">数据关键值</param>
        private void DoLoadData(DBKey aKey)
        {
            // With the switch set, the panel keeps its current content and _CapEditCheck stays
            // false.
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // _Ids is replaced rather than cleared, so a list already returned by
                // GetSelectedUuid is not emptied here; with no GetSelectedUuid delegate the
                // selection counts as empty.
                _Ids = new List<long>();
                if (GetSelectedUuid != null)
                {
                    // The list from the delegate is kept as _Ids itself and is passed with every
                    // edit.
                    _Ids = GetSelectedUuid();
                }
                // No selection: ToClear drops the key, ids and objects and blanks the controls,
                // then the panel is disabled; _CapEditCheck stays false, so no edit passes.
                if (_Ids == null || _Ids.Count == 0)
                {
                    ToClear();
                    this.EnableControl(false);
                    return;
                }
                // Several ids: record errors are cleared, because no single record is shown.
                if (_Ids.Count > 1)
                {
                    this.EnableControl(true);
                    this.SetRecordError(null);
                    string flag = GetMultiFlag(_Ids);
                    // The controls and the shared edit object are reset only when the flag
                    // changes, so reloading the same multi selection keeps the values already
                    // stored in _MultiObject.
                    if (flag != this._MultiFlag)
                    {
                        this._MultiFlag = flag;
                        this._MultiObject = new MSeniorBanner();
                        this.SetControlMulti();
                    }
                    // _Object is null in multi mode; this is what makes ChkContentDataChanged
                    // compare and store against _MultiObject, and makes the pause handler send
                    // without comparing.
                    this._Object = null;
                    this._CapEditCheck = true;
                }
                else if (_Ids.Count == 1)
                {
                    this.EnableControl(true);
                    //取得最新数据
                    MSeniorBanner data = Editor.BLL.EditorDB.BSeniorBanner.GetByIndex(aKey, _Ids[0]);
                    // If no record is found, the controls and _Object keep their previous content,
                    // yet editing is still enabled below.
                    if (data != null)
                    {
                        this.SetRecordError(data);
                        // The previous _Object is passed as the source, so SetControlData rewrites
                        // only the fields that differ from what is already shown; after a multi
                        // selection or a clear, _Object is null and every field is written.
                        this.SetControlData(this._Object, data);
                        // _Object becomes the record that later edits are compared against and
                        // updated in place.
                        this._Object = data;
                    }
                    // Clearing _MultiFlag means a later multi selection always counts as changed
                    // and resets its controls.
                    this._MultiFlag = "";
                    this._MultiObject = null;
                    this._CapEditCheck = true;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }
        #endregion

        #region 异步处理
        /// <summary>
        /// 异步加载数据任务子线程执行体
        /// </summary>
        /// <param name="aTaskParam">任务参数</param>
        private void DoTaskLoadData(LIFOTaskState aTaskParam)
        {
            // With the switch set, queued loads are dropped.
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // A state carrying a parameter is a load; the key is read as the first element of
                // TaskParam taken as an object array.
                if (aTaskParam != null && aTaskParam.TaskParam != null)
                {
                    // TaskCancel is checked both before and after reading the key, so a cancelled
                    // task stops before taking the lock.
                    if (aTaskParam.TaskCancel) return;
                    DBKey aKey = ((object[])aTaskParam.TaskParam)[0] as DBKey;
                    if (aTaskParam.TaskCancel) return;
                    // _Lock makes loads run one at a time, so two loads never change _Ids,
                    // _Object, _MultiObject and _MultiFlag at once.
                    lock (this._Lock)
                    {
                        this.DoLoadData(aKey);
                    }
                }
                else
                {
                    // With no parameter, the panel is cleared and disabled, again under _Lock.
                    if (aTaskParam.TaskCancel) return;
                    lock (this._Lock)
                    {
                        ToClear();
                        this.EnableControl(false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }
        #endregion

        #region 编辑保存

        /// <summary>
        /// 取得数据关键值
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            // Handed to every edit control in InitControl; returns null between ToClear and the
            // next ToLoadData.
            return this._Key;
        }

        /// <summary>
        /// 刚才更改的数据
        /// </summary>
        /// <param name="value">变更的值</param>
        private void ChkContentDataChanged(object sender, string value)
        {
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // Edits are rejected during a pending load, after a clear, or when InitControl did
                // not finish; see EditCheck.
                if (!this.EditCheck()) return;
                string newValue = value;
                string field = "";
                if (sender != null)
                {
                    // sender.ToString() must give the MSeniorBanner property name of the field;
                    // the case labels use nameof, so they match those names exactly.
                    field = sender.ToString();
                }
                // Every case follows one pattern: compare against _Object in single mode or
                // _MultiObject in multi mode, store the new value there first, then send the edit
                // for all of _Ids. Storing first means a repeated ValueChanged with the same text
                // sends nothing. Example: typing "A" into the title of a record whose Title is "B"
                // sets _Object.Title to "A" and sends one Title edit; a second "A" is dropped.
                switch (field)
                {
                    case nameof(MSeniorBanner.Title):
                        if(_Object != null)
                        {
                            if(_Object.Title != newValue)
                            {
                                _Object.Title = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            // _MultiObject starts as a new MSeniorBanner made in DoLoadData, so a
                            // first value equal to that object's initial Title is not sent.
                            if(_MultiObject.Title != newValue)
                            {
                                _MultiObject.Title = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.DescText):
                        if(_Object != null)
                        {
                            if(_Object.DescText != newValue)
                            {
                                _Object.DescText = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.DescText != newValue)
                            {
                                _MultiObject.DescText = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.TargetUrl):
                        if(_Object != null)
                        {
                            if(_Object.TargetUrl != newValue)
                            {
                                _Object.TargetUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.TargetUrl != newValue)
                            {
                                _MultiObject.TargetUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.ShowUrl):
                        if(_Object != null)
                        {
                            if(_Object.ShowUrl != newValue)
                            {
                                _Object.ShowUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.ShowUrl != newValue)
                            {
                                _MultiObject.ShowUrl = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    // PicImg arrives from the image item as a string, just like the text fields.
                    case nameof(MSeniorBanner.PicImg):
                        if(_Object != null)
                        {
                            if(_Object.PicImg != newValue)
                            {
                                _Object.PicImg = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.PicImg != newValue)
                            {
                                _MultiObject.PicImg = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathH11):
                        if(_Object != null)
                        {
                            if(_Object.SubpathH11 != newValue)
                            {
                                _Object.SubpathH11 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathH11 != newValue)
                            {
                                _MultiObject.SubpathH11 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathUrl1):
                        if(_Object != null)
                        {
                            if(_Object.SubpathUrl1 != newValue)
                            {
                                _Object.SubpathUrl1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathUrl1 != newValue)
                            {
                                _MultiObject.SubpathUrl1 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathH12):
                        if(_Object != null)
                        {
                            if(_Object.SubpathH12 != newValue)
                            {
                                _Object.SubpathH12 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathH12 != newValue)
                            {
                                _MultiObject.SubpathH12 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathUrl2):
                        if(_Object != null)
                        {
                            if(_Object.SubpathUrl2 != newValue)
                            {
                                _Object.SubpathUrl2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathUrl2 != newValue)
                            {
                                _MultiObject.SubpathUrl2 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathH13):
                        if(_Object != null)
                        {
                            if(_Object.SubpathH13 != newValue)
                            {
                                _Object.SubpathH13 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathH13 != newValue)
                            {
                                _MultiObject.SubpathH13 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    case nameof(MSeniorBanner.SubpathUrl3):
                        if(_Object != null)
                        {
                            if(_Object.SubpathUrl3 != newValue)
                            {
                                _Object.SubpathUrl3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        else
                        {
                            if(_MultiObject.SubpathUrl3 != newValue)
                            {
                                _MultiObject.SubpathUrl3 = newValue;
                                Editor.Application.Command.EditCommand.SeniorBanner_Edit(_Key, _Ids, field, newValue);
                            }
                        }
                        break;
                    // A sender that names no handled field, including a null sender giving an
                    // empty field, is ignored.
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error("ChkContentDataChanged", ex);
            }
        }

        /// <summary>
        /// 清除编辑信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ClearControlData()
        {
            try
            {
                // Control writes run through InvokeHelper on the panel, because this method is
                // reached from DoLoadData, which runs inside the scheduler callback.
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
                    this._SeniorBannerEdit.TextBox_Title.Text = "";
                    this._SeniorBannerEdit.TextBox_DescText.Text = "";
                    this._SeniorBannerEdit.TextBox_TargetUrl.Text = "";
                    this._SeniorBannerEdit.TextBox_ShowUrl.Text = "";
                    // The image is cleared with ClearImagePath instead of a Text property.
                    this._SeniorBannerEdit.ImageItem_PicImg.ClearImagePath();
                    this._SeniorBannerEdit.TextBox_SubpathH11.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl1.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathH12.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl2.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathH13.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl3.Text = "";
                    // DefaultText is emptied too, so no multi-select placeholder stays behind.
                    this._SeniorBannerEdit.TextBox_Title.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_DescText.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_TargetUrl.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_ShowUrl.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathH11.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl1.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathH12.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl2.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathH13.DefaultText = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl3.DefaultText = "";
                    this._SeniorBannerEdit.Label_Status.Content = "";
                    // Setting the selection to null raises SelectionChanged, which the pause
                    // handler ignores for null.
                    this._SeniorBannerEdit.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }
        
        /// <summary>
        /// 是否可编辑
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            try
            {
                // Each condition covers its own case: _CapEditCheck is false from ToLoadData until
                // its load ends, _CapEdit is false when InitControl did not finish, and _Ids and
                // _Key are empty or null after ToClear. All must hold for any edit to be sent.
                if (this._CapEditCheck && this._CapEdit && this._Ids != null && this._Ids.Count > 0 && this._Key != null)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
            return false;
        }

        /// <summary>
        /// 启用或禁用控件
        /// </summary>
        /// <param name="value">True=启用, False=禁用</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnableControl(bool value)
        {
            try
            {
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    // Disabling the panel also disables its child controls, because IsEnabled is
                    // inherited down the WPF element tree.
                    this._SeniorBannerEdit.IsEnabled = value;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }
        /// <summary>
        /// 多选时赋值页面编辑控件
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
                    // Text is blanked so that no single record's values show while several are
                    // selected; ClearImagePath does the same for the image.
                    this._SeniorBannerEdit.TextBox_Title.Text = "";
                    this._SeniorBannerEdit.TextBox_DescText.Text = "";
                    this._SeniorBannerEdit.TextBox_TargetUrl.Text = "";
                    this._SeniorBannerEdit.TextBox_ShowUrl.Text = "";
                    this._SeniorBannerEdit.ImageItem_PicImg.ClearImagePath();
                    this._SeniorBannerEdit.TextBox_SubpathH11.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl1.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathH12.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl2.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathH13.Text = "";
                    this._SeniorBannerEdit.TextBox_SubpathUrl3.Text = "";
                    // Each text box shows the placeholder as DefaultText, and the status label
                    // shows it as its content.
                    this._SeniorBannerEdit.TextBox_Title.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_DescText.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_TargetUrl.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_ShowUrl.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathH11.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathUrl1.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathH12.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathUrl2.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathH13.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.TextBox_SubpathUrl3.DefaultText = _placeholderText;
                    this._SeniorBannerEdit.Label_Status.Content = _placeholderText;
                    // The pause combo box is left with no selection, because no single pause value
                    // is shown for the group.
                    this._SeniorBannerEdit.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        /// <summary>
        /// 清除当前数据及编辑信息
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ToClear()
        {
            // _Key becomes null, so EditCheck fails until the next ToLoadData.
            this._Key = null;
            if (this._Ids != null)
            {
                // The list is emptied in place; if GetSelectedUuid returned a list that it also
                // holds, that list is emptied too.
                this._Ids.Clear();
            }
            // With _Object and _MultiFlag reset, the next single load writes every field and the
            // next multi load resets the controls.
            this._Object = null;
            this._MultiFlag = "";
            this._MultiObject = null;
            // Record errors and control contents are cleared through their own InvokeHelper calls.
            this.SetRecordError(null);
            this.ClearControlData();
        }

        /// <summary>
        /// 赋值页面编辑控件
        /// </summary>
        /// <param name="aSource">原数据</param>
        /// <param name="aTarget">目标数据</param>
        private void SetControlData(MSeniorBanner aSource, MSeniorBanner aTarget)
        {
            try
            {
                // All reads of aTarget and all control writes happen inside the invoked block; an
                // exception there is logged by the inner catch.
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
                    try
                    {
                        // DefaultText is cleared for every box first, which removes any
                        // multi-select placeholder even from fields that are not rewritten below.
                        this._SeniorBannerEdit.TextBox_Title.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_DescText.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_TargetUrl.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_ShowUrl.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathH11.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathUrl1.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathH12.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathUrl2.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathH13.DefaultText = "";
                        this._SeniorBannerEdit.TextBox_SubpathUrl3.DefaultText = "";
                        // Each field is written only when there is no source or the source value
                        // differs. Example: loading record B after record A, where both titles are
                        // "Sale", leaves TextBox_Title untouched, while a different DescText is
                        // written.
                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            this._SeniorBannerEdit.TextBox_Title.Text = aTarget.Title;
                        }
                        if (aSource == null || aSource.DescText != aTarget.DescText)
                        {
                            this._SeniorBannerEdit.TextBox_DescText.Text = aTarget.DescText;
                        }
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            this._SeniorBannerEdit.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            this._SeniorBannerEdit.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }
                        // The image path goes through SetImagePathAsyn instead of a Text property.
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                        {
                            this._SeniorBannerEdit.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }
                        if (aSource == null || aSource.SubpathH11 != aTarget.SubpathH11)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathH11.Text = aTarget.SubpathH11;
                        }
                        if (aSource == null || aSource.SubpathUrl1 != aTarget.SubpathUrl1)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathUrl1.Text = aTarget.SubpathUrl1;
                        }
                        if (aSource == null || aSource.SubpathH12 != aTarget.SubpathH12)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathH12.Text = aTarget.SubpathH12;
                        }
                        if (aSource == null || aSource.SubpathUrl2 != aTarget.SubpathUrl2)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathUrl2.Text = aTarget.SubpathUrl2;
                        }
                        if (aSource == null || aSource.SubpathH13 != aTarget.SubpathH13)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathH13.Text = aTarget.SubpathH13;
                        }
                        if (aSource == null || aSource.SubpathUrl3 != aTarget.SubpathUrl3)
                        {
                            this._SeniorBannerEdit.TextBox_SubpathUrl3.Text = aTarget.SubpathUrl3;
                        }
                        // The status label shows the value that GetAttachBinderData returns for
                        // the record's OnlineStatus.
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            this._SeniorBannerEdit.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // The combo box item whose EPause Value equals the record's Pause is
                            // selected; if none matches, the selection is left as it was.
                            foreach (CommonControlItem item in this._SeniorBannerEdit.ComboBox_Pause.ItemsSource)
                            {
                                if ((EPause)item.Value == aTarget.Pause)
                                {
                                    this._SeniorBannerEdit.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error("SetControlData", ex);
                    }
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }

        /// <summary>
        /// 处理当前对象打开的错误
        /// </summary>
        /// <param name="aTarget">当前打开对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetRecordError(MSeniorBanner aTarget)
        {
            // With the switch set, the error list is left as it is.
            if (Editor.Domain.Define.DefineSwitch.CommContinue) return; //方便注释测试用
            try
            {
                // A null target, as passed for a multi selection and by ToClear, shows an empty
                // error list.
                if (aTarget == null)
                {
                    InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                    {
                        this._SeniorBannerEdit.Record_Error.ErrorSource = new List<string>();
                    }, DispatcherPriority.Normal);
                    return;
                }
                // The whole list is built first and then assigned to Record_Error.ErrorSource in
                // one InvokeHelper call, replacing the earlier list; each message comes from
                // ErrorManager.GetValidationResult for its status code.
                List<string> errors = new List<string>();
                // A non-zero conflict or repeat status adds one message each.
                if (aTarget.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(aTarget.ConflictsStatus).Message);
                }
                if (aTarget.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult(aTarget.RepeatStatus).Message);
                }
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> subItems = new List<LocalStatusModel>();
                if (subItems != null && subItems.Count > 0)
                {
                    foreach (LocalStatusModel item in subItems)
                    {
                        errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                    }
                }
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    this._SeniorBannerEdit.Record_Error.ErrorSource = errors;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType).Error(ex);
            }
        }
        #endregion

        #region 切换焦点
        /// <summary>
        /// 切换焦点（解决当前的文本框不失去焦点的问题）
        /// </summary>
        /// <param name="aFE">当前对象</param>
        private void ChgFocus(FrameworkElement aFE)
        {
            // Nothing happens when no panel is held.
            if (this._SeniorBannerEdit != null)
            {
                InvokeHelper.Invoke(this._SeniorBannerEdit, () =>
                {
                    // The walk starts at aFE's parent, not at aFE itself, and climbs until it
                    // finds an element with Focusable set or reaches the top of the tree.
                    FrameworkElement fe = (FrameworkElement)aFE.Parent;
                    while (fe != null && fe != null && !fe.Focusable)
                    {
                        fe = (FrameworkElement)fe.Parent;
                    }
                    // The found element becomes the focused element of aFE's focus scope; when no
                    // focusable ancestor exists, fe is null and is passed as it is.
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aFE), fe);
                }, DispatcherPriority.Normal);
            }
        }
        #endregion
        #endregion
    }
}
