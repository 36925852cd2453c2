/*
 * Builds the data model for a template with three iOS app slots; each slot has its own manual tab
 * and auto-lookup tab. InitControl passes the key and owner to every child, giving the auto
 * controls only the key. GetDataModel copies the shared title and URLs, then fills each slot's
 * name, download URL and picture from whichever of its tabs is selected. Each auto-filled slot
 * also adds an app-library relation to one list, and that list is serialized into AppLibRelations
 * once all three slots are read.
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
	/// SeniorIosMultiAdd.xaml 的交互逻辑
	/// </summary>
	public partial class SeniorIosMultiAdd : UserControl
	{
		public DBKey mKey = new DBKey();
		public Window mOwner;

		public SeniorIosMultiAdd()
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
			// The lambdas read the fields at call time, so they follow any later change to mKey or
			// mOwner.
			this.TextBox_Title.GetDBKey = () => mKey;
			this.TextBox_Title.GetOwner = () => mOwner;
			this.UrlItem_ShowUrl.InitControl(aKey, aOwner);
			this.HttpUrlItem_VisitUrl.InitControl(aKey, aOwner);
			// Manual and auto controls are set up in slot order, one pair per slot.
			this.SeniorIosMultiManual1.InitControl(aKey, aOwner);
			this.IosAuto1.InitControl(aKey);
			this.SeniorIosMultiManual2.InitControl(aKey, aOwner);
			this.IosAuto2.InitControl(aKey);
			this.SeniorIosMultiManual3.InitControl(aKey, aOwner);
			this.IosAuto3.InitControl(aKey);
		}

		/// <summary>
		/// 获得对象
		/// </summary>
		/// <returns></returns>
		public MSeniorIosMulti GetDataModel()
		{
			try
			{
				MSeniorIosMulti Result = new MSeniorIosMulti();
				// Collects one relation for each slot whose auto tab yields an app; slots filled
				// manually add nothing.
				var Apps = new List<Privonex.shenmaapi.Model.AppLibRelation>();
				Result.Title = TextBox_Title.GetTextTrim();
				Result.ShowUrl = UrlItem_ShowUrl.GetUrl();
				Result.TargetUrl = HttpUrlItem_VisitUrl.GetUrl();
				// A slot with no selected tab, or whose selected child returns null, keeps the
				// model's defaults for its three fields.
				if (TabItemManual1.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MSeniorIosMultiManual Temp = SeniorIosMultiManual1.GetDataModel();
					if (Temp != null)
					{
						Result.Appname1H1 = Temp.AppName;
						Result.IosdownloadUrl1 = Temp.DownloadUrl;
						Result.Pic1Img = Temp.ImagePath;
					}
				}
				// Checked after the manual tab, so if both report selected, the auto values
				// replace the manual ones for this slot.
				if (TabItemAuto1.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MIosAuto Temp = IosAuto1.GetIosAutoInfo();
					if (Temp != null && Temp.App != null)
					{
						Result.Appname1H1 = Temp.App.appName;
						Result.IosdownloadUrl1 = Temp.App.downloadUrl;
						Result.Pic1Img = Temp.App.appLogo;
						
						// 存储应用商店主键
						{
							// The index carries the slot number, not the list position. For
							// example, if slot 1 is manual and slots 2 and 3 are auto, Apps holds
							// two entries with index 2 and 3.
							var App = new Privonex.shenmaapi.Model.AppLibRelation() { appId = Temp.App.appId, iosSourceId = Temp.AppSourceID, index = 1 };
							Apps.Add(App);
						}
					}
				}
				// Slot 2 repeats the same manual-then-auto pattern, writing the fields numbered 2.
				if (TabItemManual2.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MSeniorIosMultiManual Temp = SeniorIosMultiManual2.GetDataModel();
					if (Temp != null)
					{
						Result.Appname2H1 = Temp.AppName;
						Result.IosdownloadUrl2 = Temp.DownloadUrl;
						Result.Pic2Img = Temp.ImagePath;
					}
				}
				if (TabItemAuto2.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MIosAuto Temp = IosAuto2.GetIosAutoInfo();
					if (Temp != null && Temp.App != null)
					{
						Result.Appname2H1 = Temp.App.appName;
						Result.IosdownloadUrl2 = Temp.App.downloadUrl;
						Result.Pic2Img = Temp.App.appLogo;
						
						// 存储应用商店主键
						{
							var App = new Privonex.shenmaapi.Model.AppLibRelation() { appId = Temp.App.appId, iosSourceId = Temp.AppSourceID, index = 2 };
							Apps.Add(App);
						}
					}
				}
				// Slot 3 repeats the pattern, writing the fields numbered 3.
				if (TabItemManual3.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MSeniorIosMultiManual Temp = SeniorIosMultiManual3.GetDataModel();
					if (Temp != null)
					{
						Result.Appname3H1 = Temp.AppName;
						Result.IosdownloadUrl3 = Temp.DownloadUrl;
						Result.Pic3Img = Temp.ImagePath;
					}
				}
				if (TabItemAuto3.IsSelected)
				{
					Editor.Application.Operate.TemplateControls.Common.MIosAuto Temp = IosAuto3.GetIosAutoInfo();
					if (Temp != null && Temp.App != null)
					{
						Result.Appname3H1 = Temp.App.appName;
						Result.IosdownloadUrl3 = Temp.App.downloadUrl;
						Result.Pic3Img = Temp.App.appLogo;
						
						// 存储应用商店主键
						{
							var App = new Privonex.shenmaapi.Model.AppLibRelation() { appId = Temp.App.appId, iosSourceId = Temp.AppSourceID, index = 3 };
							Apps.Add(App);
						}
					}
				}
				// Assigned on every successful call, even when no slot used the auto tab and Apps
				// is empty.
				Result.AppLibRelations = JsonHelper.SerializeObject(Apps);
				return Result;
			}
			catch (Exception ex)
			{
				// Any exception discards the partly built model and its relations, and the method
				// returns null.
				LogHelper.Log.Print.Error("【SeniorIosMultiAdd.GetDataModel】", ex);
				return null;
			}
		}
	}
}
