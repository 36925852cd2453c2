using System.Windows;
using System.ComponentModel;

/// <summary>
/// 进度条
/// </summary>
namespace Editor.Application.CustomControls.CustomProgressBar
{
    /// <summary>
    /// 自定义进度条
    /// </summary>
    public partial class CustomProgressBar : Window
    {
        public CustomProgressBar()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 移动窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove is valid only while the left mouse button is down, which is why it is wired
            // to MouseLeftButtonDown on the whole window.
            this.DragMove();
        }
    }
}
