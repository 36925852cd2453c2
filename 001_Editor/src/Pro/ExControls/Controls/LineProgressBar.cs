using System.Windows.Controls;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// The running line of LoadingDialog: nothing reports progress to it, so it runs indeterminate.
    /// </summary>
    public class LineProgressBar : ProgressBar
    {
        public LineProgressBar()
        {
            IsIndeterminate = true;
        }
    }
}
