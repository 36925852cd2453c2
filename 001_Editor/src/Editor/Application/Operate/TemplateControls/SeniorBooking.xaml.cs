/*
 * Collects the fields of one new senior booking creative from its child controls. InitControl must
 * run first: it stores the key and owner and wires them into the children. GetDataModel then reads
 * each child into a fresh MSeniorBooking. The text and image children receive GetDBKey and
 * GetOwner as callbacks, so they read this control's fields when they call them, while the URL
 * children get the key and owner handed over directly.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// The fields of a new 高级预约 creative (MSeniorBooking), as the other senior add controls take them.
    /// </summary>
    public partial class SeniorBooking : UserControl
    {
        /// <summary>
        /// Holds a fresh key and a null owner until InitControl replaces them; a child callback
        /// that runs before then sees these.
        /// </summary>
        public DBKey mKey = new DBKey();
        public Window mOwner;

        public SeniorBooking()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            // Assigning methods rather than values means a second InitControl call reaches these
            // children without wiring them again, while the URL items below are only given the
            // arguments of each call.
            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;
            TextBox_DescText.GetDBKey = GetDBKey;
            TextBox_DescText.GetOwner = GetOwner;
            HttpUrlItem_TargetUrl.InitControl(aKey, aOwner);
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            ImageItem_PicImg.GetDBKey = GetDBKey;
            TextBox_SubpathH11.GetDBKey = GetDBKey;
            TextBox_SubpathH11.GetOwner = GetOwner;
            TextBox_SubpathPrice1.GetDBKey = GetDBKey;
            TextBox_SubpathPrice1.GetOwner = GetOwner;
            HttpUrlItem_SubpathUrl1.InitControl(aKey, aOwner);
            TextBox_SubpathH12.GetDBKey = GetDBKey;
            TextBox_SubpathH12.GetOwner = GetOwner;
            TextBox_SubpathPrice2.GetDBKey = GetDBKey;
            TextBox_SubpathPrice2.GetOwner = GetOwner;
            HttpUrlItem_SubpathUrl2.InitControl(aKey, aOwner);
            TextBox_SubpathH13.GetDBKey = GetDBKey;
            TextBox_SubpathH13.GetOwner = GetOwner;
            TextBox_SubpathPrice3.GetDBKey = GetDBKey;
            TextBox_SubpathPrice3.GetOwner = GetOwner;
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

        public MSeniorBooking GetDataModel()
        {
            // Any exception from any child read is logged and the partly filled model is dropped.
            // Callers get null rather than a model with missing fields, so they must check for it.
            try
            {
                MSeniorBooking model = new MSeniorBooking();
                model.Title = TextBox_Title.GetTextTrim();
                model.DescText = TextBox_DescText.GetTextTrim();
                model.TargetUrl = HttpUrlItem_TargetUrl.GetUrl();
                model.ShowUrl = UrlItem_ShowUrl.GetUrl();
                model.PicImg = ImageItem_PicImg.GetImagePath();
                model.SubpathH11 = TextBox_SubpathH11.GetTextTrim();
                model.SubpathPrice1 = TextBox_SubpathPrice1.GetTextTrim();
                model.SubpathUrl1 = HttpUrlItem_SubpathUrl1.GetUrl();
                model.SubpathH12 = TextBox_SubpathH12.GetTextTrim();
                model.SubpathPrice2 = TextBox_SubpathPrice2.GetTextTrim();
                model.SubpathUrl2 = HttpUrlItem_SubpathUrl2.GetUrl();
                model.SubpathH13 = TextBox_SubpathH13.GetTextTrim();
                model.SubpathPrice3 = TextBox_SubpathPrice3.GetTextTrim();
                model.SubpathUrl3 = HttpUrlItem_SubpathUrl3.GetUrl();
                return model;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("新增高级预约错误：", e);
                return null;
            }
        }
    }
}
