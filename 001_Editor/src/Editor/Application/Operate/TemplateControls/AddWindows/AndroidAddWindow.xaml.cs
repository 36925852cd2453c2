/*
 * Shows a popup for adding an Android record under a chosen group, with a selection tree of
 * accounts, plans and groups that can be filtered by text and status. Typing in the search box is
 * debounced by a one-shot dispatcher timer, and input-method composition state is tracked so that
 * half-typed IME text does not trigger searches. Choosing a status radio button searches at once.
 * Saving requires a selected group, validates the form's data model, fills in defaults and passes
 * the record to the add command, with DoAdd as the callback that closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Pro.ExControls.Windows;
using Editor.Bll.Validate.Template;
using Editor.BLL.EditorDB;
using Editor.Domain.EditorDB;
using System;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    public partial class AndroidAddWindow : PopupWindow
    {
        private DBKey _key;
        /// <summary>
        /// Starts as the parent ids passed in, used to load the tree; on save it is replaced by the
        /// groups selected in the tree.
        /// </summary>
        private List<long> _parents;
        private EditorSelectTreeHelper Helper;
        private DispatcherTimer SearchTextChangeTimer;
        /// <summary>
        /// True from the start of an IME composition until it is committed or its composition text
        /// becomes empty; while true, text changes do not restart the search timer.
        /// </summary>
        private bool IME;
        public AndroidAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();

            _key = aKey;
            _parents = aParents;
            Load();
        }

        private void Load()
        {
            try
            {
                Helper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);

                // The default choice is set before the Checked handlers are attached, so it does
                // not run a search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += SearchCheck;
                radioButton_Empty.Checked += SearchCheck;
                radioButton_Effective.Checked += SearchCheck;
                radioButton_Pause.Checked += SearchCheck;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // The tree is filled asynchronously once the window has loaded, not in the
                // constructor.
                this.Loaded += AndroidAddWindow_Loaded;

                MyControl.InitControl(_key, this);

                //输入法检查
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, Text_Composition);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, Text_InputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, Text_InputChanged);
                SearchTextChangeTimer = new DispatcherTimer();
                // The delay is read as milliseconds; with a value of 300, a search runs 300 ms
                // after the last accepted text change.
                SearchTextChangeTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTextChangeTimer.Tick += SearchTextChangeTimer_Tick;
                textBox_Search.TextChanged += SearchTextChanged;
            }
            catch (System.Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Text_Composition(object sender, TextCompositionEventArgs e)
        {
            IME = false;
        }

        private void Text_InputStart(object sender, TextCompositionEventArgs e)
        {
            IME = true;
        }

        private void Text_InputChanged(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition text means the composition was cleared, so normal text
                // changes count again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    IME = false;
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error("数据库搜索输入法异常", exp);
            }
        }

        private void SearchTextChangeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                DoSearch();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
            finally
            {
                // Stopping here, even when the search throws, makes each start of the timer
                // produce at most one search.
                SearchTextChangeTimer.Stop();
            }
        }

        private void SearchTextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IME)
                    return;

                var key = textBox_Search.Text;
                // Stopping and restarting resets the interval, so typing three letters quickly
                // gives one search after the last letter, not three.
                if (SearchTextChangeTimer.IsEnabled)
                {
                    SearchTextChangeTimer.Stop();
                }
                SearchTextChangeTimer.Start();
            }

            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void DoSearch()
        {
            try
            {
                var condition = new TreeViewSearchTask();
                condition.Key = _key;
                var value = textBox_Search.Text.Trim();
                // The trimmed text is always set, so the status filters below combine with the
                // text filter.
                condition.Search[TreeViewSearchType.Text] = value;

                // The All choice adds no status filter; each other choice adds exactly one.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // Restricts the tree by an existence status of 0 for the Android data type.
                    condition.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.Android,
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    condition.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    condition.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                var IsFocused = textBox_Search.IsFocused;
                // The box is disabled while the helper searches so it cannot take input; disabling
                // drops keyboard focus, so focus is restored only if the box had it before.
                textBox_Search.IsEnabled = false;
                Helper.ToSearch(condition);
                textBox_Search.IsEnabled = true;
                if (IsFocused)
                {
                    textBox_Search.Focus();
                }

            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void SearchCheck(object sender, RoutedEventArgs e)
        {
            DoSearch();
        }

        private void DoAdd(List<long> obj)
        {
            try
            {
                // The window is closed through InvokeHelper at Normal dispatcher priority.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);

            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void AndroidAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Helper.ToLoadAsyn(_key, _parents);
            }
            catch (System.Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            //保存
            try
            {
                // Replaces the constructor's parent ids with the current tree selection.
                _parents = Helper.GetSelectGroupIndex();
                // A null or empty selection stops the save before validation runs.
                if (_parents == null || _parents.Count == 0)
                {
                    MessageDialog.Show("请选择一个分组进行添加", "提示", MessageBoxButton.OK);
                    return;
                }

                var data = MyControl.GetDataModel();
                var result = AndroidValidate.Validate(_key, data);
                // A null validation result is treated as passing.
                if (result != null && result.IsError)
                {
                    // If the error carries no message, an empty message is shown.
                    var msg = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        msg = result.Message;
                    }
                    MessageDialog.Show(msg);
                    return;
                }

                var newData = CreateData(_key, data);
                // DoAdd is handed to the add command as its callback; the window stays open until
                // that callback runs.
                AddCommand.AddAndroid(_key, _parents, newData, DoAdd);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

        }

        /// <summary>
        /// Applies the add defaults, then the repeat and bak updates, all in place on the same
        /// model object. If any step throws, the error is logged and the same object is returned
        /// anyway, possibly only partly updated.
        /// </summary>
        private Editor.Domain.EditorDB.MAndroid CreateData(DBKey key, Editor.Domain.EditorDB.MAndroid data)
        {
            try
            {
                BAndroid.SetAddDefault(key, data);
                BAndroid.UpdateRepeat(data);
                BAndroid.UpdateBak(data);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
            return data;
        }
    }
}
