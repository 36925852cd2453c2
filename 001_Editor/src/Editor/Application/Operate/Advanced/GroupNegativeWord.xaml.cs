/*
 * Lets the user edit the negative words shared by a set of selected items, in two lists: plain and
 * exact. The constructor starts a background worker. It loads the shared word ids through
 * BGroup.GetSameNegativeWord, turns each id into its word and fills the two text editors, while
 * the inputs stay disabled until the worker completes. Every text change rebuilds a dictionary per
 * list that maps each cleaned line to its first 1-based line number. Confirming validates those
 * dictionaries, then fills ReturnData with either full replacement id lists or add/delete
 * differences against the loaded ids. It sets ReturnResult and closes, and the caller reads both
 * fields after the window closes.
 */
using Editor.BLL.EditorDB;
using Editor.BLL.Factory;
using Editor.Domain.Common;
using Editor.Domain.Error;
using Pro.ExControls.Windows;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// GroupNegativeWord.xaml 的交互逻辑
    /// </summary>
    public partial class GroupNegativeWord : PopupWindow
    {
        /// <summary>
        /// 返回的数据，分组之后的数据
        /// </summary>
        public NegativeWordModel ReturnData;
        /// <summary>
        /// 是否需要返回数据
        /// </summary>
        public bool ReturnResult;

 

        /// <summary>
        /// Shared plain-negative ids loaded by the worker, passed by ref so the called method may
        /// replace the list. In Add mode they are the baseline that the edited words are compared
        /// against.
        /// </summary>
        private List<long> _CommonNegative = new List<long>();
        private List<long> _CommonExactNegative = new List<long>();
        /// <summary>
        /// Upper limit on distinct non-empty lines per list, checked in ToValidation; 200 distinct
        /// lines pass and 201 fail.
        /// </summary>
        private int maxicount = 200;
        BackgroundWorker workerSearch = new BackgroundWorker();
        /// <summary>
        /// Exact-list content keyed by the cleaned line text, with the 1-based line number of its
        /// first occurrence as the value. It is cleared and rebuilt on every change to that editor,
        /// and the line numbers are used in validation messages.
        /// </summary>
        private ConcurrentDictionary<string, int> _CommonExactEdit = new ConcurrentDictionary<string, int>();
        private DBKey _Key;
        private ConcurrentDictionary<string, int> _CommonEdit = new ConcurrentDictionary<string, int>();
        /// <summary>
        /// Assigned inside InitLanguage's delegate before RunWorkerAsync is called, so the worker
        /// reads the value passed to the constructor.
        /// </summary>
        private List<long> _SelectedUuids;
        /// <summary>
        /// aKey is used for every id/word conversion in this window; aSelectedUuid decides which
        /// items' shared words are loaded.
        /// </summary>
        public GroupNegativeWord(DBKey aKey, List<long> aSelectedUuid)
            : base()
        {
            // Must run before InitLanguage, which attaches handlers to and sets properties on the
            // named controls this creates.
            InitializeComponent();

            _Key = aKey;

            InitLanguage(aSelectedUuid);
        }

        private void InitLanguage(List<long> aSelectedUuid)
        {
            // All wiring and the worker start run inside InvokeHelper.Invoke for this window.
            InvokeHelper.Invoke(this, () =>
             {
                 _SelectedUuids = aSelectedUuid;

                 btnCancle.Click += btnCancle_Click;
                 btnSure.Click += btnSure_Click;

                 // Both handlers return while the window is not loaded, so text set before loading
                 // does not fill the dictionaries.
                 TextEditor_Negative.TextChanged += TextEditor_Negative_TextChanged;
                 TextEditor_ExactNegative.TextChanged += TextEditor_ExactNegative_TextChanged;

                 Record_Negative.RecordCountTextStr = I18n.Translate("NegativeWordView_UserWordCount");
                 Record_ExactNegative.RecordCountTextStr = I18n.Translate("NegativeWordView_UserWordCount");

                 workerSearch.ProgressChanged += workerSearch_ProgressChanged;
                 workerSearch.DoWork += workerSearch_DoWork;
                 workerSearch.RunWorkerCompleted += workerSearch_RunWorkerCompleted;
                 workerSearch.WorkerSupportsCancellation = true;
                 workerSearch.WorkerReportsProgress = true;
                 // Started once per window; DoWork first disables the inputs, and
                 // RunWorkerCompleted enables them again.
                 workerSearch.RunWorkerAsync();

                 // With a single selected item the replace option is collapsed, so btnSure_Click
                 // follows the path that matches how the checkbox's IsChecked is set.
                 if (aSelectedUuid.Count == 1)
                 {
                     CheckBox_Replace.Visibility = Visibility.Collapsed;
                 }
             });
        }

        /// <summary>
        /// 对话框窗口关闭事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 对话框窗口确认按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void btnSure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox_NegativeError.Text = "";
                TextBox_ExactNegativeError.Text = "";
                // ToValidation has already written the first error into the matching error box, so
                // the window stays open for correction.
                if (!ToValidation())
                {
                    return;
                }
                ReturnData = new NegativeWordModel();
                // Replace mode ignores the loaded baseline and returns the complete id sets built
                // from the current editor text.
                if (CheckBox_Replace.IsChecked == true)
                {
                    ReturnData.EditType = NegativeWordEditType.Replace;
                    ReturnData.ReplaceNegative = new List<long>();
                    ReturnData.ReplaceExactNegative = new List<long>();
                    foreach (var _str in _CommonEdit.Keys)
                    {
                        if (!string.IsNullOrEmpty(_str))
                        {
                            // Each distinct word becomes an id through GetNegativeUUID with the
                            // window's key; the empty-string check is a guard, since the
                            // dictionaries never store empty lines.
                            long uuid = NegativeWordFactory.GetNegativeUUID(_Key, _str);
                            ReturnData.ReplaceNegative.Add(uuid);
                        }
                    }
                    foreach (var _str in _CommonExactEdit.Keys)
                    {
                        if (!string.IsNullOrEmpty(_str))
                        {
                            long uuid = NegativeWordFactory.GetNegativeUUID(_Key, _str);
                            ReturnData.ReplaceExactNegative.Add(uuid);
                        }
                    }
                }
                else
                {
                    // Add mode returns only differences. Example: loaded ids {1,2,3} and edited
                    // words that map to {2,3,4} give Delete {1} and Add {4}; unchanged ids appear
                    // in neither list.
                    ReturnData.EditType = NegativeWordEditType.Add;
                    List<long> editlist = new List<long>();
                    foreach (var _str in _CommonEdit.Keys)
                    {
                        if (!string.IsNullOrEmpty(_str))
                        {
                            long uuid = NegativeWordFactory.GetNegativeUUID(_Key, _str);
                            editlist.Add(uuid);
                        }
                    }
                    // The ref call in the worker can leave this list null; an empty baseline puts
                    // every edited id into Add and nothing into Delete.
                    if (_CommonNegative == null)
                    {
                        _CommonNegative = new List<long>();
                    }
                    if (ReturnData.CommonNegativeDelete == null)
                    {
                        ReturnData.CommonNegativeDelete = new List<long>();
                    }
                    // Any loaded id no longer present in the edited text is reported for deletion.
                    foreach (long _valDelete in _CommonNegative)
                    {
                        if (!editlist.Contains(_valDelete))
                        {
                            ReturnData.CommonNegativeDelete.Add(_valDelete);
                        }
                    }

                    if (ReturnData.CommonNegativeAdd == null)
                    {
                        ReturnData.CommonNegativeAdd = new List<long>();
                    }
                    // Any edited id not in the loaded set is reported for addition.
                    foreach (long _val in editlist)
                    {
                        if (!_CommonNegative.Contains(_val))
                        {
                            ReturnData.CommonNegativeAdd.Add(_val);
                        }
                    }

                    // Repeats the same diff for the exact list against _CommonExactNegative.
                    List<long> editexactlist = new List<long>();
                    foreach (var _str in _CommonExactEdit.Keys)
                    {
                        if (!string.IsNullOrEmpty(_str))
                        {
                            long uuid = NegativeWordFactory.GetNegativeUUID(_Key, _str);
                            editexactlist.Add(uuid);
                        }
                    }
                    if (_CommonExactNegative == null)
                    {
                        _CommonExactNegative = new List<long>();
                    }
                    if (ReturnData.CommonExactNegativeDelete == null)
                    {
                        ReturnData.CommonExactNegativeDelete = new List<long>();
                    }
                    foreach (long _valDelete in _CommonExactNegative)
                    {
                        if (!editexactlist.Contains(_valDelete))
                        {
                            ReturnData.CommonExactNegativeDelete.Add(_valDelete);
                        }
                    }

                    if (ReturnData.CommonExactNegativeAdd == null)
                    {
                        ReturnData.CommonExactNegativeAdd = new List<long>();
                    }
                    foreach (long _val in editexactlist)
                    {
                        if (!_CommonExactNegative.Contains(_val))
                        {
                            ReturnData.CommonExactNegativeAdd.Add(_val);
                        }
                    }
                }

                // Only set on this success path. Cancel, failed validation or an exception leave
                // it false and the window open or closed without a result.
                ReturnResult = true;

                Close();
            }
            catch (Exception ex)
            {
                // An exception is logged and the window stays open; ReturnData may be partly
                // filled but ReturnResult stays false.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 公词编辑框编辑内容发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextEditor_ExactNegative_TextChanged(object sender, EventArgs e)
        {
            try
            {
                if (!IsLoaded)
                {
                    return;
                }
                var _alllinelist = TextEditor_ExactNegative.TextArea.Document.Lines;
                // Regex.Replace removes every character outside this class, keeping the listed
                // punctuation, a full-width space, digits, ASCII letters and the listed Unicode
                // ranges. Inside the class, ")-=" is a range from ')' through '='.
                var _serrstr = @"[^　!()-=+\,.?~{}\r\n\|0-9a-zA-Z\u4e00-\u9fa5\u0800-\u4e00\uac00-\ud7ff]";
                // Rebuilt from scratch so the count and contents always match the current text,
                // including deletions.
                _CommonExactEdit.Clear();
                for (int i = 0; i < _alllinelist.Count; i++)
                {
                    var _arowline = _alllinelist[i];
                    string _strrow = TextEditor_ExactNegative.Document.GetText(_arowline.Offset, _arowline.Length);
                    _strrow = Regex.Replace(_strrow, _serrstr, "");
                    // Lines that clean to empty are skipped but still count toward numbering,
                    // because the stored number comes from the row index i.
                    if (!string.IsNullOrEmpty(_strrow))
                    {
                        int _existvalue = 0;
                        if (!_CommonExactEdit.TryGetValue(_strrow, out _existvalue))
                        {
                            _CommonExactEdit[_strrow] = i + 1;
                        }
                    }
                }
                // Shows the number of distinct non-empty cleaned lines, the same number
                // ToValidation compares against maxicount.
                Record_ExactNegative.SelectedCountTextStr = _CommonExactEdit.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 通用否词编辑框发生变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void TextEditor_Negative_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Three negations reduce to !IsLoaded, the same early return as in the exact-list
                // handler.
                if (!(!(!this.IsLoaded)))
                {
                    return;
                }
                var _alllinelist = TextEditor_Negative.TextArea.Document.Lines;
                var _serrstr = @"[^　!()-=+\,.?~{}\r\n\|0-9a-zA-Z\u4e00-\u9fa5\u0800-\u4e00\uac00-\ud7ff]";
                _CommonEdit.Clear();
                for (int i = 0; i < _alllinelist.Count; i++)
                {
                    var _arowline = _alllinelist[i];
                    string _strrow = TextEditor_Negative.Document.GetText(_arowline.Offset, _arowline.Length);
                    _strrow = Regex.Replace(_strrow, _serrstr, "");
                    if (!string.IsNullOrEmpty(_strrow))
                    {
                        int _existvalue = 0;
                        if (!_CommonEdit.TryGetValue(_strrow, out _existvalue))
                        {
                            _CommonEdit[_strrow] = i + 1;
                        }
                    }
                }
                Record_Negative.SelectedCountTextStr = _CommonEdit.Count.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        #region 分组否词

        /// <summary>
        /// 子线程搜索
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void workerSearch_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Disables the inputs and hides any old error text before loading, so the user
                // cannot edit or confirm half-loaded lists.
                SetButtonVisable();
                // With no selection nothing is loaded; RunWorkerCompleted still fires and enables
                // the inputs with empty editors.
                if (_SelectedUuids == null || _SelectedUuids.Count == 0)
                {
                    return;
                }
                // Fills both baseline lists by ref; the diff in btnSure_Click later compares
                // against them.
                Editor.BLL.EditorDB.BGroup.GetSameNegativeWord(_Key, _SelectedUuids, ref _CommonNegative, ref _CommonExactNegative);
                if (_CommonNegative != null && _CommonNegative.Count > 0)
                {
                    var _Negativesb = new StringBuilder();
                    foreach (long _val in _CommonNegative)
                    {
                        // Writes one word per line. AppendLine leaves a trailing line break, and
                        // its empty last line is dropped by the TextChanged parsing.
                        _Negativesb.AppendLine(NegativeWordFactory.GetNegativeWord(_Key, _val));
                    }
                    // The editor is assigned inside InvokeHelper.Invoke; the resulting TextChanged
                    // rebuilds _CommonEdit if the window is loaded by then.
                    InvokeHelper.Invoke(this, () =>
                    {
                        TextEditor_Negative.Text = _Negativesb.ToString();
                    });
                }
                if (_CommonExactNegative != null && _CommonExactNegative.Count > 0)
                {
                    var _ExactNegativesb = new StringBuilder();
                    foreach (long _val in _CommonExactNegative)
                    {
                        _ExactNegativesb.AppendLine(NegativeWordFactory.GetNegativeWord(_Key, _val));
                    }
                    InvokeHelper.Invoke(this, () =>
                    {
                        TextEditor_ExactNegative.Text = _ExactNegativesb.ToString();
                    });
                }
            }
            catch (Exception ex)
            {
                // Because the exception is caught here, the worker still completes normally and
                // the inputs are enabled again.
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 开启线程工作进度改变时的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void workerSearch_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {

        }
        /// <summary>
        /// 开启线程工作完成时的操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void workerSearch_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs whether loading succeeded, was skipped or failed, so the dialog is never left
            // locked.
            SetButtonEnable();
        }

        #endregion

        #region 辅助方法
        /// <summary>
        /// 将按钮设置成可用状态
        /// </summary>
        private void SetButtonEnable()
        {
            InvokeHelper.Invoke(this, () =>
                {
                    this.Border_Negative.IsEnabled = true;
                    this.Label_NegativeTip.Visibility = Visibility.Collapsed;
                    this.Border_ExactNegative.IsEnabled = true;
                    this.Label_ExactNegativeTip.Visibility = Visibility.Collapsed;
                    this.CheckBox_Replace.IsEnabled = true;
                    this.btnSure.IsEnabled = true;
                }
                );
        }
        /// <summary>
        ///  将按钮设置成不可用状态
        /// </summary>
        private void SetButtonVisable()
        {
            // Besides disabling the inputs, both error boxes are collapsed; ShowError makes a box
            // visible again when it writes to it.
            InvokeHelper.Invoke(this, () =>
            {
                this.Border_Negative.IsEnabled = false;
                this.Label_NegativeTip.Visibility = Visibility.Visible;
                this.Border_ExactNegative.IsEnabled = false;
                this.Label_ExactNegativeTip.Visibility = Visibility.Visible;
                this.CheckBox_Replace.IsEnabled = false;
                this.btnSure.IsEnabled = false;
                this.TextBox_NegativeError.Visibility = Visibility.Collapsed;
                this.TextBox_ExactNegativeError.Visibility = Visibility.Collapsed;
            });
        }
        /// <summary>
        /// 对话框中输入数据的合法性验证
        /// </summary>
        /// <returns></returns>
        public bool ToValidation()
        {
            try
            {
                // Checks run in a fixed order and stop at the first failure: plain count, exact
                // count, each plain word's length and cross-list clash, then each exact word's
                // length.
                if (_CommonEdit.Count > maxicount)
                {
                    ShowError(new List<ValidResult>() { ErrorManager.GetValidationResult(901441) }, this.TextBox_NegativeError);
                    return false;
                }
                if (_CommonExactEdit.Count > maxicount)
                {
                    ShowError(new List<ValidResult>() { ErrorManager.GetValidationResult(901442) }, this.TextBox_ExactNegativeError);
                    return false;
                }
                foreach (string _str in _CommonEdit.Keys)
                {
                    // Length is measured in bytes of Encoding.Default, not characters, so the
                    // limit depends on that encoding. Example: 41 ASCII letters give 41 bytes and
                    // fail, while 40 pass.
                    if (Encoding.Default.GetByteCount(_str) > 40)
                    {
                        ShowError(new List<ValidResult>() { ErrorManager.GetValidationResult(901443) }, _CommonEdit[_str], this.TextBox_NegativeError);
                        return false;
                    }
                    int _value = -1;
                    // A word in both lists is rejected, and the message carries its line number in
                    // each editor.
                    if (_CommonExactEdit.TryGetValue(_str, out _value))
                    {
                        ShowError(new List<ValidResult>() { ErrorManager.GetValidationResult(901259) }, _CommonEdit[_str], _value, this.TextBox_NegativeError);
                        return false;
                    }
                }
                foreach (string _str in _CommonExactEdit.Keys)
                {
                    if (Encoding.Default.GetByteCount(_str) > 40)
                    {
                        ShowError(new List<ValidResult>() { ErrorManager.GetValidationResult(901444) }, _CommonExactEdit[_str], this.TextBox_ExactNegativeError);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Writes only the first message of the list into the box and returns false whenever the
        /// list is non-empty; callers ignore the return value.
        /// </summary>
        private bool ShowError(List<ValidResult> ErrorsList, TextBox a)
        {
            try
            {
                if (ErrorsList.Count > 0)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        if (a.Visibility != System.Windows.Visibility.Visible)
                        {
                            a.Visibility = System.Windows.Visibility.Visible;
                        }
                        foreach (ValidResult validResult in ErrorsList)
                        {
                            a.Text = validResult.Message;
                            break;
                        }
                    });
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        private bool ShowError(List<ValidResult> ErrorsList, int a, TextBox b)
        {
            try
            {
                if (ErrorsList.Count > 0)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        if (b.Visibility != System.Windows.Visibility.Visible)
                        {
                            b.Visibility = System.Windows.Visibility.Visible;
                        }
                        foreach (ValidResult validResult in ErrorsList)
                        {
                            // The translated template is formatted with the line number twice; the
                            // second Format only changes anything if the first result still holds
                            // a placeholder.
                            string _keyXmlName = string.Format(I18n.Translate("Word_ValidationOnly_Negative_Tips_PCSearch_Edit"), a);
                            _keyXmlName = string.Format(_keyXmlName, a);
                            b.Text = _keyXmlName + validResult.Message;
                            break;
                        }
                    });
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Unlike the other overloads, this one appends every message to the box's existing text.
        /// btnSure_Click clears the boxes before validating, so messages from earlier clicks do not
        /// pile up.
        /// </summary>
        private bool ShowError(List<ValidResult> ErrorsList, int a, int b, TextBox c)
        {
            try
            {
                if (ErrorsList.Count > 0)
                {
                    InvokeHelper.Invoke(this, () =>
                    {
                        if (c.Visibility != System.Windows.Visibility.Visible)
                        {
                            c.Visibility = System.Windows.Visibility.Visible;
                        }
                        foreach (ValidResult validResult in ErrorsList)
                        {
                            // The first argument is the plain-list line and the second the
                            // exact-list line where the same word was found.
                            string _keyXmlName = string.Format(I18n.Translate("Word_ValidationOnly_Negative_Tips_PPCSearch_Rows"), a, b);
                            _keyXmlName += validResult.Message;
                            _keyXmlName += I18n.Translate("NewDataSheetView_NegativeWordGv_TIP_RepeatRow");
                            c.Text = c.Text + _keyXmlName;
                        }
                    });
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return false;
            }
        }
        #endregion
    }
}
