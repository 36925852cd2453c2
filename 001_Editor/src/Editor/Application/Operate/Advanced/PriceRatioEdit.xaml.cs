/*
 * Popup that lets the user switch the exact, phrase and broad ratios on or off and edit them, then
 * reports the outcome in ReturnData and ReturnResult, both set just before Close. The check box
 * decides whether the three spin boxes are enabled. Confirming while unchecked returns a default
 * model. Otherwise the values must pass GroupRatioValidate before they are returned. Cancel yields
 * null and false.
 */
using System.Windows;
using System.Windows.Controls;
using Pro.ExControls.Controls;
using Pro.ExControls.Windows;
using Editor.Domain.Common;
using Editor.BLL.Validate;
using Pro.Common;
using Editor.Domain.Error;

namespace Editor.Application.Operate.Advanced
{
    /// <summary>
    /// PriceRatioEdit.xaml 的交互逻辑
    /// </summary>
    public partial class PriceRatioEdit : PopupWindow
    {

        /// <summary>
        /// Null after cancel, a default-constructed model when confirmed with ratios disabled,
        /// otherwise the validated values.
        /// </summary>
        public PriceRatioEditModel ReturnData;

        public bool ReturnResult;

        public PriceRatioEdit(double aExactRatio, double aPhraseRatio, double aBroadRatio)
        {
            ReturnData = new PriceRatioEditModel();
            InitializeComponent();
            btnSure.Click += new RoutedEventHandler(btnSure_Click);
            btnCancle.Click += new RoutedEventHandler(btnCancle_Click);
            this.CheckBox_Enable.Checked += new RoutedEventHandler(CheckBox_Enable_Checked);
            this.CheckBox_Enable.Unchecked += new RoutedEventHandler(CheckBox_Enable_Unchecked);
            // All three zero means "disabled": (0,0,0) leaves the boxes unset and locked, while
            // (1.2,0,0) loads all three values and enables the boxes.
            if (aExactRatio == 0 && aPhraseRatio == 0 && aBroadRatio == 0)
            {
                CheckBox_Enable.IsChecked = false;
                ChangeUi(false);
            }
            else
            {
                // Each double goes through its string form to become the decimal the spin box
                // holds.
                this.NumericUpDown_ExactRatio.Value = MyConvert.ToDecimal(aExactRatio.ToString());
                this.NumericUpDown_PhraseRatio.Value = MyConvert.ToDecimal(aPhraseRatio.ToString());
                this.NumericUpDown_BroadRatio.Value = MyConvert.ToDecimal(aBroadRatio.ToString());
                CheckBox_Enable.IsChecked = true;
                ChangeUi(true);
            }
        }

        void CheckBox_Enable_Unchecked(object sender, RoutedEventArgs e)
        {
            ChangeUi(false);
        }

        void CheckBox_Enable_Checked(object sender, RoutedEventArgs e)
        {
            ChangeUi(true);
        }

        void btnCancle_Click(object sender, RoutedEventArgs e)
        {
            ReturnData = null ;
            ReturnResult = false;
            this.Close();
        }

        void btnSure_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is nullable, and only an explicit false takes this path, so a null state
            // falls through to validation.
            if (CheckBox_Enable.IsChecked == false)
            {
                ReturnData = new PriceRatioEditModel();
                ReturnResult = true;
                this.Close();
                return;
            }
            var viewModel = new PriceRatioEditModel()
            {
                BroadRatio = MyConvert.ToDouble(this.NumericUpDown_BroadRatio.Value),
                ExactRatio = MyConvert.ToDouble(this.NumericUpDown_ExactRatio.Value),
                PhraseRatio = MyConvert.ToDouble(this.NumericUpDown_PhraseRatio.Value),
            };

            ValidResult result = GroupRatioValidate.Validate(viewModel.ExactRatio, viewModel.PhraseRatio, viewModel.BroadRatio);
            // On a failed check the window stays open and both return fields keep their earlier
            // values.
            if (result.IsError)
            {
                MessageDialog.Show(result.Message);
                return;
            }
            ReturnResult = true;
            this.ReturnData = viewModel;
            this.Close();
        }

        /// <summary>
        /// 根据Ui 中的 CheckBox 切换 UI 状态
        /// </summary>
        /// <param name="aCheck"></param>
        private void ChangeUi(bool aCheck)
        {
            InvokeHelper.Invoke(this, () =>
            {
                this.NumericUpDown_ExactRatio.IsEnabled = aCheck;
                this.NumericUpDown_PhraseRatio.IsEnabled = aCheck;
                this.NumericUpDown_BroadRatio.IsEnabled = aCheck;
            });
        }
    }
}
