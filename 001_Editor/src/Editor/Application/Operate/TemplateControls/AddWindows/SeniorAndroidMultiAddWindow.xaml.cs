/*
 * Popup that collects one MSeniorAndroidMulti model and adds it under groups picked in a selection
 * tree. The constructor stores the key and parent ids, and InitClass wires every event. On Loaded
 * the tree helper loads asynchronously. Typing in the search box is debounced by a one-shot
 * DispatcherTimer and ignored while an input-method composition is open, while the radio-button
 * filters search at once. Save reads the selected groups, validates the model, fills defaults in
 * InitModel and passes everything to AddCommand with InvokeClose as the callback that closes the
 * window.
 */
using Pro.ExControls.Windows;
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.BLL;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorAndroidMultiAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiAddWindow : PopupWindow
    {
        #region 初始化
        /// <summary>
        /// Key passed to validation, defaults, search and the add command; BindParents seeds the
        /// first tree load and is later replaced by the groups selected at save time.
        /// </summary>
        private DBKey BindKey;
        private List<Int64> BindParents;
        EditorSelectTreeHelper MyTreeHelper;
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="aKey">数据库ID标示</param>
        public SeniorAndroidMultiAddWindow(DBKey aKey, List<Int64> aParents)
        {
            InitializeComponent();
            BindKey = aKey;
            BindParents = aParents;
            InitClass();
        }

        private void InitClass()
        {
            try
            {
                // The tree offers only Account, Plan and Group nodes for selection.
                MyTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                // The default filter is checked before the Checked handlers are attached, so
                // building the window does not start a search.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_Checked;
                radioButton_Empty.Checked += RadioButton_Checked;
                radioButton_Effective.Checked += RadioButton_Checked;
                radioButton_Pause.Checked += RadioButton_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += MySeniorAndroid_Loaded;
                MyControl.InitControl(BindKey, this);
                // These three composition handlers maintain isStart so that TextChanged can skip
                // text that is still being composed.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, textBox_Search_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, textBox_Search_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, textBox_Search_PreviewTextInputUpdate);
                searchTimer = new DispatcherTimer();
                // EditorConfig.TextSearchDelay is used as milliseconds.
                searchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                searchTimer.Tick += OnSearchTimerTick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 搜索相关
        /// <summary>
        /// True from the start of a text composition until it completes or its composition text
        /// becomes empty; while true, text changes do not schedule a search.
        /// </summary>
        private bool isStart = false;
        private void textBox_Search_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            isStart = false;
        }
        private void textBox_Search_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            isStart = true;
        }
        private void textBox_Search_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    isStart = false;
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("文本更新发生了错误", ex);
            }
        }
        /// <summary>
        /// Runs the pending search, and the Stop in finally makes the timer fire at most once per
        /// scheduling.
        /// </summary>
        private void OnSearchTimerTick(object sender, EventArgs e)
        {
            try
            {
                StartSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                searchTimer.Stop();
            }

        }
        private DispatcherTimer searchTimer;
        /// <summary>
        /// Restarting the timer on every change moves the search to one delay after the last
        /// change; with a 300 ms delay and keys typed 100 ms apart, only one search runs, 300 ms
        /// after the final key.
        /// </summary>
        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (isStart == true)
                {
                    return;
                }
                string Text = textBox_Search.Text;
                if (searchTimer.IsEnabled)
                {
                    searchTimer.Stop();
                }
                searchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a search task holding the trimmed text and at most one extra criterion from the
        /// checked radio button ("All" adds none), then runs it through the tree helper.
        /// </summary>
        private void StartSearch()
        {
            try
            {
                TreeViewSearchTask Root = new TreeViewSearchTask();
                Root.Key = BindKey;
                string key = textBox_Search.Text.Trim();
                Root.Search[TreeViewSearchType.Text] = key;
                if (radioButton_All.IsChecked == true)
                {
                    //全部
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    //空单元组
                    Root.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = 0, Type = EDataType.SeniorAndroidMulti };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    //有效
                    Root.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    //推广暂停
                    Root.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The box is disabled while the search runs, which can take keyboard focus away,
                // so focus is given back only when the box had it before.
                bool isFocus = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                MyTreeHelper.ToSearch(Root);
                textBox_Search.IsEnabled = true;
                if (isFocus)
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
        #region 修改
        /// <summary>
        /// A filter change searches immediately rather than through the timer.
        /// </summary>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            StartSearch();
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// Completion callback for AddCommand; the close is dispatched through InvokeHelper at
        /// Normal priority instead of calling Close directly.
        /// </summary>
        void InvokeClose(List<Int64> obj)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    this.Close();
                }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
        #region 初始事件
        private void MySeniorAndroid_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                MyTreeHelper.ToLoadAsyn(BindKey, BindParents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 保存页面
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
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
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The group selection made in the tree replaces the parents given to the
                // constructor, and an empty selection stops the save with a warning.
                BindParents = MyTreeHelper.GetSelectGroupIndex();
                if (BindParents == null || BindParents.Count == 0)
                {
                    MessageDialog.Show("请选择要添加到的单元组", "警告", MessageBoxButton.OK);
                    return;
                }
                MSeniorAndroidMulti MyModel = MyControl.GetDataModel();
                ValidResult MyResult = BLL.Validate.Template.SeniorAndroidMultiValidate.Validate(BindKey, MyModel);
                // A null result counts as valid; on error the message is shown, or an empty string
                // when it has none.
                if (MyResult != null && MyResult.IsError)
                {
                    string ss = "";
                    if (!String.IsNullOrEmpty(MyResult.Message))
                    {
                        ss = MyResult.Message;
                    }
                    MessageDialog.Show(ss);
                    return;
                }
                // The model is completed before the add command runs, and the window closes only
                // when that command invokes InvokeClose.
                MSeniorAndroidMulti NewModel = InitModel(BindKey, MyModel);
                AddCommand.AddSeniorAndroidMulti(BindKey, BindParents, NewModel, InvokeClose);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Changes aModel in place and returns the same instance: defaults for adding first, then
        /// UpdateRepeat, then UpdateBak. If a step throws, the error is logged and the model is
        /// still returned with the steps completed so far.
        /// </summary>
        private MSeniorAndroidMulti InitModel(DBKey aKey, MSeniorAndroidMulti aModel)
        {
            try
            {
                BSeniorAndroidMulti.SetAddDefault(aKey, aModel);
                BSeniorAndroidMulti.UpdateRepeat(aModel);
                BSeniorAndroidMulti.UpdateBak(aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aModel;
        }
        #endregion
    }
}
