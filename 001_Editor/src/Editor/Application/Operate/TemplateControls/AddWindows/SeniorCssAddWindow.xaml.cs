/*
 * Lets the user pick target groups in a selection tree and add a SeniorCss item, built from
 * MyControl, into them. The constructor stores the pointer key and the starting group list and
 * then wires the filter radio buttons, the search box and the buttons. When the window has loaded,
 * the tree loads with those starting groups. Typing restarts a DispatcherTimer, so the tree is
 * searched once after typing pauses, and IME composition text does not restart it. Save reads the
 * selected groups, validates and fills in the model, and passes ToAddCompleted as the callback
 * that closes the window.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Bll.Validate.Template;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.ExControls.Windows;
using Editor.Application.Command;
using Editor.BLL.EditorDB;
using Editor.Application.MainWindow;
using System.Windows.Input;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// SeniorCssAddWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorCssAddWindow : PopupWindow
    {
        /// <summary>
        /// 从某关键词中移入的指针
        /// </summary>
        DBKey PointerKey;

        /// <summary>
        /// 从某分组中移入
        /// </summary>
        List<long> IntoGroupList;

        /// <summary>
        /// 选择文件夹控件的操作类
        /// </summary>
        EditorSelectTreeHelper SelectTreeHelper;

        /// <summary>
        /// 搜索间隔
        /// </summary>
        DispatcherTimer SearchTimer;

        /// <summary>
        /// 是否为汉字输入过程中 默认否
        /// </summary>
        bool IsComposition = false;

        public SeniorCssAddWindow(DBKey aKey, List<long> aParents)
        {
            InitializeComponent();
            // PointerKey must be set before InitControl, because InitControl hands it to
            // MyControl.InitControl; IntoGroupList is only the starting selection and is replaced
            // on save.
            PointerKey = aKey;
            IntoGroupList = aParents;
            InitControl();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitControl()
        {
            try
            {
                SelectTreeHelper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);
                // The radio button is checked before any Checked handler is attached, so this
                // default does not call RefreshTreeView before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += RadioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                this.Loaded += SeniorCssAddWindow_Loaded;
                MyControl.InitControl(PointerKey, this);

                //异步处理中文输入
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, OnPreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, OnPreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, OnPreviewTextInputUpdate);
                SearchTimer = new DispatcherTimer();
                // The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds,
                // so TextSearchDelay is read as milliseconds.
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                SearchTimer.Tick += WetherSearchTimer_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // PreviewTextInput comes before the committed text reaches the box, so clearing the
            // flag here lets the TextChanged that follows start the search timer.
            IsComposition = false;
        }

        private void OnPreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            // While composition runs, the intermediate text changes are ignored by
            // textBox_Search_TextChanged, so no search runs on partial input.
            IsComposition = true;
        }

        private void OnPreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition text means the composition was cleared, so the flag is
                // reset; otherwise later edits would never schedule a search.
                if (e.TextComposition.CompositionText.Length==0)
                {
                    IsComposition = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("中文输入处理异常！", ex);
            }
        }
        private void WetherSearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                RefreshTreeView();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer fire only once per restart, even when
                // RefreshTreeView throws.
                SearchTimer.Stop();
            }
        }
        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                if (IsComposition)
                {
                    return;
                }
                string text= textBox_Search.Text;
                // Stopping and starting again resets the interval. With a 300 ms delay, keystrokes
                // at 0, 100 and 200 ms give a single refresh at about 500 ms.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
            }
            catch(Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 刷新树的状态
        /// </summary>
        private void RefreshTreeView()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = PointerKey;
                // The text is trimmed, so a search of only spaces becomes an empty text criterion.
                string strText = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Text] = strText;
                // All adds nothing beyond the text criterion; each of the other buttons adds
                // exactly one extra criterion. If none is checked, only the text is searched.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist() { ExistStatus = 0, Type = EDataType.SeniorCss };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // The focus state is read before the box is disabled, since disabling it drops
                // keyboard focus; focus is given back only if the box had it, and input is blocked
                // while ToSearch runs.
                bool IsFocus = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                SelectTreeHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (IsFocus)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        private void RadioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            RefreshTreeView();
        }
        private void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            RefreshTreeView();
        }
        private void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            RefreshTreeView();
        }
        private void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            RefreshTreeView();
        }
        /// <summary>
        /// 添加文件夹/计划/单元的操作完成
        /// </summary>
        private void ToAddCompleted(List<long> obj)
        {
            try
            {
                // ToAddCompleted is called back by AddCommand.AddSeniorCss, not by a UI event, so
                // Close goes through InvokeHelper at Normal priority. The id list it receives is
                // not used.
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
        /// <summary>
        /// 窗口加载后加载选择框
        /// </summary>
        private void SeniorCssAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree loads only after the window has loaded, using the key and the groups
                // passed to the constructor.
                SelectTreeHelper.ToLoadAsyn(PointerKey, IntoGroupList);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 取消按钮点击
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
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
        /// 保存当前设置
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //记录选中的最后一个结构Key
                IntoGroupList = SelectTreeHelper.GetSelectGroupIndex();
                // A null or empty selection shows a prompt and returns before any validation or
                // adding.
                if (IntoGroupList == null || IntoGroupList.Count == 0)
                {
                    MessageDialog.Show("未选择指定计划", "请选择计划进行添加...", MessageBoxButton.OK);
                    return;
                }
                //构造数据模型
                MSeniorCss aDataModel = MyControl.GetDataModel();
                // A null result counts as valid. An error with no message still shows a dialog,
                // with empty text.
                ValidResult aValidResult = SeniorCssValidate.Validate(PointerKey, aDataModel);
                if (aValidResult != null && aValidResult.IsError)
                {
                    string strMsg = "";
                    if (!string.IsNullOrEmpty(aValidResult.Message))
                    {
                        strMsg = aValidResult.Message;
                    }
                    MessageDialog.Show(strMsg);
                    return;
                }
                //赋值属性
                MSeniorCss aModel = SeniorCssModel(PointerKey, aDataModel);
                //执行添加操作
                AddCommand.AddSeniorCss(PointerKey, IntoGroupList, aModel, ToAddCompleted);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 赋值属性
        /// </summary>
        private MSeniorCss SeniorCssModel(DBKey aKeyPointer, MSeniorCss aModel)
        {
            // The order is defaults first, then the repeat fix, then the note count. If one step
            // throws, the exception is logged and the partly updated model is still returned and
            // added.
            try
            {
                //设置各个状态
                BSeniorCss.SetAddDefault(aKeyPointer, aModel);
                // 修正SeniorCss重复模式
                BSeniorCss.UpdateRepeat(aModel);
                //备注数量
                BSeniorCss.UpdateBak(aModel);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return aModel;
        }
    }
}
