/*
 * Gathers an image path and a download URL from two child controls into an MSeniorAndroidManual
 * model, which has no app name. InitControl passes the key and the owner window to the children,
 * and GetDataModel reads their values back into a new model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Domain.Common;
using Privonex.Tracking;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorAndroidManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidManual : UserControl
    {
        public DBKey mKey = new DBKey();

        public Window mOwner = null;

        public SeniorAndroidManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;

                // If this call throws, mKey and mOwner are already set, but the image item never
                // gets its key delegate because the exception skips the next line.
                HttpUrlItem_Download.InitControl(aKey, aOwner);

                ImageItem_PicImg.GetDBKey = () => mKey;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error7349193814_20191226", ex);
            }
        }

        public MSeniorAndroidManual GetDataModel()
        {
            try
            {
                MSeniorAndroidManual appdown = new MSeniorAndroidManual
                {
                    ImagePath = ImageItem_PicImg.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl()
                };

                return appdown;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error819986833_20191226", ex);
                // A null result means reading a child failed. The error is only logged, so callers
                // must check for null.
                return null;
            }
        }
    }

    public class MSeniorAndroidManual
    {
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
    }
}
