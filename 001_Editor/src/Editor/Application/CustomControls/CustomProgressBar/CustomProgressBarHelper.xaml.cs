/*
 * Wraps a CustomProgressBar window so other code can drive a progress dialog. A constructor stores
 * the display options and starting value and maximum. It then calls init, which builds the window,
 * makes the application's main window its owner, and wires the buttons and Closing event to the
 * public ClickCancel, ClickSwitch and ClickClose actions. Every later call that touches the window
 * goes through InvokeHelper.InvokeOnCheck at Normal dispatcher priority. Each method logs its own
 * exceptions instead of rethrowing them. Callers assign the actions, call ShowDialog, then update
 * the title, content and value as work runs.
 */
using System;
using System.Windows;

namespace Editor.Application.CustomControls.CustomProgressBar
{
    public class CustomProgressBarHelper
    {
        #region **第一步 参数声明
        /// <summary>
        /// 窗体对象
        /// </summary>
        public CustomProgressBar mControl;
        /// <summary>
        /// 点击 取消按钮  事件
        /// </summary>
        public Action ClickCancel;
        /// <summary>
        /// 点击 切换按钮  事件
        /// </summary>
        public Action ClickSwitch;
        /// <summary>
        /// 点击 关闭按钮  事件
        /// </summary>
        public Action ClickClose;
        #endregion
        //进度值
        double process = 0;
        /// <summary>
        /// 是否无限进度条
        /// </summary>
        bool IsIndeterminate = false; 
        /// <summary>
        /// 最大值
        /// </summary>
        double maximum = 1;
        /// <summary>
        /// 是否显示切换菜单按钮
        /// </summary>
        bool ShowSwitch = false;
        /// <summary>
        /// 是否显示取消按钮
        /// </summary>
        bool ShowCancel = true;
        /// <summary>
        /// Lets the caller choose an indeterminate bar and which buttons show. The fields must be
        /// set before init, because init reads them when it fills in the new window. Value and
        /// maximum start at 0 and 1.
        /// </summary>
        public CustomProgressBarHelper(bool aIsIndeterminate,bool aShowSwitch,bool aShowCancel)
        {
            try
            {
                IsIndeterminate = aIsIndeterminate;
                ShowSwitch = aShowSwitch;
                ShowCancel = aShowCancel;
                process = 0;
                maximum = 1;
                #region 调用初始化方法
                init();
                #endregion
            }
            catch (Exception ex)
            {
                // Errors are logged, not rethrown, so the caller gets an object back even if
                // set-up failed.
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 初始化事件
        /// </summary>
        private void init()
        {
            try
            {
                // The window is created on the calling thread before InvokeOnCheck uses it as the
                // target. All later set-up runs inside the delegate.
                mControl = new CustomProgressBar();//初始化对象
                InvokeHelper.InvokeOnCheck(mControl, () =>
                {
                        #region 以UI线程调用
                        if (mControl != null)
                        {
                            // Owning the window by the main window and centering on it places the
                            // dialog over the editor. The main window is read once, when the
                            // helper is built.
                            mControl.Owner = System.Windows.Application.Current.MainWindow;
                            mControl.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                            //设置默认值
                            mControl.progressBar_Center.IsIndeterminate = IsIndeterminate;
                            // Value 0 over maximum 1 starts a determinate bar empty.
                            mControl.progressBar_Center.Value = process;
                            mControl.progressBar_Center.Maximum = maximum;
                            // Both labels stay blank until SetTitle, SetContent or the
                            // three-argument SetValue fills them.
                            mControl.label_Title.Content = "";
                            mControl.label_Content.Content = "";
                            // 是否显示 取消按钮
                            if (ShowCancel)
                                mControl.button_Cancel.Visibility = System.Windows.Visibility.Visible;
                            else
                                mControl.button_Cancel.Visibility = System.Windows.Visibility.Collapsed;
                            //是否显示 切换菜单按钮
                            if (ShowSwitch)
                                mControl.button_Switch.Visibility = System.Windows.Visibility.Visible;
                            else
                                mControl.button_Switch.Visibility = System.Windows.Visibility.Collapsed;
                            //绑定事件
                            mControl.button_Cancel.Click += button_Cancel_Click;
                            // Handlers are attached once per new window, and each helper builds
                            // its own window, so no handler is subscribed twice.
                            mControl.button_Switch.Click += button_Switch_Click;
                            mControl.Closing += mControl_Closing;
                        }
                        #endregion
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// Defaults: a determinate bar, the switch button hidden, the cancel button shown, and
        /// value 0 of 1.
        /// </summary>
        public CustomProgressBarHelper()
        {
            try
            {
                IsIndeterminate = false;
                ShowSwitch = false;
                ShowCancel = true;
                process = 0;
                maximum = 1;
                init();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        /// <summary>
        /// 关闭按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void mControl_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling keeps the window open on every close request, including the title-bar
                // button and mControl.Close(). What happens next is left to ClickClose or a call
                // to Hide.
                e.Cancel = true;
                //当外部代码设置事件后 引发事件
                if (ClickClose != null)
                    ClickClose();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 切换按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_Switch_Click(object sender, RoutedEventArgs e)
        {
            // The action is invoked only when a caller assigned it; any exception it throws is
            // logged here.
            try
            {
                //当外部代码设置事件后 引发事件
                if (ClickSwitch != null)
                    ClickSwitch();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        /// <summary>
        /// 取消按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void button_Cancel_Click(object sender, RoutedEventArgs e)
        {
            // Cancel does not close or hide the window by itself; only the caller's ClickCancel
            // action reacts.
            try
            {
                //当外部代码设置事件后 引发事件
                if (ClickCancel != null)
                    ClickCancel();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #region 显示窗口
        /// <summary>
        /// 显示窗口
        /// </summary>
        public void ShowDialog()
        {
            try
            {
                // Window.ShowDialog is modal and blocks the thread it runs on while the dialog is
                // open. Progress updates therefore have to arrive from other code while it waits.
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    mControl.ShowDialog();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 关闭窗口
        /// <summary>
        /// 关闭窗口
        /// </summary>
        public void Close()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    // Close raises Closing, which mControl_Closing cancels before invoking
                    // ClickClose.
                    mControl.Close();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 隐藏窗口
        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public void Hide()
        {
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    // Hide keeps the window object and its handlers, so ShowDialog can show it
                    // again.
                    mControl.Hide();
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region 设置 进度内容
        /// <summary>
        /// 设置 进度内容
        /// </summary>
        /// <param name="aContent"></param>
        public void SetContent(string aContent)
        {
            try {
                InvokeHelper.InvokeOnCheck(mControl, () => 
                {
                    // Replaces only the content label; the bar and title are untouched.
                    mControl.label_Content.Content = aContent; 
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 设置 进度标题
        /// <summary>
        /// 设置 进度标题
        /// </summary>
        /// <param name="aTitle"></param>
        public void SetTitle(string aTitle)
        {
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () =>
                {
                    mControl.label_Title.Content = aTitle; 
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 设置 进度 值
        /// <summary>
        ///  设置 进度 值
        /// </summary>
        /// <param name="aCurrent"></param>
        /// <param name="aMax"></param>
        /// <param name="aContent"></param>
        public void SetValue(double aCurrent,double aMax,string aContent)
        {
            // The cached fields are updated before the UI call, so they hold the requested numbers
            // even if that call fails.
            process = aCurrent;
            maximum = aMax;
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    mControl.progressBar_Center.Value = aCurrent;
                    // Example: SetValue(30, 120, "Loading") shows the bar a quarter filled, with
                    // "Loading" as content.
                    mControl.progressBar_Center.Maximum = aMax; 
                    mControl.label_Content.Content = aContent; 
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion
        #region 设置 进度 值
        /// <summary>
        /// 设置 进度 值
        /// </summary>
        /// <param name="aCurrent"></param>
        public void SetValue(double aCurrent)
        {
            // Maximum stays at its last setting. For example, after SetValue(30, 120),
            // SetValue(60) shows the bar half filled.
            process = aCurrent;
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    mControl.progressBar_Center.Value = aCurrent; 
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion

        #region  设置 进度 值
        /// <summary>
        /// 设置 进度 值
        /// </summary>
        /// <param name="aCurrent"></param>
        /// <param name="aMax"></param>
        public void SetValue(double aCurrent, double aMax)
        {
            // Same as the three-argument overload, but it leaves the content label as it was.
            process = aCurrent;
            maximum = aMax;
            try
            {
                InvokeHelper.InvokeOnCheck(mControl, () => {
                    mControl.progressBar_Center.Value = aCurrent;
                    mControl.progressBar_Center.Maximum = aMax; 
                }, System.Windows.Threading.DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
        #endregion 
    }
}
