/*
 * A popup window where the user picks target groups in a tree, enters an iOS item and then
 * validates and submits it. The constructor wires the radio buttons, the search box and the
 * buttons, and the Loaded event fills the tree asynchronously from Key and the initial parent
 * list. Each keystroke in the search box restarts a DispatcherTimer, so the tree search runs once
 * after the configured delay, and no restart happens while an input-method composition is in
 * progress. The status radio buttons rerun the search at once with their filter. Save reads the
 * selected groups, takes the model from MyControl, validates it, applies the add defaults and
 * hands it to a command whose callback closes the window.
 */
namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using Editor.Domain.Common;
    using Editor.Domain.CommEnum;
    using Editor.Bll.Validate.Template;
    using Editor.BLL.EditorDB;
    using Editor.Domain.EditorDB;
    using Pro.ExControls.Windows;
    using System.Windows.Threading;
    using Editor.Domain.Config;

    /// <summary>
    /// SeniorIOSAdd.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosAddWindow : PopupWindow
    {
        /// <summary>
        /// Database key used for loading the tree, for searches, for MyControl setup and for
        /// validation.
        /// </summary>
        DBKey Key;
        /// <summary>
        /// Starts as the parent ids given to the constructor for the initial tree load, and Save
        /// overwrites it with the groups selected in the tree.
        /// </summary>
        List<long> Group;
        /// <summary>
        /// Wraps MySelectTree for loading, searching and reading the selected groups.
        /// </summary>
        Editor.Application.MainWindow.EditorSelectTreeHelper Selecthelper;

        /// <summary>
        /// 搜索防止冲突
        /// </summary>
        DispatcherTimer SearchTimer;

        /// <summary>
        /// 用来标记是否输入法
        /// </summary>
        Boolean Is_Search_MethodFalg = false;

        /// <summary>
        /// ios广告
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aParents"></param>
        public SeniorIosAddWindow(DBKey aKey, List<long> aParents)
        {
            // Must run before InitControl, because InitControl uses the named XAML controls.
            InitializeComponent();
            Key = aKey;
            Group = aParents;
            InitControl();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void InitControl()
        {
            try
            {
                // The tree shows only Account, Plan and Group nodes, so the user can only pick
                // targets at those levels.
                Selecthelper = new Editor.Application.MainWindow.EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                // The check is set before the Checked handler is attached, so setting it runs no
                // Search before the tree has been loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += RadioButton_Empty_Checked;
                radioButton_Effective.Checked += RadioButton_Effective_Checked;
                radioButton_Pause.Checked += RadioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += SeniorIosAddWindow_Loaded;

                // MyControl gets the key and this window, and Save later reads the entered model
                // back through GetDataModel.
                MyControl.InitControl(Key, this);

                // These three handlers keep Is_Search_MethodFalg true while an input-method
                // composition is open, and textBox_Search_TextChanged ignores changes during that
                // time.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, onPreviewSearchDomainTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, OnPreviewSearchDomainTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, OnPreviewSearchDomainTextInputUpdate);

                SearchTimer = new DispatcherTimer();
                // The interval is TextSearchDelay in milliseconds; with 300, typing keys at 0, 100
                // and 200 ms leads to a single search at 500 ms.
                SearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay); //搜索延迟
                SearchTimer.Tick += Timer_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                // A failure here is only logged, so the window can still open with only part of
                // its wiring done.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 处理搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void onPreviewSearchDomainTextInput(object sender, TextCompositionEventArgs e)
        {
            // Committed text ends the composition, so the TextChanged that follows schedules a
            // search again.
            Is_Search_MethodFalg = false;
        }

        /// <summary>
        /// 输入时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPreviewSearchDomainTextInputStart(object sender, TextCompositionEventArgs e)
        {
            // From the start of a composition, the intermediate text changes do not schedule any
            // searches.
            Is_Search_MethodFalg = true;
        }

        /// <summary>
        /// 更新查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void OnPreviewSearchDomainTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition text means the composition was cleared, so the flag is
                // reset or searching would stay blocked.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    Is_Search_MethodFalg = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("搜索异常：", ex);
            }
        }

        /// <summary>
        /// 搜索事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                Search();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot: each scheduled search runs once,
                // even if Search throws.
                SearchTimer.Stop();
            }

        }

        /// <summary>
        /// 文本改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // While a composition is open, the partial text is not searched.
                if (Is_Search_MethodFalg)
                {
                    return;
                }

                string filter = textBox_Search.Text;
                // Stopping and restarting resets the interval, so every change pushes the search
                // back by the full delay.
                if (SearchTimer.IsEnabled)
                {
                    SearchTimer.Stop();
                }
                SearchTimer.Start();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        void Search()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = Key;
                // Surrounding spaces are trimmed, and an empty box still sets an empty name
                // filter.
                string x = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = x;

                //状态检索
                if (radioButton_All.IsChecked != true)
                {
                    // At most one status filter is added, and "All" adds none.
                    if (radioButton_Empty.IsChecked == true)
                    {
                        // The Empty option maps to an existence filter on SeniorIos with
                        // ExistStatus 0.
                        task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist { Type = EDataType.SeniorIos, ExistStatus = 0 };
                    }
                    else if (radioButton_Effective.IsChecked == true)
                    {
                        task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                    }
                    else if (radioButton_Pause.IsChecked == true)
                    {
                        task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                    }
                }

                // Focus is captured before the box is disabled, because disabling it takes
                // keyboard focus away, and focus is restored afterwards.
                var isFocus = textBox_Search.IsFocused;
                // The box stays disabled during ToSearch, so the user cannot type into it while
                // the tree is being searched.
                textBox_Search.IsEnabled = false;
                Selecthelper.ToSearch(task);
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

        /// <summary>
        /// 按钮点击处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            // Only Checked is handled, so switching between options runs one search for the newly
            // checked button.
            Search();
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RadioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RadioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void RadioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            Search();
        }

        /// <summary>
        /// 保存--完成
        /// </summary>
        /// <param name="obj"></param>
        private void Finish(List<long> obj)
        {
            try
            {
                // The close is sent through InvokeHelper at Normal dispatcher priority, so it runs
                // on the window's dispatcher when the add command calls back.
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

        /// <summary>
        /// 加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SeniorIosAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree is loaded only after the window has loaded, using the key and the
                // parent ids given to the constructor.
                Selecthelper.ToLoadAsyn(Key, Group);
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
        void Button_Cancel_Click(object sender, RoutedEventArgs e)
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
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //获取归属
                Group = Selecthelper.GetSelectGroupIndex();
                // If no group is selected, the save stops and shows a message.
                if (Group == null || Group.Count == 0)
                {
                    MessageDialog.Show("请选择要添加的分组!", "未选择", MessageBoxButton.OK);
                    return;
                }

                //获取数据
                MSeniorIos item = MyControl.GetDataModel();
                //验证数据
                Domain.Common.ValidResult result = SeniorIosValidate.Validate(Key, item);
                // A null result counts as valid, and only IsError blocks the save.
                if (result != null && result.IsError)
                {
                    // If the validation has no message, an empty dialog text is shown.
                    var alertMessage = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        alertMessage = result.Message;
                    }
                    Pro.ExControls.Windows.MessageDialog.Show(alertMessage);
                    return;
                }

                // AddItem changes the model in place and returns the same instance.
                MSeniorIos bean = AddItem(Key, item);
                // Finish is the completion callback, so the window stays open until the command
                // calls it.
                Command.AddCommand.AddSeniorIos(Key, Group, bean, Finish);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 完成添加
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="model"></param>
        MSeniorIos AddItem(DBKey aKey, MSeniorIos model)
        {
            try
            {
                // First the common add defaults are applied, then deduplication, then the remark
                // update.
                BSeniorIos.SetAddDefault(aKey, model);//通用
                BSeniorIos.UpdateRepeat(model);//去重
                BSeniorIos.UpdateBak(model);//备注
            }
            catch (Exception ex)
            {
                // A failure in any step is only logged, and the model is still returned, so Save
                // goes on with the steps that did complete.
                LogHelper.Log.Print.Error(ex);
            }
            return model;
        }
    }
}
