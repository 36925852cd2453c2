/*
 * Declares one attached property, FilterVisible, of type Visibility. It defaults to Visible and
 * has no change callback, so setting it only stores the value on the element for templates or
 * bindings to read.
 */
namespace Pro.ExControls.AttachedProperty
{
    using System.Windows;
    /// <summary>
    /// Carries only the static property and its accessors and holds no instance state.
    /// </summary>
    public class FilterAttach
    {

        public static readonly DependencyProperty FilterVisibleProperty = DependencyProperty.RegisterAttached("FilterVisible", typeof(Visibility), typeof(FilterAttach),
           new UIPropertyMetadata(Visibility.Visible));

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static Visibility GetFilterVisible(DependencyObject obj)
        {
            return (Visibility)obj.GetValue(FilterVisibleProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetFilterVisible(DependencyObject obj, Visibility value)
        {
            obj.SetValue(FilterVisibleProperty, value);
        }
    }
}
