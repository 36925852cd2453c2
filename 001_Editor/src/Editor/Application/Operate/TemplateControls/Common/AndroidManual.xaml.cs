/*
 * Lets the user enter the app name, picture, download URL and detail URL by hand, and returns them
 * as an MAndroidManual. InitControl gives the name box and image item callbacks that read mKey and
 * mOwner, and passes the key and owner straight to both URL items.
 */
using System;
using System.Windows;
using Editor.Domain.Common;
using System.Windows.Controls;
using Editor.BLL.Factory;
using Privonex.shenmaapi.Model;
using Editor.Application.CustomControls;
using Editor.Application.CustomControls.JwImageItem;
using Privonex.MainSDK.Models;

namespace Editor.Application.Operate.TemplateControls.Common
{
	/// <summary>
	/// The AndroidManual.xaml 的交互逻辑
	/// </summary>
	public partial class AndroidManual : System.Windows.Controls.UserControl {
		public DBKey mKey;
		public Window mOwner;


		public AndroidManual() {
			// mKey starts as a new DBKey rather than null until InitControl replaces it.
			mKey = new DBKey();
			InitializeComponent();
		}

		/// <summary>
		///  初始化
		/// </summary>
		public void InitControl(DBKey aKey, Window aOwner) {
			try {
				mKey = aKey;
				mOwner = aOwner;

				// The callbacks read the fields when invoked, so a later change to mKey reaches
				// these controls. The URL items get aKey only once.
				TextBox_Appname.GetDBKey = () => {
					return mKey;
				};

				TextBox_Appname.GetOwner = () => {
					return mOwner;
				};

				ImageItem_PicImg.GetDBKey = () => {
					return mKey;
				};

				HttpUrlItem_Download.InitControl(aKey, aOwner);
				HttpUrlItem_Detail.InitControl(aKey, aOwner);
			} catch(Exception ex) {
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31928), ex);
			}
		}

		/// <summary>
		///  获取数据集合
		/// </summary>
		public MAndroidManual GetDataModel() {
			try {
				// Any exception from a child getter is logged and yields null instead of a partial
				// model.
				return new MAndroidManual {
					AppName = TextBox_Appname.GetTextTrim(),
					ImagePath = ImageItem_PicImg.GetImagePath(),
					DownloadUrl = HttpUrlItem_Download.GetUrl(),
					DetailUrl = HttpUrlItem_Detail.GetUrl()
				};
			} catch(Exception ex) {
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31954), ex);
				return null;
			}
		}
	}
}
