/*
 * Hosts the editor's main view and drives its start-up through MainManager: configuration and
 * control setup in the constructor, and data loading once the control is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.BackTaskBar;
using Editor.Application.Manager;
using Editor.BLL;
using Editor.Application.Operate.ActionPanel;
using System.Runtime.CompilerServices;

namespace Editor.Application.MainWindow
{
    /// <summary>
    /// EditorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class EditorWindow : UserControl
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EditorWindow()
        {
            try
            {
                this.InitializeComponent();
                // Config loads before ToInitControl, and data waits for Loaded so the visual tree
                // exists first.
                MainManager.ToLoadConfig("");
                MainManager.ToInitControl(this);
                this.Loaded += this.EditorWindowLoaded;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("EditorWindow.InitializeComponent错误###", ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditorWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded event, which WPF raises again if the control is re-added to the
            // tree.
            MainManager.ToLoadControlData();
        }
    }
}
