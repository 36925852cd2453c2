/*
 * Code-behind for a window that adds a new idea under one or more groups chosen in a selection
 * tree. The constructor stores the database key and an initial parent list, and OnCreat wires the
 * edit boxes, the filter radio buttons, the pause combo box and two DispatcherTimers. Typing in
 * the search box restarts the search timer (except during IME composition); when it fires, a
 * TreeViewSearchTask is built from the text and the checked filter and run on the tree. Edits to
 * the idea fields restart the preview timer, which copies the trimmed text into the shared
 * mCurIdeaPreview and renders it. Save reads the tree selection, builds and validates an MIdea,
 * calls AddCommand.AddIdea, hides the window and closes it from the completion callback.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pro.ExControls.Windows;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using Editor.Application.MainWindow;
using Editor.Application.Command;

namespace Editor.Application.Operate.Add
{
    /// <summary>
    /// IdeaAdd.xaml 的交互逻辑
    /// </summary>
    public partial class IdeaAdd
    {
        /// <summary>
        /// Key passed to every BIdea call and to AddCommand, and handed to the edit boxes through
        /// delegates.
        /// </summary>
        private DBKey mDBKey;
        /// <summary>
        /// Starts as the constructor's parent list, which is used to preselect the tree on load;
        /// Button_Save_Click replaces it with the tree's current selection.
        /// </summary>
        private List<long> mSelectGroup;
        private EditorSelectTreeHelper mITreeHelper;
        /// <summary>
        /// True from the start of an IME composition until it completes or its text becomes empty;
        /// while true, search-box changes do not restart the search timer.
        /// </summary>
        private bool OnChsInput;
        private System.Windows.Threading.DispatcherTimer mSearchTimer;
        private System.Windows.Threading.DispatcherTimer mTextTimer;
        /// <summary>
        /// One instance is reused for every preview tick and overwritten field by field each time.
        /// </summary>
        private IdeaPreviewModel mCurIdeaPreview = new IdeaPreviewModel();

        #region 继承事件

        /// <summary>
        /// 初始化方法
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IdeaAdd(DBKey aKey, List<long> aParents )
        {
            // Must run before OnCreat, which uses the named controls created here.
            InitializeComponent();
            mDBKey = aKey;
            mSelectGroup = aParents;

            // The GetDBKey lambdas capture this and read mDBKey when called, so they always see
            // the current value of the field.
            OnCreat();            
        }

        #endregion
        /// <summary>
        /// 创建界面对象的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCreat()
        {
            try
            {
                // The tree helper is limited to Account, Plan and Group nodes; the save handler
                // later reads the selected groups from it.
                mITreeHelper = new EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);

                TextBox_Title.GetDBKey = () => mDBKey;
                TextBox_Title.TextChanged = OnEditTextChanged;
                TextBox_Desc1.GetDBKey = () => mDBKey;
                TextBox_Desc1.TextChanged = OnEditTextChanged;
                TextBox_VisitUrl.GetDBKey = () => mDBKey;
                // Only the two URL boxes also receive the window as owner.
                TextBox_VisitUrl.GetOwner = () => this;
                TextBox_VisitUrl.TextChanged = OnEditTextChanged;
                TextBox_ShowUrl.GetDBKey = () => mDBKey;
                TextBox_ShowUrl.GetOwner = () => this;
                TextBox_ShowUrl.TextChanged = OnEditTextChanged;

                // Checked before the handlers are attached, so this initial selection does not
                // start a search.
                radioButton_All.IsChecked = true;
                radioButton_All.Checked += radioButton_TreeView_Checked;
                radioButton_Empty.Checked += radioButton_TreeView_Checked;
                radioButton_Effective.Checked += radioButton_TreeView_Checked;
                radioButton_Pause.Checked += radioButton_TreeView_Checked;

                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // Tree loading is deferred to Loaded rather than done here.
                Loaded += AdGroupAdd_Loaded;

                //创意投放状态
                ComboBox_Pause.SelectedValuePath = CommonDataSource.DisplayMemberShortPath;
                ComboBox_Pause.DisplayMemberPath = CommonDataSource.DisplayMemberName;
                ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                // Selecting index 0 means To(DBKey) normally takes the first pause option from
                // PauseSource.
                ComboBox_Pause.SelectedIndex = 0;

                // Composition events are hooked so textBox_Search_TextChanged can ignore text that
                // is still being composed.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, TextBox_SearchFolder_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, TextBox_SearchFolder_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, TextBox_SearchFolder_PreviewTextInputUpdate);
                mSearchTimer = new System.Windows.Threading.DispatcherTimer();
                // The five-argument TimeSpan takes days, hours, minutes, seconds and milliseconds,
                // so the interval is EditorConfig.TextSearchDelay milliseconds.
                mSearchTimer.Interval = new System.TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                mSearchTimer.Tick += mSearchTimer_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;


                mTextTimer = new System.Windows.Threading.DispatcherTimer();
                // Preview delay in milliseconds, built the same way as the search interval.
                mTextTimer.Interval = new System.TimeSpan(0, 0, 0, 0, EditorConfig.TextPreviewDelay);
                mTextTimer.Tick += mTextTimer_Tick;

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 模糊查询
        #region 输入法
        /// <summary>
        /// 文字输入完成的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_SearchFolder_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Composition is finished, so later text changes restart the search timer again.
            OnChsInput = false;
        }

        /// <summary>
        /// 开始输入文字的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_SearchFolder_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            OnChsInput = true;
        }

        /// <summary>
        /// 输入更新的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TextBox_SearchFolder_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // An empty composition string is treated as the end of composition.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    OnChsInput = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("输入更新", ex);
            }
        }
        #endregion

        #region 定时器
        /// <summary>
        /// 定时器触发操作
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mSearchTimer_Tick(object sender, EventArgs e)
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
                // Stopped in finally so each burst of typing gives one search, even when Search
                // throws.
                mSearchTimer.Stop();
            }
        }
        /// <summary>
        /// 文字改变的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Intermediate composition text does not start a search.
                if (OnChsInput)
                {
                    return;
                }
                string text = textBox_Search.Text;
                // Stop then Start restarts the full interval. With a 300 ms delay, keystrokes at
                // 0, 100 and 200 ms give a single search at about 500 ms.
                if (mSearchTimer.IsEnabled)
                {
                    mSearchTimer.Stop();
                }
                mSearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Search()
        {
            try
            {
                TreeViewSearchTask Task = new TreeViewSearchTask();
                Task.Key = mDBKey;

                // The trimmed text is always added as a criterion, even when empty.
                string KeyWords = textBox_Search.Text.Trim();
                Task.Search[TreeViewSearchType.Text] = KeyWords;
                // "All" adds no criterion beyond the text.
                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    Task.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                    {
                        ExistStatus = 0,//刷新所有空目录使用
                        Type = EDataType.Idea
                    };
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    Task.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    Task.Search[TreeViewSearchType.Pause] = EPause.Pause;
                }

                // Focus is read before disabling, since a disabled box loses focus; it is restored
                // after ToSearch returns.
                bool OldFocus = textBox_Search.IsFocused;
                textBox_Search.IsEnabled = false;
                // Runs while the search box is disabled, so no typing reaches the box during the
                // search.
                mITreeHelper.ToSearch(Task);
                textBox_Search.IsEnabled = true;
                if (OldFocus == true)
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
        #endregion

        #region 编辑
        /// <summary>
        /// 预览
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void mTextTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Uses the IdeaPreviewModel overload of To, not the one that builds an MIdea.
                To(mCurIdeaPreview);
                PreviewHelper.PreviewIdea(mCurIdeaPreview, TextBlock_Preview);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopped in finally, so one preview is rendered per pause in editing, even if
                // rendering throws.
                mTextTimer.Stop();
            }
        }

        /// <summary>
        /// 解析录入的数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void To(IdeaPreviewModel aModel)
        {
            try
            {
                // Only these four fields feed the preview; the pause state is not part of it.
                aModel.Title = TextBox_Title.GetTextTrim();
                aModel.Desc1 = TextBox_Desc1.GetTextTrim();
                aModel.VisitUrl = TextBox_VisitUrl.GetTextTrim();
                aModel.ShowUrl = TextBox_ShowUrl.GetTextTrim();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 编辑框内容改变的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditTextChanged(object sender, string aText)
        {
            try
            {
                // Adapts the edit boxes' (sender, text) callback to the parameterless restart
                // below; the text argument is not used.
                OnEditTextChanged();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 编辑框内容改变的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEditTextChanged()
        {
            try
            {
                // Same restart-on-change delay as the search timer, using the preview interval.
                if (mTextTimer.IsEnabled)
                {
                    mTextTimer.Stop();
                }
                mTextTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion

        /// <summary>
        /// 创意校验
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ToValidation(MIdea aModel)
        {
            try
            {
                // Only the first returned error is shown to the user, and any error blocks the
                // save.
                List<ValidResult> Errors = BIdea.ToValid(mDBKey, aModel, null, false);
                if (Errors != null && Errors.Count > 0)
                {
                    MessageDialog.Show(Errors[0].Message);
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                // An exception counts as a failed check, so Button_Save_Click does not add the
                // idea.
                return false;
            }
        }

        /// <summary>
        /// 获取当前录入的数据
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private MIdea To(DBKey aKey)
        {
            // Created outside the try, so it is still returned when a later step throws and logs;
            // the caller then validates whatever was filled.
            MIdea Result = new MIdea();
            try
            {
                // Defaults are applied first so the values assigned below override them.
                BIdea.SetAddDefault(aKey, Result);

                Result.Title = TextBox_Title.GetTextTrim();
                Result.Desc1 = TextBox_Desc1.GetTextTrim();
                string VisitText = TextBox_VisitUrl.GetTextTrim();
                Result.VisitUrl = VisitText;
                string ShowText = TextBox_ShowUrl.GetTextTrim();
                Result.ShowUrl = ShowText;

                //创意投放状态
                CommonControlItem pauseItem = null;
                // Stays Off when the combo box has no selected item; OnCreat selects index 0, so
                // normally the first pause option is used.
                EPause pause = EPause.Off;
                pauseItem = ComboBox_Pause.SelectedItem as CommonControlItem;
                if (pauseItem != null)
                {
                    // The selected item's Value is cast directly to EPause.
                    pause = (EPause)pauseItem.Value;
                }
                Result.Pause = pause;

                // Called after every field is assigned, so both calls see the final title,
                // description, URLs and pause state.
                BIdea.UpdateRepeat(Result);
                BIdea.UpdateBak(Result);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return Result;
        }
        #region 底部按钮
        /// <summary>
        /// 筛选按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void radioButton_TreeView_Checked(object sender, RoutedEventArgs e)
        {
            // Any filter change runs a search at once, without the timer delay.
            Search();
        }
        /// <summary>
        /// 关闭按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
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
        /// 保存按钮
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree's current selection replaces the constructor's list before saving.
                mSelectGroup = mITreeHelper.GetSelectGroupIndex();
                // With no group selected, a message is shown and no model is built.
                if (mSelectGroup == null || mSelectGroup.Count == 0)
                {
                    MessageDialog.Show(Editor.Domain.Config.EditorConfig.AddIdeaSelectGroupEmpty, Editor.Domain.Config.EditorConfig.OperateFail, System.Windows.MessageBoxButton.OK);
                    return;
                }

                MIdea Model = To(mDBKey);

                //校验是否通过
                if (ToValidation(Model) == true)
                {
                    // The completion callback closes the window through InvokeHelper.InvokeOnCheck
                    // at Normal priority; its results argument is not used.
                    AddCommand.AddIdea(mDBKey, mSelectGroup, Model, (results) =>
                    {
                        try
                        {
                            InvokeHelper.InvokeOnCheck(this, () => Close(), System.Windows.Threading.DispatcherPriority.Normal);
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    });

                    // The window is hidden right after the add is issued and stays open, hidden,
                    // until the callback closes it.
                    Hide();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 界面加载完成的时候
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AdGroupAdd_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts loading the tree with the initial parent list once the window is loaded.
                mITreeHelper.ToLoadAsyn(mDBKey, mSelectGroup);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #endregion
    }
}
