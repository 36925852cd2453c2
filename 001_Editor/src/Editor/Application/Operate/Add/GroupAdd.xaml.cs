/*
 * A popup window for adding a new group (MGroup) under one or more plans chosen in a tree of
 * accounts and plans. When the window loads, the tree fills asynchronously. A search box and four
 * status radio buttons turn the user's filters into a TreeViewSearchTask; typing is debounced by a
 * DispatcherTimer, and searches are held back while an IME composition is in progress. Saving
 * reads the tree's current plan selection, builds the model from the form and the two
 * advanced-setting models, and validates it. It then passes the model to AddCommand.AddGroup,
 * hides the window, and closes it from the completion callback on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using Pro.Common;
using Pro.ExControls.Windows;

using Editor.Domain.Common;
using Editor.Domain.CommEnum;
using Editor.Domain.EditorDB;
using Editor.Domain.Config;
using Editor.BLL.EditorDB;
using Editor.Domain.Error;

using Editor.Application.Command;
using Editor.Application.MainWindow;
using Editor.Application.Operate.Advanced;
using Editor.Domain;

namespace Editor.Application.Operate.Add
{
    public partial class GroupAdd : PopupWindow
    {
        #region 变量、属性定义

        /// <summary>
        /// Database key passed to every BGroup, AddCommand and tree call, and returned by the name
        /// and price text boxes through GetDBKey.
        /// </summary>
        private DBKey mKey;

        /// <summary>
        /// Starts as the caller's plan indexes, which are passed to the tree load; both save
        /// handlers overwrite it with the tree's current selection.
        /// </summary>
        private List<long> mParentPlanIndexs;

        /// <summary>
        /// Owns the select tree; it loads, searches and reports the selected plan indexes.
        /// </summary>
        private EditorSelectTreeHelper mHelper;

        /// <summary>
        /// One-shot debounce timer: TextChanged restarts it, and its Tick runs a single search and
        /// stops it.
        /// </summary>
        private DispatcherTimer mySearchTimer;

        /// <summary>
        /// Holds phrase and exact negative words; it is replaced only when the advanced dialog
        /// confirms, and CreateObject serializes it into the model.
        /// </summary>
        private AddNegativeWordModel mAddNegativeWordModel;

        /// <summary>
        /// Holds exact, phrase and broad price ratios; it is replaced only when the ratio dialog
        /// confirms, and CreateObject copies it into the model.
        /// </summary>
        private PriceRatioEditModel mRatioModel;

        #endregion

        #region 构造函数

        public GroupAdd(DBKey aKey, List<long> aParents)
        {
            #region

            // InitializeComponent must run first because Interface_Init wires handlers on the
            // named controls it creates; the two models are created before any dialog or save can
            // read them.
            InitializeComponent();
            mKey = aKey;
            mParentPlanIndexs = aParents;
            mAddNegativeWordModel = new AddNegativeWordModel();
            mRatioModel = new PriceRatioEditModel();
            Interface_Init();

            #endregion
        }

        #endregion

        #region 界面初始化

        /// <summary>
        /// 界面初始化
        /// </summary>
        private void Interface_Init()
        {
            #region

            try
            {
                #region 树操作对象

                // The tree is limited to Account and Plan nodes, so its selection yields plan
                // indexes to add the group under.
                mHelper = new EditorSelectTreeHelper(MySelectTree
                                , new EDataType[] { EDataType.Account, EDataType.Plan }
                    );

                #endregion

                #region 控件功能

                TextBox_Name.GetDBKey = () => { return mKey; };
                TextBox_Price.GetDBKey = () => { return mKey; };

                //逻辑状态
                radioButton_All.IsChecked = true;
                // The handlers are attached after the default check above, so setting it does not
                // fire a search before the tree has loaded.
                radioButton_All.Checked += RadioButton_Checked;
                radioButton_Empty.Checked += RadioButton_Checked;
                radioButton_Effective.Checked += RadioButton_Checked;
                radioButton_Pause.Checked += RadioButton_Checked;

                //保存
                Button_SaveContinue.Click += Button_SaveContinue_Click;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;

                //其他属性相关
                this.Loaded += GroupAdd_Loaded;
                // SelectedValuePath and DisplayMemberPath are set before ItemsSource, so the items
                // display by Text as soon as they bind.
                ComboBox_Pause.SelectedValuePath = "Value";
                ComboBox_Pause.DisplayMemberPath = "Text";
                // The value and display paths are set before binding, so each item shows its Text
                // and exposes Value, which CreateObject casts to an enum.
                ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                ComboBox_Pause.SelectedIndex = 0;

                ComboBox_AdPlatformOS.SelectedValuePath = "Value";
                ComboBox_AdPlatformOS.DisplayMemberPath = "Text";
                ComboBox_AdPlatformOS.ItemsSource = CommonDataSource.AdPlatformOSSource;
                // Index 6 preselects the seventh source entry; CreateObject falls back to
                // EAdPlatformOS.所有 only when nothing is selected.
                ComboBox_AdPlatformOS.SelectedIndex = 6;

                Button_NegativeWork.Content = "高级设置";
                Button_NegativeWork.Click += Button_NegativeWork_Click;

                Button_Ratio.Content = "高级设置";
                Button_Ratio.Click += Button_Price_Click;

                // Default bid text; CreateObject rounds whatever is entered to two decimals.
                TextBox_Price.Text = "1.25";

                #endregion

                #region 搜索

                // These three composition handlers keep mIsTextView up to date so TextChanged can
                // ignore text that is still being composed.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, mySearch_PreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, mySearch_PreviewTextInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, mySearch_PreviewTextInputUpdate);

                //同步中加载树，时间可控
                this.mySearchTimer = new DispatcherTimer();
                // The delay is read from configuration in milliseconds.
                this.mySearchTimer.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                this.mySearchTimer.Tick += MySearchTimer_Tick;
                this.textBox_Search.TextChanged += textBox_Search_TextChanged;

                #endregion
            }
            catch (Exception e)
            {
                // Errors are only logged, so the window still opens with whatever wiring completed
                // before the failure.
                LogHelper.Log.Print.Error(e);
            }

            #endregion
        }

        #endregion

        #region 搜索时文本框不加载

        /// <summary>
        /// True from the start of a text composition until its final input arrives or its
        /// composition text becomes empty.
        /// </summary>
        private bool mIsTextView = false;

        private void mySearch_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            mIsTextView = false;
        }

        private void mySearch_PreviewTextInputStart(object sender, TextCompositionEventArgs e)
        {
            mIsTextView = true;
        }

        private void mySearch_PreviewTextInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Empty composition text means the composition was cleared, so searching is
                // allowed again.
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    mIsTextView = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("TextInputUpdate", ex);
            }
        }

        private void MySearchTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                MySearch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes each restart produce exactly one search, even when
                // MySearch throws.
                mySearchTimer.Stop();
            }
        }

        #endregion

        #region 树搜索

        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Text changes made during composition start no timer; the committed input clears
                // the flag, and the next change searches.
                if (mIsTextView)
                {
                    return;
                }

                // Restarting pushes the search back. With a 300 ms delay and keystrokes at 0, 100
                // and 200 ms, only one search runs, at 500 ms.
                if (mySearchTimer.IsEnabled)
                {
                    mySearchTimer.Stop();
                }
                mySearchTimer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Builds a search task whose text entry is always set, possibly to an empty string after
        /// trimming. At most one status filter is added, taken from the checked radio button; "All"
        /// adds none.
        /// </summary>
        private void MySearch()
        {
            #region

            try
            {
                TreeViewSearchTask task = new TreeViewSearchTask();
                task.Key = mKey;

                string keyword = textBox_Search.Text.Trim();
                task.Search[TreeViewSearchType.Text] = keyword;

                if (radioButton_All.IsChecked == true)
                {
                }
                else if (radioButton_Empty.IsChecked == true)
                {
                    // "Empty" becomes an Exist filter on Keyword data with ExistStatus 0.
                    task.Search[TreeViewSearchType.Exist] = (new TreeViewSearchExist() { ExistStatus = 0, Type = EDataType.Keyword }) as object;
                }
                else if (radioButton_Effective.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.OnlineStatus] = (EOnlineStatus.Effective);
                }
                else if (radioButton_Pause.IsChecked == true)
                {
                    task.Search[TreeViewSearchType.Pause] = (EPause.Pause);
                }

                //加载、搜索不加载文本框
                bool IsFoucus = textBox_Search.IsFocused;

                // The search runs synchronously, so the box is disabled meanwhile. Its focus is
                // captured first and restored afterwards, because disabling takes focus away.
                textBox_Search.IsEnabled = false;
                mHelper.ToSearch(task);
                textBox_Search.IsEnabled = true;
                if (IsFoucus)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

            #endregion
        }        

        #endregion

        #region 检验

        /// <summary>
        /// 检验
        /// </summary>
        public bool ToValidation(MGroup aModel)
        {
            #region 检验

            try
            {
                // A null or empty result list means the model is valid. Otherwise only the first
                // message is shown, and any exception also counts as invalid.
                List<ValidResult> resultList = BGroup.ToValid(mKey, aModel, null, false);
                if (resultList != null && resultList.Count > 0)
                {
                    MessageDialog.Show(resultList[0].Message);
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
                return false;
            }

            #endregion
        }

        #endregion

        #region 创建

        /// <summary>
        /// 创建
        /// </summary>
        private MGroup CreateObject(DBKey aKey)
        {
            #region 添加

            // SetAddDefault fills the defaults first, then the form values overwrite them. If an
            // exception occurs, the model is returned partly filled and still goes on to
            // validation.
            MGroup model = new MGroup();

            try
            {
                BGroup.SetAddDefault(aKey, model);
                model.Name = TextBox_Name.GetTextTrim();
                double price = 0;
                price = MyConvert.ToDouble(TextBox_Price.GetTextTrim());
                // The price is rounded through a two-decimal string. For example, "1.256" becomes
                // 1.256, then "1.26", and finally 1.26.
                price = MyConvert.ToDouble(price.ToString("0.00"));
                model.Price = price;
                // A null or empty word list is stored as an empty string; otherwise the list is
                // stored as JSON.
                if (mAddNegativeWordModel.Negative == null || mAddNegativeWordModel.Negative.Count == 0)
                {
                    model.Negative = "";
                }
                else
                {
                    model.Negative = JsonHelper.SerializeObject(mAddNegativeWordModel.Negative);
                }
                if (mAddNegativeWordModel.ExactNegative == null || mAddNegativeWordModel.ExactNegative.Count == 0)
                {
                    model.ExactNegative = "";
                }
                else
                {
                    model.ExactNegative = JsonHelper.SerializeObject(mAddNegativeWordModel.ExactNegative);
                }
                CommonControlItem metaPause = null;
                EPause pause = EPause.Off;
                metaPause = ComboBox_Pause.SelectedItem as CommonControlItem;
                if (metaPause != null)
                {
                    // The selected item's Value is cast to EPause; with no selection, Off is kept.
                    pause = (EPause)metaPause.Value;
                }
                model.Pause = pause;
                CommonControlItem metaAdPlatformOS = null;
                EAdPlatformOS AdPlatformOS = EAdPlatformOS.所有;
                metaAdPlatformOS = ComboBox_AdPlatformOS.SelectedItem as CommonControlItem;
                if (metaAdPlatformOS != null)
                {
                    AdPlatformOS = (EAdPlatformOS)metaAdPlatformOS.Value;
                }
                model.AdPlatformOS = AdPlatformOS;
                model.PhraseRatio = mRatioModel.PhraseRatio;
                model.BroadRatio = mRatioModel.BroadRatio;
                model.ExactRatio = mRatioModel.ExactRatio;

                // These two calls run last, after every field has been set.
                BGroup.UpdateRepeat(model);
                BGroup.UpdateBak(model);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }

            return model;

            #endregion
        }

        #endregion

        #region 事件

        //简单层次逻辑
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // A status change searches at once, without going through the debounce timer.
            MySearch();
        }

        /// <summary>
        /// 取消
        /// </summary>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            #region 保存

            try
            {
                // The selection is read at save time, replacing the caller's list. An empty
                // selection stops the save before any model is built.
                mParentPlanIndexs = mHelper.GetSelectPlanIndex();
                if (mParentPlanIndexs == null || mParentPlanIndexs.Count == 0)
                {
                    MessageDialog.Show("请至少选择一个计划或者单元", "提示", MessageBoxButton.OK);
                    return;
                }

                MGroup model = CreateObject(mKey);
                if (ToValidation(model))
                {
                    // The callback may run off the UI thread, so Close is marshalled through
                    // InvokeOnCheck; the Uuids argument is ignored here.
                    AddCommand.AddGroup(mKey, mParentPlanIndexs, model, (Uuids) =>
                    {
                        try
                        {
                            //主线程
                            InvokeHelper.InvokeOnCheck(this, () =>
                            {
                                this.Close();
                            }, DispatcherPriority.Normal);
                        }
                        catch (Exception e1)
                        {
                            LogHelper.Log.Print.Error(e1);
                        }
                    }
                    );

                    // The window hides as soon as the add is issued, and the callback later closes
                    // it for good.
                    this.Hide();
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

            #endregion
        }

        /// <summary>
        /// 保存并继续
        /// </summary>
        private void Button_SaveContinue_Click(object sender, RoutedEventArgs e)
        {
            #region 保存并继续

            try
            {
                // This handler follows the same steps as Save; only the callback differs.
                mParentPlanIndexs = mHelper.GetSelectPlanIndex();
                if (mParentPlanIndexs == null || mParentPlanIndexs.Count == 0)
                {
                    MessageDialog.Show("请至少选择一个计划或者单元", "提示", MessageBoxButton.OK);
                    return;
                }

                MGroup model = CreateObject(mKey);
                if (ToValidation(model))
                {
                    AddCommand.AddGroup(mKey, mParentPlanIndexs, model, (Uuids) =>
                    {
                        try
                        {
                            //添加成功需要置为enable
                            if (Uuids != null)
                            {
                                // When the add returns ids, the keyword-add flow opens for the new
                                // groups before this window closes.
                                AddCommand.ShowKeywordAdd(mKey, Uuids, true);
                            }

                            //主线程
                            InvokeHelper.InvokeOnCheck(this, () =>
                            {
                                this.Close();
                            }, DispatcherPriority.Normal);
                        }
                        catch (Exception e1)
                        {
                            LogHelper.Log.Print.Error(e1);
                        }
                    }
                    );

                    this.Hide();
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

            #endregion
        }

        private void GroupAdd_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The tree load waits until the window has loaded, so the tree control is ready to
                // fill.
                mHelper.ToLoadAsyn(mKey, mParentPlanIndexs);
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }
        }

        /// <summary>
        /// 高级设置
        /// </summary>
        private void Button_NegativeWork_Click(object sender, RoutedEventArgs e)
        {
            #region 高级设置

            try
            {
                // The dialog gets the current model and is owned by the main window rather than by
                // this popup.
                AddNegativeWord wndAdd = new AddNegativeWord(mKey, mAddNegativeWordModel);
                wndAdd.Owner = System.Windows.Application.Current.MainWindow;
                wndAdd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wndAdd.ShowDialog();
                // On cancel, the previous model and button caption stay unchanged.
                if (!wndAdd.ReturnResult)
                {
                    return;
                }
                mAddNegativeWordModel = wndAdd.ReturnData;

                // The button caption shows counts. For example, 3 phrase words and 0 exact words
                // give "已添加[否定短语]3个，[否定精准]0个"; zero in both resets the default caption.
                int Part1 = 0;
                int Part2 = 0;
                if (mAddNegativeWordModel != null && mAddNegativeWordModel.Negative != null && mAddNegativeWordModel.Negative.Count > 0)
                {
                    Part1 = mAddNegativeWordModel.Negative.Count;
                }
                if (mAddNegativeWordModel != null && mAddNegativeWordModel.ExactNegative != null && mAddNegativeWordModel.ExactNegative.Count > 0)
                {
                    Part2 = mAddNegativeWordModel.ExactNegative.Count;
                }
                if (Part1 == 0 && Part2 == 0)
                {
                    Button_NegativeWork.Content = "高级设置";
                }
                else
                {
                    string Content = string.Format("已添加[否定短语]{0}个，[否定精准]{1}个", Part1, Part2);
                    Button_NegativeWork.Content = Content;
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

            #endregion
        }

        /// <summary>
        /// 价格比例
        /// </summary>
        private void Button_Price_Click(object sender, RoutedEventArgs e)
        {
            #region 价格比例

            try
            {
                // The constructor takes the ratios in the order exact, phrase, broad.
                PriceRatioEdit wndEdit = new PriceRatioEdit(mRatioModel.ExactRatio, mRatioModel.PhraseRatio, mRatioModel.BroadRatio);
                wndEdit.Owner = System.Windows.Application.Current.MainWindow;
                wndEdit.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                wndEdit.ShowDialog();
                if (!wndEdit.ReturnResult)
                {
                    // On cancel, mRatioModel keeps its earlier values.
                    return;
                }
                mRatioModel = wndEdit.ReturnData;

                // All three ratios at zero restore the default caption. Otherwise, for example,
                // exact 120, phrase 100 and broad 80 show as "[精准]120%，[短语]100%,[广泛]80%".
                if (mRatioModel.BroadRatio == 0 && mRatioModel.ExactRatio == 0 && mRatioModel.PhraseRatio == 0)
                {
                    Button_Ratio.Content = "高级设置";
                }
                else
                {
                    string Content = string.Format("[精准]{0}%，[短语]{1}%,[广泛]{2}%", mRatioModel.ExactRatio, mRatioModel.PhraseRatio, mRatioModel.BroadRatio);
                    Button_Ratio.Content = Content;
                }
            }
            catch (Exception exp)
            {
                LogHelper.Log.Print.Error(exp);
            }

            #endregion
        }

        #endregion
    }
}
