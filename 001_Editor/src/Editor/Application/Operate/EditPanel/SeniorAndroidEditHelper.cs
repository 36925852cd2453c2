/*
 * Drives a WPF edit panel for one or several selected rows of the senior Android type, keeping the
 * panel's fields and the selected rows in step. ToLoadData queues a task on a LIFOTaskTimer whose
 * callback, ClearTask, either clears and disables the panel or calls LoadData under a lock.
 * LoadData pulls the selection through the GetSelectedUuid delegate. With one row it fills the
 * controls from a fetched model; with several it shows a placeholder and keeps an empty model.
 * Field edits and Pause changes pass EditCheck, are compared against that cached model, and are
 * then sent through EditCommand.SeniorAndroid_Edit to every selected uuid under the current DBKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.Common;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Domain.SQL.Model;
using Editor.Domain.CommEnum;

namespace Editor.Application.Operate.EditPanel
{
    /// <summary>
    /// 编辑面板帮助类
    /// </summary>
    public class SeniorAndroidEditHelper
    {
        #region 属性变量

        /// <summary>
        /// The panel this helper drives; Init wires its child controls, and every UI write goes
        /// through InvokeHelper with this as target.
        /// </summary>
        private SeniorAndroidEdit m_control;

        /// <summary>
        /// Supplied by the owner and read on each LoadData to get the selected uuids; if it is left
        /// null, the selection is treated as empty and the panel is cleared and disabled.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Placeholder set as DefaultText on the text boxes and as the status label content while
        /// several rows are selected.
        /// </summary>
        private readonly string not = "<多值>";
        /// <summary>
        /// Cached model of the single selected row, used as the baseline for change detection; null
        /// while several rows or no row are selected.
        /// </summary>
        private MSeniorAndroid m_source;
        /// <summary>
        /// Selection signature from MD5 for the last multi-row load; an unchanged signature skips
        /// resetting m_target and the controls.
        /// </summary>
        private string m_targetHash = "";
        /// <summary>
        /// Baseline model used instead of m_source when several rows are selected, so repeated
        /// identical edits are not sent again.
        /// </summary>
        private MSeniorAndroid m_target;
        /// <summary>
        /// Set only at the end of a successful Init; EditCheck refuses edits until then.
        /// </summary>
        private bool m_init;
        /// <summary>
        /// False from ToLoadData until LoadData finishes, so EditCheck drops any edits that arrive
        /// while a load is pending.
        /// </summary>
        private bool m_dataInit;

        //搜索的Key
        private DBKey m_searchKey;

        //取消任务
        private LIFOTaskTimer m_clearTask;
        /// <summary>
        /// Uuids that every edit is applied to; replaced on each LoadData and emptied by ToClear.
        /// </summary>
        private List<long> m_selectedUuid = new List<long>();

        /// <summary>
        /// Used only as a lock target, so that LoadData and ToClear runs from ClearTask do not
        /// interleave on the shared fields.
        /// </summary>
        private object m_controlInvoke = MyTools.NewGuid();

        #endregion

        #region 方法

        /// <summary>
        /// 构造方法
        /// </summary>
        public SeniorAndroidEditHelper(SeniorAndroidEdit aControl)
        {
            m_control = aControl;
            // Init needs m_control to be set first, because every wiring step dereferences it.
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                // ClearTask becomes the callback run for each state queued by ToLoadData.
                m_clearTask = new LIFOTaskTimer(ClearTask);
                // Each field control gets the same key getter and change handler;
                // TextBox_ValueChanged tells them apart by sender.ToString().
                m_control.TextBox_Title.GetDBKey = GetDBKey;
                m_control.TextBox_Title.ValueChanged = TextBox_ValueChanged;
                m_control.TextBox_AppnameH1.GetDBKey = GetDBKey;
                m_control.TextBox_AppnameH1.ValueChanged = TextBox_ValueChanged;
                m_control.TextBox_AppdescText.GetDBKey = GetDBKey;
                m_control.TextBox_AppdescText.ValueChanged = TextBox_ValueChanged;
                m_control.TextBox_TargetUrl.GetDBKey = GetDBKey;
                m_control.TextBox_TargetUrl.ValueChanged = TextBox_ValueChanged;
                m_control.TextBox_ShowUrl.GetDBKey = GetDBKey;
                m_control.TextBox_ShowUrl.ValueChanged = TextBox_ValueChanged;
                m_control.ImageItem_PicImg.GetDBKey = GetDBKey;
                m_control.ImageItem_PicImg.ValueChanged = TextBox_ValueChanged;
                m_control.TextBox_AndroiddownloadUrl.GetDBKey = GetDBKey;
                m_control.TextBox_AndroiddownloadUrl.ValueChanged = TextBox_ValueChanged;
                m_control.MouseLeftButtonDown += SeniorAndroidEdit_MouseLeftButtonDown;
                // Items are CommonControlItem objects: Value holds the EPause that is read back in
                // ComboBox_Pause_SelectionChanged, and Text is what the box shows.
                m_control.ComboBox_Pause.SelectedValuePath = "Value";
                m_control.ComboBox_Pause.DisplayMemberPath = "Text";
                m_control.ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // The selection is reset before SelectionChanged is subscribed, so this reset does
                // not reach the handler.
                m_control.ComboBox_Pause.SelectedItem = null;
                m_control.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged; m_control.Label_Status.Content = "";
                // Reached only if all of the wiring above succeeded; otherwise the catch logs and
                // the helper stays unable to edit.
                m_init = true;
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        private void SeniorAndroidEdit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // A click on the panel background moves logical focus to the nearest focusable
                // ancestor of the panel.
                GetControlFocus(m_control);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Drops selection changes made while no data is loaded, including those caused by
                // ClearControlData, SetControlMulti and SetControlData.
                if (!EditCheck())
                    return;
                // A null selection, set by the clear and multi-value paths, sends no edit.
                if (m_control.ComboBox_Pause.SelectedItem != null)
                {
                    // The item's Value is cast straight to EPause, so PauseSource must hold EPause
                    // values.
                    EPause status = (EPause)(m_control.ComboBox_Pause.SelectedItem as CommonControlItem).Value;
                    // With one row loaded, a change is sent only if it differs from the cached
                    // model; with several rows, every non-null selection is sent.
                    if (m_source != null)
                    {
                        if (m_source.Pause!=status)
                        {
                            EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, nameof(MSeniorAndroid.Pause),status);
                        }
                    }
                    else
                    {
                        EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, nameof(MSeniorAndroid.Pause), status);
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 控件值修改触发
        /// </summary>
        private void TextBox_ValueChanged(object sender, string aNewValue)
        {
            try
            {
                // Skips edits until a load has finished and there is a key and a non-empty
                // selection.
                if (!EditCheck()){
                    return;
                }

                string input = aNewValue;
                string name = "";
                // The sender's ToString() must return the matching MSeniorAndroid property name;
                // any other name falls through both switches and sends nothing.
                if (sender != null)
                    name = sender.ToString();

                // With one row loaded, edits are compared against m_source; otherwise the
                // multi-row baseline m_target is used.
                if (m_source != null)
                {
                    switch (name)
                    {
                        // Each case writes the new value into the cached model before sending it,
                        // so the same value arriving again is not sent a second time.
                        case nameof(MSeniorAndroid.Title):
                            if (m_source.Title != input)
                            {
                                m_source.Title = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AppnameH1):
                            if (m_source.AppnameH1 != input)
                            {
                                m_source.AppnameH1 = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AppdescText):
                            if (m_source.AppdescText != input)
                            {
                                m_source.AppdescText = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.TargetUrl):
                            if (m_source.TargetUrl != input)
                            {
                                m_source.TargetUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.ShowUrl):
                            if (m_source.ShowUrl != input)
                            {
                                m_source.ShowUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.PicImg):
                            if (m_source.PicImg != input)
                            {
                                m_source.PicImg = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AndroiddownloadUrl):
                            if (m_source.AndroiddownloadUrl != input)
                            {
                                m_source.AndroiddownloadUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;

                    }
                }
                else
                {
                    // Multi-row branch: m_target starts as a fresh model from LoadData, so the
                    // first value entered for a field is compared against that model's default and
                    // is then sent to every selected uuid.
                    switch (name)
                    {
                        case nameof(MSeniorAndroid.Title):
                            if (m_target.Title != input)
                            {
                                m_target.Title = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AppnameH1):
                            if (m_target.AppnameH1 != input)
                            {
                                m_target.AppnameH1 = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AppdescText):
                            if (m_target.AppdescText != input)
                            {
                                m_target.AppdescText = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.ShowUrl):
                            if (m_target.ShowUrl != input)
                            {
                                m_target.ShowUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.PicImg):
                            if (m_target.PicImg != input)
                            {
                                m_target.PicImg = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.AndroiddownloadUrl):
                            if (m_target.AndroiddownloadUrl != input)
                            {
                                m_target.AndroiddownloadUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;
                        case nameof(MSeniorAndroid.TargetUrl):
                            if (m_target.TargetUrl != input)
                            {
                                m_target.TargetUrl = input;
                                EditCommand.SeniorAndroid_Edit(m_searchKey, m_selectedUuid, name, input);

                            }
                            break;


                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error("EditPanel_TextBox_ValueChanged", ex); }
            finally { }
        }

        /// <summary>
        /// 获取库键
        /// </summary>
        private DBKey GetDBKey()
        {
            // Handed to each field control during Init; it returns whatever key the last
            // ToLoadData stored, or null after ToClear.
            return m_searchKey;
        }

        /// <summary>
        /// 加载数据后调用数据
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                // Blocks edits at once, before the queued task runs; LoadData sets this back to
                // true.
                m_dataInit = false;
                m_searchKey = aKey;
                // A null key queues a state without a parameter, which sends ClearTask down its
                // clear-and-disable path.
                if (aKey == null)
                {
                    LIFOTaskState state = new LIFOTaskState(null);
                    m_clearTask.AddTask(state);
                }
                else
                {
                    // The key is wrapped in an object array; ClearTask reads element 0 back as a
                    // DBKey.
                    LIFOTaskState state = new LIFOTaskState(new object[] { m_searchKey });
                    m_clearTask.AddTask(state);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 清理处理
        /// </summary>
        private void ClearTask(LIFOTaskState state)
        {
            try
            {
                // States with a parameter load data; states without one clear the panel.
                if (state != null && state.TaskParam != null)
                {
                    // The TaskCancel flag is checked before the cast and again just before taking
                    // the lock, so a state that is flagged in the meantime skips the load.
                    if (state.TaskCancel)
                        return;
                    DBKey aKey = (state.TaskParam as object[])[0] as DBKey;

                    if (state.TaskCancel)
                        return;
                    // The load runs inside the lock, so it cannot overlap a clear or another load
                    // from a different run.
                    lock (m_controlInvoke)
                    {
                        LoadData(aKey);
                    }
                }
                else
                {
                    // Clear path: this empties the fields and cached models and disables the panel
                    // until the next load.
                    if (state.TaskCancel)
                        return;
                    lock (m_controlInvoke)
                    {
                        ToClear();
                        EnableControl(false);
                    }
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData(DBKey aKey)
        {
            try
            {
                // A fresh list is used so that a null GetSelectedUuid delegate leaves an empty
                // selection rather than the previous one.
                m_selectedUuid = new List<long>();
                if (GetSelectedUuid != null)
                {
                    m_selectedUuid = GetSelectedUuid();
                }
                // An empty or null selection leaves m_dataInit false, so EditCheck keeps refusing
                // edits.
                if(m_selectedUuid==null||m_selectedUuid.Count==0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                // Multi-row path: error messages are cleared and m_source is nulled, so edits go
                // through the m_target branch of TextBox_ValueChanged.
                if (m_selectedUuid.Count > 1)
                {
                    EnableControl(true);
                    SetControlSource(null);
                    // A cheap signature of the selection; the fields are reset only when it
                    // changes.
                    string hash = MD5(m_selectedUuid);
                    // For example, selecting [10,20,30,40,50] after [10,25,30,45,50] gives the
                    // same signature "5:10:30:50", so neither m_target nor the controls are reset.
                    if (hash != m_targetHash)
                    {
                        m_targetHash = hash;
                        // A new baseline is made only for a new signature, so values typed while
                        // the same selection stays in place are still remembered.
                        m_target = new MSeniorAndroid();

                        SetControlMulti();
                    }
                    // m_source is nulled after the signature check; TextBox_ValueChanged relies on
                    // this to choose m_target.
                    m_source = null;
                    m_dataInit = true;
                    return;
                }
                else if (m_selectedUuid.Count == 1)
                {
                    // The panel is enabled before the row is fetched through
                    // BSeniorAndroid.GetByIndex with the key and the single uuid.
                    EnableControl(true);
                    //获取内容
                    MSeniorAndroid tmp = BSeniorAndroid.GetByIndex(aKey, m_selectedUuid[0]);
                    if (tmp != null)
                    {
                        // Error messages come from the new row's conflict and repeat status codes.
                        SetControlSource(tmp);
                        // m_source still holds the previous row here, so SetControlData rewrites
                        // only the controls whose value differs between the old and the new row.
                        SetControlData(m_source, tmp);
                        m_source = tmp;
                    }
                    // The multi-row signature is reset, so switching back to several rows always
                    // rebuilds m_target and the placeholders.
                    m_targetHash = "";
                    m_target = null;
                    m_dataInit = true;
                    return;
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 计算选中项的标识
        /// </summary>
        private string MD5(List<long> aSelectedUuid)
        {
            string result = "";
            try
            {
                // The signature is the count followed by the first uuid and, from three uuids on,
                // the middle and the last ones.
                switch(aSelectedUuid.Count)
                {
                    case 1:
                        result = $"{aSelectedUuid.Count}:{aSelectedUuid[0].ToString()}";
                        break;
                    case 2:
                        result = $"{aSelectedUuid.Count}:{aSelectedUuid[0].ToString()}:{aSelectedUuid[1].ToString()}";
                        break;
                    default:
                        // Integer division picks the middle index; for 5 uuids, first = 5 / 2 = 2,
                        // giving "5:u0:u2:u4", and for 4 uuids it gives "4:u0:u2:u3".
                        int first = aSelectedUuid.Count / 2;
                        result = $"{aSelectedUuid.Count}:{aSelectedUuid[0].ToString()}:{aSelectedUuid[first].ToString()}:{aSelectedUuid[aSelectedUuid.Count-1].ToString()}";
                        break;
                }
                
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
            return result;
        }

        /// <summary>
        /// 提交编辑检测
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                // All five conditions are needed: Init has finished, a load has completed, the
                // selection is not empty and a key is set.
                if (m_dataInit && m_init && m_selectedUuid != null && m_selectedUuid.Count > 0 && m_searchKey != null)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
            finally { }
        }

        /// <summary>
        /// 清理对象
        /// </summary>
        public void ToClear()
        {
            // Clearing the key makes EditCheck fail until the next ToLoadData and LoadData.
            m_searchKey = null;
            if (m_selectedUuid != null)
                m_selectedUuid.Clear();
            m_source = null;
            m_targetHash = "";
            m_target = null;
            // The error list is emptied before the fields, so no stale messages stay on a blank
            // panel.
            SetControlSource(null);
            ClearControlData();
        }

        /// <summary>
        /// 设备控件状态
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                // Runs through InvokeHelper with the panel as target, the same way every other UI
                // write here does.
                InvokeHelper.Invoke(m_control, () => { m_control.IsEnabled = value; }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 设置编辑错误
        /// </summary>
        private void SetControlSource(MSeniorAndroid aSource)
        {
            try
            {
                // A null source just empties the error list, which the multi-row and clear paths
                // use.
                if (aSource == null)
                {
                    InvokeHelper.Invoke(m_control, () =>
                    {
                        m_control.Record_Error.ErrorSource = new List<string>();
                    }, DispatcherPriority.Normal);
                }
                else
                {
                    List<string> errors = new List<string>();
                    // A nonzero status code is turned into its message through ErrorManager; zero
                    // adds nothing.
                    if (aSource.ConflictsStatus != 0)
                    {
                        errors.Add(ErrorManager.GetValidationResult(aSource.ConflictsStatus).Message);
                    }
                    if (aSource.RepeatStatus != 0)
                    {
                        errors.Add(ErrorManager.GetValidationResult(aSource.RepeatStatus).Message);
                    }
                    // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                    // error list is stored, so this adds none.
                    List<LocalStatusModel> localStatus = new List<LocalStatusModel>();
                    if (localStatus != null && localStatus.Count > 0)
                    {
                        foreach (LocalStatusModel item in localStatus)
                        {
                            errors.Add(ErrorManager.GetValidationResult(item.ErrorCode).Message);
                        }
                    }
                    InvokeHelper.Invoke(m_control, () =>
                    {
                        m_control.Record_Error.ErrorSource = errors;
                    }, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 清理控件数据
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                // Empties both Text and DefaultText, unlike SetControlMulti, which leaves the
                // placeholder in DefaultText.
                InvokeHelper.Invoke(m_control, () =>
                {
                    m_control.TextBox_Title.Text = "";
                    m_control.TextBox_AppnameH1.Text = "";
                    m_control.TextBox_AppdescText.Text = "";
                    m_control.TextBox_TargetUrl.Text = "";
                    m_control.TextBox_ShowUrl.Text = "";
                    m_control.ImageItem_PicImg.ClearImagePath();
                    m_control.TextBox_AndroiddownloadUrl.Text = "";

                    // The image item has no DefaultText, so it is reset only through
                    // ClearImagePath above.
                    m_control.TextBox_Title.DefaultText = "";
                    m_control.TextBox_AppnameH1.DefaultText = "";
                    m_control.TextBox_AppdescText.DefaultText = "";
                    m_control.TextBox_TargetUrl.DefaultText = "";
                    m_control.TextBox_ShowUrl.DefaultText = "";
                    m_control.TextBox_AndroiddownloadUrl.DefaultText = "";

                    m_control.Label_Status.Content = "";
                    m_control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 设置编辑数据
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                // Text is emptied so the DefaultText placeholder set below shows through.
                InvokeHelper.Invoke(m_control, () =>
                {
                    m_control.TextBox_Title.Text = "";
                    m_control.TextBox_AppnameH1.Text = "";
                    m_control.TextBox_AppdescText.Text = "";
                    m_control.TextBox_TargetUrl.Text = "";
                    m_control.TextBox_ShowUrl.Text = "";
                    m_control.ImageItem_PicImg.ClearImagePath();
                    m_control.TextBox_AndroiddownloadUrl.Text = "";

                    // Each of the six text boxes shows the placeholder, because the selected rows
                    // may hold different values.
                    m_control.TextBox_Title.DefaultText =not;
                    m_control.TextBox_AppnameH1.DefaultText =not;
                    m_control.TextBox_AppdescText.DefaultText =not;
                    m_control.TextBox_TargetUrl.DefaultText =not;
                    m_control.TextBox_ShowUrl.DefaultText =not;
                    m_control.TextBox_AndroiddownloadUrl.DefaultText =not;
                    // The status label shows the placeholder too, while the Pause box is left with
                    // no selection.
                    m_control.Label_Status.Content =not;
                    
                    m_control.ComboBox_Pause.SelectedItem = null;
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        /// <summary>
        /// 设置新的值
        /// </summary>
        private void SetControlData(MSeniorAndroid aSource, MSeniorAndroid aTarget)
        {
            try
            {
                // DefaultText is always cleared so a placeholder left over from a multi-row view
                // does not show under a single row.
                InvokeHelper.Invoke(m_control, () =>
                {
                    //输入框设置DefaultText
                    m_control.TextBox_Title.DefaultText = "";
                    m_control.TextBox_AppnameH1.DefaultText = "";
                    m_control.TextBox_AppdescText.DefaultText = "";
                    m_control.TextBox_TargetUrl.DefaultText = "";
                    m_control.TextBox_ShowUrl.DefaultText = "";
                    m_control.TextBox_AndroiddownloadUrl.DefaultText = "";
                    // A field is written only when there is no previous row or its value changed;
                    // for example, if the old and new rows share the Title "A", the Title box
                    // keeps its current text.
                    if (aSource == null || aSource.Title != aTarget.Title)
                    {
                        m_control.TextBox_Title.Text = aTarget.Title;
                    }
                    if (aSource == null || aSource.AppnameH1 != aTarget.AppnameH1)
                    {
                        m_control.TextBox_AppnameH1.Text = aTarget.AppnameH1;
                    }
                    if (aSource == null || aSource.AppdescText != aTarget.AppdescText)
                    {
                        m_control.TextBox_AppdescText.Text = aTarget.AppdescText;
                    }
                    if (aSource == null || aSource.TargetUrl != aTarget.TargetUrl)
                    {
                        m_control.TextBox_TargetUrl.Text = aTarget.TargetUrl;
                    }
                    if (aSource == null || aSource.ShowUrl != aTarget.ShowUrl)
                    {
                        m_control.TextBox_ShowUrl.Text = aTarget.ShowUrl;
                    }
                    if (aSource == null || aSource.PicImg != aTarget.PicImg)
                    {
                        // The image path is set through SetImagePathAsyn instead of a Text
                        // property.
                        m_control.ImageItem_PicImg.SetImagePathAsyn(aTarget.PicImg);
                        }
                    if (aSource == null || aSource.AndroiddownloadUrl != aTarget.AndroiddownloadUrl)
                    {
                        m_control.TextBox_AndroiddownloadUrl.Text = aTarget.AndroiddownloadUrl;
                    }

                    // The status label shows the value GetAttachBinderData returns for
                    // OnlineStatus, which is display-only and has no edit handler here.
                    if (aSource == null || aSource.OnlineStatus != aTarget.OnlineStatus)
                    {
                        m_control.Label_Status.Content = aTarget.OnlineStatus.GetAttachBinderData();
                    }
                    if (aSource == null || aSource.Pause != aTarget.Pause)
                    {
                        // The item whose EPause value matches is selected; if none matches, the
                        // current selection stays as it is.
                        foreach (CommonControlItem item in m_control.ComboBox_Pause.ItemsSource)
                        {
                            if ((EPause)item.Value == aTarget.Pause)
                            {
                                m_control.ComboBox_Pause.SelectedItem = item;
                                break;
                            }
                        }
                    }

                }, DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error("EditPanel_SetControlData", ex); }
            finally { }
        }

        /// <summary>
        /// 获取焦点
        /// </summary>
        private void GetControlFocus(FrameworkElement aControl)
        {
            try
            {
                
                //编辑框获取焦点
                if (m_control != null)
                {
                    InvokeHelper.Invoke(m_control, () =>
                    {
                        // The search starts at the parent, so the panel itself never receives
                        // focus; it climbs until it reaches a focusable element or runs out of
                        // parents.
                        FrameworkElement p = (FrameworkElement)aControl.Parent;
                        while (p != null && p != null && (p as IInputElement).Focusable == false)
                        {
                            p = (FrameworkElement)p.Parent;
                        }

                        // Sets logical focus within aControl's focus scope, which takes that focus
                        // away from whichever child box held it.
                        FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aControl), (IInputElement)p);
                    }, DispatcherPriority.Normal);
                    
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
            finally { }
        }

        #endregion
    }
}
