/*
 * Code-behind for a XAML view; its constructor only builds the elements the markup declares.
 */
namespace Editor.Application.Center
{
    /// <summary>
    /// CenterPlan.xaml 的交互逻辑
    /// </summary>
    public partial class CenterPlan
    {
        #region 生命周期

        public CenterPlan()
        {
            // Required here, otherwise none of the XAML-declared content is created.
            InitializeComponent();
        }

        #endregion
    }
}
