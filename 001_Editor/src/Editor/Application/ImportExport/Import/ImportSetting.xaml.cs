/*
 * Holds the two import options, how imported rows are applied (insert-or-update, insert only,
 * update only) and which URL set is used (mobile or PC), as two radio-button groups. Init
 * preselects insert-or-update and mobile. GetSetting reads the buttons inside InvokeHelper.Invoke
 * and maps them to ImportSettingModel values.
 */
using Editor.Domain.Common;
using Editor.Domain.Common.Import;
using System;
using System.Windows.Controls;

namespace Editor.Application.ImportExport.Import
{
    /// <summary>
    /// ImportSetting.xaml 的交互逻辑
    /// </summary>
    public partial class ImportSetting : UserControl
    {
        public ImportSetting()
        {
            InitializeComponent();
            Init();
        }

        void Init()
        {
            try
            {
                // These defaults mean a setting read before any user input still gives
                // InsertUpdate and Mobile.
                this.radioButton_InsertUpdate.IsChecked = true;
                this.radioButton_Mobile.IsChecked = true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public ImportSettingModel GetSetting()
        {
            ImportSettingModel model = new ImportSettingModel();

            InvokeHelper.Invoke(this, () =>
            {
                // The buttons are tested in order. If none of the three is checked, ImportOpt
                // keeps whatever default ImportSettingModel gives it.
                if (this.radioButton_InsertUpdate.IsChecked == true)
                {
                    model.ImportOpt = ImportOperat.InsertUpdate;
                }
                else if (this.radioButton_Insert.IsChecked == true)
                {
                    model.ImportOpt = ImportOperat.Insert;
                }
                else if (this.radioButton_Update.IsChecked == true)
                {
                    model.ImportOpt = ImportOperat.Update;
                }

                // Anything other than a checked mobile button maps to PC, including the case where
                // neither button is checked.
                if (this.radioButton_Mobile.IsChecked == true)
                {
                    model.UrlOpt = UrlOperat.Mobile;
                }
                else
                {
                    model.UrlOpt = UrlOperat.PC;
                }
            });

            // The model is filled inside the lambda passed to Invoke and returned after that call
            // comes back.
            return model;
        }
    }
}
