/*
 * Runs a popup for adding a new iOS record under one or more folders picked in a tree. The
 * constructor stores the target key and the starting parent ids, then ReInit wires the tree
 * helper, radio filters, buttons, input-method hooks and a delay timer; the tree itself loads only
 * when the window's Loaded event fires. Typing in the search box or checking a filter builds a
 * TreeViewSearchTask and hands it to the tree helper, while MyFlag holds searches back during an
 * input-method composition. Save reads the picked folders and the form model, validates the model,
 * fills in defaults and derived data, and passes it to AddCommand.AddIos, whose callback closes
 * the window.
 */
using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.BLL.EditorDB;
using Editor.Bll.Validate.Template;
using Editor.Domain;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// 创建Windows
    /// </summary>
    public partial class IosAddWindow : PopupWindow
    {
        /// <summary>新增那个地方或者移动到那个地方</summary>
        private DBKey MyKey;
        /// <summary>选中的文件夹ID</summary>
        private List<long> SelectIndex;
        /// <summary>选中树</summary>
        private EditorSelectTreeHelper MyTreeHelper;
        /// <summary>定时器</summary>
        DispatcherTimer MyTimer;
        /// <summary>是否正在文本输入状态</summary>
        private bool MyFlag = false;

        /// <summary>构造方法</summary>
        /// <param name="aKey">执行位置</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IosAddWindow(DBKey aKey, List<long> aParents)
        {
            // InitializeComponent must run first so that the named XAML controls ReInit uses
            // exist.
            InitializeComponent();
            MyKey = aKey;
            // These ids are used when the tree first loads, and Save replaces them with whatever
            // the user has picked.
            SelectIndex = aParents;
            ReInit();
        }

        #region 初始化数据
        /// <summary>
        /// All setup sits in one try block, so if a step throws, the error is logged and no step
        /// after it is wired, yet the window still opens.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ReInit()
        {
            try
            {
                //
                // 文件树
                //
                MyTreeHelper = new EditorSelectTreeHelper(MySelectTree, new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                // All is checked before any Checked handler is attached, so this default starts no
                // search before the tree has loaded.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                //
                // 按钮控制
                //
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                Loaded += Window_AddWindow_Loaded;
                // The form control gets the key and this window here, and Save later reads its
                // values back through GetDataModel.
                MyControl.InitControl(MyKey, this);
                //
                // 解决输入冲突问题
                //
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, OnPreviewTextInputHandler);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, OnPreviewTextInputStartHandler);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, OnPreviewTextInputUpdateHandler);
                //
                // 解决搜索间隔问题
                //
                MyTimer = new DispatcherTimer();
                // TimeSpan's fifth argument is milliseconds, so TextSearchDelay is read in ms; for
                // example, 300 gives a 0.3 second pause after the last keystroke.
                MyTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                MyTimer.Tick += On_MyTimer_Tick;
                // A text change only restarts the timer, and the search itself runs on the tick.
                textBox_Search.TextChanged += TextBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>停止输入</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            // Composed text is committed here, before the box's text changes, so the TextChanged
            // that follows can schedule a search.
            MyFlag = false;
        }
        /// <summary>开始输入停止</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreviewTextInputStartHandler(object sender, TextCompositionEventArgs e)
        {
            // While this flag is set, TextChanged returns early, so candidate text shown during
            // composition starts no timer.
            MyFlag = true;
        }
        /// <summary>正在输入停止</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnPreviewTextInputUpdateHandler(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition string means the composition was cleared, so the block is
                // lifted here as well; otherwise the flag would stay set until the next commit.
                if (e.TextComposition.CompositionText.Length == 0)
                    MyFlag = false;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("关键词选词问题", ex);
            }
        }

        /// <summary>定时器启动-更新的Tree的显示</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void On_MyTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                UpdateTreeViewBusySearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot, so each burst of typing gives at
                // most one search, even when that search throws.
                MyTimer.Stop();
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void TextBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Changes made during a composition are ignored, and the committed text raises its
                // own change afterwards.
                if (MyFlag == true)
                    return;
                // Restarting resets the countdown: with a 500 ms delay, keys typed at 0 and 200 ms
                // give a single search at 700 ms.
                if (MyTimer.IsEnabled)
                    MyTimer.Stop();
                MyTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 更新操作
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void UpdateTreeViewBusySearch()
        {
            try
            {
                var MyAffairTask = new TreeViewSearchTask();
                MyAffairTask.Key = MyKey;
                // The trimmed text is always set, even when empty, so clearing the box reruns the
                // search with an empty text term.
                var MyTextData = textBox_Search.Text.Trim();
                MyAffairTask.Search[TreeViewSearchType.Text] = MyTextData;

                // At most one status filter joins the text: All adds none, and otherwise the first
                // checked of Empty, Effective and Pause is used.
                if (radioButton_All.IsChecked != true)
                {
                    // Empty is expressed as an existence check with ExistStatus 0 for the IOS data
                    // type.
                    if (radioButton_Empty.IsChecked == true)
                    {
                        //空的
                        MyAffairTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                        {
                            ExistStatus = 0,
                            Type = EDataType.IOS,
                        };
                    }
                    else if (radioButton_Effective.IsChecked == true)
                    {
                        //有效
                        MyAffairTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                    }
                    else if (radioButton_Pause.IsChecked == true)
                    {
                        //暂停
                        MyAffairTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                    }
                }

                // Focus is read before disabling, because a disabled WPF element cannot keep
                // keyboard focus; it is given back only if the box had it.
                var MyBool= textBox_Search.IsFocused;

                // The box stays disabled for the ToSearch call, so no input reaches it during the
                // search.
                textBox_Search.IsEnabled = false;
                MyTreeHelper.ToSearch(MyAffairTask);
                textBox_Search.IsEnabled = true;
                if (MyBool == true)
                    textBox_Search.Focus();

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// Each filter's Checked handler searches at once and skips the timer; no Unchecked handler
        /// is hooked, so switching filters runs one search.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTreeViewBusySearch();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTreeViewBusySearch();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTreeViewBusySearch();
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTreeViewBusySearch();
        }
        #endregion
        #region 退出方法
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AddCallBack(List<long> obj)
        {
            try
            {
                // Close is passed to InvokeHelper.InvokeOnCheck at Normal dispatcher priority
                // instead of being called directly, and it runs only when AddIos calls back.
                InvokeHelper.InvokeOnCheck(this, () => { this.Close(); }, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>添加的时候页面刷新</summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Window_AddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree loads here, after the window has loaded, using the key and the parent
                // ids given to the constructor.
                MyTreeHelper.ToLoadAsyn(MyKey, SelectIndex);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel closes the window without touching the model or calling any add command.
                this.Close();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree's current selection replaces the constructor's ids; if nothing is
                // picked, a prompt is shown and the window stays open.
                SelectIndex = MyTreeHelper.GetSelectGroupIndex();
                if (SelectIndex == null || SelectIndex.Count == 0)
                {
                    MessageDialog.Show("请选择文件夹", "提示", MessageBoxButton.OK);
                    return;
                }
                var MyAdModel = MyControl.GetDataModel();
                // A null result counts as passing; an error result shows its message, or an empty
                // text when it has none, and stops the save with the window still open.
                var MyResult = IosValidate.Validate(MyKey, MyAdModel);
                if (MyResult != null && MyResult.IsError == true)
                {
                    var MyBuild = "";
                    if (!string.IsNullOrEmpty(MyResult.Message))
                    {
                        MyBuild = MyResult.Message;
                    }
                    MessageDialog.Show(MyBuild);
                    return;
                }
                // Defaults and derived data are filled in before the add command runs, and
                // AddCallBack is handed over so the window closes when the add finishes.
                var MyData = EndChangeData(MyKey, MyAdModel);
                AddCommand.AddIos(MyKey, SelectIndex, MyData, AddCallBack);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private MIos EndChangeData(DBKey key, MIos MyAdModel)
        {
            // The three BIos calls run in sequence on the same model: first the defaults for the
            // key, then the repeat update, then the backup data.
            try
            {
                //
                // 设置新增时候的默认值
                //
                BIos.SetAddDefault(key, MyAdModel);
                // 
                // 更新去表
                // 
                BIos.UpdateRepeat(MyAdModel);
                // 
                // 创建备份数据
                // 
                BIos.UpdateBak(MyAdModel);
            }
            catch (Exception ex)
            {
                // A failure in any step is only logged, and the model is still returned, so Save
                // goes on to pass it to AddIos.
                LogHelper.Log.Print.Error(ex);
            }
            return MyAdModel;
        }
        #endregion
    }
}
