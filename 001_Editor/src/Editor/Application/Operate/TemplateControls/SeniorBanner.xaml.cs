/*
 * Collects the input of a banner template into an MSeniorBanner: a title, a description, one
 * image, a display URL and a target URL, and three sub-paths, each made of a text and a URL.
 * InitControl wires the database key and owner window into the child controls, and GetDataModel
 * reads them back, logging any exception and returning null.
 */
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.Operate.TemplateControls.Common;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;
using System.Windows.Controls;
using Editor.Application.CustomControls.SyteNor;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// SeniorBanner.xaml 的交互逻辑
    /// </summary>
    public partial class SeniorBanner : UserControl
    {
        /// <summary>
        /// Initialized here so the getter delegates return a non-null key even before InitControl
        /// replaces it.
        /// </summary>
        public DBKey mKey = new DBKey();
        public Window mOwner;

        /// <summary>
        /// SeniorBanner.xaml 构造函数 
        /// </summary>
        public SeniorBanner()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        /// <param name="aKey">数据库道具</param>
        /// <param name="aOwner">辅助前端获取视窗信息</param>
        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            // Assigned as delegates, so each text box looks up the current key and owner when it
            // needs them; the image item receives only the key getter.
            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;
            TextBox_DescText.GetDBKey = GetDBKey;
            TextBox_DescText.GetOwner = GetOwner;

            TextBox_SubpathH11.GetDBKey = GetDBKey;
            TextBox_SubpathH11.GetOwner = GetOwner;
            TextBox_SubpathH12.GetDBKey = GetDBKey;
            TextBox_SubpathH12.GetOwner = GetOwner;
            TextBox_SubpathH13.GetDBKey = GetDBKey;
            TextBox_SubpathH13.GetOwner = GetOwner;

            ImageItem_PicImg.GetDBKey = GetDBKey;

            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
            HttpUrlItem_SubUrl1.InitControl(aKey, aOwner);
            HttpUrlItem_SubUrl2.InitControl(aKey, aOwner);
            HttpUrlItem_SubUrl3.InitControl(aKey, aOwner);
        }

        private Window GetOwner()
        {
            return mOwner;
        }

        private DBKey GetDBKey()
        {
            return mKey;
        }

        /// <summary>
        /// 获取数据对象
        /// </summary>
        public MSeniorBanner GetDataModel()
        {
            try
            {
                MSeniorBanner model = new MSeniorBanner();
                // Read through the plain Text property and trimmed here, while the other text
                // boxes use GetTextTrim.
                model.Title = this.TextBox_Title.Text.Trim();
                model.DescText = TextBox_DescText.GetTextTrim();
                model.PicImg = this.ImageItem_PicImg.GetImagePath();
                model.ShowUrl = UrlItem_ShowUrl.GetUrl();
                model.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();
                // Each sub-path text is paired with the URL control of the same number, 1 to 3.
                model.SubpathH11 = TextBox_SubpathH11.GetTextTrim();
                model.SubpathUrl1 = HttpUrlItem_SubUrl1.GetUrl();
                model.SubpathH12 = TextBox_SubpathH12.GetTextTrim();
                model.SubpathUrl2 = HttpUrlItem_SubUrl2.GetUrl();
                model.SubpathH13 = TextBox_SubpathH13.GetTextTrim();
                model.SubpathUrl3 = HttpUrlItem_SubUrl3.GetUrl();

                return model;
            }
            catch (Exception e)
            {
                // Returns null instead of a partly filled model, so callers must check the result.
                LogHelper.Log.Print.Error("新增高级图文错误：", e);
                return null;
            }
        }
    }
}
