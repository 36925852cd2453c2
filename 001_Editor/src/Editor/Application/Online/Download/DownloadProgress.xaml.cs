/*
 * Drives two progress bars as whole-number percentages: one for the overall download and one for
 * the current step, which also shows the step's title. Both setters turn a current/total pair into
 * a percentage, hand the UI update to InvokeHelper.Invoke and log any exception.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain.Common;

#endregion

namespace Editor.Application.Online.Download
{
    /// <summary>
    ///     Interaction logic for DownloadProgress.xaml
    /// </summary>
    public partial class DownloadProgress : UserControl
    {
        #region Constructors

        public DownloadProgress()
        {
            InitializeComponent();
        }

        #endregion

        internal void SetTotalValue(double current, double total)
        {
            try
            {
                var v = 0.0;
                // Dividing by a zero total would give Infinity or NaN, so either value being zero
                // yields 0 percent.
                if (current == 0 || total == 0)
                {
                    v = 0;
                }
                else
                {
                    v = current / total;
                }

                // Scales to a percentage rounded to an integer. For example, 1 of 3 gives 33.3,
                // stored as 33. The result is not clamped, so 150 of 100 gives 150, and a NaN
                // ratio makes Convert.ToInt32 throw OverflowException, which is logged.
                v = Convert.ToInt32(v * 100);

                InvokeHelper.Invoke(this, () =>
                {
                    if (!double.IsNaN(v)) Line_TotalValue.Value = v;
                });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        internal void SetValue(string aStepTitle, double current, double total)
        {
            try
            {
                var v = 0.0;
                if (current == 0 || total == 0)
                {
                    v = 0;
                }
                else
                {
                    v = current / total;
                }

                v = Convert.ToInt32(v * 100);

                InvokeHelper.Invoke(this, () =>
                {
                    if (!double.IsNaN(v)) Line_StepValue.Value = v;
                    label_StepTitle.Content = aStepTitle;
                });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
    }
}
