/*
 * Shows a spinner only when a busy period lasts longer than a configured delay, plus an optional
 * text label. Begin starts a DispatcherTimer whose first tick shows the spinner and stops the
 * timer. End stops a pending timer and hides the spinner, so work that finishes before the delay
 * never shows it. The BusyText dependency property drives the label from its change callback, and
 * _isShow holds the spinner's current state so its visibility is set only on a real switch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Editor.Application.CustomControls.MelviRix
{
    /// <summary>
    /// 忙标记
    /// </summary>
    public partial class EditorBusySign : UserControl
    {
        /// <summary>
        /// 忙碌标记框体显示的文本依赖属性
        /// </summary>
        public static readonly DependencyProperty BusyTextProperty = DependencyProperty.Register("BusyText", typeof(string), typeof(EditorBusySign), new PropertyMetadata("", new PropertyChangedCallback(OnBusyTextPropertyChanged)));
        /// <summary>
        /// 忙碌标记框体显示的文本
        /// 设置为空字符串或null则隐藏文本
        /// </summary>
        public string BusyText
        {
            get { return (string)GetValue(BusyTextProperty); }
            set { SetValue(BusyTextProperty, value); }
        }
        /// <summary>
        /// BusyText属性值改变
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnBusyTextPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            EditorBusySign obj = d as EditorBusySign;
            if (obj != null)
            {
                // Null or empty text clears and hides the label, and Hidden keeps its layout
                // space, unlike Collapsed. The callback runs only when the value changes, so the
                // label keeps its XAML state until BusyText is first set to something other than
                // the default empty string.
                if (string.IsNullOrEmpty(obj.BusyText))
                {
                    obj.Label_Tip.Content = "";
                    obj.Label_Tip.Visibility = Visibility.Hidden;
                }
                else
                {
                    obj.Label_Tip.Content = obj.BusyText;
                    obj.Label_Tip.Visibility = Visibility.Visible;
                }
            }
        }
        /// <summary>
        /// 开始计时的定时器
        /// </summary>
        private DispatcherTimer _timer;
        /// <summary>
        /// 忙碌状态显示设置
        /// </summary>
        private bool _isShow = false;
        /// <summary>
        /// 构造方法
        /// </summary>
        public EditorBusySign()
        {
            InitializeComponent();
            _timer = new DispatcherTimer();
            // The five-argument TimeSpan constructor takes days, hours, minutes, seconds and
            // milliseconds, so BusySignDelay is read as milliseconds; for example, 500 gives a
            // half-second delay.
            _timer.Interval = new TimeSpan(0, 0, 0, 0, Domain.Config.EditorConfig.BusySignDelay);
            _timer.Tick += timer_Tick;
        }
        /// <summary>
        /// 定时器触发
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // DispatcherTimer ticks on the dispatcher thread that created it, so the spinner
                // can be changed here directly.
                ShowBusySign(true);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
            finally
            {
                // Stopping in finally makes the timer fire only once per Begin, even if showing
                // the spinner throws.
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                }
            }
        }
        /// <summary>
        /// 延迟指定时间显示忙标记
        /// </summary>
        public void Begin()
        {
            try
            {
                // Stopping before Start restarts the countdown, so calling Begin again during the
                // delay pushes the spinner back by a full interval.
                if (_timer.IsEnabled)
                {
                    _timer.Stop();
                }
                _timer.Start();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 隐藏忙标记
        /// </summary>
        public void End()
        {
            // Stopping a still-pending timer cancels the delayed show. If the spinner was never
            // shown, hiding it is a no-op.
            if (_timer != null && _timer.IsEnabled)
            {
                _timer.Stop();
            }
            ShowBusySign(false);
        }
        /// <summary>
        /// 显示忙标记
        /// </summary>
        /// <param name="aIsShow"></param>
        private void ShowBusySign(bool aIsShow)
        {
            try
            {
                lock (this)
                {
                    // Only a change of state touches the spinner, so repeated show or hide calls
                    // do nothing.
                    if (_isShow != aIsShow)
                    {
                        _isShow = aIsShow;
                        if (_isShow)
                        {
                            ImageAwesome_Spinner.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            // Hidden leaves the spinner's layout space in place, so the control
                            // keeps its size while idle.
                            ImageAwesome_Spinner.Visibility = Visibility.Hidden;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("ShowBusySign", ex);
            }
        }
    }
}
