/*
 * Provides a popup window for creating a senior booking and binding it to nodes picked in a
 * selection tree. The constructor sets up the tree helper with the account, plan and group data
 * types, the filter radio buttons, the embedded editing control and a delayed search box. When the
 * window is shown, the tree loads asynchronously from the key and parent index list. Each text
 * change restarts a dispatcher timer unless an input method composition is open, and the timer's
 * tick runs one tree search built from the trimmed text and the checked filter. Save reads the
 * tree's selection, validates and fills in the model, and hands it to the add command, whose
 * success callback closes the window through the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.ExControls.Windows;
using Editor.Application.Command;
using System.Windows.Threading;
using Editor.Bll.Validate.Template;
using Editor.Domain.Config;
using Editor.Application.MainWindow;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorBookingAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBookingAddWindow : PopupWindow
    {
        #region 字段

        /// <summary>
        /// Database key shared by the tree helper, the embedded control, validation and the add
        /// step; it is set only in the constructor.
        /// </summary>
        DBKey MyKey;
        /// <summary>
        /// Parent indexes from the caller, used for the initial tree load; Save overwrites this
        /// list with the tree's current selection before adding.
        /// </summary>
        List<long> MyKeyIndex;
        /// <summary>
        /// Wraps MySelectTree and is created in InitWindow, so it exists before the Loaded handler
        /// and the search methods use it.
        /// </summary>
        EditorSelectTreeHelper MyEidtorSelect;
        /// <summary>
        /// 搜索延时定时器
        /// </summary>
        System.Windows.Threading.DispatcherTimer MyTextSearchTimer;
        /// <summary>
        /// 文本是否正在输入法状态
        /// </summary>
        bool isCompositionTextText;
        #endregion

        #region 构造函数
        /// <summary>
        /// 普通的构造函数
        /// </summary>
        public SeniorBookingAddWindow(DBKey aKey, List<long> aParents)
        {
            //这句代码是必须的，让系统自动生成代码
            this.InitializeComponent();

            // Both fields are stored before InitWindow runs, because InitWindow passes MyKey to
            // MyControl.InitControl and the Loaded handler later reads both fields.
            MyKey = aKey;
            MyKeyIndex = aParents;

            InitWindow();
        }
        #endregion

        #region 事件
        /// <summary>
        /// 窗体的初始化
        /// </summary>
        void InitWindow()
        {
            // Exceptions are logged and swallowed, so any handler after the failing step stays
            // unattached while the window still opens.
            try
            {
                #region 绑定设置列表
                MyEidtorSelect = new EditorSelectTreeHelper(MySelectTree, new EDataType[]
                {  
                    EDataType.Account, //设备模板
                    EDataType.Plan,  //设备组模板
                    EDataType.Group  // 组织树模板
                });
                // The initial check happens before the Checked handlers are attached, so it does
                // not start a search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += new RoutedEventHandler(RadioButton_All_Checked);
                radioButton_Empty.Checked += new RoutedEventHandler(RadioButton_Empty_Checked);
                radioButton_Effective.Checked += new RoutedEventHandler(RadioButton_Effective_Checked);
                radioButton_Pause.Checked += new RoutedEventHandler(RadioButton_Pause_Checked);

                Button_Save.Click += ButtonSave_Click;
                Button_Cancel.Click += ButtonCancel_Click;
                // The tree loads on Loaded rather than here, once the window is being shown.
                this.Loaded += new RoutedEventHandler(EditorUserInfo_Loaded);
                MyControl.InitControl(MyKey, this);
                #endregion
                #region 搜索绑定
                //双拼搜索
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputHandler(this.textBox_Search, PreviewTextInputHandler);
                //出入正在处理状态  开始
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputStartHandler(this.textBox_Search, PreviewTextInputStartHandler);
                //输入状态完成 确认状态
                System.Windows.Input.TextCompositionManager.AddPreviewTextInputUpdateHandler(this.textBox_Search, PreviewTextInputUpdateHandler);
                // Delays the search: each text change restarts this timer, so a search runs only
                // after typing pauses for EditorConfig.TextSearchDelay milliseconds; for example,
                // 300 gives an interval of 0.3 s.
                MyTextSearchTimer = new System.Windows.Threading.DispatcherTimer();
                MyTextSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                MyTextSearchTimer.Tick += new EventHandler(MyTextSearchTimer_Tick);
                this.textBox_Search.TextChanged += new TextChangedEventHandler(textBox_Search_TextChanged);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 预览键盘按下 中文和其他语言
        /// </summary>
        void PreviewTextInputHandler(object a, System.Windows.Input.TextCompositionEventArgs b)
        {
            // Composed text has been committed, so later text changes trigger searches again.
            isCompositionTextText = false;
        }
        /// <summary>
        /// 预览键盘开始输入 一般都是中文
        /// </summary>
        void PreviewTextInputStartHandler(object a, System.Windows.Input.TextCompositionEventArgs b)
        {
            //输入中文字母记录一次 没有开始也就是其他的不管
            isCompositionTextText = true;
        }
        /// <summary>
        /// 预览键盘,预览 可能会走多次 一定结束通过下面方法是否结束
        /// </summary>
        void PreviewTextInputUpdateHandler(object a, System.Windows.Input.TextCompositionEventArgs b)
        {
            try
            {
                // An empty composition string during an update means the composition was cleared,
                // so the flag is reset; otherwise it stays set and TextChanged keeps skipping.
                if (b.TextComposition.CompositionText.Length == 0)
                {
                    isCompositionTextText = false;
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("[methodFail]", ex);
            }
        }
        /// <summary>
        /// 时间定时影响
        /// </summary>
        void MyTextSearchTimer_Tick(object aSender, EventArgs e)
        {
            try
            {
                EditorSelectTree_Search();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each tick a single search even if the search throws;
                // the next text change starts the timer again.
                MyTextSearchTimer.Stop();
            }
        }
        /// <summary>
        /// 当前文本改变
        /// </summary>
        void textBox_Search_TextChanged(object a, System.Windows.Controls.TextChangedEventArgs b)
        {
            try
            {
                // While a composition is open, the box holds unconfirmed input letters, and
                // skipping here avoids searching on that partial text.
                if (isCompositionTextText) //文本是否正在输入法状态在处理当中
                {
                    return;
                }

                // Stopping and starting restarts the interval. With a 300 ms delay, keys pressed
                // at 0, 100 and 200 ms produce one search at 500 ms.
                if (MyTextSearchTimer.IsEnabled)
                {
                    this.MyTextSearchTimer.Stop();
                }

                //开始搜索
                this.MyTextSearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 树形搜索
        /// </summary>
        void EditorSelectTree_Search()
        {
            try
            {
                // A new task is built for each search from the key, the text and at most one
                // filter criterion.
                TreeViewSearchTask searchTask = new TreeViewSearchTask();
                searchTask.Key = MyKey;
                //文本
                string searchString = this.textBox_Search.Text.Trim();
                // The text is trimmed, so input made only of whitespace searches with an empty
                // string.
                searchTask.Search[TreeViewSearchType.Text] = searchString;

                //存在，未添加，无关
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The All option adds no entry, so only the text applies. This option adds an
                    // existence criterion with status 0 for the SeniorBooking type rather than for
                    // the tree's own data types.
                    searchTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        //存在【未存在】
                        ExistStatus = 0,
                        //选择时候特殊注意
                        Type = EDataType.SeniorBooking
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    // Keeps only nodes whose online status is Effective.
                    searchTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    // Keeps only nodes marked as paused.
                    searchTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                //记录搜索的时候是否拥有焦点
                bool isOldFocus = this.textBox_Search.IsFocused;
                //通过属性禁止输入，解决无法禁止输入问题
                this.textBox_Search.IsEnabled = false;

                // The box is disabled around the search so the text cannot change while it runs.
                // Disabling drops keyboard focus, so focus is restored afterwards if the box had
                // it before.
                MyEidtorSelect.ToSearch(searchTask);
                //通过属性重新允许输入
                this.textBox_Search.IsEnabled = true;
                //搜索后，如果之前窗体拥有焦点，搜索后焦点转移到文本框里
                if (isOldFocus)
                {
                    this.textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }


        #region 单选按钮

        /// <summary>
        /// 全部符合 单选按钮
        /// </summary>
        private void RadioButton_All_Checked(object a, RoutedEventArgs b)
        {
            // Radio button changes search at once and bypass the timer.
            this.EditorSelectTree_Search();
        }

        /// <summary>
        /// 有效符合 单选按钮
        /// </summary>
        private void RadioButton_Effective_Checked(object a, RoutedEventArgs b)
        {
            this.EditorSelectTree_Search();
        }
        /// <summary>
        /// 无绑定符合 单选按钮
        /// </summary>
        private void RadioButton_Empty_Checked(object a, RoutedEventArgs b)
        {
            this.EditorSelectTree_Search();
        }
        /// <summary>
        /// 暂停符合 单选按钮
        /// </summary>
        private void RadioButton_Pause_Checked(object a, RoutedEventArgs b)
        {
            this.EditorSelectTree_Search();
        }

        #endregion

        /// <summary>
        /// 添加成功
        /// </summary>
        private void AddSuccess(List<long> obj)
        {
            try
            {
                // LoadFinish goes through InvokeHelper at Normal priority, so Close runs on the
                // window's dispatcher.
                InvokeHelper.InvokeOnCheck(this, new Action(LoadFinish), System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 添加完成后关闭窗体
        /// </summary>
        private void LoadFinish()
        {
            this.Close();
        }
        #endregion

        #region 窗体加载
        /// <summary>
        /// 显示界面所做工作
        /// </summary>
        private void EditorUserInfo_Loaded(object a, RoutedEventArgs b)
        {
            try
            {
                // Starts the asynchronous tree load with the caller's key and parent indexes.
                MyEidtorSelect.ToLoadAsyn(MyKey, MyKeyIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region "按钮事件"
        /// <summary>
        /// 取消
        /// </summary>
        private void ButtonCancel_Click(object a, RoutedEventArgs b)
        {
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
        /// 添加
        /// </summary>
        private void ButtonSave_Click(object a, RoutedEventArgs b)
        {
            try
            {
                //得到当前选择的树形Key
                MyKeyIndex = MyEidtorSelect.GetSelectGroupIndex();
                // A null or empty selection stops the save with a prompt before anything is
                // validated or added.
                if (MyKeyIndex == null || MyKeyIndex.Count <= 0)
                {
                    MessageDialog.Show("请选择需要绑定的模板", "提示", MessageBoxButton.OK);
                    return;
                }

                //下面属于功能独立的代码
                #region 新建模板添加
                MSeniorBooking aModel = MyControl.GetDataModel();
                //验证是否有错误
                ValidResult aValidResult = SeniorBookingValidate.Validate(MyKey, aModel);
                // A null result counts as valid. On an error with a null or empty message, the
                // dialog shows an empty string.
                if (aValidResult != null && aValidResult.IsError)
                {
                    string aMessage = "";
                    if (!string.IsNullOrEmpty(aValidResult.Message))
                    {
                        aMessage = aValidResult.Message;
                    }
                    MessageDialog.Show(aMessage);
                    return;
                }
                // The returned object is the same model, changed in place by Add.
                MSeniorBooking aScreen = Add(MyKey, aModel);
                AddCommand.AddSeniorBooking(MyKey, MyKeyIndex, aScreen, AddSuccess);
                #endregion
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Applies the add defaults, then the repeat update, then the backup update, all to the
        /// given model in place, and returns the same reference. If any step throws, the exception
        /// is logged and the partly updated model is still returned.
        /// </summary>
        MSeniorBooking Add(DBKey aDBKey, MSeniorBooking aModel)
        {
            MSeniorBooking aReb = aModel;
            try
            {
                BSeniorBooking.SetAddDefault(aDBKey, aModel);
                BSeniorBooking.UpdateRepeat(aModel);
                BSeniorBooking.UpdateBak(aModel);
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aReb;
        }
        #endregion
    }
}
