/*
 * Restricts an attached TextBox to numeric input and can reformat its number when focus leaves.
 * Setting IsDigital to true subscribes KeyDown and TextChanged handlers. KeyDown marks every key
 * as handled except digits, one decimal point, Enter and Tab. TextChanged undoes an insertion that
 * leaves text which does not parse as a double. Setting IsDigital to false unsubscribes both.
 * Setting Round to zero or more subscribes LostFocus, which rewrites the text with that many
 * decimals, but only while IsDigital is also true. The key and text filters are skipped when
 * IsDebugMode is true, and every handler logs exceptions through ExLog instead of throwing.
 */
using Pro.Common;
using System;
using Pro.ExControls.Log;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Pro.ExControls.AttachedProperty
{   /// <summary>
    /// 数字输入框
    /// </summary>
    public partial class ExDigTextBox
    {
        /// <summary>
        /// 是否只能输入数字
        /// </summary>
        public static readonly DependencyProperty IsDigitalProperty =
            DependencyProperty.RegisterAttached(
            "IsDigital", typeof(bool), typeof(ExDigTextBox),
             new UIPropertyMetadata(false, OnIsDigitalChanged));


        /// <summary>
        /// These hold the delegates from the latest time IsDigital turned on, and being static they
        /// are shared by every TextBox. Removing one still unsubscribes any box, since two
        /// delegates wrapping the same static method compare equal.
        /// </summary>
        private static KeyEventHandler downKeyHandler;
        private static TextChangedEventHandler textChangedHandler;

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool GetIsDigital(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsDigitalProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetIsDigital(DependencyObject obj, bool value)
        {
            obj.SetValue(IsDigitalProperty, value);
        }


		/// <summary>
		/// WPF calls this only when IsDigital's value actually changes (it is false by default), so
		/// two true values in a row never attach twice through this path. Targets that are not a
		/// TextBox are ignored.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected static void OnIsDigitalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                TextBox txt = d as TextBox;
                if (txt == null)
                {
                    return;
                }
                // Turning the flag off detaches both handlers; a -= for a handler that was never
                // added does nothing.
                if (!((bool)e.NewValue))
                {
                    if (downKeyHandler != null)
                        txt.KeyDown -= downKeyHandler;

                    if (textChangedHandler != null)
                        txt.TextChanged -= textChangedHandler;
                    return;
                }
                downKeyHandler = new KeyEventHandler(txt_KeyDown);
                textChangedHandler = new TextChangedEventHandler(txt_TextChanged);
                txt.KeyDown += downKeyHandler;
                txt.TextChanged += textChangedHandler;
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }

        }

		/// <summary>
		/// Looks only at the first change in the batch. When that change inserted characters and
		/// the whole text then fails Double.TryParse (current culture, default styles), those
		/// characters are cut back out at the change offset and the caret is left there. Example:
		/// "12" plus a typed "a" at offset 2 gives "12a", which fails, so 1 character at offset 2
		/// is removed, leaving "12" with the caret at 2.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void txt_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsDebugMode)
            {
                try
                {
                    TextBox txt = sender as TextBox;
                    TextChange[] changes = new TextChange[e.Changes.Count];
                    e.Changes.CopyTo(changes, 0);
                    int offset = changes[0].Offset;
                    if (changes[0].AddedLength > 0)
                    {
                        double num = 0;
                        if (!Double.TryParse(txt.Text, out num))
                        {
                            // Assigning Text raises TextChanged again for the shortened content.
                            txt.Text = txt.Text.Remove(offset, changes[0].AddedLength);
                            txt.Select(offset, 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ExLog.Log.Print.Error(ex);
                }
            }
        }

		/// <summary>
		/// Decides per key whether to block it by setting e.Handled, where true means rejected.
		/// Allowed keys are numpad digits, top-row digits without Shift alone, and the numpad
		/// Decimal or OemPeriod key unless the text already holds a ".". Everything else, including
		/// letters and the minus keys, is marked handled.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void txt_KeyDown(object sender, KeyEventArgs e)
        {
            if (!IsDebugMode)
            {
                try
                {
                    TextBox txt = sender as TextBox;
                    // Enter and Tab are passed through so default actions bound to Enter still
                    // fire and Tab still moves the focus on.
                    if (e.Key == Key.Enter || e.Key == Key.Tab)
                    {
                        e.Handled = false;
                        return;
                    }

                    // The numpad branch does not look at modifier keys.
                    if ((e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Decimal)
                    {
                        if (txt.Text.Contains(".") && e.Key == Key.Decimal)
                        {
                            e.Handled = true; // 输入有"."，还按"."则禁止
                            return;
                        }
                        e.Handled = false; //除此之外允许输入
                    }
                    else if (e.Key >= Key.D0 && e.Key <= Key.D9 || e.Key == Key.OemPeriod)
                    {
                        // Shift on its own turns top-row digits into symbols, so those are
                        // blocked; the test is equality, so Shift combined with another modifier
                        // falls through to the else branch.
                        if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            if (txt.Text.Contains(".") && e.Key == Key.OemPeriod)
                            {
                                e.Handled = true; // 输入有"."，还按"."则禁止
                                return;
                            }
                            e.Handled = false;
                        }
                    }
                    else
                    {
                        e.Handled = true; //除此之外都禁止输入
                    }
                }
                catch (Exception ex)
                {
                    ExLog.Log.Print.Error(ex);
                }
            }
        }

        /// <summary>
        /// 小数点后保留位数
        /// </summary>
		public static readonly DependencyProperty RoundProperty =
			DependencyProperty.RegisterAttached(
			"Round", typeof(int),
			typeof(ExDigTextBox),
			new UIPropertyMetadata(-1, OnRoundChanged));

        /// <summary>
        /// Shared like the IsDigital delegates: it holds the latest LostFocus delegate and is used
        /// for detaching.
        /// </summary>
        private static RoutedEventHandler lostFocusEvent;

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int GetRound(DependencyObject obj)
        {
            return (int)obj.GetValue(RoundProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetRound(DependencyObject obj, int value)
        {
            obj.SetValue(RoundProperty, value);
        }

		/// <summary>
		/// Round defaults to -1, meaning off. A negative new value detaches LostFocus and zero or
		/// more attaches it; as with IsDigital, this runs only when the value changes.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected static void OnRoundChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            try
            {
                TextBox txt = d as TextBox;
                if (txt == null)
                {
                    return;
                }

                if ((int)e.NewValue < 0)
                {
                    if (lostFocusEvent != null)
                        txt.LostFocus -= lostFocusEvent;
                    return;
                }
                lostFocusEvent = new RoutedEventHandler(LostFocusEvent);
                txt.LostFocus += lostFocusEvent;
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }
        }

		/// <summary>
		/// Reformats only when IsDigital is true, Round is not -1, and the text is non-empty and
		/// parses. Example: with Round 2, " 1,234.567 " trims to "1,234.567", which parses as
		/// 1234.567 because thousands separators are allowed, and becomes "1234.57". With Round 0,
		/// "7.6" becomes "8".
		/// </summary>
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void LostFocusEvent(object sender, RoutedEventArgs e)
        {
            try
            {
                TextBox txt = sender as TextBox;
                int rount = GetRound(txt);
                if (GetIsDigital(txt) && rount != -1)
                {
                    if (!string.IsNullOrEmpty(txt.Text))
                    {
                        double temp = 0;
                        // Leading and trailing spaces are trimmed before parsing; unparseable text
                        // is left as typed. The box takes only "." as the decimal point, so the
                        // text is read and written in the invariant culture.
                        if (Double.TryParse(txt.Text.Trim(), System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands,
                            System.Globalization.CultureInfo.InvariantCulture, out temp))
                        {
                            // A negative Round other than -1 is formatted as F0.
                            if (rount < 0)
                            {
                                rount = 0;
                            }
                            txt.Text = temp.ToString("F" + rount, System.Globalization.CultureInfo.InvariantCulture);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExLog.Log.Print.Error(ex);
            }
        }

    }
}
