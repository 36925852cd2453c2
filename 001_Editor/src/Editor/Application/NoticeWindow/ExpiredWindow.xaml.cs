/*
 * Account-expired notice window. A payment check made at construction decides whether the go
 * button opens the in-app payment window or the payment web page in the browser. That choice is
 * kept in IsIntoPay and drives both the button's label and what a click does. Showing the window
 * and clicking go each send a tracking event. ReturnResult reports whether the payment window
 * succeeded, and a caller can read it after the window closes.
 */
using Privonex.Ads;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.NoticeWindow
{
    /// <summary>
    /// ExpiredWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExpiredWindow
    {
        #region 属性

        /// <summary>
        /// Set only on the pay path of OnButtonGoClick. It stays false after cancel, after close,
        /// on the browser path, or when the payment window returns false.
        /// </summary>
        public bool ReturnResult { get; set; }

        /// <summary>
        /// 跳转标志，true进入付费，false进入续费
        /// </summary>
        private bool IsIntoPay = false;

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public ExpiredWindow()
        {
            // Evaluated once, before InitializeComponent, so the label and the click path stay
            // fixed for this window's lifetime.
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
                // 跳转到购买界面提示
                Privonex.Tracking.TrackingManager.Show(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 203, "账号过期提示", Privonex.Tracking.EDepth.First);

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
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("初始化过期提示窗口异常", ex);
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
                Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 204, "账号过期提示按钮", Privonex.Tracking.EDepth.Normal);

                if (this.IsIntoPay)
                {
                    this.ReturnResult = Editor.Application.Manager.CheckManager.ShowPaymentWindow("ExpiredWindow", false);
                    // If the payment window returns false, this window stays open so the user can
                    // retry or cancel.
                    if (this.ReturnResult)
                    {
                        Close();
                    }
                }
                else
                {
                    // Renewal opens the web page through the shell and leaves this window open.
                    Process.Start("https://www.shop.example/pay");
                }
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("过期提示跳转异常", ex);
            }
        }

        private void OnWindowMouseMove(object sender, MouseEventArgs e)
        {
            // WPF's DragMove requires the left button to be held, so dragging happens only while
            // it is pressed.
            if (e.MouseDevice.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        #endregion
    }
}
