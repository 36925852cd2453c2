/*
 * Collects an app name, an image path and a download URL from three child controls into an
 * MIosManual model. InitControl stores the key and the owner window and passes them to the
 * children. GetDataModel then reads each child's current value into a new model. Both methods log
 * any exception instead of throwing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.CustomControls.SyteNor;
using Editor.Domain.Common;
using Privonex.Tracking;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// IosManual.xaml 的交互逻辑
    /// </summary>
    public partial class IosManual : UserControl
    {
        /// <summary>
        /// Starts as a new DBKey so that the field is not null before InitControl replaces it.
        /// </summary>
        public DBKey mKey = new DBKey();

        public Window mOwner = null;

        public IosManual()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;

                // These lambdas read the field each time they are called, so a later change to
                // mKey or mOwner reaches the child. The URL item below keeps the aKey passed at
                // this call instead.
                TextBox_Appname.GetDBKey = () => mKey;
                TextBox_Appname.GetOwner = () => mOwner;

                ImageItem_PicImg.GetDBKey = () => mKey;

                HttpUrlItem_Download.InitControl(aKey, aOwner);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error8214589_20191226", ex);
            }
        }

        public MIosManual GetDataModel()
        {
            try
            {
                MIosManual appdown = new MIosManual
                {
                    AppName = TextBox_Appname.GetTextTrim(),
                    ImagePath = ImageItem_PicImg.GetImagePath(),
                    DownloadUrl = HttpUrlItem_Download.GetUrl()
                };

                return appdown;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("error1469188899_20191226", ex);
                // Callers get null here, not an exception, whenever reading any child fails.
                return null;
            }
        }
    }

    public class MIosManual
    {
        public string AppName { get; set; }
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
    }
}
