/*
 * Keeps a scrolling list of download detail rows, one per distinct title. SetData creates and
 * appends a DownloadDetailItem the first time a title is seen and records it in DetailObjs. It
 * then passes the model to that row, so later reports with the same title update the existing row
 * in place.
 */
#region

using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using Editor.Domain.Common;
using Editor.Domain.Common.Download;
using log4net;

#endregion

namespace Editor.Application.Online.Download
{
    /// <summary>
    ///     Interaction logic for DownloadDetails.xaml
    /// </summary>
    public partial class DownloadDetails : UserControl
    {
        #region Fields

        /// <summary>
        /// Maps each title to the row that was added to ListBox_Detail for it.
        /// </summary>
        private readonly ConcurrentDictionary<string, DownloadDetailItem> DetailObjs;

        #endregion

        #region Constructors

        public DownloadDetails()
        {
            DetailObjs = new ConcurrentDictionary<string, DownloadDetailItem>();

            InitializeComponent();
            expander.IsExpanded = true;
        }

        #endregion

        internal void SetData(DownloadReportDetailItemModel aData)
        {
            try
            {
                InvokeHelper.Invoke(this, () =>
                {
                    if (!DetailObjs.ContainsKey(aData.Title))
                    {
                        var tempObj = new DownloadDetailItem();
                        DetailObjs[aData.Title] = tempObj;
                        ListBox_Detail.Items.Add(tempObj);
                        ListBox_Detail.ScrollIntoView(tempObj);
                    }
                });

                // Looks up the row registered above. A null Title makes ConcurrentDictionary throw
                // ArgumentNullException, which the catch logs, and no row is added.
                DetailObjs[aData.Title].SetData(aData);
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error(e);
            }
        }
    }
}
