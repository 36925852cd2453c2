/*
 * Runs a dialog for adding a highlight under groups picked from a searchable account/plan/group
 * tree. The tree loads when the window is shown, and typing in the search box or switching a radio
 * filter builds a TreeViewSearchTask and hands it to the tree helper. Typing is debounced through
 * a timer, and input-method composition sets a flag so that half-composed text starts no search.
 * On save, the selected groups are read, the model from MyControl is checked by HighlightValidate
 * and given defaults by BHighlight, then AddCommand adds it and calls back to close the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Bll.Validate.Template;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using log4net;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    ///     HighlightAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class HighlightAddWindow
    {
        /// <summary>
        /// Database key passed to control setup, tree loading, searching, validation and the add
        /// command alike.
        /// </summary>
        private readonly DBKey MyKey;
        /// <summary>
        /// Holds the parent IDs given by the caller for the initial tree load, and is replaced by
        /// the tree's selected groups when Save is clicked.
        /// </summary>
        private List<long> MyParents;
        /// <summary>
        ///     分组筛选帮助类
        /// </summary>
        private readonly EditorSelectTreeHelper MySelectTreeHelper;

        /// <summary>
        ///     分组筛选名称文本框计时器,合理提搜索效率，用于特殊按钮输入搜索用在TextChanged中判断
        /// </summary>
        private readonly DispatcherTimer MyTextChangedTimer;

        /// <summary>
        ///     是否在特殊按钮输入时忽略,现在特殊按钮只包含中文字符
        /// </summary>
        private bool MyIgnoreTextChanged;
        /// <summary>
        /// Every wiring step sits in one try block, so an exception partway through is logged and
        /// leaves the later handlers and the timer unset.
        /// </summary>
        public HighlightAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            MyKey = aKey;
            MyParents = aParents;

            #region 初始化窗体
            try
            {
                #region 分组筛选控件选择状态
                // The tree is built to show account, plan and group levels only.
                MySelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, new[] { EDataType.Account, EDataType.Plan, EDataType.Group });
    
                // The default filter is checked before the Checked handlers are attached, so
                // building the window starts no search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += delegate { ToSearch(); };
                radioButton_Empty.Checked += delegate { ToSearch(); };
                radioButton_Effective.Checked += delegate { ToSearch(); };
                radioButton_Pause.Checked += delegate { ToSearch(); };
    
                Button_Save.Click += PackUnitWindow_Accept_Click;
                Button_Cancel.Click += PackUnitWindow_Cancel_Click;
    
                Loaded += PackUnitWindow_Loaded;
                #endregion
    
                // The editing control is bound to the same key and to this window before the
                // search handlers are wired.
                MyControl.InitControl(MyKey, this);
                #region 搜索通用的处理
                // The composition handlers keep MyIgnoreTextChanged set while an input method is
                // composing, so TextBox_TextChange skips that text.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, textBox_Search_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, textBox_Search_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, textBox_Search_TextInputUpdate);
    
                // Debounce timer: with a delay of EditorConfig.TextSearchDelay milliseconds, three
                // key presses each within that delay restart it twice, and a single search runs
                // after the last one.
                MyTextChangedTimer = new DispatcherTimer();
                MyTextChangedTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                MyTextChangedTimer.Tick += delegate
                {
                    try
                    {
                        ToSearch();
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                    finally
                    {
                        // Stopping in finally makes each Tick run at most one search, even when
                        // the search throws.
                        MyTextChangedTimer.Stop();
                    }
                };
                textBox_Search.TextChanged += TextBox_TextChange;
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            #endregion
        }

        /// <summary>
        /// Committed text clears the flag, so the TextChanged that follows this event goes on to
        /// the timer.
        /// </summary>
        private void textBox_Search_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            MyIgnoreTextChanged = false;
        }

        /// <summary>
        /// A composition has started, so the TextChanged events it causes are ignored until it
        /// ends.
        /// </summary>
        private void textBox_Search_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            MyIgnoreTextChanged = true;
        }

        private void textBox_Search_TextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition string means the composition was emptied or cancelled, so
                // searching on text changes resumes.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    MyIgnoreTextChanged = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("textBox_Search_TextInputUpdate", ex);
            }
        }
        #region 搜素相关

        /// <summary>
        ///     搜索名称引起的文本变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_TextChange(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (MyIgnoreTextChanged)
                {
                    return;
                }
                // Restarting a running timer pushes the search back by a full delay after each
                // change.
                if (MyTextChangedTimer.IsEnabled)
                {
                    MyTextChangedTimer.Stop();
                }

                MyTextChangedTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void ToSearch()
        {
            try
            {
                var task = new TreeViewSearchTask();
                task.Key = MyKey;
                // The trimmed name is always set, so an empty box searches with an empty name
                // alongside the chosen status filter.
                var name = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = name;
                // All adds no filter; each other radio button adds exactly one filter entry to the
                // task.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // ExistStatus 0 with type Highlight is the filter chosen for the Empty radio
                    // button.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist
                    {
                        ExistStatus = 0,
                        Type = EDataType.Highlight
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // The box is disabled while the search runs and enabled afterwards, and focus is
                // put back only if it had focus before, because a disabled box can lose keyboard
                // focus.
                var focused = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                MySelectTreeHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (focused)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 验证并关闭
        /// <summary>
        ///     添加完成后关闭窗体
        /// </summary>
        private void OnAccept(List<long> obj)
        {
            try
            {
                // Callback handed to AddCommand.AddHighlight; the id list it receives goes unused,
                // and the close goes through InvokeHelper at Normal priority.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 加载&确认&取消
        /// <summary>
        ///     加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackUnitWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree loads only after the window is shown, starting from the parent IDs
                // given to the constructor.
                MySelectTreeHelper.ToLoadAsyn(MyKey, MyParents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     取消,点击取消按钮时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackUnitWindow_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        ///     确认,点击确认按钮时候触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PackUnitWindow_Accept_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The groups picked in the tree become the parents of the new highlight; with none
                // picked, a message dialog is shown and nothing is added.
                MyParents = MySelectTreeHelper.GetSelectGroupIndex();
                if (MyParents == null
                    || MyParents.Count == 0)
                {
                    MessageDialog.Show(Obfuscator.Hidden.Text(35124),
                        Obfuscator.Hidden.Text(35148), MessageBoxButton.OK);
                    return;
                }
                var highlight = MyControl.GetDataModel();
                // A null result counts as passing; an error result shows its message, or an empty
                // string when it has none, and stops the save.
                var result = HighlightValidate.Validate(MyKey, highlight);
                if (result != null
                    && result.IsError)
                {
                    var message = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        message = result.Message;
                    }
                    MessageDialog.Show(message);
                    return;
                }
                // Defaults and derived fields are filled in only after validation has passed, and
                // just before the add command gets the model.
                var validated = ToValidate(MyKey, highlight);
                AddCommand.AddHighlight(MyKey, MyParents, validated, OnAccept);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Runs SetAddDefault, UpdateRepeat and UpdateBak in that order on the same object; if one
        /// throws, the error is logged and the later steps are skipped.
        /// </summary>
        private MHighlight ToValidate(DBKey key, MHighlight highlight)
        {
            try
            {
                BHighlight.SetAddDefault(key, highlight);
                BHighlight.UpdateRepeat(highlight);
                BHighlight.UpdateBak(highlight);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            // Returns the same instance it was given, with whatever changes the steps made before
            // any exception.
            return highlight;
        }
        #endregion
    }
}
