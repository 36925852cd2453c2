/*
 * Drives an edit panel for one or many selected records. ToLoadData stores the DBKey and queues a
 * task on a LIFOTaskTimer; its callback LoadData takes _lock and either clears the panel or calls
 * QueryData, which reads the selected ids through GetSelectedUuid and then fills the controls from
 * one record (CompSingleData) or shows blank placeholders for several (SetControlMulti). Field
 * edits arrive through ValueChanged and pause changes through SelectionChanged; both must pass
 * EditCheck, compare against a cached model and send each change with
 * EditCommand.SeniorGolden_Edit. _dBKey, _selectedUuid, _hasLoad and the two cached models are the
 * state these paths share.
 */
using System;
using System.Collections.Generic;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Pro.Common;
using Editor.Domain.CommEnum;
using Editor.Application.Command;
using Editor.BLL.EditorDB;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    ///说明：JW_SeniorGolden的编辑帮助类
    /// </summary>
    public class SeniorGoldenEditHelper
    {
        /// <summary>
        /// The panel whose controls this class reads and writes. Every write to its controls goes
        /// through InvokeHelper.Invoke with this panel, and MoveFouce does nothing while it is
        /// null.
        /// </summary>
        private SeniorGoldenEdit _controlEdit;

        //选中的Uuid
        public Func<List<long>> GetSelectedUuid;
        //输入栏默认文本
        private readonly string _defaultText;

        //当前JW_SeniorGolden
        private MSeniorGolden _mSeniorGolden;

        //重复选中用的
        private string _lastSelectedUuids = "";
        //缓存比较用数据
        private MSeniorGolden _compSeniorGolden;

        //下面是编辑处理相关的变量
        private bool _hasLoad;
        /// <summary>
        /// Set true only at the end of InitControl, after every handler and the pause box are
        /// wired. If wiring throws, it stays false, so EditCheck refuses every edit for the life of
        /// this object. _hasLoad, by contrast, is cleared on each ToLoadData and set again when
        /// QueryData finishes a selection.
        /// </summary>
        private bool _hasLoadComplete;
        /// <summary>
        /// Key of the data being edited. ToLoadData sets it, ToClear nulls it, GetDBKey hands it to
        /// every field control, and each EditCommand call passes it on. While it is null, EditCheck
        /// returns false and no edit is sent.
        /// </summary>
        private DBKey _dBKey;

        //优先队列定时器
        LIFOTaskTimer _lifoTaskTimer;
        //选中的数据列表
        private List<long> _selectedUuid;

        //锁
        private object _lock;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="aControl">控件</param>
        public SeniorGoldenEditHelper(SeniorGoldenEdit aControl)
        {
            // Placeholder used only by SetControlMulti, in every text box and the status label,
            // when several records are selected. ClearControlData and CompSingleData set the
            // placeholders back to empty.
            _defaultText = "编辑栏默认值";
            _lastSelectedUuids = "";
            // Starts empty so that EditCheck fails until a query has loaded a selection.
            _selectedUuid = new List<long>();
            // Lock object that LoadData takes around QueryData and around the clear path, so two
            // load tasks never change the cached state or the controls at the same time. It is
            // created before InitControl, so it exists before any task can run.
            _lock = MyTools.NewGuid();
            _controlEdit = aControl;
            // Runs last so that _defaultText, _selectedUuid and _lock are already set when the
            // handlers it wires can fire.
            InitControl();
        }
        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            try
            {
                // LoadData is passed as the callback that handles the tasks ToLoadData adds to
                // this timer.
                _lifoTaskTimer = new LIFOTaskTimer(LoadData);
                //JW_SeniorGolden  数据编辑面板
                _controlEdit.TextBox_Title.GetDBKey = GetDBKey;
                // Each field control gets the same two delegates: GetDBKey to read the current key
                // and ValueChanged to report an edit. ValueChanged tells fields apart only by the
                // sender's ToString text. A control added here also needs a matching case in both
                // switches of ValueChanged and a line in ClearControlData, SetControlMulti and
                // CompSingleData.
                _controlEdit.TextBox_Title.ValueChanged = ValueChanged;
                _controlEdit.TextBox_DescText.GetDBKey = GetDBKey;
                _controlEdit.TextBox_DescText.ValueChanged = ValueChanged;
                _controlEdit.TextBox_TargetUrl.GetDBKey = GetDBKey;
                _controlEdit.TextBox_TargetUrl.ValueChanged = ValueChanged;
                _controlEdit.TextBox_ShowUrl.GetDBKey = GetDBKey;
                _controlEdit.TextBox_ShowUrl.ValueChanged = ValueChanged;
                _controlEdit.ImageItem_PicImg.GetDBKey = GetDBKey;
                _controlEdit.ImageItem_PicImg.ValueChanged = ValueChanged;
                _controlEdit.TextBox_H11.GetDBKey = GetDBKey;
                _controlEdit.TextBox_H11.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText11.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText11.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl11.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl11.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText12.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText12.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl12.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl12.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText13.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText13.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl13.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl13.ValueChanged = ValueChanged;
                _controlEdit.TextBox_H21.GetDBKey = GetDBKey;
                _controlEdit.TextBox_H21.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText21.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText21.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl21.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl21.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText22.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText22.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl22.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl22.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText23.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText23.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl23.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl23.ValueChanged = ValueChanged;
                _controlEdit.TextBox_H31.GetDBKey = GetDBKey;
                _controlEdit.TextBox_H31.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText31.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText31.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl31.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl31.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText32.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText32.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl32.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl32.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathText33.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathText33.ValueChanged = ValueChanged;
                _controlEdit.TextBox_SubpathUrl33.GetDBKey = GetDBKey;
                _controlEdit.TextBox_SubpathUrl33.ValueChanged = ValueChanged;
                
                // A left click on the panel takes focus away from its input fields through
                // MoveFouce.
                _controlEdit.MouseLeftButtonDown += MouseLeftButtonDown;

                // Items are CommonControlItem objects: Text is shown and Value holds the pause
                // value, which SelectionChanged casts back to EPause and CompSingleData compares
                // as an int.
                _controlEdit.ComboBox_Pause.SelectedValuePath = "Value";
                _controlEdit.ComboBox_Pause.DisplayMemberPath = "Text";
                _controlEdit.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // The box starts with no selection, and the handler is attached only after that,
                // so this setup never reaches SelectionChanged.
                _controlEdit.ComboBox_Pause.SelectedItem = null;
                _controlEdit.ComboBox_Pause.SelectionChanged += SelectionChanged;

                // The status label starts blank. CompSingleData fills it from the record's
                // OnlineStatus, and SetControlMulti puts the placeholder there.
                _controlEdit.Label_Status.Content = "";
                _hasLoadComplete = true;
            }
            catch (Exception ex)
            {
                // Any failure above is only logged. _hasLoadComplete then stays false, so
                // EditCheck stays false and no edit is ever sent.
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 单击空白
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                // Passes the panel itself, so the search for a focus target starts from the
                // panel's parent.
                MoveFouce(_controlEdit);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 选择改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                // Nothing is sent while a load is pending, before a key and a non-empty selection
                // exist, or if InitControl failed.
                if (!EditCheck())
                {
                    return;
                }
                // ClearControlData and SetControlMulti set SelectedItem to null, so clearing the
                // box leaves no item and sends nothing.
                if (_controlEdit.ComboBox_Pause.SelectedItem != null)
                {
                    // The item's Value is cast to EPause. For one record, the edit is sent only
                    // when the value differs from the cached record's Pause, so choosing the value
                    // already stored sends nothing. _mSeniorGolden.Pause is not updated here, so
                    // later comparisons keep using the loaded value until the next load.
                    var temp1 = (EPause)((_controlEdit.ComboBox_Pause.SelectedItem as CommonControlItem).Value);
                    if (_mSeniorGolden != null)
                    {
                        if (_mSeniorGolden.Pause != temp1)
                        {
                            EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, "Pause", temp1);
                        }
                    }
                    else
                    {
                        EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, "Pause", temp1);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Blocks edits through EditCheck until the queued load has run QueryData to
                // completion for a non-empty selection.
                _hasLoad = false;
                // The key is stored at once, before the task runs, so GetDBKey already returns the
                // new key while the old selection is still on screen.
                _dBKey = aKey;
                if (aKey == null)
                {
                    // A null key queues a task with no parameter, which LoadData takes as a
                    // request to clear and disable the panel.
                    var temp2 = new LIFOTaskState(null);
                    _lifoTaskTimer.AddTask(temp2);
                }
                else
                {
                    // The key travels as the first element of an object array, and LoadData reads
                    // it back from index 0.
                    var temp2 = new LIFOTaskState(new object[] { _dBKey });
                    _lifoTaskTimer.AddTask(temp2);
                }
            }
            catch (Exception ex)
            {
                // Queueing failures are only logged. _hasLoad stays false, so edits stay blocked
                // until a later load succeeds.
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData(LIFOTaskState aTaskState)
        {
            try
            {
                // A task that carries a parameter is a load; a task without one is a clear.
                if (aTaskState != null && aTaskState.TaskParam != null)
                {
                    // TaskCancel is checked before and again after unpacking the key, so a task
                    // with TaskCancel set returns without querying or touching the controls.
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    var temp1 = (aTaskState.TaskParam as object[])[0] as DBKey;
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    // Only one load or clear runs under _lock at a time, because QueryData
                    // rewrites _selectedUuid, the cached models and the controls.
                    lock (_lock)
                        QueryData(temp1);
                }
                else
                {
                    // This branch also handles the parameterless task that ToLoadData queues for a
                    // null key.
                    if (aTaskState.TaskCancel)
                    {
                        return;
                    }
                    lock (_lock)
                    {
                        // Clearing before disabling leaves the panel empty and read-only, with
                        // _dBKey null so EditCheck refuses edits.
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
        /// 查询数据
        /// </summary>
        private void QueryData(DBKey aDBKey)
        {
            try
            {
                // Reset first, so a missing GetSelectedUuid delegate is treated as an empty
                // selection.
                _selectedUuid = new List<long>();
                if (GetSelectedUuid != null)
                {
                    // The list the delegate returns is kept as it is and passed to each edit
                    // command, so edits apply to the ids selected at load time.
                    _selectedUuid = GetSelectedUuid();
                }
                // Nothing is selected. ToClear also nulls _dBKey and _hasLoad stays false, so even
                // though a key was given, edits stay blocked until the next ToLoadData.
                if (_selectedUuid == null || _selectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                //多选                  
                if (_selectedUuid.Count > 1)
                {
                    // Several records: no single record is read. The panel stays editable, and
                    // every edit goes to all selected ids.
                    EnableControl(true);

                    //详情错误信息
                    SetMsg(null);
                    // The text from MultiDataDetails shows whether the multi-selection has changed
                    // since the last load.
                    string tempCur = MultiDataDetails(_selectedUuid);

                    // Only a changed text resets the comparison model and the controls. Reloading
                    // the same selection keeps what was typed, and _compSeniorGolden keeps the
                    // values already sent, so retyping one of them sends nothing. Two selections
                    // with the same count and the same first, middle and last ids count as the
                    // same selection.
                    if (tempCur != _lastSelectedUuids)
                    {
                        _lastSelectedUuids = tempCur;
                        // A fresh model holds no sent values yet, so the first edit of a field is
                        // compared against this new model's own value for that field.
                        _compSeniorGolden = new MSeniorGolden();
                        SetControlMulti();
                    }
                    // With no single model, ValueChanged compares against _compSeniorGolden, and
                    // SelectionChanged sends the pause value for every selected id.
                    _mSeniorGolden = null;
                    _hasLoad = true;
                }
                //单选
                else if (_selectedUuid.Count == 1)
                {
                    // One record: the panel is enabled, then the record is read by key and id.
                    EnableControl(true);
                    // If the lookup returns null, the messages, the cached model and the controls
                    // keep what the previous load left.
                    var temp1 = BSeniorGolden.GetByIndex(aDBKey, _selectedUuid[0]);
                    if (temp1 != null)
                    {
                        SetMsg(temp1);
                        //同一数据信息
                        CompSingleData(_mSeniorGolden, temp1);
                        // Set only after CompSingleData, which needs the previous record as
                        // aSource so it can skip controls whose value did not change.
                        _mSeniorGolden = temp1;
                    }
                    // Resetting the text makes any later multi-selection rebuild its placeholders,
                    // even the same selection that was shown before this single load.
                    _lastSelectedUuids = "";
                    _compSeniorGolden = null;
                    _hasLoad = true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 多数据详情
        /// </summary>
        /// <param name="aSelectedUuid"></param>
        /// <returns></returns>
        private string MultiDataDetails(List<long> aSelectedUuid)
        {
            // Returned unchanged if building the text throws.
            var temp1 = "";
            try
            {
                int count1 = aSelectedUuid.Count;
                // The text is the count followed by one id, two ids, or the first, middle and last
                // ids, with fixed labels between them. QueryData calls this only with two or more
                // ids, so case 1 is not reached from there.
                switch (count1)
                {
                    case 1:
                        {
                            temp1 = count1 + "一个数据" + aSelectedUuid[0];
                            break;
                        }
                    case 2:
                        {
                            // Both ids appear in selection order. For example, [7, 3] gives 2,
                            // then 7 and 3, so [3, 7] produces different text and counts as a new
                            // selection.
                            temp1 = count1 + "两个数据第一个第二个" + aSelectedUuid[0] + "和" + aSelectedUuid[1];
                            break;
                        }
                    default:
                        {
                            // The middle index is count/2 by integer division. For ids [5, 9, 12,
                            // 20], count 4 gives index 2, so the text holds 4, then 5, 12 and 20.
                            // For three ids, index 1 is the exact middle.
                            var num1 = count1 / 2;
                            temp1 = count1 + "多个数据第一个" + aSelectedUuid[0] + "中间" + aSelectedUuid[num1] + "最后一个" + aSelectedUuid[count1 - 1];
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return temp1;
        }
        /// <summary>
        /// 输入改变
        /// </summary>
        /// <param name="aSender">输入框</param>
        /// <param name="aItemname">输入文本</param>
        private void ValueChanged(object aSender, string aItemname)
        {
            try
            {
                if (!EditCheck())
                {
                    return;
                }
                // temp1 is the new value from the control and temp2 is the field name taken from
                // the sender's ToString. A null sender gives an empty name, which matches no case.
                var temp1 = aItemname;
                var temp2 = "";
                if (aSender != null)
                {
                    temp2 = aSender.ToString();
                }
                // With one record loaded, compare against and update that record; otherwise
                // compare against the multi-selection model built in QueryData.
                if (_mSeniorGolden != null)
                {
                    switch (temp2)
                    {
                        case "Title":
                            {
                                // Every case follows one pattern: skip if the cached value already
                                // equals the input, otherwise store it in the cache and send the
                                // edit for every id in _selectedUuid. Because the value is stored,
                                // a repeat of the same text sends nothing.
                                if (_mSeniorGolden.Title != temp1)
                                {
                                    _mSeniorGolden.Title = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "DescText":
                            {
                                if (_mSeniorGolden.DescText != temp1)
                                {
                                    _mSeniorGolden.DescText = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "TargetUrl":
                            {
                                if (_mSeniorGolden.TargetUrl != temp1)
                                {
                                    _mSeniorGolden.TargetUrl = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "ShowUrl":
                            {
                                if (_mSeniorGolden.ShowUrl != temp1)
                                {
                                    _mSeniorGolden.ShowUrl = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "PicImg":
                            {
                                if (_mSeniorGolden.PicImg != temp1)
                                {
                                    _mSeniorGolden.PicImg = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "H11":
                            {
                                if (_mSeniorGolden.H11 != temp1)
                                {
                                    _mSeniorGolden.H11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText11":
                            {
                                if (_mSeniorGolden.SubpathText11 != temp1)
                                {
                                    _mSeniorGolden.SubpathText11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl11":
                            {
                                if (_mSeniorGolden.SubpathUrl11 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText12":
                            {
                                if (_mSeniorGolden.SubpathText12 != temp1)
                                {
                                    _mSeniorGolden.SubpathText12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl12":
                            {
                                if (_mSeniorGolden.SubpathUrl12 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText13":
                            {
                                if (_mSeniorGolden.SubpathText13 != temp1)
                                {
                                    _mSeniorGolden.SubpathText13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl13":
                            {
                                if (_mSeniorGolden.SubpathUrl13 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        // Field keys are matched by exact text. "H12" and "H13" are the model
                        // fields that CompSingleData shows in the H21 and H31 boxes.
                        case "H12":
                            {
                                if (_mSeniorGolden.H12 != temp1)
                                {
                                    _mSeniorGolden.H12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText21":
                            {
                                if (_mSeniorGolden.SubpathText21 != temp1)
                                {
                                    _mSeniorGolden.SubpathText21 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl21":
                            {
                                if (_mSeniorGolden.SubpathUrl21 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl21 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText22":
                            {
                                if (_mSeniorGolden.SubpathText22 != temp1)
                                {
                                    _mSeniorGolden.SubpathText22 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl22":
                            {
                                if (_mSeniorGolden.SubpathUrl22 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl22 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText23":
                            {
                                if (_mSeniorGolden.SubpathText23 != temp1)
                                {
                                    _mSeniorGolden.SubpathText23 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl23":
                            {
                                if (_mSeniorGolden.SubpathUrl23 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl23 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "H13":
                            {
                                if (_mSeniorGolden.H13 != temp1)
                                {
                                    _mSeniorGolden.H13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText31":
                            {
                                if (_mSeniorGolden.SubpathText31 != temp1)
                                {
                                    _mSeniorGolden.SubpathText31 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl31":
                            {
                                if (_mSeniorGolden.SubpathUrl31 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl31 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText32":
                            {
                                if (_mSeniorGolden.SubpathText32 != temp1)
                                {
                                    _mSeniorGolden.SubpathText32 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl32":
                            {
                                if (_mSeniorGolden.SubpathUrl32 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl32 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText33":
                            {
                                if (_mSeniorGolden.SubpathText33 != temp1)
                                {
                                    _mSeniorGolden.SubpathText33 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl33":
                            {
                                if (_mSeniorGolden.SubpathUrl33 != temp1)
                                {
                                    _mSeniorGolden.SubpathUrl33 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    // Several records: _compSeniorGolden only remembers what was last sent for
                    // each field and is not read from storage. The first edit of a field goes out
                    // unless it equals the fresh model's value.
                    switch (temp2)
                    {
                        case "Title":
                            {
                                if (_compSeniorGolden.Title != temp1)
                                {
                                    _compSeniorGolden.Title = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "DescText":
                            {
                                if (_compSeniorGolden.DescText != temp1)
                                {
                                    _compSeniorGolden.DescText = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "TargetUrl":
                            {
                                if (_compSeniorGolden.TargetUrl != temp1)
                                {
                                    _compSeniorGolden.TargetUrl = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "ShowUrl":
                            {
                                if (_compSeniorGolden.ShowUrl != temp1)
                                {
                                    _compSeniorGolden.ShowUrl = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "PicImg":
                            {
                                if (_compSeniorGolden.PicImg != temp1)
                                {
                                    _compSeniorGolden.PicImg = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "H11":
                            {
                                if (_compSeniorGolden.H11 != temp1)
                                {
                                    _compSeniorGolden.H11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText11":
                            {
                                if (_compSeniorGolden.SubpathText11 != temp1)
                                {
                                    _compSeniorGolden.SubpathText11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl11":
                            {
                                if (_compSeniorGolden.SubpathUrl11 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl11 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText12":
                            {
                                if (_compSeniorGolden.SubpathText12 != temp1)
                                {
                                    _compSeniorGolden.SubpathText12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl12":
                            {
                                if (_compSeniorGolden.SubpathUrl12 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText13":
                            {
                                if (_compSeniorGolden.SubpathText13 != temp1)
                                {
                                    _compSeniorGolden.SubpathText13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl13":
                            {
                                if (_compSeniorGolden.SubpathUrl13 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "H12":
                            {
                                if (_compSeniorGolden.H12 != temp1)
                                {
                                    _compSeniorGolden.H12 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText21":
                            {
                                if (_compSeniorGolden.SubpathText21 != temp1)
                                {
                                    _compSeniorGolden.SubpathText21 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl21":
                            {
                                if (_compSeniorGolden.SubpathUrl21 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl21 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText22":
                            {
                                if (_compSeniorGolden.SubpathText22 != temp1)
                                {
                                    _compSeniorGolden.SubpathText22 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl22":
                            {
                                if (_compSeniorGolden.SubpathUrl22 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl22 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText23":
                            {
                                if (_compSeniorGolden.SubpathText23 != temp1)
                                {
                                    _compSeniorGolden.SubpathText23 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl23":
                            {
                                if (_compSeniorGolden.SubpathUrl23 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl23 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "H13":
                            {
                                if (_compSeniorGolden.H13 != temp1)
                                {
                                    _compSeniorGolden.H13 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText31":
                            {
                                if (_compSeniorGolden.SubpathText31 != temp1)
                                {
                                    _compSeniorGolden.SubpathText31 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl31":
                            {
                                if (_compSeniorGolden.SubpathUrl31 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl31 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText32":
                            {
                                if (_compSeniorGolden.SubpathText32 != temp1)
                                {
                                    _compSeniorGolden.SubpathText32 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl32":
                            {
                                if (_compSeniorGolden.SubpathUrl32 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl32 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathText33":
                            {
                                if (_compSeniorGolden.SubpathText33 != temp1)
                                {
                                    _compSeniorGolden.SubpathText33 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                        case "SubpathUrl33":
                            {
                                if (_compSeniorGolden.SubpathUrl33 != temp1)
                                {
                                    _compSeniorGolden.SubpathUrl33 = temp1;
                                    EditCommand.SeniorGolden_Edit(_dBKey, _selectedUuid, temp2, temp1);
                                }
                                break;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from the comparison or from EditCommand are logged, and the handler
                // returns normally.
                LogHelper.Log.Print.Error("值改变出错", ex);
            }
        }

        /// <summary>
        /// 获取数据库
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            // Handed to every field control in InitControl, so each control reads the key current
            // at call time rather than the key at wiring time.
            return _dBKey;
        }
        /// <summary>
        /// 编辑检测
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                // The checks run in this order: wiring finished, a load finished, a selection list
                // exists and is non-empty, and a key is set. If any check fails, the method
                // returns false, and ValueChanged and SelectionChanged send nothing.
                if (!_hasLoadComplete)
                {
                    return false;
                }
                if (!_hasLoad)
                {
                    return false;
                }
                if (_selectedUuid == null)
                {
                    return false;
                }
                if (_selectedUuid.Count == 0)
                {
                    return false;
                }
                if (_dBKey == null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// 清空
        /// </summary>
        public void ToClear()
        {
            // Nulling the key first makes EditCheck fail at once, before the controls are blanked,
            // so blanking them sends no edits.
            _dBKey = null;
            // A new empty list is taken, so the instance that GetSelectedUuid returned in the
            // last query is left as it is.
            _selectedUuid = new List<long>();
            // Both cached models and the selection text are dropped, so the next single load fills
            // every control and the next multi load rebuilds its placeholders.
            _mSeniorGolden = null;
            _lastSelectedUuids = "";
            _compSeniorGolden = null;
            SetMsg(null);
            ClearControlData();
        }
        /// <summary>
        /// 设置是否可读写
        /// </summary>
        /// <param name="value"></param>
        public void EnableControl(bool value)
        {
            try
            {
                // Applied to the whole panel, so one call enables or disables all fields and the
                // pause box together.
                InvokeHelper.Invoke(_controlEdit, () => _controlEdit.IsEnabled = value);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 设置详情错误
        /// </summary>
        /// <param name="aValue"></param>
        private void SetMsg(MSeniorGolden aValue)
        {
            try
            {
                // A null record empties the error list. QueryData passes null for a
                // multi-selection, and ToClear passes it when the panel is cleared.
                if (aValue == null)
                {
                    InvokeHelper.Invoke(_controlEdit, () => _controlEdit.Record_Error.ErrorSource = new List<string>());
                    return;
                }
                var temp1 = new List<string>();
                // Nonzero status codes are looked up in ErrorManager for a message. Conflict
                // messages come before repeat messages: if both are nonzero, the list has two
                // lines in that order.
                if (aValue.ConflictsStatus != 0)
                {
                    temp1.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(aValue.ConflictsStatus).Message);
                }
                if (aValue.RepeatStatus != 0)
                {
                    temp1.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(aValue.RepeatStatus).Message);
                }
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                var temp2 = new List<LocalStatusModel>();
                if (temp2 != null && temp2.Count > 0)
                {
                    foreach (var temp3 in temp2)
                    {
                        temp1.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(temp3.ErrorCode).Message);
                    }
                }
                // The list is built first and assigned in one step.
                InvokeHelper.Invoke(_controlEdit, () => _controlEdit.Record_Error.ErrorSource = temp1);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        ///清空数据
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Blanks every field, empties the placeholders and the status text, and clears the
                // pause selection. Unlike SetControlMulti, it leaves DefaultText empty, so a
                // cleared panel shows nothing.
                InvokeHelper.Invoke(_controlEdit, () =>
                {
                    _controlEdit.TextBox_Title.Text = "";
                    _controlEdit.TextBox_DescText.Text = "";
                    _controlEdit.TextBox_TargetUrl.Text = "";
                    _controlEdit.TextBox_ShowUrl.Text = "";
                    _controlEdit.ImageItem_PicImg.ClearImagePath();
                    _controlEdit.TextBox_H11.Text = "";
                    _controlEdit.TextBox_SubpathText11.Text = "";
                    _controlEdit.TextBox_SubpathUrl11.Text = "";
                    _controlEdit.TextBox_SubpathText12.Text = "";
                    _controlEdit.TextBox_SubpathUrl12.Text = "";
                    _controlEdit.TextBox_SubpathText13.Text = "";
                    _controlEdit.TextBox_SubpathUrl13.Text = "";
                    _controlEdit.TextBox_H21.Text = "";
                    _controlEdit.TextBox_SubpathText21.Text = "";
                    _controlEdit.TextBox_SubpathUrl21.Text = "";
                    _controlEdit.TextBox_SubpathText22.Text = "";
                    _controlEdit.TextBox_SubpathUrl22.Text = "";
                    _controlEdit.TextBox_SubpathText23.Text = "";
                    _controlEdit.TextBox_SubpathUrl23.Text = "";
                    _controlEdit.TextBox_H31.Text = "";
                    _controlEdit.TextBox_SubpathText31.Text = "";
                    _controlEdit.TextBox_SubpathUrl31.Text = "";
                    _controlEdit.TextBox_SubpathText32.Text = "";
                    _controlEdit.TextBox_SubpathUrl32.Text = "";
                    _controlEdit.TextBox_SubpathText33.Text = "";
                    _controlEdit.TextBox_SubpathUrl33.Text = "";
                    _controlEdit.TextBox_Title.DefaultText = "";
                    _controlEdit.TextBox_DescText.DefaultText = "";
                    _controlEdit.TextBox_TargetUrl.DefaultText = "";
                    _controlEdit.TextBox_ShowUrl.DefaultText = "";
                    _controlEdit.TextBox_H11.DefaultText = "";
                    _controlEdit.TextBox_SubpathText11.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl11.DefaultText = "";
                    _controlEdit.TextBox_SubpathText12.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl12.DefaultText = "";
                    _controlEdit.TextBox_SubpathText13.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl13.DefaultText = "";
                    _controlEdit.TextBox_H21.DefaultText = "";
                    _controlEdit.TextBox_SubpathText21.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl21.DefaultText = "";
                    _controlEdit.TextBox_SubpathText22.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl22.DefaultText = "";
                    _controlEdit.TextBox_SubpathText23.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl23.DefaultText = "";
                    _controlEdit.TextBox_H31.DefaultText = "";
                    _controlEdit.TextBox_SubpathText31.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl31.DefaultText = "";
                    _controlEdit.TextBox_SubpathText32.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl32.DefaultText = "";
                    _controlEdit.TextBox_SubpathText33.DefaultText = "";
                    _controlEdit.TextBox_SubpathUrl33.DefaultText = "";
                    _controlEdit.Label_Status.Content = "";
                    _controlEdit.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        ///设置多选数据
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                // Text is blanked because the selected records may hold different values. The
                // placeholder in DefaultText and in the status label marks every field as mixed,
                // and the image and pause selection are cleared too.
                InvokeHelper.Invoke(_controlEdit, () =>
                {
                    _controlEdit.TextBox_Title.Text = "";
                    _controlEdit.TextBox_DescText.Text = "";
                    _controlEdit.TextBox_TargetUrl.Text = "";
                    _controlEdit.TextBox_ShowUrl.Text = "";
                    _controlEdit.ImageItem_PicImg.ClearImagePath();
                    _controlEdit.TextBox_H11.Text = "";
                    _controlEdit.TextBox_SubpathText11.Text = "";
                    _controlEdit.TextBox_SubpathUrl11.Text = "";
                    _controlEdit.TextBox_SubpathText12.Text = "";
                    _controlEdit.TextBox_SubpathUrl12.Text = "";
                    _controlEdit.TextBox_SubpathText13.Text = "";
                    _controlEdit.TextBox_SubpathUrl13.Text = "";
                    _controlEdit.TextBox_H21.Text = "";
                    _controlEdit.TextBox_SubpathText21.Text = "";
                    _controlEdit.TextBox_SubpathUrl21.Text = "";
                    _controlEdit.TextBox_SubpathText22.Text = "";
                    _controlEdit.TextBox_SubpathUrl22.Text = "";
                    _controlEdit.TextBox_SubpathText23.Text = "";
                    _controlEdit.TextBox_SubpathUrl23.Text = "";
                    _controlEdit.TextBox_H31.Text = "";
                    _controlEdit.TextBox_SubpathText31.Text = "";
                    _controlEdit.TextBox_SubpathUrl31.Text = "";
                    _controlEdit.TextBox_SubpathText32.Text = "";
                    _controlEdit.TextBox_SubpathUrl32.Text = "";
                    _controlEdit.TextBox_SubpathText33.Text = "";
                    _controlEdit.TextBox_SubpathUrl33.Text = "";
                    _controlEdit.TextBox_Title.DefaultText = _defaultText;
                    _controlEdit.TextBox_DescText.DefaultText = _defaultText;
                    _controlEdit.TextBox_TargetUrl.DefaultText = _defaultText;
                    _controlEdit.TextBox_ShowUrl.DefaultText = _defaultText;
                    _controlEdit.TextBox_H11.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText11.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl11.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText12.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl12.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText13.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl13.DefaultText = _defaultText;
                    _controlEdit.TextBox_H21.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText21.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl21.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText22.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl22.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText23.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl23.DefaultText = _defaultText;
                    _controlEdit.TextBox_H31.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText31.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl31.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText32.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl32.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathText33.DefaultText = _defaultText;
                    _controlEdit.TextBox_SubpathUrl33.DefaultText = _defaultText;
                    _controlEdit.Label_Status.Content = _defaultText;
                    _controlEdit.ComboBox_Pause.SelectedItem = null;
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        ///比较缓存数据
        /// </summary>
        /// <param name="aSource">原数据</param>
        /// <param name="aTarget">目的数据</param>
        private void CompSingleData(MSeniorGolden aSource, MSeniorGolden aTarget)
        {
            try
            {
                //设置为默认值
                InvokeHelper.Invoke(_controlEdit, () =>
                {
                    // The inner catch logs a failure while setting controls with its own message,
                    // inside the invoked action. The outer catch covers the InvokeHelper.Invoke
                    // call itself.
                    try
                    {
                        // Placeholders left by SetControlMulti are removed first, since a single
                        // record has real values.
                        _controlEdit.TextBox_Title.DefaultText = "";
                        _controlEdit.TextBox_DescText.DefaultText = "";
                        _controlEdit.TextBox_TargetUrl.DefaultText = "";
                        _controlEdit.TextBox_ShowUrl.DefaultText = "";
                        _controlEdit.TextBox_H11.DefaultText = "";
                        _controlEdit.TextBox_SubpathText11.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl11.DefaultText = "";
                        _controlEdit.TextBox_SubpathText12.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl12.DefaultText = "";
                        _controlEdit.TextBox_SubpathText13.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl13.DefaultText = "";
                        _controlEdit.TextBox_H21.DefaultText = "";
                        _controlEdit.TextBox_SubpathText21.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl21.DefaultText = "";
                        _controlEdit.TextBox_SubpathText22.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl22.DefaultText = "";
                        _controlEdit.TextBox_SubpathText23.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl23.DefaultText = "";
                        _controlEdit.TextBox_H31.DefaultText = "";
                        _controlEdit.TextBox_SubpathText31.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl31.DefaultText = "";
                        _controlEdit.TextBox_SubpathText32.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl32.DefaultText = "";
                        _controlEdit.TextBox_SubpathText33.DefaultText = "";
                        _controlEdit.TextBox_SubpathUrl33.DefaultText = "";
                        //将不同的显示
                        if (aSource == null || aSource.Title != aTarget.Title)
                        {
                            _controlEdit.TextBox_Title.Text = aTarget.Title;
                        }
                        if (aSource == null || aSource.DescText != aTarget.DescText)
                        {
                            _controlEdit.TextBox_DescText.Text = aTarget.DescText;
                        }
                        if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                        {
                            _controlEdit.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                        }
                        if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                        {
                            _controlEdit.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                        }
                        if (aSource == null || aSource.PicImg != aTarget.PicImg)
                        {
                            // The image is set by path with SetImagePathAsyn rather than through
                            // Text.
                            _controlEdit.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }
                        if (aSource == null || aSource.H11 != aTarget.H11)
                        {
                            _controlEdit.TextBox_H11.Text = aTarget.H11;
                        }
                        if (aSource == null || aSource.SubpathText11 != aTarget.SubpathText11)
                        {
                            _controlEdit.TextBox_SubpathText11.Text = aTarget.SubpathText11;
                        }
                        if (aSource == null || aSource.SubpathUrl11 != aTarget.SubpathUrl11)
                        {
                            _controlEdit.TextBox_SubpathUrl11.Text = aTarget.SubpathUrl11;
                        }
                        if (aSource == null || aSource.SubpathText12 != aTarget.SubpathText12)
                        {
                            _controlEdit.TextBox_SubpathText12.Text = aTarget.SubpathText12;
                        }
                        if (aSource == null || aSource.SubpathUrl12 != aTarget.SubpathUrl12)
                        {
                            _controlEdit.TextBox_SubpathUrl12.Text = aTarget.SubpathUrl12;
                        }
                        if (aSource == null || aSource.SubpathText13 != aTarget.SubpathText13)
                        {
                            _controlEdit.TextBox_SubpathText13.Text = aTarget.SubpathText13;
                        }
                        if (aSource == null || aSource.SubpathUrl13 != aTarget.SubpathUrl13)
                        {
                            _controlEdit.TextBox_SubpathUrl13.Text = aTarget.SubpathUrl13;
                        }
                        if (aSource == null || aSource.H12 != aTarget.H12)
                        {
                            // The model's H12 value goes into the H21 box, and further down H13
                            // goes into the H31 box.
                            _controlEdit.TextBox_H21.Text = aTarget.H12;
                        }
                        if (aSource == null || aSource.SubpathText21 != aTarget.SubpathText21)
                        {
                            _controlEdit.TextBox_SubpathText21.Text = aTarget.SubpathText21;
                        }
                        if (aSource == null || aSource.SubpathUrl21 != aTarget.SubpathUrl21)
                        {
                            _controlEdit.TextBox_SubpathUrl21.Text = aTarget.SubpathUrl21;
                        }
                        if (aSource == null || aSource.SubpathText22 != aTarget.SubpathText22)
                        {
                            _controlEdit.TextBox_SubpathText22.Text = aTarget.SubpathText22;
                        }
                        if (aSource == null || aSource.SubpathUrl22 != aTarget.SubpathUrl22)
                        {
                            _controlEdit.TextBox_SubpathUrl22.Text = aTarget.SubpathUrl22;
                        }
                        if (aSource == null || aSource.SubpathText23 != aTarget.SubpathText23)
                        {
                            _controlEdit.TextBox_SubpathText23.Text = aTarget.SubpathText23;
                        }
                        if (aSource == null || aSource.SubpathUrl23 != aTarget.SubpathUrl23)
                        {
                            _controlEdit.TextBox_SubpathUrl23.Text = aTarget.SubpathUrl23;
                        }
                        if (aSource == null || aSource.H13 != aTarget.H13)
                        {
                            _controlEdit.TextBox_H31.Text = aTarget.H13;
                        }
                        if (aSource == null || aSource.SubpathText31 != aTarget.SubpathText31)
                        {
                            _controlEdit.TextBox_SubpathText31.Text = aTarget.SubpathText31;
                        }
                        if (aSource == null || aSource.SubpathUrl31 != aTarget.SubpathUrl31)
                        {
                            _controlEdit.TextBox_SubpathUrl31.Text = aTarget.SubpathUrl31;
                        }
                        if (aSource == null || aSource.SubpathText32 != aTarget.SubpathText32)
                        {
                            _controlEdit.TextBox_SubpathText32.Text = aTarget.SubpathText32;
                        }
                        if (aSource == null || aSource.SubpathUrl32 != aTarget.SubpathUrl32)
                        {
                            _controlEdit.TextBox_SubpathUrl32.Text = aTarget.SubpathUrl32;
                        }
                        if (aSource == null || aSource.SubpathText33 != aTarget.SubpathText33)
                        {
                            _controlEdit.TextBox_SubpathText33.Text = aTarget.SubpathText33;
                        }
                        if (aSource == null || aSource.SubpathUrl33 != aTarget.SubpathUrl33)
                        {
                            _controlEdit.TextBox_SubpathUrl33.Text = aTarget.SubpathUrl33;
                        }
                        if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                        {
                            // The status label shows what OnlineStatus.GetAttachBinderData
                            // returns, not the raw value.
                            _controlEdit.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                        }
                        if (aSource == null || aSource.Pause != aTarget.Pause)
                        {
                            // Matches on the int values of the item's Value and the record's
                            // Pause. If no item matches, the previous selection stays.
                            foreach (CommonControlItem temp1 in _controlEdit.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)temp1.Value == (int)aTarget.Pause)
                                {
                                    _controlEdit.ComboBox_Pause.SelectedItem = temp1;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error("设置单选数据出错", ex);
                    }
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 任意控件移出焦点
        /// </summary>
        /// <param name="aControl"></param>
        private void MoveFouce(System.Windows.FrameworkElement aControl)
        {
            if (_controlEdit == null)
            {
                return;
            }
            InvokeHelper.Invoke(_controlEdit, () =>
          {
              // Climbs the logical Parent chain from the given element's parent to the first
              // FrameworkElement with Focusable set; the element itself is skipped. If no such
              // element is found, temp1 is null.
              var temp1 = aControl.Parent as System.Windows.FrameworkElement;
              while (temp1 != null && temp1 != null && !temp1.Focusable)
              {
                  temp1 = temp1.Parent as System.Windows.FrameworkElement;
              }
              // Makes that ancestor the focused element within the focus scope of aControl, which
              // takes logical focus away from the field being edited. With temp1 null, the scope's
              // focused element is cleared.
              System.Windows.Input.FocusManager.SetFocusedElement(
                      System.Windows.Input.FocusManager.GetFocusScope(aControl),
                      temp1 as System.Windows.IInputElement);
          });
        }
    }
}
