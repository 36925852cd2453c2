using System.Windows;

namespace Editor.Application.MainWindow
{
    public partial class CenterGridHelper
    {
        /// <summary> Suspends (true) or resumes the center grid's display: a suspended grid is not shown. </summary>
        internal void ToHangUp(bool aIsSleep)
        {
            CenterGrid.Visibility = aIsSleep ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary> Holds (true) or releases the center grid: a held grid stays shown but takes no input. </summary>
        internal void ToHangDisplay(bool aIsSleep)
        {
            CenterGrid.IsEnabled = !aIsSleep;
        }
    }
}
