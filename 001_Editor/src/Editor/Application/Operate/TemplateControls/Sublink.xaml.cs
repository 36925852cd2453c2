/*
 * Edits four sub-link rows, each with a text box and a URL item. InitControl gives every text box
 * callbacks for the key and owner window and initialises every URL item. GetDataModel copies row
 * n's trimmed text and URL into SubpathTextn and SubpathUrln of an MSublink.
 */
using System;
using System.Windows;
using Editor.Domain.Common;
using System.Windows.Controls;
using Editor.BLL.Factory;
using Editor.Application.CustomControls;
using Editor.Application.CustomControls.JwImageItem;
using Editor.Application.Operate.TemplateControls.Common;

namespace Editor.Application.Operate.TemplateControls
{
	/// <summary>
	/// The Sublink.xaml 的交互逻辑
	/// </summary>
	public partial class Sublink : System.Windows.Controls.UserControl {
		public DBKey mKey;
		public Window mOwner;

		public Sublink() {
			// Keeps mKey non-null until InitControl replaces it.
			mKey = new DBKey();
			InitializeComponent();
		}

		public void InitControl(DBKey aKey, Window aOwner) {
			// When Check fails, nothing is wired and the fields keep their constructor values.
			// There is no try/catch here, so unlike GetDataModel, exceptions reach the caller.
			if(Obfuscator.Hidden.Check(564)) {
				mKey = aKey;
				mOwner = aOwner;

				// Each callback reads the fields when invoked, so the text boxes see the values
				// InitControl stores.
				TextBox_SubpathText1.GetDBKey = () => {
					return mKey;
				};

				TextBox_SubpathText1.GetOwner = () => {
					return mOwner;
				};

				TextBox_SubpathText2.GetDBKey = () => {
					return mKey;
				};

				TextBox_SubpathText2.GetOwner = () => {
					return mOwner;
				};

				TextBox_SubpathText3.GetDBKey = () => {
					return mKey;
				};

				TextBox_SubpathText3.GetOwner = () => {
					return mOwner;
				};

				TextBox_SubpathText4.GetDBKey = () => {
					return mKey;
				};

				TextBox_SubpathText4.GetOwner = () => {
					return mOwner;
				};

				// The URL items receive the arguments themselves, not the callbacks.
				HttpUrlItem_VisitUrl1.InitControl(aKey, aOwner);
				HttpUrlItem_VisitUrl2.InitControl(aKey, aOwner);
				HttpUrlItem_VisitUrl3.InitControl(aKey, aOwner);
				HttpUrlItem_VisitUrl4.InitControl(aKey, aOwner);
			}
		}

		public Editor.Domain.EditorDB.MSublink GetDataModel() {
			try {
				// Rows are copied in order, and an exception from any getter drops the partly
				// filled model and returns null after logging.
				var _Model = new Editor.Domain.EditorDB.MSublink();
				_Model.SubpathText1 = TextBox_SubpathText1.GetTextTrim();
				_Model.SubpathUrl1 = HttpUrlItem_VisitUrl1.GetUrl();

				_Model.SubpathText2 = TextBox_SubpathText2.GetTextTrim();
				_Model.SubpathUrl2 = HttpUrlItem_VisitUrl2.GetUrl();

				_Model.SubpathText3 = TextBox_SubpathText3.GetTextTrim();
				_Model.SubpathUrl3 = HttpUrlItem_VisitUrl3.GetUrl();

				_Model.SubpathText4 = TextBox_SubpathText4.GetTextTrim();
				_Model.SubpathUrl4 = HttpUrlItem_VisitUrl4.GetUrl();

				return _Model;
			} catch(Exception ex) {
				LogHelper.Log.Print.Error(Obfuscator.Hidden.Text(31264), ex);
				return null;
			}
		}
	}
}
