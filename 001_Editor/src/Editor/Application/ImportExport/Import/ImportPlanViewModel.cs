using System.Windows;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.Application.ImportExport.Import
{
    /// <summary> A plan of the import's plan list: checked or not, its status and the name it imports under. </summary>
    public class ImportPlanViewModel : NotifyModel
    {
        /// <summary> The table the list searches. </summary>
        public static readonly string TableName = JW_Plan.TableName;

        public long UUID { get; set; }

        public string Name { get; set; }

        private bool mProSelected;
        public bool ProSelected
        {
            get { return mProSelected; }
            set { Set(ref mProSelected, value); }
        }

        private string mSelectStatus;
        public string SelectStatus
        {
            get { return mSelectStatus; }
            set { Set(ref mSelectStatus, value); }
        }

        private string mImportName;
        public string ImportName
        {
            get { return mImportName; }
            set { Set(ref mImportName, value); }
        }

        private Visibility mButtonVisibility = Visibility.Collapsed;
        public Visibility ButtonVisibility
        {
            get { return mButtonVisibility; }
            set { Set(ref mButtonVisibility, value); }
        }

        /// <summary> Takes the values of aSource. </summary>
        public void Copy(ImportPlanViewModel aSource)
        {
            UUID = aSource.UUID;
            Name = aSource.Name;
            ProSelected = aSource.ProSelected;
            SelectStatus = aSource.SelectStatus;
            ImportName = aSource.ImportName;
            ButtonVisibility = aSource.ButtonVisibility;
        }
    }
}
