/*
 * Builds the data model for an image-link template from its child input controls. InitControl must
 * run first: it hands the shared DBKey and owner window to each child, either as accessor lambdas
 * or through the child's own InitControl. GetDataModel then copies each child's trimmed text,
 * image path or URL into a new MSeniorImgLink.
 */
using System;
using System.Xml.Serialization;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

using Editor.BLL;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// SeniorImgLink.xaml 的交互逻辑
	/// </summary>
	public partial class SeniorImgLink : UserControl
	{
		/// <summary>
		/// Key shared with the child controls; it holds a fresh DBKey only until InitControl
		/// replaces it.
		/// </summary>
		public DBKey mKey = new DBKey();
		public Window mOwner;

		public SeniorImgLink()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 初始化组件
		/// </summary>
		/// <param name="aKey"></param>
		public void InitControl(DBKey aKey, Window aOwner)
		{
			mKey = aKey;
			this.mOwner = aOwner;
			// These lambdas read mKey and mOwner each time they are called, so the text boxes see
			// any later change to these fields, while the URL items below receive aKey and aOwner
			// once as values.
			this.TextBox_Title.GetDBKey = () => mKey;
			this.TextBox_Title.GetOwner = () => mOwner;
			this.TextBox_DescText.GetDBKey = () => mKey;
			this.TextBox_DescText.GetOwner = () => mOwner;
			this.TextBox_SubpathText1.GetDBKey = () => mKey;
			this.TextBox_SubpathText1.GetOwner = () => mOwner;
			this.TextBox_SubpathText2.GetDBKey = () => mKey;
			this.TextBox_SubpathText2.GetOwner = () => mOwner;
			this.ImageItem_PicImg.GetDBKey = () => mKey;
			this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl1.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl2.InitControl(aKey, aOwner);
			this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
		}

		/// <summary>
		/// 获得对象
		/// </summary>
		/// <returns></returns>
		public MSeniorImgLink GetDataModel()
		{
			// Any exception from a child control discards the partly filled model, so callers get
			// either a complete model or null.
			try
			{
				MSeniorImgLink Result = new MSeniorImgLink();
				Result.Title = TextBox_Title.GetTextTrim();
				Result.DescText = TextBox_DescText.GetTextTrim();
				Result.PicImg = ImageItem_PicImg.GetImagePath();
				Result.ShowUrl = UrlItem_ShowUrl.GetUrl();
				Result.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();
				Result.SubpathText1 = TextBox_SubpathText1.GetTextTrim();
				Result.SubpathUrl1 = HttpUrlItem_VisitUrl1.GetUrl();
				Result.SubpathText2 = TextBox_SubpathText2.GetTextTrim();
				Result.SubpathUrl2 = HttpUrlItem_VisitUrl2.GetUrl();
				return Result;
			}
			catch (Exception ex)
			{
				LogHelper.Log.Print.Error("【SeniorIosAdd.GetDataModel】", ex);
				return null;
			}
		}
	}
}
