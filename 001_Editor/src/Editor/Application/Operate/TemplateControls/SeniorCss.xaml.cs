/*
 * Collects a new senior style creative: title, target and shown URLs, one picture and three
 * description lines. InitControl must come before GetDataModel, since it stores the key and owner
 * that the children's GetDBKey and GetOwner callbacks return. GetDataModel copies every child into
 * a fresh MSeniorCss.
 */
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Editor.Application.Operate.TemplateControls
{
    /// <summary>
    /// The fields of a new 高级样式 creative (MSeniorCss), as the other senior add controls take them.
    /// </summary>
    public partial class SeniorCss : UserControl
    {
        /// <summary>
        /// These stay at a new key and a null owner until InitControl.
        /// </summary>
        public DBKey mKey = new DBKey();
        public Window mOwner;

        public SeniorCss()
        {
            InitializeComponent();
        }

        public void InitControl(DBKey aKey, Window aOwner)
        {
            mKey = aKey;
            mOwner = aOwner;

            TextBox_Title.GetDBKey = GetDBKey;
            TextBox_Title.GetOwner = GetOwner;
            HttpUrlItem_TargetUrl.InitControl(aKey, aOwner);
            UrlItem_ShowUrl.InitControl(aKey, aOwner);
            // The picture item gets only the key getter, unlike the text boxes, which also get the
            // owner getter.
            ImageItem_PicImg.GetDBKey = GetDBKey;
            TextBox_Desc1Text.GetDBKey = GetDBKey;
            TextBox_Desc1Text.GetOwner = GetOwner;
            TextBox_Desc2Text.GetDBKey = GetDBKey;
            TextBox_Desc2Text.GetOwner = GetOwner;
            TextBox_Desc3Text.GetDBKey = GetDBKey;
            TextBox_Desc3Text.GetOwner = GetOwner;
        }

        private Window GetOwner()
        {
            return mOwner;
        }

        private DBKey GetDBKey()
        {
            return mKey;
        }

        public MSeniorCss GetDataModel()
        {
            // Any exception while reading the children is logged and turns into a null result,
            // which callers have to check before using the model.
            try
            {
                MSeniorCss model = new MSeniorCss();
                model.Title = TextBox_Title.GetTextTrim();
                model.TargetUrl = HttpUrlItem_TargetUrl.GetUrl();
                model.ShowUrl = UrlItem_ShowUrl.GetUrl();
                model.PicImg = ImageItem_PicImg.GetImagePath();
                model.Desc1Text = TextBox_Desc1Text.GetTextTrim();
                model.Desc2Text = TextBox_Desc2Text.GetTextTrim();
                model.Desc3Text = TextBox_Desc3Text.GetTextTrim();
                return model;
            }
            catch (Exception e)
            {
                LogHelper.Log.Print.Error("新增高级样式错误：", e);
                return null;
            }
        }
    }
}
