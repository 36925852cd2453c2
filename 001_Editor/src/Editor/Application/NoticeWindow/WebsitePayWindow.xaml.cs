/*
 * Notice window that directs the user to pay on the website. It sends a show tracking event when
 * built. Its go button sends a click event and opens the payment web page through the shell.
 * Cancel and close only close the window, while go leaves it open.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Editor.Application.NoticeWindow
{
    /// <summary>
    /// WebsitePayWindow.xaml 的交互逻辑
    /// </summary>
    public partial class WebsitePayWindow
    {
        #region 属性

        public bool ReturnResult { get; set; }

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public WebsitePayWindow()
        {
            // Runs before the try block, so the named buttons exist when their handlers are
            // attached.
            InitializeComponent();
            try
            {
                //跳转到购买界面提示
                Privonex.Tracking.TrackingManager.Show(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 203, "网站付费提示", Privonex.Tracking.EDepth.First);

                // 绑定立即改善事件
                Button_Go.Click += OnButtonGoClick;
                Button_Cancel.Click += OnButtonCancelClick;
                Button_Close.Click += OnButtonCloseClick;
                MouseMove += OnWindowMouseMove;
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("初始化网站付费窗口异常", ex);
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
                Privonex.Tracking.TrackingManager.Click(Privonex.Tracking.model.EModuleCode.PolymerizationEditorClient, 204, "网站付费提示按钮", Privonex.Tracking.EDepth.Normal);

                // A failure to launch the browser is caught and logged below, and the window stays
                // open.
                Process.Start("https://www.shop.example/pay");
            }
            catch (System.Exception ex)
            {
                LogHelper.Log.Print.Error("网站付费跳转异常", ex);
            }
        }

        private void OnWindowMouseMove(object sender, MouseEventArgs e)
        {
            // DragMove is called only while the left button is held, as WPF requires.
            if (e.MouseDevice.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }

        #endregion
    }
}
