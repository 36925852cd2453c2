/*
 * Builds the data model for an iOS app template, where the download URL and icon come from one of
 * two tabs: manual entry or an automatic app lookup. InitControl passes the key and owner to each
 * child, except IosAuto1, which gets only the key. GetDataModel first copies the shared title and
 * URL fields. It then takes the download URL and picture from whichever tab is selected. The auto
 * tab also records the chosen app in a one-element JSON list of app-library relations.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows.Documents;

using Editor.BLL;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// SeniorIosAdd.xaml 的交互逻辑
	/// </summary>
	public partial class SeniorIosAdd : UserControl
	{
		public DBKey mKey = new DBKey();
		public Window mOwner;

		public SeniorIosAdd()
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
			// The lambdas read mKey and mOwner when called, not when assigned here.
			this.TextBox_Title.GetDBKey = () => mKey;
			this.TextBox_Title.GetOwner = () => mOwner;
			this.TextBox_AppnameH1.GetDBKey = () => mKey;
			this.TextBox_AppnameH1.GetOwner = () => mOwner;
			this.TextBox_AppdescText.GetDBKey = () => mKey;
			this.TextBox_AppdescText.GetOwner = () => mOwner;
			this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
			this.SeniorIosManual1.InitControl(aKey, aOwner);
			this.IosAuto1.InitControl(aKey);
		}

		/// <summary>
		/// 获得对象
		/// </summary>
		/// <returns></returns>
		public MSeniorIos GetDataModel()
		{
			try
			{
				MSeniorIos Result = new MSeniorIos();
				Result.Title = TextBox_Title.GetTextTrim();
				Result.AppnameH1 = TextBox_AppnameH1.GetTextTrim();
				Result.AppdescText = TextBox_AppdescText.GetTextTrim();
				Result.ShowUrl = UrlItem_ShowUrl.GetUrl();
				Result.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();
				// If neither tab is selected, or the selected child returns null, IosdownloadUrl
				// and PicImg keep the model's defaults.
				if (TabItemManual.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MSeniorIosManual Temp = SeniorIosManual1.GetDataModel();
					if (Temp != null)
					{
						Result.IosdownloadUrl = Temp.DownloadUrl;
						Result.PicImg = Temp.ImagePath;
					}
				}
				// This check is separate from the manual one and runs after it, so if both tabs
				// report selected, the auto values overwrite the manual ones.
				if (TabItemAuto.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MIosAuto Temp = IosAuto1.GetIosAutoInfo();
					// A lookup with no App chosen writes nothing, which also leaves
					// AppLibRelations unset.
					if (Temp != null && Temp.App != null)
					{
						Result.IosdownloadUrl = Temp.App.downloadUrl;
						Result.PicImg = Temp.App.appLogo;
						
						// 存储应用商店主键
						{
							// The relation pairs the app's id with the source id from the lookup;
							// index 1 marks the template's only app slot.
							var App = new Privonex.shenmaapi.Model.AppLibRelation() { appId = Temp.App.appId, iosSourceId = Temp.AppSourceID, index = 1 };
							List<Privonex.shenmaapi.Model.AppLibRelation> Apps = new List<Privonex.shenmaapi.Model.AppLibRelation>() { App };
							Result.AppLibRelations = JsonHelper.SerializeObject(Apps);
						}
					}
				}
				return Result;
			}
			catch (Exception ex)
			{
				// Returns null rather than a partly filled model.
				LogHelper.Log.Print.Error("【SeniorIosAdd.GetDataModel】", ex);
				return null;
			}
		}
	}
}
