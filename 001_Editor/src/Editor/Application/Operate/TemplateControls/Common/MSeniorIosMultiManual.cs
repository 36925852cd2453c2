/*
 * Plain data holder that SeniorIosMultiManual.GetDataModel fills from its three input controls.
 */
namespace Editor.Application.Operate.TemplateControls.Common
{
    public class MSeniorIosMultiManual
    {
        public string AppName { get; set; }
        public string ImagePath { get; set; }
        public string DownloadUrl { get; set; }
    }
}
