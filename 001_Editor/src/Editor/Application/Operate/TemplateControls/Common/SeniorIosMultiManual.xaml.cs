/*
 * Gathers an app name, an image and a download URL from three child controls into an
 * MSeniorIosMultiManual. InitControl stores the key and owner window. It gives the name box and
 * image item delegates that read these fields back, so they see the current values. The download
 * field gets the same key and owner directly. GetDataModel then reads each child and returns null
 * if any read throws, after logging the error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Domain.Common;

namespace Editor.Application.Operate.TemplateControls.Common
{
    /// <summary>
    /// SeniorIosMultiManual.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorIosMultiManual : UserControl
    {
        public DBKey mKey;
        public Window mOwner;

        public SeniorIosMultiManual()
        {
            // Default key, replaced by InitControl; until then GetDBKey returns this instance
            // rather than null.
            mKey = new Domain.Common.DBKey();
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            try
            {
                mKey = aKey;
                mOwner = aOwner;
                // Delegates rather than values, so the children read whatever mKey and mOwner hold
                // when they call.
                TextBox_Appname.GetDBKey = GetDBKey;
                TextBox_Appname.GetOwner = GetOwner;
                ImageItem_PicImg.GetDBKey = GetDBKey;
                // The download field is given the key and owner directly instead of through
                // delegates.
                HttpUrlItem_Download.InitControl(aKey, aOwner);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("初始化SeniorIosMultiManual.InitControl异常.",ex);
            }
            
        }

        Window GetOwner()
        {
            return mOwner;
        }

        DBKey GetDBKey()
        {
            return mKey;
        }


        public MSeniorIosMultiManual GetDataModel()
        {
            MSeniorIosMultiManual result;
            try
            {
                result = new MSeniorIosMultiManual();
                result.AppName = TextBox_Appname.GetTextTrim();
                result.ImagePath = ImageItem_PicImg.GetImagePath();
                result.DownloadUrl = HttpUrlItem_Download.GetUrl();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error("转化SeniorIosMultiManual模型异常.", ex);
                // Any failure while reading a child drops the partial model, so callers must
                // handle null.
                result = null;
            }
          
            return result;
        }
    }
}
