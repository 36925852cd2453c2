/*
 * Lets the user choose between no account budget limit and a daily limit, and checks the daily
 * amount before the window closes. The constructor attaches the handlers and preselects a radio
 * button from the given type and amount. Checking a radio button shows or hides the amount box and
 * its label. On confirm, ValidateData reads the selection and writes the accepted amount to
 * ReturnData, using 0 for no limit. Only after that succeeds is ReturnResult set, so a caller
 * reads both public fields once the window has closed.
 */
using Pro.Common;
using Pro.ExControls.Windows;
using Editor.BLL;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;
using System;
using System.Data;
using System.Windows;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// AccountBudget.xaml 的交互逻辑
    /// </summary>
    public partial class AccountBudget : PopupWindow
    {
        private DBKey mDBKey = null;

        /// <summary>
        /// Stays false unless confirm passes validation, so closing through the cancel button
        /// reports no change.
        /// </summary>
        public bool ReturnResult = false;

        /// <summary>
        /// Holds the validated daily amount, or 0 when no limit is chosen; it is meaningful only
        /// when ReturnResult is true.
        /// </summary>
        public double ReturnData = 0;

        public AccountBudget(DBKey aKey, EBudgetType aBudgetType, double aBudget)
        {
            InitializeComponent();
            this.mDBKey = aKey;
            this.InitControl(aBudgetType, aBudget);
        }

        private void InitControl(EBudgetType a, double b)
        {
            InvokeHelper.Invoke(this, new Action(() =>
            {
                // Handlers are attached before IsChecked is set, so setting the radio button below
                // raises its Checked handler and the box, label and tip get matching visibility.
                // The switch has no default, so any other budget type leaves the radio buttons
                // untouched.
                this.Button_Sure.Click += Button_Sure_Click;
                this.Button_Cancle.Click += Button_Cancle_Click;
                this.RadioButton_Day.Checked += RadioButton_Day_Checked;
                this.RadioButton_NoLimit.Checked += RadioButton_NoLimit_Checked;
                switch (a)
                {
                    case EBudgetType.NoLimit:
                        this.RadioButton_NoLimit.IsChecked = true;
                        this.TextBox_Budget.Text = "";
                        break;
                    case EBudgetType.Day:
                        this.RadioButton_Day.IsChecked = true;
                        this.TextBox_Budget.Text = b.ToString();
                        break;
                }
            }));
        }

        private void ShowErrorMessage(string message)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(this, new Action(() =>
                {
                    // The tip is made visible for any message, including an empty one.
                    this.TextBlock_Tip.Visibility = Visibility.Visible;
                    this.TextBlock_Tip.Content = (object)message;
                }));
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private bool ValidateData()
        {
            // resu is assigned inside the delegate and read after Invoke returns; an exception
            // thrown during the check is logged and reported as invalid.
            bool resu = false;
            try
            {
                InvokeHelper.Invoke(this, new Action(() =>
                {
                    if (this.RadioButton_Day.IsChecked == true)
                    {
                        double num = 0;
                        num = MyConvert.ToDouble(this.TextBox_Budget.Text);
                        // Both bounds are inclusive: 50 and 500000 pass, while 49.99 or 500001
                        // fail, show the range message and keep the window open.
                        if (num < 50 || num > 500000)
                        {
                            this.ShowErrorMessage("账户预算上限须在50元至500000元之间");
                            resu = false;
                        }
                        else
                        {
                            this.ReturnData = num;
                            resu = true;
                        }
                    }
                    else
                    {
                        // No limit always validates and is reported as 0.
                        this.ReturnData = 0;
                        resu = true;
                    }
                }));
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error((object)e);
                return false;
            }
            return resu;
        }

        private void RadioButton_NoLimit_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TextBox_Budget.Visibility = Visibility.Hidden;
                this.TextBlock_Tip.Visibility = Visibility.Hidden;
                this.Label_Budget.Visibility = Visibility.Hidden;
                // Replaces any earlier range message; because ShowErrorMessage sets the tip to
                // Visible, the tip ends up visible but empty after the hide above.
                this.ShowErrorMessage("");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void RadioButton_Day_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                this.TextBox_Budget.Visibility = Visibility.Visible;
                // Hides a validation message left over from an earlier confirm attempt.
                this.TextBlock_Tip.Visibility = Visibility.Hidden;
                this.Label_Budget.Visibility = Visibility.Visible;
                this.Label_Budget.Content = I18n.Translate("RI_Advanced_AccountBudget_def_DayBudgetLimitNotNull");
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        private void Button_Cancle_Click(object sender, RoutedEventArgs e)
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

        private void Button_Sure_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ReturnResult is set only after ValidateData succeeds; a failed check leaves the
                // window open with its message.
                if (this.ValidateData())
                {
                    this.ReturnResult = true;
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }
}
