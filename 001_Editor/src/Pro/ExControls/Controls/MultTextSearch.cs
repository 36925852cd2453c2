/*
 * Implements a templated search control where the user types one keyword per line into a text box
 * inside a popup, and a checkbox caption reports how many keywords were entered. OnApplyTemplate
 * finds the four named template parts and wires their events. After that, typing recounts the
 * non-blank lines into the caption, the clear button empties the box, opening the popup focuses
 * the box, and leaving the box unchecks the checkbox. Separately, setting the MultText dependency
 * property rewrites DefaultText with a count built from FormatString. GetLines returns the trimmed
 * keywords to callers and works only once the template has been applied.
 */
using System;
using Pro.ExControls.Log;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls
{
    //多重过滤
    [TemplatePart(Name = PART_MULT_TEXTBOX, Type = typeof(MultTextSearch)),
    TemplatePart(Name = PART_MULT_CLEAR, Type = typeof(MultTextSearch)),
    TemplatePart(Name = PART_MULT_POPUP, Type = typeof(MultTextSearch)),
    TemplatePart(Name = PART_MULT_CHECKBOX, Type = typeof(MultTextSearch))]
    public class MultTextSearch : Control
    {
        //输入文本
        public static readonly DependencyProperty MultTextProperty = DependencyProperty.Register("MultText", typeof(string), typeof(MultTextSearch), new PropertyMetadata("", new PropertyChangedCallback(OnMultTextChanged)));
        /// <summary>
        /// Composite format whose {0} receives the keyword count in OnMultTextChanged;
        /// MultValueChanged builds the same wording by concatenation instead.
        /// </summary>
        string FormatString = "已选中{0}个关键词";
        /// <summary>
        /// 默认显示文本
        /// </summary>
        public static readonly DependencyProperty DefaultTextProperty = DependencyProperty.Register("DefaultText", typeof(string), typeof(MultTextSearch), new PropertyMetadata("", new PropertyChangedCallback(OnErrorMesageChanged)));

        /// <summary>
        /// TextBox提示文本
        /// </summary>
        public static readonly DependencyProperty MultToolTipProperty = DependencyProperty.Register("MultToolTip", typeof(string), typeof(MultTextSearch), new PropertyMetadata("", new PropertyChangedCallback(OnErrorMesageChanged)));

        /// <summary>
        /// 默认显示控制
        /// </summary>
        public static readonly DependencyProperty DefaultTextVisibleProperty = DependencyProperty.Register("DefaultTextVisible", typeof(Visibility), typeof(MultTextSearch), new PropertyMetadata(Visibility.Collapsed, new PropertyChangedCallback(OnDefaultTextVisibleChanged)));


        /// <summary>
        /// 组件模版里TextBox
        /// </summary>
        private const string PART_MULT_TEXTBOX = "PART_MULT_TEXTBOX";

        /// <summary>
        /// 组件模版里Button
        /// </summary>
        private const string PART_MULT_CLEAR = "PART_MULT_CLEAR";

        /// <summary>
        /// 组件模版里Popup
        /// </summary>
        private const string PART_MULT_POPUP = "PART_MULT_POPUP";

        /// <summary>
        /// 组件模版里CheckBox
        /// </summary>
        private const string PART_MULT_CHECKBOX = "PART_MULT_CHECKBOX";

        /// <summary>
        /// 清空按钮
        /// </summary>
        Button PART_Mult_Clear;
        /// <summary>
        /// 过滤文本框
        /// </summary>
        TextBox PART_Mult_TextBox;

        /// <summary>
        /// 下拉框
        /// </summary>
        Popup PART_Mult_Popup;

        /// <summary>
        /// 提示选择框
        /// </summary>
        CheckBox PART_Mult_CheckBox;

        static MultTextSearch()
        {
            // Makes the control find its default style, and with it the template that supplies the
            // PART_ elements, by the MultTextSearch type key.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(MultTextSearch), new FrameworkPropertyMetadata(typeof(MultTextSearch)));
        }

        /// <summary>
        /// 重写OnApplyTemplate方法，在控件完成模版替换之后执行相应的逻辑
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {

                // Handlers are detached from the parts of any earlier template before the fields
                // are overwritten, so parts that have been replaced stop updating this control.
                if (PART_Mult_TextBox != null)
                {
                    PART_Mult_TextBox.TextChanged -= MultValueChanged;
                }

                if (PART_Mult_Clear != null)
                {
                    PART_Mult_Clear.Click -= PartClease;
                }

                if (PART_Mult_Popup != null)
                {
                    PART_Mult_Popup.Opened -= MyPopup_Opened;
                }
                // GetTemplateChild returns null for a missing name, so the subscriptions below
                // then throw; a part of the wrong type fails the cast. Either way the catch logs
                // the error and every later step in this block is left undone.
                PART_Mult_TextBox = ((TextBox)this.GetTemplateChild(PART_MULT_TEXTBOX));
                PART_Mult_Clear = ((Button)this.GetTemplateChild(PART_MULT_CLEAR));
                PART_Mult_Popup = ((Popup)this.GetTemplateChild(PART_MULT_POPUP));
                PART_Mult_CheckBox = ((CheckBox)this.GetTemplateChild(PART_MULT_CHECKBOX));

                PART_Mult_TextBox.TextChanged += MultValueChanged;
                PART_Mult_TextBox.LostFocus += PART_Mult_TextBox_LostFocus;

                PART_Mult_Clear.Click += PartClease;
                PART_Mult_Popup.Opened += MyPopup_Opened;
                // Sets the initial caption; MultValueChanged replaces it whenever the text
                // changes.
                PART_Mult_CheckBox.Content = DefaultText;
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }
        }

        //TextBox失去焦点取消选中
        private void PART_Mult_TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            PART_Mult_CheckBox.IsChecked = false;
        }

        //Popup打开时设置焦点到TextBox
        void MyPopup_Opened(object sender, EventArgs e)
        {
            if (PART_Mult_Popup.IsOpen)
            {
                PART_Mult_TextBox.Focus();
            }
        }

        //清空文本
        void PartClease(object sender, RoutedEventArgs e)
        {
            // Clear raises TextChanged, so MultValueChanged resets the caption to DefaultText
            // before focus returns to the box.
            PART_Mult_TextBox.Clear();
            PART_Mult_TextBox.Focus();//聚焦光标
        }

        void MultValueChanged(object sender, TextChangedEventArgs e)
        {
            // Counts lines the same way GetArr does. For example, a line "a b", a blank line and a
            // line " c" give 2 and produce a caption with 2, while an empty box gives 0 and falls
            // back to DefaultText.
            if (this.GetLineSum() > 0)
            {
                PART_Mult_CheckBox.Content = "已选中" + this.GetLineSum() + "个关键词";
            }
            else
            {
                PART_Mult_CheckBox.Content = DefaultText;
            }
        }

        /// <summary>
        /// 计算实际输入的有效内容行数
        /// </summary>
        /// <returns></returns>
        int GetLineSum()
        {
            // Spaces are removed before splitting on CR and LF, and empty pieces are dropped, so a
            // CRLF pair, blank lines and space-only lines add nothing to the count. A line holding
            // only a tab still counts. Unlike GetLines, this deletes inner spaces as well as outer
            // ones.
            return PART_Mult_TextBox.Text.Replace(" ", "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
        }

        #region 属性封装
        /// <summary>
        /// 多重内容
        /// </summary>
        public string MultText
        {
            get { return (string)GetValue(MultTextProperty); }
            set { SetValue(MultTextProperty, value); }
        }

        /// <summary>
        /// 默认显示内容
        /// </summary>
        public string DefaultText
        {
            get { return (string)GetValue(DefaultTextProperty); }
            set { SetValue(DefaultTextProperty, value); }
        }

        /// <summary>
        /// 输入文本框提示
        /// </summary>
        public string MultToolTip
        {
            get { return (string)GetValue(MultToolTipProperty); }
            set { SetValue(MultToolTipProperty, value); }
        }

        /// <summary>
        /// 默认显示控制
        /// </summary>
        public Visibility DefaultTextVisible
        {
            get { return (Visibility)GetValue(DefaultTextVisibleProperty); }
            set { SetValue(DefaultTextVisibleProperty, value); }
        }
        #endregion

        /// <summary>
        /// 错误信息变化时候调用的代码
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnErrorMesageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// 数值变化时候调用的代码
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Turns any non-empty MultText back into an empty string; assigning only when the text
            // is non-empty means an empty value is never set again.
            MultTextSearch ps = d as MultTextSearch;
            if (!string.IsNullOrEmpty(ps.MultText))
            {
                ps.MultText = "";
            }
        }

        /// <summary>
        /// 默认内容可见变化
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnDefaultTextVisibleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// 当输入情况发生变化，发生的事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void OnMultTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The static callback reaches the instance through d. This class itself copies
            // DefaultText into the checkbox only in OnApplyTemplate and when MultValueChanged
            // finds no lines.
            MultTextSearch ps = d as MultTextSearch;
            // Each MultText change overwrites DefaultText with the count, e.g. "x\ny\n\nz" gives
            // 3. A null MultText counts as 0.
            ps.DefaultText = string.Format(ps.FormatString, GetArr(ps.MultText ?? "").Length);

        }

        private static string[] GetArr(string str)
        {
            // Applies the same normalisation as GetLineSum to any string. A null argument would
            // throw on Replace, which is why the caller passes an empty string instead.
            return str.Replace(" ", "").Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }


        /// <summary>
        /// 根据换行分割行
        /// </summary>
        public List<string> GetLines()
        {
            // Returns an empty list, never null, when the box holds no non-blank lines. It reads
            // the template text box directly, so OnApplyTemplate must have found that part first.
            List<string> lines = null;
            int count = 0;
            lines = new List<string>();
            string[] s = PART_Mult_TextBox.Text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if (s.Length != 0)
            {
                foreach (string t in s)
                {
                    // Trims each line instead of deleting spaces, so "  a b " yields "a b", and
                    // whitespace-only lines are skipped.
                    string v = t.Trim();
                    if (v.Length > 0)
                    {
                        lines.Add(v);
                        count++;
                    }
                }
            }
            return lines;
        }
    }
}
