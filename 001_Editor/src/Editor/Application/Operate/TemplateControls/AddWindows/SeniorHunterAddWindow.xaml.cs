/*
 * Provides a popup window for adding a senior-hunter item under one or more groups chosen in a
 * tree. The tree helper shows only accounts, plans and groups, and it loads once the window's
 * Loaded event fires. Search-box edits and the four radio-button filters both lead to TreeSearch.
 * Edits go through a restartable timer and are ignored while an input-method composition is
 * pending, tracked by _isChinese. On save, the selected group ids replace _parents, and
 * MyControl's data model is validated, completed by SetData and passed to
 * AddCommand.AddSeniorHunter. Its callback, AddCompleted, closes the window.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using System.Windows.Threading;
using Editor.Application.MainWindow;
using Editor.Domain.Error;
using Editor.BLL.Validate.Template;
using Pro.ExControls.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.Command;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using System.Windows.Input;

namespace Editor.Application.Operate.TemplateControls.AddWindows
{
    /// <summary>
    /// 资深猎手广告组窗口
    /// </summary>
    public partial class SeniorHunterAddWindow : PopupWindow
    {
        #region 字段

        /// <summary>
        /// 操作的具体 计划 或 单元
        /// 为空代表 此时状态为 添加
        /// </summary>
        private DBKey _key;

        /// <summary>
        /// 父级列表
        /// </summary>
        private List<long> _parents;

        /// <summary>
        /// Wraps MySelectTree. It is created in Init and used by the Loaded handler, by TreeSearch
        /// and by the save handler.
        /// </summary>
        private Editor.Application.MainWindow.EditorSelectTreeHelper _selectTreeHelper;

        /// <summary>
        /// 搜索延时计时器
        /// </summary>
        private DispatcherTimer _outTimeSearchTimer;

        #endregion 字段

        #region 构造

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="aKey">具体计划所对应的数据*</param>
        /// <param name="aParents">父级列表*</param>
        public SeniorHunterAddWindow(DBKey aKey, List<long> aParents)
        {
            // Must run before Init, which reads and wires the named controls declared in XAML.
            InitializeComponent();
            _key = aKey;
            _parents = aParents;
            Init();
        }

        #endregion 构造

        #region 初始化

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            try
            {
                _selectTreeHelper = new EditorSelectTreeHelper(MySelectTree,
                    new EDataType[] { EDataType.Account, EDataType.Plan, EDataType.Group });
                //增加事件
                radioButton_All.IsChecked = true;
                // Handlers are attached only after IsChecked is set, so checking "All" here starts
                // no search before the tree is loaded.
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
               

                // Tree loading is deferred until the window is loaded rather than done in the
                // constructor.
                Loaded += SeniorHunterAddWindow_Loaded;

                // MyControl receives the key and this window; the save handler later reads the
                // edited values back through GetDataModel.
                MyControl.InitControl(_key, this);
                #region 搜索词搜索

                //中文输入是不是监控
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, TextBox_TextChanged_PreviewTextStepOne);
                // Composition start sets _isChinese, update clears it once the composition text is
                // empty, and the final text input clears it.
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, TextBox_TextChanged_PreviewTextStepTwo);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, TextBox_TextChanged_PreviewTextStepThree);

                _outTimeSearchTimer = new System.Windows.Threading.DispatcherTimer();
                // The delay is EditorConfig.TextSearchDelay in milliseconds; for example, 500
                // gives half a second of quiet before a search.
                _outTimeSearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                _outTimeSearchTimer.Tick += _outTimeSearchTimer_Tick;
                // Each text change restarts the timer instead of searching directly.
                textBox_Search.TextChanged += textBox_Search_TextChanged2;

                #endregion 搜索词搜索

               
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// True while an input-method composition is in progress; it suppresses timer-driven
        /// searches.
        /// </summary>
        private bool _isChinese;

        private void TextBox_TextChanged_PreviewTextStepOne(object sender, TextCompositionEventArgs e)
        {
            // Raised when the composed text is committed, so the composition has ended.
            _isChinese = false; //PreviewTextStepOne
        }

        private void TextBox_TextChanged_PreviewTextStepTwo(object sender, TextCompositionEventArgs e)
        {
            _isChinese = true; //PreviewTextStepTwo
        }

        private void TextBox_TextChanged_PreviewTextStepThree(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition text means nothing is pending, so later edits may search
                // again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    _isChinese = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TextBox_TextChanged_PreviewTextStepThree", ex);
            }
        }

        /// <summary>
        /// 超时结束了
        /// </summary>
        private void _outTimeSearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                TreeSearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer one-shot: each started interval runs at most
                // one search, even if the search throws.
                _outTimeSearchTimer.Stop();
            }
        }

        /// <summary>
        /// 树的搜索框文字发生变化
        /// </summary>
        private void textBox_Search_TextChanged2(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Edits made while the flag is set start no timer; a later text change after it
                // clears does.
                if (_isChinese)
                {
                    //中文输入不监控
                    return;
                }
                string aWord = textBox_Search.Text;

                // Stop then Start resets the interval. Typing "abc" quickly gives one search, one
                // delay after the "c".
                if (_outTimeSearchTimer.IsEnabled)
                {
                    _outTimeSearchTimer.Stop();
                }
                _outTimeSearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 进行树的搜索
        /// </summary>
        private void TreeSearch()
        {
            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = _key;
                // The trimmed name is always stored, including an empty string.
                string word = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Name] = word;
                // At most one extra criterion is added, chosen by the checked radio button; "All"
                // adds none.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // The Exist criterion uses ExistStatus 0 with the SeniorHunter data type.
                    task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,
                        Type = EDataType.SeniorHunter
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = (EOnlineStatus.Effective);
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }
                // Focus is recorded before disabling the box, which takes its focus away, so it
                // can be restored after the search only if the user was typing there.
                bool isF = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;

                _selectTreeHelper.ToSearch(task);

                textBox_Search.IsEnabled = true;
                if (isF)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 单选按钮

        /// <summary>
        /// 点击了单选按钮
        /// </summary>
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            // Each radio-button handler searches at once, bypassing the timer.
            TreeSearch();
        }

        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            TreeSearch();
        }

        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            TreeSearch();
        }

        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            TreeSearch();
        }

        #endregion 单选按钮

        /// <summary>
        /// 关闭窗口
        /// </summary>
        private void AddCompleted(List<long> obj)
        {
            try
            {
                // Passed to AddSeniorHunter as the completion callback; the id list is not used,
                // and Close is routed through InvokeHelper.InvokeOnCheck with this window.
                InvokeHelper.InvokeOnCheck(this, () =>
                {
                    Close();
                });
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 加载
        /// </summary>
        private void SeniorHunterAddWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the key and the parent ids passed to the constructor.
                _selectTreeHelper.ToLoadAsyn(_key, _parents);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion 初始化

        #region 事件

        /// <summary>
        /// 界面上 取消
        /// </summary>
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

        /// <summary>
        /// 点击保存
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The constructor's parent ids are replaced by the groups selected in the tree;
                // with none selected, the user is prompted and nothing is saved.
                _parents = _selectTreeHelper.GetSelectGroupIndex();
                if (_parents == null || _parents.Count == 0)
                {
                    MessageDialog.Show("请选择一个单元", "提示", MessageBoxButton.OK);
                    return;
                }
                MSeniorHunter data = MyControl.GetDataModel();

                #region 数据验证

                // A null result counts as valid. On error, the message is shown, or an empty
                // string if it has none.
                ValidResult result = SeniorHunterValidate.Validate(_key, data);
                if (result != null && result.IsError)
                {
                    string test = "";
                    if (!string.IsNullOrEmpty(result.Message))
                    {
                        test = result.Message;
                    }
                    MessageDialog.Show(test);
                    return;
                }

                #endregion 数据验证

                // SetData modifies the same instance and returns it.
                MSeniorHunter newData = SetData(_key, data);

                //添加
                AddCommand.AddSeniorHunter(_key, _parents, newData, AddCompleted);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 对数据 进行修改
        /// </summary>
        /// <param name="aKey">该组ID</param>
        /// <param name="aData">UI界面数据</param>
        /// <returns>修改后数据</returns>
        private MSeniorHunter SetData(DBKey aKey, MSeniorHunter aData)
        {
            try
            {
                // Runs in order: defaults for the key, then UpdateRepeat, then UpdateBak. An
                // exception is logged, and the data is still returned and added.
                BSeniorHunter.SetAddDefault(aKey, aData);
                BSeniorHunter.UpdateRepeat(aData);
                BSeniorHunter.UpdateBak(aData);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            // Returns the instance it was given, not a copy.
            return aData;
        }

        #endregion 事件
    }
}
