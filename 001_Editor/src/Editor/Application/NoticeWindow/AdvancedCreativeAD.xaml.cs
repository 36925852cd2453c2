/*
 * Notice window that shows a background image until an embedded roll-ad control reports it has
 * finished loading, then switches to the ad grid. The constructor builds the ad control and hooks
 * the events. The Loaded handler starts a one-second timer, and each tick polls the control's
 * IsComplete flag, stopping the timer once it is true. Clicking the background image or the ad
 * opens the payment window, each click with its own source tag.
 */
using System;
using System.Windows;
using System.Windows.Threading;

namespace Editor.Application.NoticeWindow
{
    /// <summary>
    /// AdvancedCreativeAD.xaml 的交互逻辑
    /// </summary>
    public partial class AdvancedCreativeAD
    {
        #region 属性

        /// <summary>
        /// Created in the constructor. It stays null if setup throws before it is assigned, which
        /// the tick handler checks.
        /// </summary>
        Privonex.Ads.RollAdsControl m_ad;

        /// <summary>
        /// 计时器 用于检测广告位初始化
        /// </summary>
        DispatcherTimer m_timer;

        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvancedCreativeAD()
        {
            // Created outside the try block, so OnLoad and the tick handler always find a timer
            // even if later setup throws.
            m_timer = new DispatcherTimer();
            InitializeComponent();

            try
            {
                // Step 2: 初始化变量
                m_timer.Interval = TimeSpan.FromMilliseconds(1000);

                // Step 3: 绑定事件
                Image_Background.MouseLeftButtonDown += OnImageBackgroundMouseLeftClick;
                // Polling begins only once the window has loaded, not during construction.
                Loaded += OnLoad;
                m_timer.Tick += OnTimerCheckAdTick;

                // Step 4: 添加广告控件
                m_ad = new Privonex.Ads.RollAdsControl();
                m_ad.AdCategory = Privonex.Ads.EAdCategory.AdvancedAd;
                m_ad.AdType = Privonex.Ads.EAdType.Pop;

                m_ad.AdClickCallback = OnAdClick;
                Grid_Ad.Children.Add(m_ad);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("初始化异常", ex);
            }
        }

        private void OnTimerCheckAdTick(object sender, EventArgs e)
        {
            try
            {
                if (m_ad == null) return;

                // Until the ad is complete, the background image stays visible and the timer keeps
                // ticking every second.
                if (m_ad.IsComplete)
                {
                    Image_Background.Visibility = Visibility.Collapsed;
                    Grid_Ad.Visibility = Visibility.Visible;
                    m_timer.Stop();
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("检测广告加载状态异常", ex);
            }
        }

        /// <summary>
        /// 背景图片鼠标左键点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnImageBackgroundMouseLeftClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            Editor.Application.Manager.CheckManager.ShowPaymentWindow("AdvancedCreativeBackground", true);
        }

        private void OnLoad(object sender, RoutedEventArgs e)
        {
            try
            {
                m_timer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("启动广告检测计时器异常", ex);
            }
        }

        /// <summary>
        /// 生成广告跳转鼠标左键点击事件
        /// </summary>
        private void OnAdClick()
        {
            Editor.Application.Manager.CheckManager.ShowPaymentWindow("AdvancedCreativeAd", true);
        }

        #endregion
    }
}
