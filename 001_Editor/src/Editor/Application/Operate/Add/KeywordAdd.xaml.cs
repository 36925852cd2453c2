/*
 * A popup window for adding keywords: it collects keyword lines, a price, a visit URL, a match
 * type, a pause state and the target groups picked in a tree of account, plan and group nodes,
 * then passes them to Command.AddCommand.AddKeyword. The constructor stores the key, the parent
 * ids and the continue flag, and InitUI wires every control; the tree is loaded when the window's
 * Loaded event fires. Typing in the search box restarts a DispatcherTimer whose tick runs one
 * TextSearch, and IME composition events set TextSearchIsInputBlock so text changes during
 * composition do not restart it. On save, the lines are cleaned and deduplicated, turned into one
 * MKeyword template by ToValid, checked by ValidAdd and submitted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Editor.BLL.EditorDB;
using Editor.BLL.Validate;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.EditorDB;
using Editor.Domain.Error;
using ICSharpCode.AvalonEdit.Document;
using Pro.Common;
using Pro.ExControls.Windows;

namespace Editor.Application.Operate.Add
{
    /// <summary>
    /// KeywordAdd.xaml 的交互逻辑
    /// </summary>
    public partial class KeywordAdd : PopupWindow
    {
        /// <summary>
        /// Database key used for the tree load, the search task, the keyword defaults, validation
        /// and the add command; TextBox_VisitUrl also reads it through its GetDBKey delegate.
        /// </summary>
        DBKey _Key = null;

        /// <summary>
        /// Parent ids from the constructor, used only for the first tree load; each save overwrites
        /// this with the groups currently selected in the tree.
        /// </summary>
        List<long> _Uuids = null;

        /// <summary>
        /// Created in InitUI over MySelectTree and limited to the Account, Plan and Group data
        /// types.
        /// </summary>
        MainWindow.EditorSelectTreeHelper TreeHelper;

        /// <summary>
        /// Cleaned, distinct keyword lines; it is cleared at the start of each save so a failed or
        /// repeated save does not carry old words forward.
        /// </summary>
        List<string> Words = new List<string>();

        /// <summary>
        /// Decides only whether Button_SaveContinue is shown.
        /// </summary>
        bool _AddContinue = false;

        /// <summary>
        /// Debounce timer for the search box; it is restarted on each accepted text change and
        /// stopped after its first tick.
        /// </summary>
        DispatcherTimer TextSearchTime;

        /// <summary>
        /// True while an IME composition is in progress, so TextChanged ignores the partial text
        /// being composed.
        /// </summary>
        bool TextSearchIsInputBlock = false;

        public KeywordAdd(DBKey aKey, List<long> aParents, bool aContinue = false)
        {
            // InitializeComponent must run first because InitUI reads the named controls it
            // creates.
            InitializeComponent();
            _Key = aKey;
            _Uuids = aParents;
            _AddContinue = aContinue;
            InitUI();
        }

        /// <summary>
        /// All wiring sits in one try block, so an exception stops the remaining steps and is only
        /// logged; the window then opens with part of its handlers missing.
        /// </summary>
        protected void InitUI()
        {
            try
            {
                if (_AddContinue == true)
                {
                    Button_SaveContinue.Visibility = Visibility.Visible;
                }
                else
                {
                    Button_SaveContinue.Visibility = Visibility.Collapsed;
                }
                // Delegates are given instead of values, so the URL box reads _Key and the owner
                // window at the moment it needs them.
                TextBox_VisitUrl.GetDBKey = () =>
                {
                    return _Key;
                };
                TextBox_VisitUrl.GetOwner = () =>
                {
                    return this;
                };
                TreeHelper = new MainWindow.EditorSelectTreeHelper(MySelectTree, EDataType.Account, EDataType.Plan, EDataType.Group);
                //
                radioButton_All.IsChecked = true;
                // IsChecked was set just above, before these handlers are attached, so the initial
                // selection does not start a search while the window is still being built.
                radioButton_All.Checked += radioButton_All_Checked;
                radioButton_Empty.Checked += radioButton_Empty_Checked;
                radioButton_Effective.Checked += radioButton_Effective_Checked;
                radioButton_Pause.Checked += radioButton_Pause_Checked;
                //
                Button_SaveContinue.Click += Button_SaveContinue_Click;
                Button_Save.Click += Button_Save_Click;
                Button_Cancel.Click += Button_Cancel_Click;
                // The tree load waits for Loaded and uses the parent ids passed to the
                // constructor; a failure is logged and the tree stays empty.
                this.Loaded += (o, s) =>
                {
                    try
                    {
                        TreeHelper.ToLoadAsyn(_Key, _Uuids);
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };
                //
                ComboBox_Pause.SelectedValuePath = "Value";
                ComboBox_Pause.DisplayMemberPath = "Text";
                // SelectedIndex 0 picks the first entry; ToValid later reads SelectedItem as a
                // CommonControlItem and casts its Value to EPause.
                ComboBox_Pause.ItemsSource = CommonDataSource.PauseSource;
                ComboBox_Pause.SelectedIndex = 0;

                ComboBox_MatchType.SelectedValuePath = "Value";
                ComboBox_MatchType.DisplayMemberPath = "Text";
                ComboBox_MatchType.ItemsSource = CommonDataSource.MatchTypeSource;
                ComboBox_MatchType.SelectedIndex = 0;

                CheckBox_IsGroupPrice.Checked += CheckBox_IsGroupPrice_Checked;
                CheckBox_IsGroupPrice.Unchecked += CheckBox_IsGroupPrice_Unchecked;
                // Set after the handlers are attached, so CheckBox_IsGroupPrice_Checked runs now:
                // the price box starts disabled with its placeholder text, and ToValid saves a
                // price of 0.
                CheckBox_IsGroupPrice.IsChecked = true;

                // Three IME hooks work together: input start sets the block flag, an update with
                // empty composition text clears it, and committed text input clears it as well.
                TextCompositionManager.AddPreviewTextInputHandler(textBox_Search, OnTextSearchPreviewTextInput);
                TextCompositionManager.AddPreviewTextInputStartHandler(textBox_Search, OnTextSearchPreviewInputStart);
                TextCompositionManager.AddPreviewTextInputUpdateHandler(textBox_Search, OnTextSearchPreviewInputUpdate);
                TextSearchTime = new DispatcherTimer();
                // The delay is read from EditorConfig.TextSearchDelay and taken as milliseconds.
                TextSearchTime.Interval = new TimeSpan(0, 0, 0, 0, EditorConfig.TextSearchDelay);
                TextSearchTime.Tick += TextSearchTime_Tick;
                textBox_Search.TextChanged += textBox_Search_TextChanged;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Committed text ends any composition; PreviewTextInput runs before the text is inserted,
        /// so the TextChanged that follows is no longer blocked.
        /// </summary>
        private void OnTextSearchPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextSearchIsInputBlock = false;
        }

        /// <summary>
        /// A composition has started, so TextChanged events fired by the partial text are skipped
        /// until it ends.
        /// </summary>
        private void OnTextSearchPreviewInputStart(object sender, TextCompositionEventArgs e)
        {
            //「跟随系统」输入法，正常情况下，该值应该设置为true
            TextSearchIsInputBlock = true;
        }

        /// <summary>
        /// A composition that is cancelled or emptied reports CompositionText of length 0; only
        /// then is the flag cleared. Exceptions here are logged and the flag keeps its old value.
        /// </summary>
        private void OnTextSearchPreviewInputUpdate(object sender, TextCompositionEventArgs e)
        {
            try
            {
                //如果结束拼音，则设置为false，这会使得TextChange可以正常执行
                if (e.TextComposition.CompositionText.Length == 0)
                {
                    TextSearchIsInputBlock = false;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("Mac系统bug", ex);
            }
        }

        /// <summary>
        /// The finally block stops the timer whether or not the search throws, so each pause in
        /// typing produces exactly one search.
        /// </summary>
        private void TextSearchTime_Tick(object sender, EventArgs e)
        {
            try
            {
                TextSearch();
                return;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
            finally
            {
                TextSearchTime.Stop();
            }
        }

        /// <summary>
        /// Stop then Start resets the interval. With a 300 ms delay and keystrokes 100 ms apart, no
        /// tick fires while typing, and one search runs 300 ms after the last key.
        /// </summary>
        private void textBox_Search_TextChanged(object sender, TextChangedEventArgs e)
        {
            try
            {
                // Text changed during an IME composition is ignored, so the tree is not searched
                // with half-composed input.
                if (TextSearchIsInputBlock == true)
                {
                    return;
                }
                var aText = textBox_Search.Text;
                if (TextSearchTime.IsEnabled == true)
                {
                    TextSearchTime.Stop();
                }
                TextSearchTime.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
        }

        /// <summary>
        /// 搜索
        /// </summary>
        protected void TextSearch()
        {
            try
            {
                var mTask = new TreeViewSearchTask();
                mTask.Key = _Key;
                var mSearchText = textBox_Search.Text.Trim();
                mTask.Search[TreeViewSearchType.Text] = mSearchText;
                //
                var mStatus = radioButton_All.IsChecked;
                // The radio buttons are checked in order: All adds no filter, Empty filters groups
                // with no keywords, Effective filters on the Accept status and Pause filters on
                // EPause.Pause. Only the first checked one applies.
                if (mStatus == true)
                {

                }
                else
                {
                    mStatus = radioButton_Empty.IsChecked;
                    if (mStatus == true)
                    {
                        mTask.Search[TreeViewSearchType.Exist] = new TreeViewSearchExist()
                        {
                            Type = EDataType.Keyword,
                            ExistStatus = 0
                        };
                    }
                    else
                    {
                        mStatus = radioButton_Effective.IsChecked;
                        if (mStatus == true)
                        {
                            mTask.Search[TreeViewSearchType.OnlineStatus] = EOnlineStatus.Effective;
                        }
                        else
                        {
                            mStatus = radioButton_Pause.IsChecked;
                            if (mStatus == true)
                            {
                                mTask.Search[TreeViewSearchType.Pause] = EPause.Pause;
                            }
                        }
                    }
                }
                //设置树禁用状态，那么焦点会丢失，在完成加载后，需要重新设置
                var aForceOnFocus = textBox_Search.IsFocused;
                //提交查找
                textBox_Search.IsEnabled = false;
                TreeHelper.ToSearch(mTask);
                textBox_Search.IsEnabled = true;
                // Focus is restored only if the box had it before, so a search started by a radio
                // button does not pull focus into the search box.
                if (aForceOnFocus == true)
                {
                    textBox_Search.Focus();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return;
            }
        }

        /// <summary>
        /// Builds one template keyword that is shared by every word; it carries no word itself.
        /// SetAddDefault fills the defaults first and the form values then overwrite them. On an
        /// exception the partly filled object is still returned after logging.
        /// </summary>
        private MKeyword ToValid(DBKey key)
        {
            MKeyword mKeyword = new MKeyword();
            try
            {
                BKeyword.SetAddDefault(key, mKeyword);
                //price
                double dPrice = 0;
                // When the keyword follows its group's price, 0 is stored and the text in the
                // price box is not read.
                if (CheckBox_IsGroupPrice.IsChecked == true)
                {
                    //跟随组不保存关键词价格值
                    dPrice = 0;
                }
                else
                {
                    // The parsed value is rounded to two decimals by formatting with "0.##" and
                    // parsing again; for example "1.236" becomes 1.24 and "5" stays 5.
                    dPrice = MyConvert.ToDouble(TextBox_Price.GetTextTrim());
                    dPrice = MyConvert.ToDouble(dPrice.ToString("0.##"));
                }
                mKeyword.Price = dPrice;
                //url
                var aUrl = TextBox_VisitUrl.GetTextTrim();
                // Adds a scheme when the text has none.
                SetKeywordUrl(ref aUrl);
                mKeyword.VisitUrl = aUrl;
                //match type
                var aMatchType = EMatchType.Exact;
                // If the selection is not a CommonControlItem, or nothing is selected, the match
                // type stays Exact.
                var aType = ComboBox_MatchType.SelectedItem as CommonControlItem;
                if (aType != null)
                {
                    aMatchType = (EMatchType)aType.Value;
                }
                mKeyword.MatchType = aMatchType;
                //pause
                var aPause = default(EPause);
                // With no usable selection the pause state stays at default(EPause).
                var aPauseType = ComboBox_Pause.SelectedItem as CommonControlItem;
                if (aPauseType != null)
                {
                    aPause = (EPause)aPauseType.Value;
                }
                mKeyword.Pause = aPause;
                //check
                BKeyword.UpdateRepeat(mKeyword);
                BKeyword.UpdateBak(mKeyword);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            return mKeyword;
        }

        private void SetKeywordUrl(ref string url)
        {
            try
            {
                if (string.IsNullOrEmpty(url) == false)
                {
                    if (url.StartsWith("http://") == false && url.StartsWith("https://") == false)
                    {
                        url = "http://" + url;
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Returns false after showing one message: either the first template rule that fails or
        /// the first word KeywordWordValidate rejects, named in the message. Words after a failing
        /// one are not checked, and an exception also gives false.
        /// </summary>
        private bool ValidAdd(List<string> aWords, MKeyword aKeyword)
        {
            try
            {
                // The template carries no word (each word is checked below), so the rules on the
                // word, "RealTyKeyword:IsEmpty" and "RealTyKeyword:IsExist", are excluded.
                // Only the first failure message is shown.
                var mVaildList = BKeyword.ToValid(_Key, aKeyword, new List<string>() { "RealTyKeyword:IsEmpty", "RealTyKeyword:IsExist" }, false);
                if (mVaildList != null && mVaildList.Count > 0)
                {
                    MessageDialog.Show(mVaildList[0].Message);
                    return false;
                }
                //check word
                foreach (var mWord in aWords)
                {
                    var mWordValid = KeywordWordValidate.Validate(mWord);
                    if (mWordValid.IsError == true)
                    {
                        MessageDialog.Show(string.Format("关键词“{0}”校验未通过！错误原因：{1}", mWord, mWordValid.Message));
                        return false;
                    }
                }
                //
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Each filter change calls TextSearch at once, skipping the debounce timer.
        /// </summary>
        private void radioButton_All_Checked(object sender, RoutedEventArgs e)
        {
            TextSearch();
        }

        private void radioButton_Effective_Checked(object sender, RoutedEventArgs e)
        {
            TextSearch();
        }

        private void radioButton_Empty_Checked(object sender, RoutedEventArgs e)
        {
            TextSearch();
        }

        private void radioButton_Pause_Checked(object sender, RoutedEventArgs e)
        {
            TextSearch();
        }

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
        /// Reads the selected groups, builds the distinct word list and the template, validates
        /// both, then submits them. The callback closes the window on its dispatcher through
        /// InvokeHelper.InvokeOnCheck, and the window is also closed straight after AddKeyword
        /// returns.
        /// </summary>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Uuids = TreeHelper.GetSelectGroupIndex();
                if (_Uuids == null || _Uuids.Count == 0)
                {
                    MessageDialog.Show("请先选择添加目录！", "提示：", MessageBoxButton.OK);
                    return;
                }
                //infomation
                Words.Clear();
                // Maps each cleaned line to the 1-based number of its first line; later copies are
                // skipped. For lines "a", "b", "a" the keys are a→1 and b→2, and Words gets a and
                // b. Matching is exact, so "a " and "a" are kept as two words.
                var mCacheWord = new ConcurrentDictionary<string, int>();
                var mLines = TextBox_Word.TextArea.Document.Lines;
                // Tabs and CR/LF are stripped; spaces, digits and other characters stay. For
                // example "手机 3g\t12" becomes "手机 3g12".
                var mPattern = @"(\t|\r|\n)";
                mCacheWord.Clear();
                for (int i = 0; i < mLines.Count; i++)
                {
                    var aLine = mLines[i];
                    // AvalonEdit line offsets and lengths leave out the line delimiter, so this is
                    // the text of a single line.
                    var aText = TextBox_Word.Document.GetText(aLine.Offset, aLine.Length);
                    aText = System.Text.RegularExpressions.Regex.Replace(aText, mPattern, "");
                    // Empty lines, and lines holding only tabs, are skipped.
                    if (string.IsNullOrEmpty(aText) == false)
                    {
                        var aNum = 0;
                        if (mCacheWord.TryGetValue(aText, out aNum) == false)
                        {
                            mCacheWord[aText] = i + 1;
                        }
                        else
                        {

                        }
                    }
                }
                if (mCacheWord.Count > 0)
                {
                    // Words is filled from the keys, and ConcurrentDictionary does not tie the
                    // order of its keys to the order they were added.
                    foreach (var mItem in mCacheWord.Keys)
                    {
                        Words.Add(mItem);
                    }
                }
                // Reached when every line was empty or held only tabs.
                if (Words == null || Words.Count == 0)
                {
                    MessageDialog.Show("关键词不能为空！", "提示：", MessageBoxButton.OK);
                    return;
                }
                // One MKeyword template is built and applied to all words.
                var aKeyword = this.ToValid(_Key);
                if (ValidAdd(Words, aKeyword) == true)
                {
                    Command.AddCommand.AddKeyword(_Key, _Uuids, Words, aKeyword, new Action<List<long>>((parentuuids) =>
                    {
                        try
                        {
                            InvokeHelper.InvokeOnCheck(this, () =>
                            {
                                this.Close();
                            });
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    }));
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The same steps as Button_Save_Click, except the window is hidden after submission rather
        /// than closed. When the callback gets non-null parent ids it opens a new add window for
        /// those parents through ShowKeywordAdd, then closes this one on its dispatcher.
        /// </summary>
        private void Button_SaveContinue_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _Uuids = TreeHelper.GetSelectGroupIndex();
                if (_Uuids == null || _Uuids.Count == 0)
                {
                    MessageDialog.Show("请先选择添加目录！", "提示：", MessageBoxButton.OK);
                    return;
                }
                //infomation
                Words.Clear();
                var mCacheWord = new ConcurrentDictionary<string, int>();
                var mLines = TextBox_Word.TextArea.Document.Lines;
                // The same tab and newline stripping as in Button_Save_Click. Both copies
                // must be changed together or the two buttons will accept different words.
                var mPattern = @"(\t|\r|\n)";
                mCacheWord.Clear();
                for (int i = 0; i < mLines.Count; i++)
                {
                    var aLine = mLines[i];
                    var aText = TextBox_Word.Document.GetText(aLine.Offset, aLine.Length);
                    aText = System.Text.RegularExpressions.Regex.Replace(aText, mPattern, "");
                    if (string.IsNullOrEmpty(aText) == false)
                    {
                        var aNum = 0;
                        if (mCacheWord.TryGetValue(aText, out aNum) == false)
                        {
                            mCacheWord[aText] = i + 1;
                        }
                        else
                        {

                        }
                    }
                }
                if (mCacheWord.Count > 0)
                {
                    foreach (var mItem in mCacheWord.Keys)
                    {
                        Words.Add(mItem);
                    }
                }
                if (Words == null || Words.Count == 0)
                {
                    MessageDialog.Show("关键词不能为空！", "提示：", MessageBoxButton.OK);
                    return;
                }
                var aKeyword = this.ToValid(_Key);
                if (ValidAdd(Words, aKeyword) == true)
                {
                    Command.AddCommand.AddKeyword(_Key, _Uuids, Words, aKeyword, new Action<List<long>>((parentuuids) =>
                    {
                        try
                        {
                            if (parentuuids != null)
                            {
                                //继续添加
                                Command.AddCommand.ShowKeywordAdd(_Key, parentuuids);
                            }
                            InvokeHelper.InvokeOnCheck(this, () =>
                            {
                                this.Close();
                            });
                        }
                        catch (Exception ex)
                        {
                            LogHelper.Log.Print.Error(ex);
                        }
                    }));
                    this.Hide();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The box is disabled and shows a placeholder; ToValid ignores its text while the box is
        /// checked.
        /// </summary>
        private void CheckBox_IsGroupPrice_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_Price.IsEnabled = false;
                TextBox_Price.Text = "跟随组";
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// The placeholder is cleared and the box is enabled and focused so a price can be typed
        /// right away.
        /// </summary>
        private void CheckBox_IsGroupPrice_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_Price.IsEnabled = true;
                TextBox_Price.Text = "";
                TextBox_Price.Focus();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
