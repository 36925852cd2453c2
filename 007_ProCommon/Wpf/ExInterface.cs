using System.ComponentModel;
using System.Windows;

namespace Pro.Common
{
    public static class ExInterface
    {
        /// <summary> Whether the code runs inside the XAML designer rather than the program. </summary>
        public static bool IsDesigner
        {
            get { return DesignerProperties.GetIsInDesignMode(new DependencyObject()); }
        }
    }
}
