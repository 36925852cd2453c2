/*
 * Connects a sublink edit panel to the editor database. It loads the selected sublink records and
 * shows them in eight text boxes (four text/URL pairs), a status label and a pause combo box, then
 * sends user changes back through EditCommand.Sublink_Edit. ToLoadData only queues a task on an
 * LIFOTaskTimer; its callback TaskAction runs ToRefresh or ToClear under a lock. ToRefresh reads
 * the ids from the GetSelectedUuid callback and chooses the empty, single or multi-select display.
 * Edit handlers compare each new value with a cached record (mSelectedItem for one row, mMultiItem
 * for several) and issue a command only when it differs, and EditCheck gates every edit on a
 * successful Init and a finished refresh.
 */
namespace Editor.Application.Operate.EditPanel
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Controls;

    using Editor.Domain.EditorDB;
    using Editor.Domain.Common;
    using Editor.Domain.Common.TaskQueue;
    using Editor.Domain.CommEnum;
    using Editor.Domain.SQL.Model;
    using Editor.Domain.Error;
    
    using Pro.Common;

    using Editor.BLL;
    using Editor.BLL.EditorDB;
    using Editor.Application.Command;
    
    /// <summary>
    /// Holds no UI of its own: all display state lives in the SublinkEdit passed to the
    /// constructor, while this class keeps the cached records and flags that decide whether an edit
    /// is sent.
    /// </summary>
    public class SublinkEditHelper
    {
        /// <summary>
        /// The panel whose child text boxes, label, combo box and error list are read and written;
        /// Init wires its children to this helper.
        /// </summary>
        private SublinkEdit tool;
        /// <summary>
        /// Supplied by the owner and called on every refresh to get the ids that edits target; if
        /// it is left null, ToRefresh treats the selection as empty.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Placeholder put into each text box's DefaultText and into the status label when several
        /// records are selected, in place of a common value.
        /// </summary>
        private readonly string invalidValue = "<多值>";
        /// <summary>
        /// Snapshot of the single selected record. NewValueChanged writes accepted edits into it,
        /// so later comparisons and ChangeControlValue see the new value. It is null whenever zero
        /// or several records are selected, which routes text edits to mMultiItem.
        /// </summary>
        private MSublink mSelectedItem = null;
        /// <summary>
        /// Signature of the last multi-selection from GetHistoryInfomation; reset to empty whenever
        /// the selection is not multi, so the next multi-selection always rebuilds the display.
        /// </summary>
        private string lastValue = "";
        /// <summary>
        /// Values typed while several records are selected, kept so an identical value is not
        /// resent; replaced with a fresh MSublink only when the multi-selection signature changes.
        /// </summary>
        private MSublink mMultiItem = null;
        /// <summary>
        /// Set only at the end of a successful Init; if wiring throws it stays false and EditCheck
        /// rejects every edit.
        /// </summary>
        private bool tEditVaild = false;
        /// <summary>
        /// Cleared by ToLoadData and set again only when ToRefresh finishes binding a single or
        /// multi selection, so edits arriving while a reload is pending are rejected by EditCheck.
        /// </summary>
        private bool tEnableEdit = false;
        /// <summary>
        /// Database key passed to every edit command and handed to the text boxes through GetDBKey;
        /// ToClear resets it to null.
        /// </summary>
        private DBKey mDBKey = null;
        /// <summary>
        /// Runs TaskAction for each task that ToLoadData adds.
        /// </summary>
        private LIFOTaskTimer mTimer = null;
        /// <summary>
        /// Ids every edit command targets; replaced on each refresh and emptied by ToClear.
        /// </summary>
        private List<long> mSelectedUuid = new List<long>();
        
        // 锁死判断的目标
        private object mLockObject = MyTools.NewGuid();
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="aControl"></param>
        public SublinkEditHelper(SublinkEdit aControl)
        {
            // The control must be assigned before Init, because Init wires the control's children
            // to this helper.
            this.tool = aControl;
            this.Init();
        }
        
        /// <summary>
        /// 委托初始化
        /// </summary>
        private void Init()
        {
            // In the designer nothing is wired, the timer is not created and tEditVaild stays
            // false.
            if (ExInterface.IsDesigner) return;
            
            try
            {
                // 初始化线程工作
                mTimer = new LIFOTaskTimer(TaskAction);
                
                // 首先初始化一些基本需要数据库的数据项
                this.tool.TextBox_SubpathText1.GetDBKey = this.GetDBKey;
                // Each of the eight text boxes reads the key through GetDBKey and reports edits to
                // NewValueChanged. The column name is taken from the sender's ToString, so it must
                // match one of the case labels there.
                this.tool.TextBox_SubpathText1.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathUrl1.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathUrl1.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathText2.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathText2.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathUrl2.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathUrl2.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathText3.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathText3.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathUrl3.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathUrl3.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathText4.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathText4.ValueChanged = this.NewValueChanged;
                this.tool.TextBox_SubpathUrl4.GetDBKey = this.GetDBKey;
                this.tool.TextBox_SubpathUrl4.ValueChanged = this.NewValueChanged;
                
                // A click on the panel moves logical focus to a focusable ancestor through
                // FocusAdjust.
                this.tool.MouseLeftButtonDown += EditSublink_MouseLeftButtonDown;
                
                // PauseSource items are shown by Text and read back by Value, which
                // Pause_SelectionChanged casts to EPause.
                this.tool.ComboBox_Pause.SelectedValuePath = "Value";
                this.tool.ComboBox_Pause.DisplayMemberPath = "Text";
                this.tool.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                this.tool.ComboBox_Pause.SelectedItem = null;
                // Subscribed after SelectedItem is cleared, so that initial reset does not reach
                // the handler.
                this.tool.ComboBox_Pause.SelectionChanged += Pause_SelectionChanged;
                
                this.tool.Label_Status.Content = "";
                
                this.tEditVaild = true;
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// Click handler added in Init; any failure is logged and swallowed so the click itself is
        /// unaffected.
        /// </summary>
        private void EditSublink_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // 这段主要是防止点击时, 后面还有执行的代码, 修改Focus禁止掉
                FocusAdjust(this.tool);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// Sends a Pause edit for all selected ids when a non-null item is picked. With one record
        /// loaded, nothing is sent if the pick equals mSelectedItem.Pause; with several records
        /// every pick is sent. A null selection, as set by ClearControlData and SetControlMulti,
        /// sends nothing.
        /// </summary>
        private void Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ExInterface.IsDesigner) return;
            
            try
            {
                if (!this.EditCheck()) return;
                if (this.tool.ComboBox_Pause.SelectedItem != null)
                {
                    // The selected item is cast to CommonControlItem and its Value to EPause, so
                    // PauseSource must hold such items.
                    EPause newValue = (EPause)(this.tool.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    if (this.mSelectedItem != null)
                    {
                        if (this.mSelectedItem.Pause != newValue) EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, "Pause", newValue);
                    }
                    else
                    {
                        EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, "Pause", newValue);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        #region 绑定数据

        /// <summary>
        /// Entry point for loading: stores the key at once and queues the real work on the timer
        /// instead of loading here. A null key queues a task with no key, which TaskAction handles
        /// by clearing and disabling the panel.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // 数据没有加载完成
                this.tEnableEdit = false;
                this.mDBKey = aKey;
                if (aKey == null)
                {
                    // 数据库关闭了, 执行关闭的操作
                    this.mTimer.AddTask(new LIFOTaskState(null));
                }
                else
                {
                    // 正常的加载线程, 就使用前面那个任务, 直接刷新需要处理的数据
                    this.mTimer.AddTask(new LIFOTaskState(this.mDBKey));
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
          
        /// <summary>
        /// Timer callback. A task carrying a key refreshes, and one without a parameter clears and
        /// disables. TaskCancel is checked before and after reading the key so a cancelled task
        /// returns without touching state, and mLockObject keeps a refresh and a clear from
        /// interleaving.
        /// </summary>
        private void TaskAction(LIFOTaskState state)
        {
            if (ExInterface.IsDesigner) return;
            
            try
            {
                // 任务执行的函数, state是参照写的, 得保留下来以后要使用
                if (state != null && state.TaskParam != null)
                {
                    if (state.TaskCancel)
                    {
                        return;  // 任务中止
                    }
                    // The parameter is read as an object array whose first element is the key;
                    // anything other than a DBKey there reaches ToRefresh as null.
                    DBKey aKey = ((object[])state.TaskParam)[0] as DBKey;
                    if (state.TaskCancel)
                    {
                        return;  // 任务中止
                    }
                    lock (mLockObject)
                    {
                        this.ToRefresh(aKey);
                    }
                }
                else
                {
                    if (state.TaskCancel)
                    {
                        return;  // 任务中止
                    }
                    lock (mLockObject)
                    {
                        this.ToClear();
                        this.EnableControl(false);
                    }
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// 真正核心的刷新代码需要在这里实现, 这里肯定是数据库加载的线程
        /// </summary>
        /// <param name="aKey"></param>
        private void ToRefresh(DBKey aKey)
        {
            // Chooses the display from the selection count: none clears and disables, more than
            // one shows placeholders, and exactly one loads and shows that record.
            if (!ExInterface.IsDesigner)
            {
                try
                {
                    // Replaced before the callback is called, so a null callback yields an empty
                    // selection rather than the previous one.
                    this.mSelectedUuid = new List<long>();
                    if (this.GetSelectedUuid != null)
                    {
                        this.mSelectedUuid = this.GetSelectedUuid();
                    }
                    List<long> uuids = this.mSelectedUuid;
                    if (uuids == null || uuids.Count == 0)
                    {
                        // 无选中的条目
                        this.ToClear();
                        this.EnableControl(false);
                    }
                    else if (uuids.Count > 1)
                    {
                        // 多选, 显示多选的内容
                        this.EnableControl(true);
                        // Several records have no single error list, so the error display is
                        // emptied.
                        this.SetRecord(null);
                        // Example: ids 10,20,30,40,50 give the signature "5,10,30,50".
                        string tg = this.GetHistoryInfomation(uuids);

                        // Placeholders and mMultiItem are reset only when the signature changes. A
                        // refresh of the same multi-selection keeps what the user already typed in
                        // mMultiItem, so an identical value is not sent twice.
                        if (tg != this.lastValue)
                        {
                            this.lastValue = tg;
                            this.mMultiItem = new MSublink();
                            this.SetControlMulti();
                        }
                        // Null routes NewValueChanged to mMultiItem and makes
                        // Pause_SelectionChanged send every pick.
                        this.mSelectedItem = null;
                        this.tEnableEdit = true;
                    }
                    else if (uuids.Count == 1)
                    {
                        // 单条显示
                        this.EnableControl(true);
                        // Loads the one record from the database by its id.
                        MSublink item = BSublink.GetByIndex(aKey, uuids[0]);
                        if (item != null)
                        {
                            this.SetRecord(item);
                            // The previous snapshot is passed as the source, so only fields that
                            // differ are written to the controls; after a multi-selection it is
                            // null and every field is written. A null lookup leaves the controls
                            // and mSelectedItem as they were.
                            this.ChangeControlValue(this.mSelectedItem, item);
                            this.mSelectedItem = item;
                        }
                        // Cleared so a later multi-selection never matches a stale signature.
                        this.lastValue = "";
                        this.mMultiItem = null;
                        this.tEnableEdit = true;  // 绑定完成, 开始使用数据信息
                    }
                }
                catch(Exception ex)
                {
                    LogHelper.Log.Print.Error(ex);
                }
            }
        }
        
        /// <summary>
        /// Builds a short signature of a selection from its count and up to three ids: the first,
        /// the middle (index count/2) and the last. Example: ids 1,2,3,4 give mid 2 and "4,1,3,4";
        /// ids 7,9 give "2,7,9". Selections that share count, first, middle and last id get the
        /// same signature, and ToRefresh treats them as unchanged. Errors are logged and yield an
        /// empty string.
        /// </summary>
        private string GetHistoryInfomation(List<long> aSelectedUuid)
        {
            string rs = "";
            try
            {
                int index = aSelectedUuid.Count;
                switch (index)
                {
                    case 1:
                        rs = index + "," + aSelectedUuid[0].ToString();
                        break;
                    
                    case 2:
                        rs = index + "," + aSelectedUuid[0].ToString() + "," + aSelectedUuid[1].ToString();
                        break;
                    
                    default:
                        int mid = index / 2;
                        rs = index + "," + aSelectedUuid[0].ToString() + "," + aSelectedUuid[mid].ToString() + "," + aSelectedUuid[index - 1].ToString();
                        break;
                }
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return rs;
        }

        /// <summary>
        /// Handles an edit from one of the eight text boxes. The sender's ToString names the
        /// column, and an unknown name matches no case, so nothing is sent. The value is compared
        /// with the cached record, written into it, and only then sent for all selected ids, so
        /// retyping the same text sends nothing.
        /// </summary>
        private void NewValueChanged(object sender, string e)
        {
            if (!ExInterface.IsDesigner)
            {
                try
                {
                    if (!this.EditCheck()) return;
                    string newValue = e;
                    string columnName = "";
                    if (sender != null)
                    {
                        columnName = sender.ToString();
                    }
                    // One record is selected: compare with and update the loaded snapshot.
                    if (this.mSelectedItem != null)
                    {
                        switch(columnName)
                        {
                            case "SubpathText1":
                                if (this.mSelectedItem.SubpathText1 != newValue)
                                {
                                    this.mSelectedItem.SubpathText1 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl1":
                                if (this.mSelectedItem.SubpathUrl1 != newValue)
                                {
                                    this.mSelectedItem.SubpathUrl1 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText2":
                                if (this.mSelectedItem.SubpathText2 != newValue)
                                {
                                    this.mSelectedItem.SubpathText2 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl2":
                                if (this.mSelectedItem.SubpathUrl2 != newValue)
                                {
                                    this.mSelectedItem.SubpathUrl2 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText3":
                                if (this.mSelectedItem.SubpathText3 != newValue)
                                {
                                    this.mSelectedItem.SubpathText3 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl3":
                                if (this.mSelectedItem.SubpathUrl3 != newValue)
                                {
                                    this.mSelectedItem.SubpathUrl3 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText4":
                                if (this.mSelectedItem.SubpathText4 != newValue)
                                {
                                    this.mSelectedItem.SubpathText4 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl4":
                                if (this.mSelectedItem.SubpathUrl4 != newValue)
                                {
                                    this.mSelectedItem.SubpathUrl4 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Several records are selected: compare with and update mMultiItem, which
                        // ToRefresh created when this selection was first shown.
                        switch(columnName)
                        {
                            case "SubpathText1":
                                if (this.mMultiItem.SubpathText1 != newValue)
                                {
                                    this.mMultiItem.SubpathText1 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl1":
                                if (this.mMultiItem.SubpathUrl1 != newValue)
                                {
                                    this.mMultiItem.SubpathUrl1 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText2":
                                if (this.mMultiItem.SubpathText2 != newValue)
                                {
                                    this.mMultiItem.SubpathText2 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl2":
                                if (this.mMultiItem.SubpathUrl2 != newValue)
                                {
                                    this.mMultiItem.SubpathUrl2 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText3":
                                if (this.mMultiItem.SubpathText3 != newValue)
                                {
                                    this.mMultiItem.SubpathText3 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl3":
                                if (this.mMultiItem.SubpathUrl3 != newValue)
                                {
                                    this.mMultiItem.SubpathUrl3 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathText4":
                                if (this.mMultiItem.SubpathText4 != newValue)
                                {
                                    this.mMultiItem.SubpathText4 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                            case "SubpathUrl4":
                                if (this.mMultiItem.SubpathUrl4 != newValue)
                                {
                                    this.mMultiItem.SubpathUrl4 = newValue;
                                    EditCommand.Sublink_Edit(this.mDBKey, this.mSelectedUuid, columnName, newValue);
                                }
                                break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogHelper.Log.Print.Error("SubState_ValueChanged ERROR", ex);
                }
            }
        }
        
        /// <summary>
        /// 获取当前数据库链接
        /// </summary>
        /// <returns></returns>
        private DBKey GetDBKey()
        {
            // Given to each text box in Init; returns null after ToClear or ToLoadData(null).
            return this.mDBKey;
        }
        
        /// <summary>
        /// 判断编辑状态是否可以接受
        /// </summary>
        /// <returns></returns>
        public bool EditCheck()
        {
            try
            {
                // Every check must pass: Init succeeded, the last refresh finished, at least one
                // id is selected and a key is loaded.
                if (this.tEditVaild && this.tEnableEdit && this.mSelectedUuid != null 
                    && this.mSelectedUuid.Count > 0 && this.mDBKey != null) return true;
                return false;
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        
        #endregion

        /// <summary>
        /// 清空数据显示
        /// </summary>
        public void ToClear()
        {
            // Dropping the key as well means EditCheck rejects edits and GetDBKey returns null
            // until ToLoadData supplies a key again. When called from ToRefresh or TaskAction this
            // runs on the loading thread, which is why the UI work below goes through
            // InvokeHelper.
            this.mDBKey = null;
            this.mSelectedUuid = new List<long>();
            this.mSelectedItem = null;
            this.lastValue = "";
            this.mMultiItem = null;
            this.SetRecord();
            this.ClearControlData();
        }
        
        public void EnableControl(bool value)
        {
            try
            {
                // Sets IsEnabled on the whole panel through InvokeHelper at Normal dispatcher
                // priority, since callers include the loading thread.
                InvokeHelper.Invoke(this.tool, delegate
                {
                    this.tool.IsEnabled = value;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// With no item, the error list is set to an empty list rather than null. Otherwise
        /// messages are gathered from the conflict code and the repeat code.
        /// A zero code adds nothing.
        /// </summary>
        private void SetRecord(MSublink item = null)
        {
            if (ExInterface.IsDesigner) return;
            
            try
            {
                if (item == null)
                {
                    InvokeHelper.Invoke(this.tool, delegate
                    {
                        this.tool.Record_Error.ErrorSource = new List<string>();
                    }, System.Windows.Threading.DispatcherPriority.Normal);
                    return;
                }
                List<string> errors = new List<string>();
                // Each nonzero status is looked up as a validation code and only its Message is
                // shown; the conflict message comes before the repeat message.
                if (item.ConflictsStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult((long)item.ConflictsStatus).Message);
                }
                if (item.RepeatStatus != 0)
                {
                    errors.Add(ErrorManager.GetValidationResult((long)item.RepeatStatus).Message);
                }
                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> localStatus = new List<LocalStatusModel>();
                if (localStatus != null && localStatus.Count > 0)
                {
                    foreach (LocalStatusModel model in localStatus)
                    {
                        errors.Add(ErrorManager.GetValidationResult(model.ErrorCode).Message);
                    }
                }
                InvokeHelper.Invoke(this.tool, delegate
                {
                    this.tool.Record_Error.ErrorSource = errors;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        /// <summary>
        /// 清空页面数据
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Empties both the Text and the DefaultText of every box, removing any
                // multi-select placeholder, and clears the status label and the pause selection.
                InvokeHelper.Invoke(this.tool, delegate
                {
                    if (!ExInterface.IsDesigner)
                    {
                        this.tool.TextBox_SubpathText1.Text = "";
                        this.tool.TextBox_SubpathUrl1.Text = "";
                        this.tool.TextBox_SubpathText2.Text = "";
                        this.tool.TextBox_SubpathUrl2.Text = "";
                        this.tool.TextBox_SubpathText3.Text = "";
                        this.tool.TextBox_SubpathUrl3.Text = "";
                        this.tool.TextBox_SubpathText4.Text = "";
                        this.tool.TextBox_SubpathUrl4.Text = "";
                        this.tool.TextBox_SubpathText1.DefaultText = "";
                        this.tool.TextBox_SubpathUrl1.DefaultText = "";
                        this.tool.TextBox_SubpathText2.DefaultText = "";
                        this.tool.TextBox_SubpathUrl2.DefaultText = "";
                        this.tool.TextBox_SubpathText3.DefaultText = "";
                        this.tool.TextBox_SubpathUrl3.DefaultText = "";
                        this.tool.TextBox_SubpathText4.DefaultText = "";
                        this.tool.TextBox_SubpathUrl4.DefaultText = "";
                        this.tool.Label_Status.Content = "";
                        this.tool.ComboBox_Pause.SelectedItem = null;
                    }
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        public void SetControlMulti()
        {
            try
            {
                // Shows the multi-select state: empty text with invalidValue as each box's
                // DefaultText and as the label, and no pause selection, which
                // Pause_SelectionChanged ignores.
                InvokeHelper.Invoke(this.tool, delegate
                {
                    if (ExInterface.IsDesigner) return;

                    this.tool.TextBox_SubpathText1.Text = "";
                    this.tool.TextBox_SubpathUrl1.Text = "";
                    this.tool.TextBox_SubpathText2.Text = "";
                    this.tool.TextBox_SubpathUrl2.Text = "";
                    this.tool.TextBox_SubpathText3.Text = "";
                    this.tool.TextBox_SubpathUrl3.Text = "";
                    this.tool.TextBox_SubpathText4.Text = "";
                    this.tool.TextBox_SubpathUrl4.Text = "";
                    this.tool.TextBox_SubpathText1.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathUrl1.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathText2.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathUrl2.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathText3.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathUrl3.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathText4.DefaultText = this.invalidValue;
                    this.tool.TextBox_SubpathUrl4.DefaultText = this.invalidValue;
                    this.tool.Label_Status.Content = this.invalidValue;
                    this.tool.ComboBox_Pause.SelectedItem = null;
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        
        private void ChangeControlValue(MSublink aSource, MSublink aTarget)
        {
            try
            {
                // Writes aTarget into the controls, skipping any field that is equal in aSource,
                // while a null aSource forces every field. DefaultText is cleared first so no
                // multi-select placeholder remains.
                InvokeHelper.Invoke(this.tool, delegate
                {
                    if (!ExInterface.IsDesigner)
                    {
                        try
                        {
                            this.tool.TextBox_SubpathText1.DefaultText = "";
                            this.tool.TextBox_SubpathUrl1.DefaultText = "";
                            this.tool.TextBox_SubpathText2.DefaultText = "";
                            this.tool.TextBox_SubpathUrl2.DefaultText = "";
                            this.tool.TextBox_SubpathText3.DefaultText = "";
                            this.tool.TextBox_SubpathUrl3.DefaultText = "";
                            this.tool.TextBox_SubpathText4.DefaultText = "";
                            this.tool.TextBox_SubpathUrl4.DefaultText = "";
                            if (aSource == null || aSource.SubpathText1 != aTarget.SubpathText1)
                            {
                                this.tool.TextBox_SubpathText1.Text = aTarget.SubpathText1;
                            }
                            if (aSource == null || aSource.SubpathUrl1 != aTarget.SubpathUrl1)
                            {
                                this.tool.TextBox_SubpathUrl1.Text = aTarget.SubpathUrl1;
                            }
                            if (aSource == null || aSource.SubpathText2 != aTarget.SubpathText2)
                            {
                                this.tool.TextBox_SubpathText2.Text = aTarget.SubpathText2;
                            }
                            if (aSource == null || aSource.SubpathUrl2 != aTarget.SubpathUrl2)
                            {
                                this.tool.TextBox_SubpathUrl2.Text = aTarget.SubpathUrl2;
                            }
                            if (aSource == null || aSource.SubpathText3 != aTarget.SubpathText3)
                            {
                                this.tool.TextBox_SubpathText3.Text = aTarget.SubpathText3;
                            }
                            if (aSource == null || aSource.SubpathUrl3 != aTarget.SubpathUrl3)
                            {
                                this.tool.TextBox_SubpathUrl3.Text = aTarget.SubpathUrl3;
                            }
                            if (aSource == null || aSource.SubpathText4 != aTarget.SubpathText4)
                            {
                                this.tool.TextBox_SubpathText4.Text = aTarget.SubpathText4;
                            }
                            if (aSource == null || aSource.SubpathUrl4 != aTarget.SubpathUrl4)
                            {
                                this.tool.TextBox_SubpathUrl4.Text = aTarget.SubpathUrl4;
                            }
                            if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                            {
                                this.tool.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                            }
                            if (aSource == null || aSource.Pause != aTarget.Pause)
                            {
                                // Finds the PauseSource item whose Value equals the record's Pause
                                // when both are compared as int; if none matches, the current
                                // selection stays.
                                foreach (CommonControlItem item in this.tool.ComboBox_Pause.ItemsSource)
                                {
                                    if ((int)item.Value == (int)aTarget.Pause)
                                    {
                                        this.tool.ComboBox_Pause.SelectedItem = item;
                                        break;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error("ChangeControlValue", ex);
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
        /// 焦点调整
        /// </summary>
        /// <param name="fe"></param>
        private void FocusAdjust(FrameworkElement fe)
        {
            // Walks up the logical Parent chain from fe's parent to the first focusable element
            // and makes it the focused element of fe's focus scope, pulling focus away from a
            // child control when the panel is clicked.
            if (this.tool != null)
            {
                InvokeHelper.Invoke(this.tool, delegate
                {
                    // Each logical parent is cast to FrameworkElement; the loop stops at the first
                    // focusable one, or at the top of the tree, where null is passed on.
                    FrameworkElement parentAncestor = (FrameworkElement)fe.Parent;
                    while ((parentAncestor != null) && (parentAncestor != null) && (!parentAncestor.Focusable))
                    {
                        parentAncestor = (FrameworkElement)parentAncestor.Parent;
                    }
                    FocusManager.SetFocusedElement(FocusManager.GetFocusScope(fe), parentAncestor);
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
        }
    }
}
