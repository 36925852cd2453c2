/*
 * Dialog for adding a sublink: the user picks target groups in a tree, which can be filtered by
 * name and status, and fills in the sublink in the embedded MyControl. The constructor stores the
 * account key and initial parent ids, Init wires every handler, and the Loaded event fills the
 * tree asynchronously. Typing in the search box is debounced by _TimerSearch and ignored while an
 * IME composition is in progress, whereas radio-button changes search at once. Both paths end in
 * SearchFolder. Save reads the selected groups, validates the model, applies defaults and hands it
 * to AddCommand.AddSublink, whose callback closes the window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

using Editor.Application.Command;
using Editor.Application.MainWindow;

using Editor.BLL.EditorDB;

using Editor.Bll.Validate.Template;

using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;

using Pro.ExControls.Windows;
using System.Windows.Threading;
using System.Windows.Input;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SublinkAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SublinkAddWindow : PopupWindow
    {

        #region 变量&常量

        /// <summary>
        /// 所属账户
        /// </summary>
        private DBKey _Key;
        /// <summary>
        /// 分组
        /// </summary>
        private List<long> _Parens;

        /// <summary>
        /// 树形辅助
        /// </summary>
        private EditorSelectTreeHelper _TreeHelper;

        /// <summary>
        /// One-shot debounce timer. Its interval is EditorConfig.TextSearchDelay in milliseconds,
        /// and the tick handler stops it after one search.
        /// </summary>
        private DispatcherTimer _TimerSearch;
        /// <summary>
        /// True while an input-method composition is open, so that intermediate text does not start
        /// searches.
        /// </summary>
        private bool _ComStart = false;
        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aParents"></param>
        public SublinkAddWindow(DBKey aKey, List<long> aParents)
        {
            // Must run before Init, which reads and wires the named XAML controls.
            InitializeComponent();
            _Key = aKey;
            _Parens = aParents;
            this.Init();
        }

        /// <summary>
        /// 加载
        /// </summary>
        private void Init()
        {
            try
            {
                // The tree helper works on MySelectTree, covering account, plan and group nodes;
                // Save later reads the chosen groups from it.
                _TreeHelper = new EditorSelectTreeHelper(
                   MySelectTree,
                   new EDataType[] { 
                            EDataType.Account,
                            EDataType.Plan,
                            EDataType.Group });

                // Set before the Checked handlers are attached, so this initial check does not
                // search before the tree has loaded.
                this.radioButton_All.IsChecked = true;
                this.radioButton_All.Checked += new RoutedEventHandler(RadioButton_StatusSearch_CheckChanged);
                this.radioButton_Empty.Checked += new RoutedEventHandler(RadioButton_StatusSearch_CheckChanged);
                this.radioButton_Effective.Checked += new RoutedEventHandler(RadioButton_StatusSearch_CheckChanged);
                this.radioButton_Pause.Checked += new RoutedEventHandler(RadioButton_StatusSearch_CheckChanged);
                this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);
                // The tree is loaded on Loaded rather than here, so the window is already shown
                // when ToLoadAsyn starts.
                this.Loaded += new RoutedEventHandler(SublinkAddWindow_Loaded);
                MyControl.InitControl(_Key, this);

                // These three composition hooks maintain _ComStart, which
                // textBoxSearch_TextChanged reads.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, Txts_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, Txts_PreviewInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, Txts_PreviewInputUpdate);
                _TimerSearch = new DispatcherTimer();
                // The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so
                // the delay value counts milliseconds.
                _TimerSearch.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _TimerSearch.Tick += new EventHandler(timeSearch_Tick);
                textBox_Search.TextChanged += new TextChangedEventHandler(textBoxSearch_TextChanged);
            }
            catch (Exception ex)
            {
                // Any failure while wiring is logged and swallowed, so the window can open with
                // only some handlers attached.
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        #region 搜索

        /// <summary>
        /// 输入完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Txts_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // The composition has been committed. The TextChanged that follows the commit sees
            // false and schedules a search.
            _ComStart = false;
        }

        /// <summary>
        /// 开始输入
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Txts_PreviewInputStart(object sender, TextCompositionEventArgs e)
        {
            // A composition has begun. TextChanged events raised for uncommitted text will return
            // early.
            _ComStart = true;
        }

        /// <summary>
        /// 输入更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Txts_PreviewInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                //未输入直接保存的比如粘贴这种的
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    // An empty composition string means no text is being composed, as with a
                    // paste. Clearing the flag lets that change reach the search timer.
                    this._ComStart = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Txts_PreviewInputUpdate", ex);
            }
        }

        /// <summary>
        /// 定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timeSearch_Tick(object sender, EventArgs e)
        {
            try
            {
                this.SearchFolder();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes every tick run exactly one search, even when
                // SearchFolder throws.
                this._TimerSearch.Stop();
            }
        }

        /// <summary>
        /// 搜索文本变更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void textBoxSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                //输入开始不触发文本变更
                if (_ComStart)
                {
                    return;
                }

                // Stop then Start restarts the countdown. For example, with a 500 ms delay and
                // keys 200 ms apart, each key resets the timer, and the search runs once, 500 ms
                // after the last key.
                if (_TimerSearch.IsEnabled)
                {
                    _TimerSearch.Stop();
                }

                _TimerSearch.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索词
        /// </summary>
        private void SearchFolder()
        {
            try
            {
                // A fresh task is built on every search from the current text and the selected
                // status button. The trimmed name is always set, even when it is empty.
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = this._Key;
                //搜索词
                string str = this.textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = str;
                // The All button adds no status criterion. Each other button adds exactly one: no
                // sublink present, online status Effective, or paused.
                if (this.radioButton_All.IsChecked == true)
                {

                }
                else if (this.radioButton_Empty.IsChecked == true)
                {
                    //空
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.Sublink
                    };
                }
                else if (this.radioButton_Effective.IsChecked == true)
                {
                    //有效
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (this.radioButton_Pause.IsChecked == true)
                {
                    //暂停
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The box is disabled while ToSearch runs and re-enabled afterwards. Focus is
                // given back only if the box had it before, so the user can keep typing.
                bool isFocus = this.textBox_Search.IsFocused;
                this.textBox_Search.IsEnabled = false;
                this._TreeHelper.ToSearch(
                    task);
                this.textBox_Search.IsEnabled = true;

                if (isFocus)
                {
                    this.textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 状态切换

        /// <summary>
        /// 搜索状态切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RadioButton_StatusSearch_CheckChanged(object sender, RoutedEventArgs e)
        {
            // Checked fires only on the button that becomes checked, so each switch runs one
            // immediate search without the debounce timer.
            this.SearchFolder();
        }
        #endregion

        #region 控制事件
        /// <summary>
        /// 添加成功事件
        /// </summary>
        /// <param name="obj"></param>
        void AddSuccess(List<long> obj)
        {
            // Passed to AddCommand.AddSublink as its completion callback. Closing goes through
            // InvokeHelper at Normal dispatcher priority instead of calling Close directly.
            try
            {
                //然后关闭窗体
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    this.Close();
                }), DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SublinkAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Loads the tree for the account, passing the parent ids given to the constructor.
                _TreeHelper.ToLoadAsyn(_Key, _Parens);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes without saving anything.
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 确认
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //获取分组
                _Parens = _TreeHelper.GetSelectGroupIndex();
                // _Parens is replaced by the tree's current group selection. With none selected, a
                // dialog is shown and the window stays open.
                if (_Parens == null || _Parens.Count == 0)
                {
                    //弹窗提示
                    MessageDialog.Show("计划所选分组不存在！", "异常", System.Windows.MessageBoxButton.OK);
                    return;
                }
                // The sublink model comes from the embedded control and is checked against the
                // account by SublinkValidate.
                MSublink sublink = this.MyControl.GetDataModel();
                //验证
                ValidResult result = SublinkValidate.Validate(_Key, sublink);
                // A null result counts as valid. On error the message is shown, or an empty string
                // if it has none, and saving stops.
                if (result != null && result.IsError)
                {
                    string msg = "";
                    if (!String.IsNullOrEmpty(result.Message))
                    {
                        msg = result.Message;
                    }

                    //弹窗提示
                    MessageDialog.Show(msg);
                    return;
                }
                // SaveData changes the model in place and returns the same instance, which is then
                // added under the selected groups.
                MSublink mdl = SaveData(_Key, sublink);
                //添加数据
                AddCommand.AddSublink(_Key, _Parens, mdl, AddSuccess);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="MdlInfo"></param>
        /// <returns></returns>
        private MSublink SaveData(DBKey aKey, MSublink MdlInfo)
        {
            // Three steps run in order on the model: add defaults for the account, then the repeat
            // update, then the bak update. If one throws, the later steps are skipped and the
            // exception is only logged.
            try
            {
                BSublink.SetAddDefault(aKey, MdlInfo);
                BSublink.UpdateRepeat(MdlInfo);
                BSublink.UpdateBak(MdlInfo);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            // The model is returned whether or not the preparation steps succeeded.
            return MdlInfo;
        }
        #endregion
    }
}
