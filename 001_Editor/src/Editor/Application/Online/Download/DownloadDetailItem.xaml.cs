/*
 * A single row in the download detail list, showing a title, content and description as label
 * text. Each setter hands its label assignment to InvokeHelper.Invoke with this control and logs
 * any exception instead of rethrowing, so a failed update leaves the labels unchanged and the
 * caller carries on. SetData fills all three labels from one model in a single invoked action.
 */
#region

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;

#endregion

namespace Editor.Application.Online.Download
{
    /// <summary>
    ///     Interaction logic for DownloadDetailItem.xaml
    /// </summary>
    public partial class DownloadDetailItem : UserControl
    {
        #region Constructors

        public DownloadDetailItem()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Replaces only the title text; the foreground and the other two labels are left as they
        /// are.
        /// </summary>
        public void SetTitle(string aValue)
        {
            try
            {
                InvokeHelper.Invoke(this, () => { Label_Title.Content = aValue; });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        public void SetContent(string aValue)
        {
            try
            {
                InvokeHelper.Invoke(this, () => { Label_Content.Content = aValue; });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        public void SetDesc(string aValue)
        {
            try
            {
                InvokeHelper.Invoke(this, () => { Label_Desc.Content = aValue; });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }

        /// <summary>
        /// The three labels take the model's strings as they stand, but the colour is applied only
        /// when TextColor is set, so a null colour keeps whatever brush the labels already have,
        /// including one set by an earlier call.
        /// </summary>
        internal void SetData(DownloadReportDetailItemModel aData)
        {
            try
            {
                InvokeHelper.Invoke(this,
                    () =>
                    {
                        Label_Title.Content = aData.Title;
                        Label_Desc.Content = aData.Desc;
                        Label_Content.Content = aData.Content;

                        if (aData.TextColor != null)
                        {
                            Label_Title.Foreground = aData.TextColor;
                            Label_Desc.Foreground = aData.TextColor;
                            Label_Content.Foreground = aData.TextColor;
                        }
                    });
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
    }
}
