/*
 * Extends CommonWindow for a styled window: after the template is applied it looks up a Grid part
 * by name and exposes it as WindowLayer. Private handlers close, maximize, minimize and restore
 * the window through SystemCommands, and two can-execute checks gate close and restore on the
 * current ResizeMode.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pro.Common.ExControls.Windows;
using Pro.ExControls.Log;

namespace Pro.ExControls.Windows
{
    /// <summary>
    /// 本方法提供窗体修改样式支持，使用者不应该使用本模块的任何元素
    /// </summary>
    public class ProWindow : CommonWindow
    {
        #region 属性项
        /// <summary>
        /// Must match the name of the Grid part in the window's control template.
        /// </summary>
        private const string WindowLayerHostStr = "PART_Window_Layer";
        private Grid _windowLayerHost;
        /// <summary>
        /// Null until OnApplyTemplate has run, or if the template has no such part.
        /// </summary>
        public override Grid WindowLayer => _windowLayerHost;
        #endregion

        #region 窗体事件

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // A missing part gives null without an exception; a part that is not a Grid throws
                // on the cast, which is logged and leaves the field unchanged.
                _windowLayerHost = (Grid)GetTemplateChild(WindowLayerHostStr);
            }
            catch (Exception e)
            {
                ExLog.Log.Print.Error(e);
            }
        }
        #endregion

        #region 指令交互

        #region 关闭窗体

        /// <summary>
        /// 当前指令是否允许执行关闭窗口
        /// </summary>
        private void CloseWindowCommandCallback(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Close is allowed in every resize mode except NoResize.
            e.CanExecute = ResizeMode != ResizeMode.NoResize;
        }

        /// <summary>
        /// 执行关闭窗口
        /// </summary>
        private void CloseWindowCommandHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            => SystemCommands.CloseWindow(this);
        #endregion

        #region 最大化窗体
        /// <summary>
        /// 执行最大化窗口
        /// </summary>
        private void MaximizeWindowCommandHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            => SystemCommands.MaximizeWindow(this);
        #endregion

        #region 最小化窗体
        /// <summary>
        /// 执行最小化窗口
        /// </summary>
        private void MinimizeWindowCommandHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            => SystemCommands.MinimizeWindow(this);
        #endregion

        #region 恢复窗口
        /// <summary>
        /// 执行恢复窗口
        /// </summary>
        private void RestoreWindowCommandHandler(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
            => SystemCommands.RestoreWindow(this);
        #endregion

        #region 恢复与最大化窗口
        /// <summary>
        /// 当前指令是否允许执行恢复窗体
        /// </summary>
        private void RestoreWindowCommandCallback(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            // Only the two resizable modes allow restore; NoResize and CanMinimize disable it.
            e.CanExecute = ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip;
        }
        #endregion

        #endregion
    }
}
