/*
 * Builds an MSeniorAndroidMultiManual from an app name box, an image item and a download URL item.
 * InitControl stores the key and the owner window and wires them into the children. Each call to
 * GetDataModel reads the children's current values into a fresh model, so later edits show up on
 * the next call. Failures in either method are logged rather than thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Editor.Domain.Common;
using Pro.Common;
using Privonex.Tracking;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorAndroidMultiManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorAndroidMultiManual : UserControl
    {
        public DBKey mKey = new DBKey();

        public Window mOwner = null;

        public SeniorAndroidMultiManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;

                // The name box gets both the key and the owner, while the image item below gets
                // only the key.
                TextBox_Appname.GetDBKey = () => mKey;
                TextBox_Appname.GetOwner = () => mOwner;

                ImageItem_PicImg.GetDBKey = () => mKey;

                HttpUrlItem_Download.InitControl(aKey, aOwner);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error7098843963_20191226", ex);
            }
        }

        public MSeniorAndroidMultiManual GetDataModel()
        {
            try
            {
                MSeniorAndroidMultiManual appdown = new MSeniorAndroidMultiManual
                {
                    AppName = TextBox_Appname.GetTextTrim(),
                    ImagePath = ImageItem_PicImg.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl()
                };

                return appdown;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error975017454_20191226", ex);
                // The partly filled model is discarded on any exception and null is returned, even
                // if some values were already read.
                return null;
            }
        }
    }

    /// <summary>
    /// Plain data holder; each property holds whatever its child control returned, with no checking
    /// here.
    /// </summary>
    public class MSeniorAndroidMultiManual
    {
        public string AppName { get; set; }
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
    }
}
