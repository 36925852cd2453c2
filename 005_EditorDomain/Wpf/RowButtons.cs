using System.Windows;

// The WPF build only (the editor): whether a progress row shows its details button.
namespace Editor.Domain.Common.Import
{
    public partial class ImportViewModel
    {
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }
    }
}

namespace Editor.Domain.Common.Upload
{
    public partial class UploadCheckView
    {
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
        private Visibility mButtonVisibility = Visibility.Collapsed;

        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }
    }
}
