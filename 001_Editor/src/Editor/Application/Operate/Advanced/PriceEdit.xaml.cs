/*
 * Shows one reusable modal window in which the user picks a price edit and hands the result back
 * through public fields. The three options are a fixed value, a percentage step or a yuan step.
 * Callers get the window from GetInstance, call ToShowDialog, and after the dialog ends read
 * ReturnResult and ReturnData. Save checks the text box of the checked option, builds a
 * PriceEditModel in GetReturnData and hides the window. Cancel and the Closing handler also hide
 * rather than close it, so the same instance can be shown again and keeps the values last typed.
 */
using Editor.Domain;
using Pro.ExControls.Controls;
using Pro.ExControls.Windows;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Pro.Common;
using Editor.Application.Manager;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// PriceEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PriceEdit : PopupWindow
    {
        /// <summary>
        /// Result of the last accepted Save. ToShowDialog clears it at the start of each showing
        /// and Cancel clears it, so null means nothing was saved this time.
        /// </summary>
        public PriceEditModel ReturnData;
        /// <summary>
        /// True only after Save passed validation in the current showing. ToShowDialog and Cancel
        /// reset it to false, and closing the window leaves it false.
        /// </summary>
        public bool ReturnResult;

        /// <summary>
        /// The one shared window. GetInstance creates it lazily, and it is never really closed
        /// because PriceEdit_Closing cancels every close.
        /// </summary>
        static PriceEdit _Instance;

        /// <summary>
        /// 构造函数
        /// </summary>
        PriceEdit()
        {
            InitializeComponent();
            // InitControl wires up and fills the named controls that InitializeComponent creates,
            // so it must run after it.
            InitControl();          //加载显示控件
        }
        /// <summary>
        /// GetInstance
        /// </summary>
        /// <returns></returns>
        public static PriceEdit GetInstance()
        {
            // Owner and centering are set only when the window is first created; later calls
            // return the same instance unchanged.
            if(_Instance ==null)
            {
               _Instance= new PriceEdit();
               _Instance.Owner = System.Windows.Application.Current.MainWindow;
               _Instance.WindowStartupLocation = WindowStartupLocation.CenterOwner ;//窗口显示在父窗口的中心 
            }
            return _Instance;
        }
        /// <summary>
        /// ToShowDialog
        /// </summary>
        public void ToShowDialog()
        {
            try
            {
                // Clear the previous showing's result first, so values from an earlier Save are
                // not mistaken for this one.
                ReturnResult = false;
                ReturnData = null;

                // Text boxes and combo selections are not reset here, so the dialog reopens with
                // the previous input. ShowDialog is run through InvokeHelper on this window at
                // Normal dispatcher priority.
                InvokeHelper.Invoke(this, delegate
                {

                    ShowDialog();

                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        

        /// <summary>
        /// Button_Cancel_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cancel discards any result and hides instead of closing, so the singleton stays
                // usable; a closed WPF window cannot be shown again.
                this.ReturnResult = false;
                this.ReturnData = null;

                this.Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Button_Save_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the text box of the checked option must be non-blank, and whitespace counts
                // as blank. On failure focus moves there and the window stays open with no result.
                // If no option is checked, nothing is checked and GetReturnData returns a model
                // with defaults.
                if (this.RadioButton_Fixed.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(this.TextBox_Fixed.Text.Trim()))
                    {
                        this.TextBox_Fixed.Focus();
                        return;
                    }
                }
                else if (this.RadioButton_Percent.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(this.TextBox_Percent.Text.Trim()))
                    {
                        this.TextBox_Percent.Focus();
                        return;
                    }
                }
                else if (this.RadioButton_Yuan.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(this.TextBox_Yuan.Text.Trim()))
                    {
                        this.TextBox_Yuan.Focus();
                        return;
                    }
                }

                // Both fields are filled before Hide, so they already hold the saved values once
                // the window disappears.
                this.ReturnData = GetReturnData();
                this.ReturnResult = true;

                this.Hide();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// GetReturnData
        /// </summary>
        private PriceEditModel GetReturnData()
        {
            // Builds the model from whichever option is checked. Properties not assigned below
            // keep PriceEditModel's own defaults. On an exception the error is logged and the
            // partly filled model is still returned.
            PriceEditModel PriceEditModel1 = new PriceEditModel();

            try
            {
                // The fixed option sets only Value; Unit, Direction and the limits stay at their
                // defaults.
                if (this.RadioButton_Fixed.IsChecked == true)
                {
                    string sNum = this.TextBox_Fixed.Text.Trim();
                    PriceEditModel1.Value = Pro.Common.MyConvert.ToDouble(sNum);
                }
                else if (this.RadioButton_Percent.IsChecked == true)
                {
                    //基础值
                    string sNum = this.TextBox_Percent.Text.Trim();
                    PriceEditModel1.Value = Pro.Common.MyConvert.ToDouble(sNum);

                    //单位
                    PriceEditModel1.Unit = Editor.Domain.Common.PriceUnit.Percent;

                    //调整方向
                    CommonControlItem CommonControlItem1 = null;
                    // Raise is the fallback when the combo's selection is not a CommonControlItem,
                    // for example when nothing is selected.
                    Editor.Domain.Common.PriceStepDirection PriceStepDirection1 = Editor.Domain.Common.PriceStepDirection.Raise;

                    CommonControlItem1 = this.ComboBox_Percent.SelectedItem as CommonControlItem;
                    if (CommonControlItem1 != null)
                    {
                        // The item's Value is cast straight to the enum, so the items in
                        // PriceStepDirectionSource must carry PriceStepDirection values.
                        PriceStepDirection1 = (Editor.Domain.Common.PriceStepDirection)CommonControlItem1.Value;
                    }

                    PriceEditModel1.Direction = PriceStepDirection1;

                    //临界点
                    double LimitValue = -1;
                    // -1 means no limit. It stays -1 when the limit box is blank, and a typed -1
                    // is treated the same, so in both cases MaxValue and MinValue are not assigned
                    // at all.
                    if (!string.IsNullOrEmpty(this.TextBox_PercentLimit.Text.Trim()))
                    {
                        LimitValue = Pro.Common.MyConvert.ToDouble(this.TextBox_PercentLimit.Text.Trim());
                    }

                    if(LimitValue != -1)
                    {
                        // The limit becomes the bound in the step direction and the other bound is
                        // set to -1. Example: 10 percent, Reduce, limit 5 gives Value 10,
                        // Direction Reduce, MinValue 5, MaxValue -1. With Raise the same input
                        // gives MaxValue 5, MinValue -1. Any other direction sets no bound.
                        switch(PriceEditModel1.Direction)
                        {
                            case Editor.Domain.Common.PriceStepDirection.Raise:
                                PriceEditModel1.MaxValue = LimitValue;
                                PriceEditModel1.MinValue = -1;
                                break;
                            case Editor.Domain.Common.PriceStepDirection.Reduce:
                                PriceEditModel1.MaxValue = -1;
                                PriceEditModel1.MinValue = LimitValue;
                                break;
                        }
                    }
                    
                }

                else if (this.RadioButton_Yuan.IsChecked == true)
                {
                    //基础值
                    string sNum = this.TextBox_Yuan.Text.Trim();
                    // Same steps as the percent branch, but with Unit Yuan and the yuan combo and
                    // yuan limit box.
                    PriceEditModel1.Value = Pro.Common.MyConvert.ToDouble(sNum);

                    //单位
                    PriceEditModel1.Unit = Editor.Domain.Common.PriceUnit.Yuan;

                    //调整方向
                    CommonControlItem CommonControlItem1 = null;
                    Editor.Domain.Common.PriceStepDirection PriceStepDirection1 = Editor.Domain.Common.PriceStepDirection.Raise;

                    // Direction defaults to Raise and is cast from the item's Value, as in the
                    // percent branch.
                    CommonControlItem1 = this.ComboBox_Yuan.SelectedItem as CommonControlItem;
                    if (CommonControlItem1 != null)
                    {
                        PriceStepDirection1 = (Editor.Domain.Common.PriceStepDirection)CommonControlItem1.Value;
                    }

                    PriceEditModel1.Direction = PriceStepDirection1;

                    //临界点
                    double LimitValue = -1;
                    if (!string.IsNullOrEmpty(this.TextBox_YuanLimit.Text.Trim()))
                    {
                        LimitValue = Pro.Common.MyConvert.ToDouble(this.TextBox_YuanLimit.Text.Trim());
                    }

                    // Raise stores the limit as MaxValue, Reduce as MinValue, with -1 in the other
                    // bound.
                    if (LimitValue != -1)
                    {
                        switch (PriceEditModel1.Direction)
                        {
                            case Editor.Domain.Common.PriceStepDirection.Raise:
                                PriceEditModel1.MaxValue = LimitValue;
                                PriceEditModel1.MinValue = -1;
                                break;
                            case Editor.Domain.Common.PriceStepDirection.Reduce:
                                PriceEditModel1.MaxValue = -1;
                                PriceEditModel1.MinValue = LimitValue;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }

            return PriceEditModel1;
        }


        //*******************************************************************

        /// <summary>
        /// InitControl
        /// </summary>
        private void InitControl()
        {
            try
            {
                // Closing is intercepted so that closing the window only hides it.
                this.Closing += new System.ComponentModel.CancelEventHandler(PriceEdit_Closing);

                this.Button_Save.Click += new RoutedEventHandler(Button_Save_Click);
                this.Button_Cancel.Click += new RoutedEventHandler(Button_Cancel_Click);

                // Both direction combos use the same CommonDataSource list, show each item's Text
                // and use its Value as the selected value.
                this.ComboBox_Percent.SelectedValuePath = "Value";
                this.ComboBox_Percent.DisplayMemberPath = "Text";
                this.ComboBox_Percent.ItemsSource = CommonDataSource.PriceStepDirectionSource;
                // Index 0 makes the first item of the source the default direction, which
                // GetReturnData reads if the user never changes it.
                this.ComboBox_Percent.SelectedIndex = 0;
                this.ComboBox_Percent.IsEditable = false;                 //ComboBox不可编辑） 
                this.ComboBox_Percent.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Percent_SelectionChanged);


                this.ComboBox_Yuan.SelectedValuePath = "Value";
                this.ComboBox_Yuan.DisplayMemberPath = "Text";
                this.ComboBox_Yuan.ItemsSource = CommonDataSource.PriceStepDirectionSource;
                this.ComboBox_Yuan.SelectedIndex = 0;
                this.ComboBox_Yuan.IsEditable = false;                 //ComboBox不可编辑） 
                this.ComboBox_Yuan.SelectionChanged += new SelectionChangedEventHandler(ComboBox_Yuan_SelectionChanged);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// ComboBox_Yuan_SelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_Yuan_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Editor.Domain.Common.PriceStepDirection PriceStepDirection1 = Editor.Domain.Common.PriceStepDirection.Raise;

            CommonControlItem CommonControlItem1 = this.ComboBox_Yuan.SelectedItem as CommonControlItem;
            if (CommonControlItem1 != null)
            {
                PriceStepDirection1 = (Editor.Domain.Common.PriceStepDirection)CommonControlItem1.Value;
            }

            // The label beside the limit box follows the direction: upper limit for Raise and
            // lower limit for Reduce. This matches whether GetReturnData stores the limit as
            // MaxValue or MinValue. Other values leave the label as it is.
            switch (PriceStepDirection1)
            {
                case Editor.Domain.Common.PriceStepDirection.Raise:
                    this.Label_Yuan.Content = "上限";
                    break;
                case Editor.Domain.Common.PriceStepDirection.Reduce:
                    this.Label_Yuan.Content = "下限";
                    break;
            }
        }

        /// <summary>
        /// ComboBox_Percent_SelectionChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_Percent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Editor.Domain.Common.PriceStepDirection PriceStepDirection1 = Editor.Domain.Common.PriceStepDirection.Raise;

            CommonControlItem CommonControlItem1 = this.ComboBox_Percent.SelectedItem as CommonControlItem;
            if (CommonControlItem1 != null)
            {
                PriceStepDirection1 = (Editor.Domain.Common.PriceStepDirection)CommonControlItem1.Value;
            }

            // Same mapping as the yuan combo: Raise labels the limit as the upper bound and Reduce
            // as the lower bound.
            switch (PriceStepDirection1)
            {
                case Editor.Domain.Common.PriceStepDirection.Raise:
                    this.Label_Percent.Content = "上限";
                    break;
                case Editor.Domain.Common.PriceStepDirection.Reduce:
                    this.Label_Percent.Content = "下限";
                    break;
            }
        }

        /// <summary>
        /// PriceEdit_Closing
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PriceEdit_Closing(object sender, System.ComponentModel.CancelEventArgs e)//窗体关闭时
        {
            e.Cancel = true;     //不真正关闭窗体

            // Hiding keeps the single instance alive for GetInstance, because a closed window
            // could not be shown again.
            this.Hide();
        }
    }
}
