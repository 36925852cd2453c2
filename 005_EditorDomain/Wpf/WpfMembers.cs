/*
 * Gives four view models a ButtonVisibility property and a download report row a TextColor brush.
 * Each ButtonVisibility keeps its own backing field and is written only through Set.
 */
using System.Windows;

// The WPF build only (the editor): what the editor's rows bind to (details buttons, text colours).
namespace Editor.Domain.Common.Import
{
    public partial class ImportViewModel
    {
        /// <summary>
        /// Starts as Collapsed, so the row's details button neither shows nor takes layout space
        /// until code sets it to Visible.
        /// </summary>
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            // Passing the field by reference lets Set store the new value in it directly.
            set { Set(ref mButtonVisibility, value); }
        }
    }
}

namespace Editor.Domain.Common.Upload
{
    public partial class UploadCheckView
    {
        /// <summary>
        /// Hidden by default, as in the import view.
        /// </summary>
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }
    }

    public partial class UploadWorkView
    {
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }
    }
}

namespace Editor.Domain.Common.Batch
{
    public partial class BatchEditCheckView
    {
        /// <summary>
        /// Also starts hidden, so the batch check rows show no button until one is asked for.
        /// </summary>
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }
    }
}

namespace Editor.Domain.Common.Download
{
    public partial class DownloadReportDetailItemModel
    {
        /// <summary> The colour the row's texts take; null keeps the current one. </summary>
        public System.Windows.Media.Brush TextColor { get; set; }
    }
}
