/*
 * Collects a new senior booth creative: a title, target and shown URLs, and three sub-paths that
 * each hold a heading, a text, a picture and a URL. InitControl stores the key and owner and wires
 * every child to them. GetDataModel then copies each child's current entry into a fresh
 * MSeniorBooth, field by field in layout order.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// The fields of a new 高级展位 creative (MSeniorBooth), as the other senior add controls take them.
    /// </summary>
    public partial class SeniorBooth : UserControl
    {
        /// <summary>
        /// The default key and null owner stand until InitControl runs, so GetDataModel or a
        /// child's callback used before then works with these.
        /// </summary>
        public DBKey mKey = new DBKey();
        public Window mOwner;

        public SeniorBooth()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            // Text boxes get both getters and image items only the key getter. As delegates they
            // return the fields' values at call time, so they follow a later InitControl.
            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;
            // URL items are initialised with the arguments themselves instead of getters.
            HttpUrlItem_TargetUrl.InitControl(aKey, aOwner);
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            TextBox_SubpathH11.GetDBKey = GetDBKey;
            TextBox_SubpathH11.GetOwner = GetOwner;
            TextBox_SubpathText1.GetDBKey = GetDBKey;
            TextBox_SubpathText1.GetOwner = GetOwner;
            ImageItem_Pic1Img.GetDBKey = GetDBKey;
            HttpUrlItem_SubpathUrl1.InitControl(aKey, aOwner);
            TextBox_SubpathH12.GetDBKey = GetDBKey;
            TextBox_SubpathH12.GetOwner = GetOwner;
            TextBox_SubpathText2.GetDBKey = GetDBKey;
            TextBox_SubpathText2.GetOwner = GetOwner;
            ImageItem_Pic2Img.GetDBKey = GetDBKey;
            HttpUrlItem_SubpathUrl2.InitControl(aKey, aOwner);
            TextBox_SubpathH13.GetDBKey = GetDBKey;
            TextBox_SubpathH13.GetOwner = GetOwner;
            TextBox_SubpathText3.GetDBKey = GetDBKey;
            TextBox_SubpathText3.GetOwner = GetOwner;
            ImageItem_Pic3Img.GetDBKey = GetDBKey;
            HttpUrlItem_SubpathUrl3.InitControl(aKey, aOwner);
        }

        private Window GetOwner()
        {
            return mOwner;
        }

        private DBKey GetDBKey()
        {
            return mKey;
        }

        public MSeniorBooth GetDataModel()
        {
            // A failure in any child getter is logged with the booth message and yields null, so
            // no half-filled model reaches the caller; a null return is the only sign of failure.
            try
            {
                MSeniorBooth model = new MSeniorBooth();
                model.Title = TextBox_Title.GetTextTrim();
                model.TargetUrl = HttpUrlItem_TargetUrl.GetUrl();
                model.ShowUrl = UrlItem_ShowUrl.GetUrl();
                model.SubpathH11 = TextBox_SubpathH11.GetTextTrim();
                model.SubpathText1 = TextBox_SubpathText1.GetTextTrim();
                model.Pic1Img = ImageItem_Pic1Img.GetImagePath();
                model.SubpathUrl1 = HttpUrlItem_SubpathUrl1.GetUrl();
                model.SubpathH12 = TextBox_SubpathH12.GetTextTrim();
                model.SubpathText2 = TextBox_SubpathText2.GetTextTrim();
                model.Pic2Img = ImageItem_Pic2Img.GetImagePath();
                model.SubpathUrl2 = HttpUrlItem_SubpathUrl2.GetUrl();
                model.SubpathH13 = TextBox_SubpathH13.GetTextTrim();
                model.SubpathText3 = TextBox_SubpathText3.GetTextTrim();
                model.Pic3Img = ImageItem_Pic3Img.GetImagePath();
                model.SubpathUrl3 = HttpUrlItem_SubpathUrl3.GetUrl();
                return model;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("新增高级展位错误：", e);
                return null;
            }
        }
    }
}
