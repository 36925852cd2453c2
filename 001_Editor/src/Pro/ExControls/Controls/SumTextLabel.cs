/*
 * Control that counts the characters of its Text and flags when the count falls outside a minimum
 * and a maximum. Setting Text runs TextChangedCallback, which measures the text as GB2312 bytes,
 * optionally after passing it through MyTools.GetStringExcludeBrackets and removing "\r\n" pairs.
 * It stores the result in Count and sets IsWarning. Setting MinNum or MaxNum runs
 * ShowNumPropertyChangedCallBack, which rebuilds the ShowNum range string. The two paths are
 * separate: changing the limits, WildCard or BreakCard does not recompute Count or IsWarning;
 * those change only on the next Text change.
 */
using Pro.Common;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// 字数Label
    /// </summary>
   public class SumTextLabel:Control
    {
        public static readonly DependencyProperty MaxNumProperty;
        public static readonly DependencyProperty MinNumProperty;
        public static readonly DependencyProperty ShowNumProperty;
        public static readonly DependencyProperty IsWarningProperty;
        public static readonly DependencyProperty CountProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty WildCardProperty;
        public static readonly DependencyProperty BreakCardProperty;
        static SumTextLabel()
        {
            // Both limits share one callback, so ShowNum is rebuilt whichever limit is set, and it
            // always reads both current values.
            MaxNumProperty = DependencyProperty.Register("MaxNum", typeof(int), typeof(SumTextLabel), new PropertyMetadata(0, new PropertyChangedCallback(ShowNumPropertyChangedCallBack)));
            MinNumProperty = DependencyProperty.Register("MinNum", typeof(int), typeof(SumTextLabel), new PropertyMetadata(0, new PropertyChangedCallback(ShowNumPropertyChangedCallBack)));
            ShowNumProperty = DependencyProperty.Register("ShowNum", typeof(string), typeof(SumTextLabel), new PropertyMetadata(string.Empty));
            IsWarningProperty = DependencyProperty.Register("IsWarning", typeof(bool), typeof(SumTextLabel), new PropertyMetadata(false));
            CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(SumTextLabel), new PropertyMetadata(0));
            // Count and IsWarning are written from this callback whenever Text changes.
            TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(SumTextLabel), new PropertyMetadata(string.Empty, new PropertyChangedCallback(TextChangedCallback)));
            WildCardProperty = DependencyProperty.Register("WildCard", typeof(bool), typeof(SumTextLabel), new PropertyMetadata(false));
            BreakCardProperty = DependencyProperty.Register("BreakCard", typeof(bool), typeof(SumTextLabel), new PropertyMetadata(false));
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SumTextLabel), new FrameworkPropertyMetadata(typeof(SumTextLabel)));
        }
        /// <summary>
        /// 字数最大值
        /// </summary>
        public int MaxNum
        {
            get { return (int)GetValue(MaxNumProperty); }
            set { SetValue(MaxNumProperty, value); }
        }
        /// <summary>
        /// 字数最小值
        /// </summary>
        public int MinNum
        {
            get { return (int)GetValue(MinNumProperty); }
            set { SetValue(MinNumProperty, value); }
        }
        /// <summary>
        /// 显示限制字数（ 10 或 5-10字）
        /// </summary>
        public string ShowNum
        {
            get { return (string)GetValue(ShowNumProperty); }
            set { SetValue(ShowNumProperty, value); }
        }
        /// <summary>
        /// 报警（text文字小于最小值或大于最大值时为红色报警）
        /// </summary>
        public bool IsWarning
        {
            get { return (bool)GetValue(IsWarningProperty); }
            set { SetValue(IsWarningProperty, value); }
        }
        /// <summary>
        /// text文字字数
        /// </summary>
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }
        /// <summary>
        /// Text文字
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        /// <summary>
        /// 宽词原则（是否去括号）
        /// </summary>
        public bool WildCard
        {
            get { return (bool)GetValue(WildCardProperty); }
            set { SetValue(WildCardProperty, value); }
        }
        /// <summary>
        /// 是否把'\r\n'换行符忽略统计
        /// </summary>
        public bool BreakCard
        {
            get { return (bool)GetValue(BreakCardProperty); }
            set { SetValue(BreakCardProperty, value); }
        }
        /// <summary>
        /// TextProperty值改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void TextChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var curControl = d as SumTextLabel;
            // Emptiness is tested on the raw text, so whitespace-only text still goes through the
            // branches below, and where Trim is applied it then counts 0.
            if (curControl.Text.Length > 0)
            {
                //宽词不在计算范围
                if (curControl.WildCard && curControl.BreakCard)
                {
                    var text = MyTools.GetStringExcludeBrackets(curControl.Text);
                    // GB2312 encodes ASCII characters as one byte and Chinese characters as two,
                    // so Count is a byte length: "ab中" gives 1 + 1 + 2 = 4.
                    curControl.Count = Encoding.GetEncoding("GB2312").GetBytes(text.Replace("\r\n", "").Trim()).Length;
                }
                else if (curControl.WildCard)
                {
                    var text = MyTools.GetStringExcludeBrackets(curControl.Text);
                    curControl.Count = Encoding.GetEncoding("GB2312").GetBytes(text).Length;
                }
                else if (curControl.BreakCard)
                {
                    // Line breaks are removed before trimming, so "  ab\r\ncd " becomes "  abcd "
                    // and then "abcd", giving 4. A lone "\n" or "\r" is not removed and counts as
                    // one byte.
                    curControl.Count = Encoding.GetEncoding("GB2312").GetBytes(curControl.Text.Replace("\r\n", "").Trim()).Length;
                }
                else
                {
                    curControl.Count = Encoding.GetEncoding("GB2312").GetBytes(curControl.Text.Trim()).Length;
                }
            }
            else
            {
                curControl.Count = 0;
            }

            // Bounds are inclusive: with MinNum 5 and MaxNum 10, counts 5 through 10 clear the
            // warning, while 4 or 11 set it. With the default MaxNum of 0, any count above 0 sets
            // IsWarning.
            if (curControl.Count > curControl.MaxNum || curControl.Count < curControl.MinNum)
            {
                curControl.IsWarning = true;
            }
            else
            {
                curControl.IsWarning = false;
            }
        }
        /// <summary>
        /// ShowNumProperty值改变回调
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        public static void ShowNumPropertyChangedCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var curControl = d as SumTextLabel;
            // A MinNum of 0 shows only the maximum, so MaxNum 10 gives "10"; otherwise both are
            // joined, so MinNum 5 and MaxNum 10 give "5-10". Setting MinNum while MaxNum is still
            // 0 produces "5-0" until MaxNum is set.
            if (curControl.MinNum == 0)
            {
                curControl.ShowNum = curControl.MaxNum.ToString();
                return;
            }
            curControl.ShowNum = curControl.MinNum.ToString() + "-" + curControl.MaxNum.ToString();
        }
    }
}
