/*
 * Code-behind that only loads the XAML; DelReportKeywordFilterHelper fills its ListView_DelFilter
 * list and handles clicks on the items.
 */
using Editor.Domain.CommEnum;
using Pro.Common;
using System.Windows.Controls;

namespace Editor.Application.ExControls.UserControls.Filter
{
    /// <summary>
    /// DelRepeatKeywordFilter.xaml 的交互逻辑
    /// </summary>
    public partial class DelRepeatKeywordFilter : UserControl
    {
        public DelRepeatKeywordFilter()
        {
            InitializeComponent();
        }
    }
}
