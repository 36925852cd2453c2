/*
 * Pairs the app and channel package chosen in AndroidAuto, filled by its GetDataModel.
 */
using Privonex.shenmaapi.Model;

namespace Editor.Application.Operate.TemplateControls.Common
{
	/// <summary>
	///  选中的应用和渠道
	/// </summary>
	internal class AndroidAutoModel {
		public AndroidAppLibItem App { get; set; }

		public ChannelPackage Package { get; set; }
	}
}
