/*
 * WPF user control whose code-behind only builds its XAML-defined layout when constructed.
 */
using System.Windows.Controls;

using Editor.BLL;
using Editor.Domain;

using Pro.ExControls.UserControls;

namespace Editor.Application.Operate.ActionPanel;

/// <summary>
///     SublinkAction.xaml 的交互逻辑
/// </summary>
public partial class SublinkAction : UserControl
{
    public SublinkAction()
    {
        // Loads the XAML markup; named child elements stay null until this call runs.
        InitializeComponent();
    }
}
