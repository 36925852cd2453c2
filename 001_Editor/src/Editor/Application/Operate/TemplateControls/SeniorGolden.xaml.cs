/*
 * Gathers the inputs of a form into an MSeniorGolden model: a title, a description, an image,
 * display and target URLs, and three headings that are each followed by three subpath
 * text-and-link pairs. The host passes a shared key and owner window through InitControl, which
 * hands them to the child input controls. GetDataModel then reads every child and copies the
 * values into a new model, returning null if any read throws. The key and owner are kept in public
 * fields that the text boxes and the image item read back through delegates.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorGolden.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorGolden : System.Windows.Controls.UserControl
    {
        #region Member
        /// <summary>
        /// 关键字
        /// </summary>
        public DBKey mKey;

        /// <summary>
        /// 容器窗口
        /// </summary>
        public System.Windows.Window mOwner;
        #endregion

        #region Public Function
        /// <summary>
        /// 构造函数
        /// </summary>
        public SeniorGolden()
        {
            // The key starts as a fresh DBKey so it is non-null before InitControl runs; the owner
            // window stays null until then.
            mKey = new DBKey();
            InitializeComponent();
        }

        /// <summary>
        /// 初始化关键字和容器窗口
        /// </summary>
        /// <param name="aKey"></param>
        /// <param name="aOwner"></param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            // The arguments are stored first because the delegates assigned below read these
            // fields, not the arguments.
            mKey = aKey;
            mOwner = aOwner;

            // Each delegate captures this control and reads mKey and mOwner only when it is
            // invoked, so a later change to either field reaches the text boxes; the URL items
            // below instead receive the argument values once.
            TextBox_Title.GetDBKey = () => mKey;
            TextBox_Title.GetOwner = () => mOwner;

            TextBox_DescText.GetDBKey = () => mKey;
            TextBox_DescText.GetOwner = () => mOwner;

            TextBox_H11.GetDBKey = () => mKey;
            TextBox_H11.GetOwner = () => mOwner;

            TextBox_SubpathText11.GetDBKey = () => mKey;
            TextBox_SubpathText11.GetOwner = () => mOwner;

            TextBox_SubpathText12.GetDBKey = () => mKey;
            TextBox_SubpathText12.GetOwner = () => mOwner;

            TextBox_SubpathText13.GetDBKey = () => mKey;
            TextBox_SubpathText13.GetOwner = () => mOwner;

            TextBox_H21.GetDBKey = () => mKey;
            TextBox_H21.GetOwner = () => mOwner;

            TextBox_SubpathText21.GetDBKey = () => mKey;
            TextBox_SubpathText21.GetOwner = () => mOwner;

            TextBox_SubpathText22.GetDBKey = () => mKey;
            TextBox_SubpathText22.GetOwner = () => mOwner;

            TextBox_SubpathText23.GetDBKey = () => mKey;
            TextBox_SubpathText23.GetOwner = () => mOwner;

            TextBox_H31.GetDBKey = () => mKey;
            TextBox_H31.GetOwner = () => mOwner;

            TextBox_SubpathText31.GetDBKey = () => mKey;
            TextBox_SubpathText31.GetOwner = () => mOwner;

            TextBox_SubpathText32.GetDBKey = () => mKey;
            TextBox_SubpathText32.GetOwner = () => mOwner;

            TextBox_SubpathText33.GetDBKey = () => mKey;
            TextBox_SubpathText33.GetOwner = () => mOwner;


            // The image item is given only the key delegate, with no owner.
            ImageItem_PicImg.GetDBKey = () => mKey;

            // The URL items take the key and owner directly through their own InitControl; a
            // suffix such as 1_2 matches the subpath text box with the same digits in
            // GetDataModel.
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);

            HttpUrlItem_VisitUrl1_1.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl1_2.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl1_3.InitControl(aKey, aOwner);

            HttpUrlItem_VisitUrl2_1.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl2_2.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl2_3.InitControl(aKey, aOwner);

            HttpUrlItem_VisitUrl3_1.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl3_2.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl3_3.InitControl(aKey, aOwner);
        }

        /// <summary>
        /// 获取模型数据
        /// </summary>
        /// <returns></returns>
        public MSeniorGolden GetDataModel()
        {
            // Any exception from a child read is logged and makes the whole result null, so
            // callers must check for null rather than expect a partly filled model.
            try
            {
                MSeniorGolden Data = new MSeniorGolden();
                Data.Title = TextBox_Title.GetTextTrim();
                Data.DescText = TextBox_DescText.GetTextTrim();
                Data.PicImg = ImageItem_PicImg.GetImagePath();
                Data.ShowUrl = UrlItem_ShowUrl.GetUrl();
                Data.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();
                Data.H11 = TextBox_H11.GetTextTrim();

                // Each subpath pairs a trimmed text with the URL from the item with the same
                // digits; for example, SubpathText12 goes with HttpUrlItem_VisitUrl1_2.
                Data.SubpathText11 = TextBox_SubpathText11.GetTextTrim();
                Data.SubpathUrl11 = HttpUrlItem_VisitUrl1_1.GetUrl();
                Data.SubpathText12 = TextBox_SubpathText12.GetTextTrim();
                Data.SubpathUrl12 = HttpUrlItem_VisitUrl1_2.GetUrl();
                Data.SubpathText13 = TextBox_SubpathText13.GetTextTrim();
                Data.SubpathUrl13 = HttpUrlItem_VisitUrl1_3.GetUrl();

                // The second heading box, H21, fills model field H12, and the third box, H31,
                // fills H13 below.
                Data.H12 = TextBox_H21.GetTextTrim();

                Data.SubpathText21 = TextBox_SubpathText21.GetTextTrim();
                Data.SubpathUrl21 = HttpUrlItem_VisitUrl2_1.GetUrl();
                Data.SubpathText22 = TextBox_SubpathText22.GetTextTrim();
                Data.SubpathUrl22 = HttpUrlItem_VisitUrl2_2.GetUrl();
                Data.SubpathText23 = TextBox_SubpathText23.GetTextTrim();
                Data.SubpathUrl23 = HttpUrlItem_VisitUrl2_3.GetUrl();

                Data.H13 = TextBox_H31.GetTextTrim();

                Data.SubpathText31 = TextBox_SubpathText31.GetTextTrim();
                Data.SubpathUrl31 = HttpUrlItem_VisitUrl3_1.GetUrl();
                Data.SubpathText32 = TextBox_SubpathText32.GetTextTrim();
                Data.SubpathUrl32 = HttpUrlItem_VisitUrl3_2.GetUrl();
                Data.SubpathText33 = TextBox_SubpathText33.GetTextTrim();
                Data.SubpathUrl33 = HttpUrlItem_VisitUrl3_3.GetUrl();

                return Data;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("SeniorGolden.GetDataModel", e);
                return null;
            }
        }
        #endregion
    }
}
