/*
 * Dialog for adding a senior Android record. It shows a tree of accounts, plans and groups that
 * can be filtered by search text and by a status radio group, then validates the form data and
 * passes it to an add command. Typing in the search box is debounced with a DispatcherTimer that
 * restarts on each text change, and text still being composed does not start a search. Saving
 * needs at least one group selected in the tree, and the add command's success callback closes the
 * window.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pro.ExControls;
using Pro.ExControls.Windows;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    public partial class SeniorAndroidAddWindow
    {
        private readonly DBKey _dbKey;
        /// <summary>
        /// Starts as the caller's parent list for the first tree load, then is replaced by the
        /// tree's current selection on save.
        /// </summary>
        private List<long> _parents;
        private EditorSelectTreeHelper _helper;
        private DispatcherTimer _timer;

        public SeniorAndroidAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            _dbKey = aKey;
            _parents = aParents;
            InitView();
        }

        private void InitView()
        {
            TryCatch.Run(() =>
            {
                _helper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);

                // IsChecked is set before the Checked handlers are attached, so this initial check
                // does not start a search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += ALLSelect_Checked;
                radioButton_Empty.Checked += EmtpySelect_Checked;
                radioButton_Effective.Checked += EffectiveSelect_Checked;
                radioButton_Pause.Checked += PauseSelect_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // The tree is filled only once the window has loaded, not in the constructor.
                Loaded += (a2, b2) => { TryCatch.Run(() => { _helper.ToLoadAsyn(_dbKey, _parents); }); };

                MyControl.InitControl(_dbKey, this);


                // Preview text input fires when composed text is committed, which clears the
                // composing flag so later text changes schedule searches again.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, TextBox_PreviewTextInput);


                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, StartTextChanged);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, UpdateTextChanging);


                _timer = new DispatcherTimer();
                // EditorConfig.TextSearchDelay is used as milliseconds, and it is the quiet time
                // needed after the last change before a search runs.
                _timer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _timer.Tick += _timer_Tick;
                textBox_Search.TextChanged += TextBox_TextChanged;
            });
        }

        /// <summary>
        /// True between the start of a text composition and its commit or emptying. While it is
        /// true, TextChanged does not touch the timer.
        /// </summary>
        private bool _isInputTextChanging = false;

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            _isInputTextChanging = false;
        }

        private void StartTextChanged(object sender, TextCompositionEventArgs e)
        {
            _isInputTextChanging = true;
        }

        private void UpdateTextChanging(object sender, TextCompositionEventArgs e)
        {
            TryCatch.Run(() =>
            {
                // An update with empty composition text means nothing is pending, so searching is
                // allowed again.
                if (e.TextComposition.CompositionText.Length == 0)
                    _isInputTextChanging = false;
            });
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            TryCatch.Run(SearchTree);
            // Stopping after the search makes each tick a single search rather than a repeating
            // one.
            _timer.Stop();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TryCatch.Run(() =>
            {
                if (_isInputTextChanging) return;
                // Restarting on every change debounces the search. If "a" then "b" arrive within
                // the delay, the first countdown is dropped and only one search runs, after "b".
                if (_timer.IsEnabled)
                    _timer.Stop();

                _timer.Start();
            });
        }

        private void SearchTree()
        {
            TryCatch.Run(() =>
            {
                var task = new TreeViewSearchTask();
                task.Key = _dbKey;
                var key = (textBox_Search.Text).Trim();
                task.Search[TreeViewSearchType.Text] = key;

                // The radio buttons add at most one filter. All adds none, Empty matches an Exist
                // status of 0 for SeniorAndroid, Effective matches the Normal online status, and
                // Pause matches paused items. Search text is always included.
                var aStatus = radioButton_All.IsChecked;
                if ((aStatus == true))
                { }
                else
                {
                    var aStatus1 = radioButton_Empty.IsChecked;
                    if ((aStatus1 == true))
                        task.Search[TreeViewSearchType.Exist] =
                            new TreeViewSearchExist { ExistStatus = 0, Type = EDataType.SeniorAndroid };
                    else
                    {
                        var aStatus2 = radioButton_Effective.IsChecked;
                        if ((aStatus2 == true))
                            task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Normal;
                        else
                        {
                            var aStatus3 = radioButton_Pause.IsChecked;
                            if ((aStatus3 == true))
                                task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                        }
                    }
                }

                // Focus is recorded before the box is disabled, because a disabled control loses
                // focus. It is given back only if the box had it.
                var tempBool = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                _helper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (tempBool)
                    textBox_Search.Focus();
            });
        }

        private void ALLSelect_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        private void EffectiveSelect_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        private void EmtpySelect_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        private void PauseSelect_Checked(object sender, RoutedEventArgs e)
        {
            SearchTree();
        }

        /// <summary>
        /// Success callback for AddCommand. Its list argument is ignored, and the window is closed
        /// through InvokeHelper at Normal priority.
        /// </summary>
        private void CreateCopySuccess(List<long> obj)
        {
            TryCatch.Run(() =>
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);
            });
        }

        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            TryCatch.Run(() => { Close(); });
        }

        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            TryCatch.Run(() =>
            {
                // The selection is read fresh from the tree. A null or empty result shows a prompt
                // and stops the save.
                _parents = _helper.GetSelectGroupIndex();
                if (_parents == null || (_parents.Count == 0))
                {
                    MessageDialog.Show("请选择层级", "提示", MessageBoxButton.OK);
                    return;
                }

                var aData = MyControl.GetDataModel();
                var aVali = SeniorAndroidValidate.Validate(_dbKey, aData);
                // A null validation result counts as passing. An error with no message shows an
                // empty dialog.
                if (aVali != null && aVali.IsError)
                {
                    var msg = "";
                    if (!string.IsNullOrEmpty(aVali.Message))
                        msg = aVali.Message;
                    MessageDialog.Show(msg);
                    return;
                }

                // TaskInsert changes aData in place and returns the same instance, which is then
                // added under the selected parents.
                var addNew = TaskInsert(_dbKey, aData);
                AddCommand.AddSeniorAndroid(_dbKey, _parents, addNew, CreateCopySuccess);
            });
        }

        private MSeniorAndroid TaskInsert(DBKey aKey, MSeniorAndroid aData)
        {
            // Add defaults are applied first, then UpdateRepeat, then UpdateBak, all on the same
            // object before it is returned.
            TryCatch.Run(() =>
            {
                BSeniorAndroid.SetAddDefault(aKey, aData);
                BSeniorAndroid.UpdateRepeat(aData);
                BSeniorAndroid.UpdateBak(aData);
            });

            return aData;
        }
    }
}
