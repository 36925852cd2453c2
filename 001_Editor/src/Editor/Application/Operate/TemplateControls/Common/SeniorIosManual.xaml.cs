/*
 * Reads an image path and a download URL from two child controls into an MSeniorIosManual model.
 * InitControl stores the key and the owner and wires them into the children. GetDataModel copies
 * the children's current values into a new model, and it logs and returns null if any read throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Domain.Common;
using Pro.Common;
using Privonex.Tracking;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorIosManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosManual : UserControl
    {
        /// <summary>
        /// This default key is not passed to any child until InitControl runs.
        /// </summary>
        public DBKey mKey = new DBKey();

        public Window mOwner = null;

        public SeniorIosManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;

                HttpUrlItem_Download.InitControl(aKey, aOwner);

                // This is set after the URL item is initialised, so an exception there leaves the
                // image item without a key delegate.
                ImageItem_PicImg.GetDBKey = () => mKey;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error09450903_20191226", ex);
            }
        }

        public MSeniorIosManual GetDataModel()
        {
            try
            {
                MSeniorIosManual appdown = new MSeniorIosManual
                {
                    ImagePath = ImageItem_PicImg.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl()
                };

                return appdown;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error34903224_20191226", ex);
                return null;
            }
        }
    }

    public class MSeniorIosManual
    {
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
    }
}
