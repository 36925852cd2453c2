using System.Windows;
using System.Windows.Controls;

namespace Pro.Common.ExControls.Windows
{
    /// <summary> A window whose template hosts a layer grid over its content (see ProWindow). </summary>
    public abstract class CommonWindow : Window
    {
        /// <summary> The grid of the window's template that holds its layers. </summary>
        public abstract Grid WindowLayer { get; }
    }
}
