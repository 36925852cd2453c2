/*
 * Lets the user edit two lists of negative keywords, plain and exact, one word per line, and hands
 * them back as ids. The constructor stores the key and the incoming model, then wires the
 * handlers; once the window loads, each editor is filled by turning the model's ids into words
 * through NegativeWordFactory. Each text change rebuilds a word-to-line dictionary for its editor,
 * which also drives that editor's count label. On confirm, ToValidation checks both dictionaries
 * and shows the first problem through a WhereDisplay overload; if all checks pass, each word is
 * turned back into an id, ReturnData and ReturnResult are set and the window closes.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Document;
using System.Text.RegularExpressions;
using System;
using System.Windows.Controls;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Error;
using Pro.ExControls.Controls;
using Pro.ExControls.Windows;


namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// AddNegativeWord.xaml 的交互逻辑
    /// </summary>
    public partial class AddNegativeWord : PopupWindow
    {
        #region 属性

        /// <summary>
        /// 带回关键词
        /// </summary>
        public AddNegativeWordModel ReturnData;

        /// <summary>
        /// 是否带回数据
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        /// Upper limit on distinct words per list, checked in ToValidation; it matches the "/200"
        /// shown by both count labels.
        /// </summary>
        private int _Count = 200;
        /// <summary>
        /// 精确否定关键词及其所在行
        /// </summary>
        private ConcurrentDictionary<string, int> _ExactKeys = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Passed to every NegativeWordFactory call, both when turning the model's ids into text
        /// and when turning edited words back into ids.
        /// </summary>
        private DBKey _Key;

        /// <summary>
        /// Distinct plain negative words, each mapped to the 1-based editor line where it first
        /// appears; rebuilt on every text change and read by ToValidation and btnSure_Click.
        /// </summary>
        private ConcurrentDictionary<string, int> _Keys = new ConcurrentDictionary<string, int>();
        private AddNegativeWordModel model;

        #endregion

        #region 方法

        /// <summary>
        /// Initializes a new instance of the <see cref="AddNegativeWord" /> class.
        /// </summary>
        /// <param name="aKey">a key.</param>
        /// <param name="aNegativeWord">a key word.</param>
        public AddNegativeWord(DBKey aKey,AddNegativeWordModel aNegativeWord)
        {
            model = new AddNegativeWordModel();
            InitializeComponent();
            _Key = aKey;
            model = aNegativeWord;
            // Despite its name this is a plain call, made after InitializeComponent so the named
            // controls exist when the handlers are attached.
            Window_Loaded(aNegativeWord);
        }

        #endregion

        #region 事件

        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender">a sender.</param>
        /// <param name="e">a e.</param>
        private void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 窗口初始化.
        /// </summary>
        /// <param name="aModel">a model.</param>
        private void Window_Loaded(AddNegativeWordModel aModel)
        {
            // Attaches the handlers and hides the error boxes; the editors are filled later, from
            // the Loaded handler registered below, so the text-changed handlers are already
            // attached when that text arrives.
            InvokeHelper.Invoke(this, delegate
            {
                this.btnCancle.Click += this.btnCancle_Click;
                this.btnSure.Click += this.btnSure_Click;
                this.TextEditor_Negative.TextChanged += this.TextEditor_KeyWord_TextChanged;
                this.TextEditor_ExactNegative.TextChanged += this.TextEditor_ExactKeyWord_TextChanged;
                this.TextBox_NegativeError.Visibility = Visibility.Collapsed;
                this.TextBox_ExactNegativeError.Visibility = Visibility.Collapsed;

                this.Record_Negative.RecordCountTextStr = "/200";
                this.Record_ExactNegative.RecordCountTextStr = "/200";
                // Reads the model field, which the constructor set to the same object passed in; a
                // null model leaves both editors empty. Each id becomes one line, so three ids
                // give three lines plus a trailing line break, whose empty last line the
                // text-changed handlers skip.
                this.Loaded += delegate
                {
                    try
                    {
                        if (model != null)
                        {
                            if (model.Negative.Count > 0)
                            {
                                var _Negativesb = new StringBuilder();
                                foreach (var _it in model.Negative)
                                {
                                    _Negativesb.AppendLine(NegativeWordFactory.GetNegativeWord(this._Key, _it));
                                }
                                InvokeHelper.Invoke(this, delegate
                                {
                                    this.TextEditor_Negative.Text = _Negativesb.ToString();
                                }, DispatcherPriority.Normal);

                            }
                            if (model.ExactNegative.Count > 0)
                            {
                                var _ExactNegativesb = new StringBuilder();
                                foreach (var _it in model.ExactNegative)
                                {
                                    _ExactNegativesb.AppendLine(NegativeWordFactory.GetNegativeWord(this._Key, _it));
                                }
                                InvokeHelper.Invoke(this, delegate
                                {
                                    this.TextEditor_ExactNegative.Text = _ExactNegativesb.ToString();
                                }, DispatcherPriority.Normal);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        LogHelper.Log.Print.Error(ex);
                    }
                };
            },DispatcherPriority.Normal);
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender">a sender.</param>
        /// <param name="e">a e.</param>
        private void btnSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both boxes are cleared first because the two-line-number WhereDisplay overload
                // appends to the box text instead of replacing it.
                TextBox_NegativeError.Text = "";
                TextBox_ExactNegativeError.Text = "";
                // On the first failed check the dialog stays open and ReturnResult keeps its value
                // of false.
                if (!this.ToValidation())
                {
                    return;
                }

                // Assigned only here, on a successful confirm; if the dialog is closed through
                // Cancel, ReturnData is never set and ReturnResult stays false.
                this.ReturnData = new AddNegativeWordModel();
                ReturnData.Negative = new List<long>();
                ReturnData.ExactNegative = new List<long>();
                // The id order follows the dictionary's enumeration, which is not guaranteed to
                // match line order; empty keys are skipped, though the text-changed handlers never
                // add them.
                foreach (var k in this._Keys.Keys)
                {
                    if (!string.IsNullOrEmpty(k))
                    {
                        var uuid = NegativeWordFactory.GetNegativeUUID(this._Key, k);
                        ReturnData.Negative.Add(uuid);
                    }
                }
                foreach (var k in this._ExactKeys.Keys)
                {
                    if (!string.IsNullOrEmpty(k))
                    {
                        var uuid = NegativeWordFactory.GetNegativeUUID(this._Key, k);
                        ReturnData.ExactNegative.Add(uuid);
                    }
                }
                // Set only after both id lists are filled, so a true ReturnResult goes with a
                // complete ReturnData.
                this.ReturnResult = true;
                this.Close();
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Txts the editor key word_ text changed.
        /// </summary>
        /// <param name="sender">a sender.</param>
        /// <param name="e">a e.</param>
        private void TextEditor_ExactKeyWord_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Changes raised before the window is loaded are ignored, so the dictionary
                // reflects only text seen once IsLoaded is true.
                if (!IsLoaded)
                {
                    return;
                }
                IList<DocumentLine> _Documentines = TextEditor_ExactNegative.TextArea.Document.Lines;
                // Strips a leading number followed by either an ideographic comma or an ASCII
                // comma, so "12、shoes" and "3,boots" become "shoes" and "boots"; a line that is
                // only "7、" becomes empty and is dropped.
                string txt = @"^\d+、|^\d+,";
                // Rebuilt from scratch on each change rather than updated, so deleted or edited
                // lines disappear from the dictionary.
                _ExactKeys.Clear();
                for (int i = 0; i < _Documentines.Count; i++)
                {
                    var _it = _Documentines[i];
                    // DocumentLine.Length excludes the line delimiter, so the text carries no
                    // trailing line break.
                    var _text = TextEditor_ExactNegative.Document.GetText(_it.Offset, _it.Length);

                    _text = Regex.Replace(_text, txt, "");
                    if (!string.IsNullOrEmpty(_text))
                    {
                        int _Index = 0;
                        // Keeps the first line number for a repeated word: lines "a", "b", "a"
                        // give {a: 1, b: 2} and a count of 2.
                        if (!_ExactKeys.TryGetValue(_text, out _Index))
                        {
                            _ExactKeys[_text] = i + 1;
                        }
                    }
                }
                // Shows the number of distinct non-empty words, not the number of lines in the
                // editor.
                Record_ExactNegative.SelectedCountTextStr = _ExactKeys.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Txts the editor key word_ text changed.
        /// </summary>
        /// <param name="sender">a sender.</param>
        /// <param name="e">a e.</param>
        private void TextEditor_KeyWord_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!IsLoaded)
                {
                    return;
                }
                // Same steps as the exact-word handler, applied to the plain editor and stored in
                // _Keys.
                IList<DocumentLine> _Documentines = TextEditor_Negative.TextArea.Document.Lines;
                string txt = @"^\d+、|^\d+,";
                _Keys.Clear();
                for (int i = 0; i < _Documentines.Count; i++)
                {
                    var _it = _Documentines[i];
                    var _text= TextEditor_Negative.Document.GetText(_it.Offset, _it.Length);

                    _text = Regex.Replace(_text, txt, "");
                    if (!string.IsNullOrEmpty(_text))
                    {
                          int _Index = 0;
                        if (!_Keys.TryGetValue(_text, out _Index))
                        {
                            _Keys[_text] = i + 1;
                        }

                    }
                }
                Record_Negative.SelectedCountTextStr = _Keys.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 函数

        /// <summary>
        /// To validation.
        /// </summary>
        /// <returns>System.Boolean.</returns>
        public bool ToValidation()
        {
            try
            {

                // Checks run in a fixed order and stop at the first failure: list sizes, then each
                // plain word's length and overlap with the exact list, then each exact word's
                // length. With 201 distinct plain words only the size error is shown.
                if (this._Keys.Count > this._Count)
                {
                    WhereDisplay(new List<ValidResult> { ErrorManager.GetValidationResult(901441) }, this.TextBox_NegativeError);
                    return false;
                }
                if (this._ExactKeys.Count > this._Count)
                {
                    WhereDisplay(new List<ValidResult> { ErrorManager.GetValidationResult(901442) }, this.TextBox_ExactNegativeError);
                    return false;
                }
                foreach (var _Keyword in _Keys.Keys)
                {
                    // Length is counted in bytes of Encoding.Default rather than in characters, so
                    // how many characters fit depends on that encoding.
                    if (System.Text.Encoding.Default.GetByteCount(_Keyword) > 40)
                    {
                        WhereDisplay(new List<ValidResult> { ErrorManager.GetValidationResult(901443) }, _Keys[_Keyword], this.TextBox_NegativeError);
                        return false;
                    }
                    int _Index = -1;
                    // A word present in both lists is rejected; the message is prefixed with its
                    // plain line and its exact line, for example "4, 9: ".
                    if (this._ExactKeys.TryGetValue(_Keyword, out _Index))
                    {
                        WhereDisplay(new List<ValidResult> { ErrorManager.GetValidationResult(901259) }, _Keys[_Keyword], _Index, this.TextBox_NegativeError);
                        return false;
                    }
                }
                foreach (var _Keyword in _ExactKeys.Keys)
                {
                    if (System.Text.Encoding.Default.GetByteCount(_Keyword) > 40)
                    {
                        WhereDisplay(new List<ValidResult> { ErrorManager.GetValidationResult(901444) }, _ExactKeys[_Keyword], this.TextBox_ExactNegativeError);
                        return false;
                    }

                }
                return true;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Wheres the display.
        /// </summary>
        /// <param name="ErrorsList">a errors list.</param>
        /// <param name="displayLable">the error text box.</param>
        /// <returns>System.Boolean.</returns>
        private bool WhereDisplay(List<ValidResult> ErrorsList, TextBox displayLable)
        {
            try
            {
                // Returns false when an error was shown and true for an empty list; the callers
                // here ignore the result.
                if (ErrorsList.Count() > 0)
                {

                    InvokeHelper.Invoke(this, delegate
                    {
                        if (displayLable.Visibility != Visibility.Visible)
                        {
                            displayLable.Visibility = Visibility.Visible;
                        }
                        // Only the first error in the list is written, replacing any text already
                        // in the box.
                        foreach (var _Error in ErrorsList)
                        {
                            displayLable.Text = _Error.Message;
                            return;
                        }
                    }, DispatcherPriority.Normal);

                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Wheres the display.
        /// </summary>
        /// <param name="ErrorsList">a errors list.</param>
        /// <param name="rowIndex">the row index.</param>
        /// <param name="displayLable">the error text box.</param>
        /// <returns>System.Boolean.</returns>
        private bool WhereDisplay(List<ValidResult> ErrorsList, int rowIndex, TextBox displayLable)
        {
            try
            {
                if (ErrorsList.Count() > 0)
                {

                    InvokeHelper.Invoke(this, delegate
                    {
                        if (displayLable.Visibility != Visibility.Visible)
                        {
                            displayLable.Visibility = Visibility.Visible;
                        }
                        foreach (var _Error in ErrorsList)
                        {
                            string _Prefix = string.Format("{0}: ", rowIndex);
                            _Prefix = string.Format(_Prefix, rowIndex);
                            displayLable.Text = _Prefix + _Error.Message;
                            return;
                        }
                    }, DispatcherPriority.Normal);

                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Wheres the display.
        /// </summary>
        /// <param name="ErrorsList">a errors list.</param>
        /// <param name="leftIndex">the row index in the first list.</param>
        /// <param name="rightIndex">the row index in the second list.</param>
        /// <param name="displayLable">the error text box.</param>
        /// <returns>System.Boolean.</returns>
        private bool WhereDisplay(List<ValidResult> ErrorsList, int leftIndex, int rightIndex, TextBox displayLable)
        {
            try
            {
                if (ErrorsList.Count() > 0)
                {

                    InvokeHelper.Invoke(this, delegate
                    {
                        if (displayLable.Visibility != Visibility.Visible)
                        {
                            displayLable.Visibility = Visibility.Visible;
                        }
                        // Unlike the other overloads, every error is written, each on its own
                        // line, appended to the text already in the box.
                        foreach (var _Error in ErrorsList)
                        {
                            string _Line = string.Format("{0}, {1}: ", leftIndex, rightIndex) + _Error.Message;
                            _Line += Environment.NewLine;
                            displayLable.Text = displayLable.Text + _Line;
                        }
                    }, DispatcherPriority.Normal);

                    return false;
                }
                return true;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }

        #endregion

    }
}
