/*
 * Binds a keyword edit panel to the keyword rows that are currently selected and turns user edits
 * into EditCommand.Keyword_Edit calls. ToLoadData stores the DBKey and queues a task on TaskTimer.
 * OnTask then runs OnDataChange under lockThis, which asks GetSelectedUuid for the selection. It
 * fills the controls from one keyword, shows placeholders for several, or clears and disables the
 * panel for none. The control event handlers share the cached state (DBKey, SelectedUuid,
 * TempKeywordInfo, TempKeywordInfoMulti) and all pass through EditCheck, so an edit goes out only
 * after a load has finished and IsCanEdit is true again.
 */
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Common.TaskQueue;
using Editor.Domain.EditorDB;
using Pro.Common;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.Operate.EditPanel
{
    public class KeywordEditHelper
    {

        private KeywordEdit myControl;
        /// <summary>
        /// Set by the owning view. OnDataChange calls it on each load to get the ids of the
        /// selected keywords; a null delegate or an empty result clears and disables the panel.
        /// </summary>
        public Func<List<long>> GetSelectedUuid;
        /// <summary>
        /// Placeholder used as the DefaultText and status text when several keywords are selected,
        /// and as the price text while group price is ticked.
        /// </summary>
        private readonly string MULTI = "<多值>";


        /// <summary>
        /// The single keyword shown last. SetControlData compares against it so that only changed
        /// fields are rewritten, and the edit handlers compare against it to skip unchanged values.
        /// Null means several keywords are selected or nothing is loaded.
        /// </summary>
        private MKeyword TempKeywordInfo;
        /// <summary>
        /// Signature of the current multi-selection, built by GetSelectedUuidString. Reloading with
        /// the same signature leaves the panel as it is, so values typed in multi mode are not
        /// wiped.
        /// </summary>
        private string TempSelectedUuidStr = "";
        /// <summary>
        /// Blank MKeyword created for each new multi-selection. OnValueChanged stores each text
        /// value it sends here, so the same value is not sent twice.
        /// </summary>
        private MKeyword TempKeywordInfoMulti;
        /// <summary>
        /// False from the start of ToLoadData until OnDataChange finishes. Events raised while the
        /// controls are being refilled therefore fail EditCheck and produce no edit.
        /// </summary>
        private bool IsCanEdit;
        /// <summary>
        /// Set only at the end of Init. If Init throws, it stays false and EditCheck rejects every
        /// edit.
        /// </summary>
        private bool IsControlEanbled;
        private DBKey DBKey;

        /// <summary>
        /// Receives one LIFOTaskState for each ToLoadData call and runs OnTask with it.
        /// </summary>
        private LIFOTaskTimer TaskTimer;


        /// <summary>
        /// Ids passed to every Keyword_Edit call. The list is replaced on each load and emptied by
        /// ToClear.
        /// </summary>
        private List<long> SelectedUuid = new List<long>();


        /// <summary>
        /// Used only as the monitor in OnTask, so OnDataChange and the clear path do not run at the
        /// same time.
        /// </summary>
        private Object lockThis;

        public KeywordEditHelper(KeywordEdit aControl)
        {
            lockThis = MyTools.NewGuid();
            myControl = aControl;
            Init();

        }
        private void Init()
        {

            try
            {
                // OnTask is the callback for every queued load, and it is the only place where
                // panel refreshes start.
                TaskTimer = new LIFOTaskTimer(OnTask);

                myControl.MouseLeftButtonDown += OnMouseDown;

                // The three text boxes read the current key through GetDBKey rather than holding a
                // copy, so they follow the key that ToLoadData and ToClear swap in. All three
                // share OnValueChanged, which tells them apart by sender.ToString().
                myControl.TextBox_Word.GetDBKey = GetDBKey;
                myControl.TextBox_Word.ValueChanged = OnValueChanged;

                myControl.TextBox_VisitUrl.GetDBKey = GetDBKey;
                myControl.TextBox_VisitUrl.ValueChanged = OnValueChanged;

                myControl.TextBox_Price.GetDBKey = GetDBKey;
                myControl.TextBox_Price.ValueChanged = OnValueChanged;


                // The initial state is set before the handlers are attached, so it raises no edit.
                myControl.CheckBox_IsGroupPrice.IsChecked = false;
                myControl.CheckBox_IsGroupPrice.Checked += CheckBox_IsGroupPrice_Checked;
                myControl.CheckBox_IsGroupPrice.Unchecked += CheckBox_IsGroupPrice_Unchecked;


                // The items are CommonControlItem objects. Text is displayed; Value is cast to the
                // enum in the handlers and matched by its int value in SetControlData.
                myControl.ComboBox_MatchType.SelectedValuePath = "Value";
                myControl.ComboBox_MatchType.DisplayMemberPath = "Text";
                myControl.ComboBox_MatchType.ItemsSource = Editor.Domain.Common.CommonDataSource.MatchTypeSource;
                // Cleared before subscribing, so this reset never reaches
                // ComboBox_MatchType_SelectionChanged.
                myControl.ComboBox_MatchType.SelectedItem = null;
                myControl.ComboBox_MatchType.SelectionChanged += ComboBox_MatchType_SelectionChanged;

                myControl.ComboBox_Pause.SelectedValuePath = "Value";
                myControl.ComboBox_Pause.DisplayMemberPath = "Text";
                myControl.ComboBox_Pause.ItemsSource = Editor.Domain.Common.CommonDataSource.PauseSource;
                myControl.ComboBox_Pause.SelectedItem = null;
                myControl.ComboBox_Pause.SelectionChanged += ComboBox_Pause_SelectionChanged;

                myControl.Label_Status.Content = "";
                IsControlEanbled = true;
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }




        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {

            try
            {
                // Moves focus to the nearest focusable ancestor of the panel; see SetFocus.
                SetFocus(myControl);
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }

     


        

        #region 控件事件
        private void ComboBox_Pause_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // EditCheck is false during a load, before Init has completed, or with no
                // selection or key. Selections made by SetControlData while it fills the combo
                // arrive here and are dropped.
                if (EditCheck() == false)
                {
                    return;
                }

                // A null selection comes from ClearControlData or SetControlMulti and is not an
                // edit.
                if (myControl.ComboBox_Pause.SelectedItem != null)
                {


                    EPause ePause = (EPause)(myControl.ComboBox_Pause.SelectedItem as CommonControlItem).Value;

                    // With one keyword loaded, the value is sent only if it differs from the
                    // stored one. With several keywords selected (TempKeywordInfo null), every
                    // choice is sent to all selected ids, because there is no single value to
                    // compare with.
                    if (TempKeywordInfo != null)
                    {
                        if (TempKeywordInfo.Pause != ePause)
                        {
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, "Pause", ePause);
                        }
                    }
                    else
                    {
                        EditCommand.Keyword_Edit(DBKey, SelectedUuid, "Pause", ePause);
                    }

                }

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ComboBox_MatchType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (EditCheck() == false)
                {
                    return;
                }

                if (myControl.ComboBox_MatchType.SelectedItem != null)
                {
                    // Follows the same rules as the Pause handler: compare against the single
                    // keyword, or always send in multi mode.
                    EMatchType EMatchType = (EMatchType)(myControl.ComboBox_MatchType.SelectedItem as CommonControlItem).Value;

                    if (TempKeywordInfo != null)
                    {
                        if (TempKeywordInfo.MatchType != EMatchType)
                        {
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, "MatchType", EMatchType);
                        }
                    }
                    else
                    {
                        EditCommand.Keyword_Edit(DBKey, SelectedUuid, "MatchType", EMatchType);
                    }

                }

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }
        }

        private void CheckBox_IsGroupPrice_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (EditCheck() == false)
                {
                    return;
                }

                // Unticking only reopens the price box for typing. No price is sent here; the next
                // typed value goes through OnValueChanged.
                myControl.TextBox_Price.IsEnabled = true;
                myControl.TextBox_Price.Text = "";
                myControl.TextBox_Price.Focus();

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }
        }
        private void CheckBox_IsGroupPrice_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                if (EditCheck() == false)
                {
                    return;
                }
                // A price of 0 marks group price. SetControlData shows a 0 price with this box
                // ticked and the price box locked.
                myControl.TextBox_Price.IsEnabled = false;
                myControl.TextBox_Price.Text = MULTI;

                // Sent only if the loaded keyword's price is not already 0; in multi mode it is
                // always sent.
                double value = 0.0;
                if (TempKeywordInfo != null)
                {
                    if (TempKeywordInfo.Price != value)
                    {
                        EditCommand.Keyword_Edit(DBKey, SelectedUuid, "Price", value);
                    }
                }
                else
                {
                    EditCommand.Keyword_Edit(DBKey, SelectedUuid, "Price", value);
                }

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }
        }

        private void OnValueChanged(object sender, string value)
        {
            try
            {
                if (EditCheck() == false)
                {
                    return;
                }

                string newValue = value;
                string sendName = "";
                // To match a case, the sender's ToString must return "Word", "VisitUrl" or
                // "Price". Any other value, or a null sender, falls to default and sends nothing.
                if (sender != null)
                {
                    sendName = sender.ToString();
                }


                // With one keyword, this compares against and updates TempKeywordInfo. With
                // several, the else branch uses TempKeywordInfoMulti, which starts as a blank
                // MKeyword for each new selection.
                if (TempKeywordInfo != null)
                {

                    switch (sendName)
                    {
                        case "Word":
                            if (TempKeywordInfo.Word == newValue)
                            {
                                break;
                            }
                            // The cache is updated before sending, so a repeat of the same text is
                            // caught by the check above.
                            TempKeywordInfo.Word = newValue;
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, newValue);
                            break;
                        case "VisitUrl":
                            if (TempKeywordInfo.VisitUrl == newValue)
                            {
                                break;
                            }
                            TempKeywordInfo.VisitUrl = newValue;
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, newValue);
                            break;
                        case "Price":
                            {
                                double doubleValue = 0.0;
                                // An empty price counts as 0, the same value that ticking group
                                // price stores.
                                if (String.IsNullOrEmpty(newValue))
                                {
                                    doubleValue = 0;
                                }
                                else
                                {
                                    // Rounds to two decimal places by formatting with "0.00" and
                                    // parsing the result back. For example, "3.456" becomes "3.46"
                                    // and then 3.46, so the comparison with the stored price
                                    // ignores digits beyond cents.
                                    doubleValue = MyConvert.ToDouble(MyConvert.ToDouble(newValue).ToString("0.00"));
                                }

                                if (TempKeywordInfo.Price == doubleValue)
                                {
                                    break;
                                }
                                TempKeywordInfo.Price = doubleValue;
                                EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, doubleValue);

                                break;
                            }
                        default:
                            break;
                    }
                }
                else
                {
                    // This branch reads TempKeywordInfoMulti, which OnDataChange creates only when
                    // more than one id is selected.
                    switch (sendName)
                    {
                        case "Word":
                            if (TempKeywordInfoMulti.Word == newValue)
                            {
                                break;
                            }
                            TempKeywordInfoMulti.Word = newValue;
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, newValue);
                            break;
                        case "VisitUrl":
                            if (TempKeywordInfoMulti.VisitUrl == newValue)
                            {
                                break;
                            }
                            TempKeywordInfoMulti.VisitUrl = newValue;
                            EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, newValue);
                            break;
                        case "Price":
                            {
                                double doubleValue = 0.0;
                                if (String.IsNullOrEmpty(newValue))
                                {
                                    doubleValue = 0;
                                }
                                else
                                {
                                    doubleValue = MyConvert.ToDouble(MyConvert.ToDouble(newValue).ToString("0.00"));
                                }

                                if (TempKeywordInfoMulti.Price == doubleValue)
                                {
                                    break;
                                }
                                TempKeywordInfoMulti.Price = doubleValue;
                                EditCommand.Keyword_Edit(DBKey, SelectedUuid, sendName, doubleValue);

                                break;
                            }
                        default:
                            break;
                    }
                }


            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("KeywordEditHelper.OnValueChanged", ex);
            }
        }




        #endregion

        #region 公共方法

        /// <summary>
        /// Handed to the text boxes in Init. It returns whatever key is current, which is null
        /// after ToClear.
        /// </summary>
        private DBKey GetDBKey()
        {
            return DBKey;
        }

        /// <summary>
        /// Blocks edits first, then queues the load. The controls are refreshed later in OnTask,
        /// not during this call.
        /// </summary>
        public void ToLoadData(DBKey aKey)
        {
            try
            {
                IsCanEdit = false;
                DBKey = aKey;
                // Both branches queue a state that holds the key, and OnTask reads it back from
                // TaskParam[0].
                if (aKey == null)
                {
                    LIFOTaskState lifoState = new LIFOTaskState(null);
                    TaskTimer.AddTask(lifoState);
                }
                else
                {
                    LIFOTaskState lifoState = new LIFOTaskState(DBKey);
                    TaskTimer.AddTask(lifoState);
                }
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }



        private void OnTask(LIFOTaskState lifoState)
        {
            try
            {
                // A state whose TaskCancel is set at any of these checks returns without touching
                // the panel.
                if (lifoState != null && lifoState.TaskParam != null)
                {
                    if (lifoState.TaskCancel)
                    {
                        return;
                    }
                    DBKey _AKey = lifoState.TaskParam[0] as DBKey;

                    if (lifoState.TaskCancel)
                    {
                        return;
                    }
                    lock (lockThis)
                    {
                        OnDataChange(_AKey);
                    }
                }
                else
                {
                    // With no TaskParam there is nothing to load, so the panel is emptied and
                    // disabled.
                    if (lifoState.TaskCancel)
                    {
                        return;
                    }
                    lock (lockThis)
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



        private void OnDataChange(DBKey aKey)
        {
            try
            {

                // Starts from an empty list, so a missing GetSelectedUuid delegate reads as no
                // selection.
                SelectedUuid = new List<long>();
                if (GetSelectedUuid != null)
                {
                    SelectedUuid = GetSelectedUuid();
                }

                // With no selection, ToClear also nulls DBKey, so EditCheck fails until the next
                // ToLoadData.
                if (SelectedUuid == null || SelectedUuid.Count == 0)
                {
                    ToClear();
                    EnableControl(false);
                    return;
                }
                else
                {
                    if (SelectedUuid.Count > 1)
                    {
                        EnableControl(true);
                        // The signature changes only with the count or with the first, middle or
                        // last id. When it is unchanged, the placeholders and the cached multi
                        // values are kept.
                        string _tempSelectedUuidStr = GetSelectedUuidString(SelectedUuid);
                        if (_tempSelectedUuidStr != TempSelectedUuidStr)
                        {
                            TempSelectedUuidStr = _tempSelectedUuidStr;
                            TempKeywordInfoMulti = new MKeyword();
                            SetControlMulti();
                        }
                        // No error list is shown for a multi-selection.
                        CheckErrorMessage(null);
                        // TempKeywordInfo null is the marker the edit handlers use to send every
                        // change without comparing against one keyword, so it must be cleared
                        // whenever more than one keyword is selected.
                        TempKeywordInfo = null;
                        IsCanEdit = true;
                    }
                    else if (SelectedUuid.Count == 1)
                    {
                        EnableControl(true);
                        // Only the first id is read. If no keyword is found, the controls and
                        // TempKeywordInfo keep their previous content.
                        MKeyword keyword = BKeyword.GetByIndex(aKey, SelectedUuid[0]);
                        if (keyword != null)
                        {
                            CheckErrorMessage(keyword);
                            // Passing the previous keyword as the source makes SetControlData
                            // rewrite only the fields that differ. Coming from multi mode or after
                            // ToClear, the source is null, so every field is written; this is why
                            // TempKeywordInfo is replaced only after the call.
                            SetControlData(TempKeywordInfo, keyword);
                            TempKeywordInfo = keyword;
                        }
                        // Leaving multi mode drops the signature, so returning to the same
                        // multi-selection resets the placeholders.
                        TempSelectedUuidStr = "";
                        TempKeywordInfoMulti = null;
                        // Set last, after the controls have been filled.
                        IsCanEdit = true;
                    }
                }
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }


        /// <summary>
        /// Builds a text signature of the selection from the count and at most three ids: the
        /// first, the one at count / 2, and the last. For ids 10, 20, 30, 40, 50 the middle index
        /// is 2, giving the count 5 with 10, 30 and 50; for two ids, both are listed. It is called
        /// only when more than one id is selected.
        /// </summary>
        private string GetSelectedUuidString(List<long> aSelectedUuid)
        {
            string uuidListStr = "";
            try
            {
                int count = aSelectedUuid.Count;
                switch (count)
                {
                    case 1:
                        uuidListStr = count + "个关键词，Uuid：" + aSelectedUuid[0];
                        break;
                    case 2:
                        uuidListStr = count + "个关键词，Uuid："
                            + aSelectedUuid[0] + "，"
                            + aSelectedUuid[1];
                        break;
                    default:
                        int middleIndex = count / 2;
                        uuidListStr = count + "个关键词，Uuid："
                         + aSelectedUuid[0] + "，"
                         + aSelectedUuid[middleIndex] + "，"
                          + aSelectedUuid[count - 1];
                        break;
                }
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

            return uuidListStr;
        }



        /// <summary>
        /// Gate for every handler. An edit goes out only after Init has succeeded, a load has
        /// finished, at least one id is selected and a key is set.
        /// </summary>
        public bool EditCheck()
        {
            try
            {
                if (IsCanEdit && IsControlEanbled && SelectedUuid != null && SelectedUuid.Count > 0 && DBKey != null)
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
        /// Resets all cached state and the controls but does not disable the panel; OnTask and
        /// OnDataChange call EnableControl(false) after it.
        /// </summary>
        public void ToClear()
        {
            DBKey = null;
            SelectedUuid = new List<long>();
            TempKeywordInfo = null;
            TempSelectedUuidStr = "";
            TempKeywordInfoMulti = null;
            CheckErrorMessage(null);
            ClearControlData();

        }

        /// <summary>
        /// Changes only the control's IsEnabled. IsControlEanbled, which EditCheck reads, is left
        /// as it is.
        /// </summary>
        public void EnableControl(bool value)
        {
            try
            {
                InvokeHelper.Invoke(myControl, delegate { myControl.IsEnabled = value; });
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }
        #endregion

        #region 私有方法


        /// <summary>
        /// A null keyword clears the list. Otherwise it collects the conflict, repeat and per-field
        /// local errors, where a status of 0 means no error.
        /// </summary>
        private void CheckErrorMessage(MKeyword keyword)
        {
            try
            {

                // Null is passed both for a multi-selection and when the panel is cleared.
                if (keyword == null)
                {
                    InvokeHelper.Invoke(myControl, delegate { myControl.Record_Error.ErrorSource = new List<string>(); });
                    return;
                }

                List<string> errors = new List<string>();


                // Each non-zero status is a code that ErrorManager.GetValidationResult turns into
                // its message.
                if (keyword.ConflictsStatus != 0)
                {
                    errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(keyword.ConflictsStatus).Message);
                }

                if (keyword.RepeatStatus != 0)
                {
                    errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(keyword.RepeatStatus).Message);
                }


                // LocalStatus is the row's edit state (EditLocalStatus), not error codes: no local
                // error list is stored, so this adds none.
                List<LocalStatusModel> localStatus = new List<LocalStatusModel>();

                if (localStatus != null && localStatus.Count > 0)
                {
                    foreach (var locaSta in localStatus)
                    {
                        errors.Add(Editor.Domain.Error.ErrorManager.GetValidationResult(locaSta.ErrorCode).Message);
                    }
                }

                InvokeHelper.Invoke(myControl, delegate { myControl.Record_Error.ErrorSource = errors; });

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }


        }


        /// <summary>
        /// Empties the texts, placeholders and selections, unticks group price and unlocks the
        /// price box; ToClear relies on it.
        /// </summary>
        public void ClearControlData()
        {
            try
            {
                InvokeHelper.Invoke(myControl, delegate
                {


                    myControl.TextBox_Word.Text = "";
                    myControl.TextBox_VisitUrl.Text = "";
                    myControl.TextBox_Price.Text = "";

                    myControl.TextBox_Word.DefaultText = "";
                    myControl.TextBox_VisitUrl.DefaultText = "";
                    myControl.TextBox_Price.DefaultText = "";

                    myControl.TextBox_Price.IsEnabled = true;
                    myControl.CheckBox_IsGroupPrice.IsChecked = false;
                    myControl.ComboBox_MatchType.SelectedItem = null;
                    myControl.ComboBox_Pause.SelectedItem = null;
                    myControl.Label_Status.Content = "";

                });

            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }


        /// <summary>
        /// Differs from ClearControlData in three ways: it writes MULTI as each text box's
        /// DefaultText and as the status, and it makes the Word box editable. One typed value can
        /// then be sent to all selected keywords.
        /// </summary>
        public void SetControlMulti()
        {
            try
            {
                InvokeHelper.Invoke(myControl, delegate
                {

                    myControl.TextBox_Word.IsReadOnly = false;
                    myControl.TextBox_Word.Text = "";
                    myControl.TextBox_VisitUrl.Text = "";
                    myControl.TextBox_Price.Text = "";

                    myControl.TextBox_Word.DefaultText = MULTI;
                    myControl.TextBox_VisitUrl.DefaultText = MULTI;
                    myControl.TextBox_Price.DefaultText = MULTI;

                    myControl.TextBox_Price.IsEnabled = true;
                    myControl.CheckBox_IsGroupPrice.IsChecked = false;
                    myControl.ComboBox_MatchType.SelectedItem = null;
                    myControl.ComboBox_Pause.SelectedItem = null;
                    myControl.Label_Status.Content = MULTI;


                });
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }

        }



        /// <summary>
        /// source is the keyword shown before and target is the one to show. Each field is written
        /// only when source is null or differs, so controls whose value did not change are not
        /// reset.
        /// </summary>
        private void SetControlData(MKeyword source, MKeyword target)
        {

            try
            {
                InvokeHelper.Invoke(myControl, delegate
                {
                    try
                    {
                        // Removes the MULTI placeholders left over from multi mode.
                        myControl.TextBox_Word.DefaultText = "";
                        myControl.TextBox_VisitUrl.DefaultText = "";
                        myControl.TextBox_Price.DefaultText = "";

                        // Only a keyword whose Tag equals this literal gets an editable Word box;
                        // all others are read-only.
                        if (target.Tag == "网站代言")
                        {
                            myControl.TextBox_Word.IsReadOnly = false;
                        }
                        else
                        {
                            myControl.TextBox_Word.IsReadOnly = true;
                        }

                        if (source == null || source.Word != target.Word)
                        {
                            myControl.TextBox_Word.Text = target.Word;
                        }

                        if (source == null || source.VisitUrl != target.VisitUrl)
                        {
                            myControl.TextBox_VisitUrl.Text = target.VisitUrl;
                        }

                        if (source == null || source.Price != target.Price)
                        {
                            // A price of 0 shows the group-price state. Any other price is shown
                            // with two decimals, for example 3.5 as "3.50".
                            if (target.Price == 0)
                            {
                                myControl.TextBox_Price.IsEnabled = false;
                                myControl.CheckBox_IsGroupPrice.IsChecked = true;
                                myControl.TextBox_Price.Text = "分组出价";
                            }
                            else
                            {
                                myControl.TextBox_Price.IsEnabled = true;
                                myControl.CheckBox_IsGroupPrice.IsChecked = false;
                                myControl.TextBox_Price.Text = target.Price.ToString("0.00");
                            }

                        }

                        if (source == null || source.MatchType != target.MatchType)
                        {
                            // Selects the item with the same int value as the enum. If none
                            // matches, the earlier selection stays.
                            foreach (CommonControlItem item in myControl.ComboBox_MatchType.ItemsSource)
                            {
                                if ((int)item.Value == (int)target.MatchType)
                                {
                                    myControl.ComboBox_MatchType.SelectedItem = item;
                                    break;
                                }
                            }
                        }


                        if (source == null || source.OnlineStatus != target.OnlineStatus)
                        {
                            // The status label shows the text that GetAttachBinderData returns for
                            // the OnlineStatus value.
                            myControl.Label_Status.Content = target.OnlineStatus.GetAttachBinderData();
                        }


                        if (source == null || source.Pause != target.Pause)
                        {
                            foreach (CommonControlItem item in myControl.ComboBox_Pause.ItemsSource)
                            {
                                if ((int)item.Value == (int)target.Pause)
                                {
                                    myControl.ComboBox_Pause.SelectedItem = item;
                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {

                        LogHelper.Log.Print.Error("SetControlData", ex);
                    }


                })
           ;
            }
            catch (Exception ex)
            {

                LogHelper.Log.Print.Error(ex);
            }


        }



        /// <summary>
        /// Walks up the logical Parent chain from aElement's parent to the first Focusable element
        /// and makes it the focused element in aElement's focus scope. If none is found, null is
        /// passed.
        /// </summary>
        private void SetFocus(FrameworkElement aElement)
        {
            if (myControl == null)
            {
                return;
            }
            InvokeHelper.Invoke(myControl, delegate
            {
                FrameworkElement _next = (FrameworkElement)aElement.Parent;

                while (_next != null && _next != null && !_next.Focusable)
                {
                    _next = (FrameworkElement)_next.Parent;
                }

                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(aElement), _next);
            });

        }
        #endregion

    }
}
