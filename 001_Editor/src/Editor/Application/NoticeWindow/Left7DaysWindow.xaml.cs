/*
 * Reminder window shown before expiry that states how many days the account has left. Like the
 * expired notice, it runs a payment check at construction to choose between the in-app payment
 * window and the payment web page. It sets the go button's label to match and sends a show
 * tracking event. The go click sends a click event first. The window closes itself after a
 * successful in-app payment, or on cancel or close.
 */
using Privonex.Ads;
using System;
using System.Windows;
using System.Windows.Input;

namespace Editor.Application.NoticeWindow
{
    /// <summary>
    /// Left7DaysWindow.xaml 的交互逻辑
    /// </summary>
    public partial class Left7DaysWindow
    {
        #region 属性

        private bool IsIntoPay = false;

        /// <summary>
        /// Days left, as passed to the constructor, used only to build the TextBlock_Desc message
        /// after InitializeComponent. There is no range check: 3 produces a message that the
        /// account expires in 3 days, and 0 or a negative value is shown as given.
        /// </summary>
        private int mLeftDays = 0;

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public Left7DaysWindow(int aLeftDays)
        {
            // Reset before the check, which then overwrites it in both branches.
            this.IsIntoPay = false;
            this.mLeftDays = aLeftDays;
            if (Editor.Application.Manager.CheckManager.CheckPayment())
            {
                this.IsIntoPay = true;
            }
            else
            {
                this.IsIntoPay = false;
            }

            InitializeComponent();

            try
            {
                //跳转到购买界面提示
                Privonex.Tracking.TrackingManager.Show(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 203, "账号即将到期提示", Privonex.Tracking.EDepth.First);

                if (this.IsIntoPay)
                {
                    this.Button_Go.Content = "立即付费";
                }
                else
                {
                    this.Button_Go.Content = "立即续费";
                }

                // 绑定立即改善事件
                Button_Go.Click += OnButtonGoClick;
                Button_Cancel.Click += OnButtonCancelClick;
                Button_Close.Click += OnButtonCloseClick;
                MouseMove += OnWindowMouseMove;

				// 根据账号的剩余天数，此处组织提示信息
				TextBlock_Desc.Text = string.Format("您的账号还有{0}天到期，请及时续费。",this.mLeftDays);
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("初始化到期提醒窗口异常", ex);
            }
        }

        private void OnButtonCloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnButtonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OnButtonGoClick(object sender, RoutedEventArgs e)
        {
            try
            {
                Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 204, "账号即将到期提示按钮", Privonex.Tracking.EDepth.Normal);

                if (this.IsIntoPay)
                {
                    // Unlike ExpiredWindow, the payment result is not stored. It only decides
                    // whether this window closes.
                    if(Editor.Application.Manager.CheckManager.ShowPaymentWindow("Left7DaysWindow", false))
                    {
                        Close();
                    }
                }
                else
                {
                    // The browser path leaves the reminder open.
                    System.Diagnostics.Process.Start("https://www.shop.example/pay");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("到期提醒跳转异常", ex);
            }
        }

        private void OnWindowMouseMove(object sender, MouseEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.MouseDevice.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        #endregion
    }
}
