/*
 * A dialog that lets the user tick target groups in an account/plan/group tree, filtered by search
 * text and a status radio button, and then submits one MSeniorGolden record built from the
 * embedded MyControl form. The constructor stores the key and preselected ids, and Initialize
 * wires every handler. On Loaded the tree loads with those ids preselected. Typing restarts a
 * one-shot timer whose tick runs DoSearchCore, while IME composition holds the search back. Save
 * replaces the ids with the tree's current selection, validates and fills the model, and calls
 * AddCommand.AddSeniorGolden, whose FreshKeySelect callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using Pro.ExControls.Windows;
using Editor.Application.MainWindow;
using Editor.Domain;
using Editor.Domain.Common;
using Editor.Bll;
using Editor.Application.Command;
using Editor.Bll.Validate.Template;
using Editor.Domain.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.Error;
using Editor.BLL.EditorDB;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    public partial class SeniorGoldenAddWindow
    {
        /// <summary>
        /// Key passed to the form control, the tree load, every search task, validation and the add
        /// command.
        /// </summary>
        DBKey CurrentKey;
        /// <summary>
        /// Holds the constructor's parent ids for preselecting the tree on load; button_add_Click
        /// overwrites it with the tree's current selection.
        /// </summary>
        List<long> SelectKeyWords;
        EditorSelectTreeHelper MySelectionHelper;
        /// <summary>
        /// Debounce timer, so the search runs only after typing pauses.
        /// </summary>
        DispatcherTimer MyDispatcherTimer;

        public SeniorGoldenAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            CurrentKey = aKey;
            SelectKeyWords = aParents;
            Initialize();
        }
        private void Initialize()
        {
            try
            {
                MySelectionHelper = new EditorSelectTreeHelper(this.MySelectTree,
                    EDataType.Account, EDataType.Plan, EDataType.Group);

                // Set before the Checked handlers are attached, so this initial check starts no
                // search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += new RoutedEventHandler(radioButton_Checked);
                radioButton_Empty.Checked += new RoutedEventHandler(radioButton_Checked);
                radioButton_Effective.Checked += new RoutedEventHandler(radioButton_Checked);
                radioButton_Pause.Checked += new RoutedEventHandler(radioButton_Checked);
                this.Button_Save.Click += new RoutedEventHandler(button_add_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(button_cancel_Click);
                this.Loaded += new RoutedEventHandler(AddKeyWindow_Loaded);

                MyControl.InitControl(CurrentKey, this);

                //拼音输入中不进行搜索操作等待回车
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, textBox_Search_PreviewTextInputHandler);
                // The Start handler sets isTextCompositionStart, and Update clears it when the
                // composition text becomes empty. PreviewTextInput clears it on commit, before the
                // committed text reaches the box, so that text change does start the timer.
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, textBox_Search_PreviewTextInputStartHandler);
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, textBox_Search_PreviewTextInputUpdateHandler);

                MyDispatcherTimer = new DispatcherTimer();
                // Interval is EditorConfig.TextSearchDelay milliseconds; for example, 300 gives
                // one search 300 ms after the last keystroke.
                MyDispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                MyDispatcherTimer.Tick += (a, b) =>
                {
                    // Stopping in finally makes the timer one-shot. Without it the search would
                    // repeat every interval, and a failed search would also keep firing.
                    try { DoSearchCore(); }
                    catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                    finally { MyDispatcherTimer.Stop(); }
                };
                this.textBox_Search.TextChanged += (a, b) =>
                {
                    try
                    {
                        // Intermediate composition text raises TextChanged too; returning here
                        // leaves the timer untouched until the composition ends.
                        if (isTextCompositionStart) { return; }

                        // Stop then Start restarts the countdown, so three keystrokes inside one
                        // interval yield a single search.
                        if (MyDispatcherTimer.IsEnabled)
                        {
                            MyDispatcherTimer.Stop();
                        }
                        MyDispatcherTimer.Start();
                    }
                    catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
                };
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        bool isTextCompositionStart = false;
        void textBox_Search_PreviewTextInputHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            isTextCompositionStart = false;
        }
        void textBox_Search_PreviewTextInputStartHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            isTextCompositionStart = true;
        }
        void textBox_Search_PreviewTextInputUpdateHandler(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            try
            {
                // An emptied composition means the input was cancelled, so normal typing must be
                // allowed to search again.
                if (0 == e.TextComposition.CompositionText.Length)
                {
                    isTextCompositionStart = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("", ex);
            }
        }

        /// <summary>
        /// 执行异步查询条件数据
        /// </summary>
        private void DoSearchCore()
        {
            try
            {
                var parames = new Editor.Domain.Common.TreeViewSearchTask();
                parames.Key = CurrentKey;
                var searchValue = textBox_Search.Text.Trim();
                // The trimmed search text is always sent, even when empty, and is combined with at
                // most one status filter below.
                parames.Search[TreeViewSearchType.Text] = searchValue;

                // Only the first checked button's branch applies, so filters never combine; All
                // adds none.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Empty adds an Exist filter for EDataType.SeniorGolden with ExistStatus 0.
                    parames.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist
                    {
                        ExistStatus = 0,
                        Type = EDataType.SeniorGolden
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    parames.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    parames.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Read before disabling, because a disabled text box loses keyboard focus; focus
                // is restored below only if the user had it.
                var isFocus = textBox_Search.IsFocused;
                // The box is disabled while ToSearch runs and is enabled again after it returns.
                this.textBox_Search.IsEnabled = false;
                MySelectionHelper.ToSearch(parames);
                this.textBox_Search.IsEnabled = true;

                if (isFocus)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        /// <summary>
        /// Shared by all four radio buttons; Checked fires only for the newly checked one, so each
        /// switch runs one search.
        /// </summary>
        private void radioButton_Checked(object sender, RoutedEventArgs e)
        {
            this.DoSearchCore();
        }
        /// <summary>
        /// Passed to AddCommand as its completion callback; it routes ToClose through InvokeHelper
        /// at Normal dispatcher priority.
        /// </summary>
        private void FreshKeySelect(List<long> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, this.ToClose, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void AddKeyWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs on Loaded, once the tree control is in place, and passes the constructor's
                // ids for preselection.
                MySelectionHelper.ToLoadAsyn(CurrentKey, SelectKeyWords);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void button_cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private void button_add_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A null or empty selection shows a prompt and aborts before the form is read or
                // validated.
                this.SelectKeyWords = MySelectionHelper.GetSelectGroupIndex();
                if (this.SelectKeyWords == null || this.SelectKeyWords.Count == 0)
                {
                    MessageDialog.Show("请选择要添加的关键词，点击树中对应的文件夹进行选择", "", MessageBoxButton.OK);
                    return;
                }

                var control_add_key = MyControl.GetDataModel();

                // A null result counts as valid; an error with no message shows an empty dialog
                // and still aborts.
                var valid = SeniorGoldenValidate.Validate(CurrentKey, control_add_key);
                if (valid != null && valid.IsError)
                {
                    var message = "";
                    if (!string.IsNullOrEmpty(valid.Message))
                    {
                        message = valid.Message;
                    }
                    MessageDialog.Show(message);
                    return;
                }
                // Fills the form's model in place and returns that same instance.
                var to_add_item = to_add_item_fill(CurrentKey, control_add_key);

                // The window stays open until AddCommand invokes FreshKeySelect.
                AddCommand.AddSeniorGolden(CurrentKey, SelectKeyWords, to_add_item, FreshKeySelect);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }
        }

        private MSeniorGolden to_add_item_fill(DBKey aKey, MSeniorGolden aData)
        {
            try
            {
                // Runs in order: defaults, then UpdateRepeat, then UpdateBak. If one throws, it is
                // logged and the partly updated model is still returned and submitted.
                BSeniorGolden.SetAddDefault(aKey, aData);
                BSeniorGolden.UpdateRepeat(aData);
                BSeniorGolden.UpdateBak(aData);
            }
            catch (Exception ex) { LogHelper.Log.Print.Error(ex); }

            return aData;
        }

        /// <summary>
        /// Target of FreshKeySelect's dispatcher invoke.
        /// </summary>
        private void ToClose()
        {
            this.Close();
        }

    }
}
