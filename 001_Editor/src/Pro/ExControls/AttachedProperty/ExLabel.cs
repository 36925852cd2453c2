/*
 * Declares one attached long property, Quality, which defaults to 0 and has no change callback.
 * Setting it only stores the value on the element for styles, triggers or bindings to read.
 */
namespace Pro.ExControls.AttachedProperty
{
    using System.Windows;
    /// <summary>
    /// 标签控件类
    /// </summary>
    public class ExLabel
    {
        public static readonly DependencyProperty QualityProperty = DependencyProperty.RegisterAttached("Quality", typeof(long), typeof(ExLabel),
           new UIPropertyMetadata(0L));

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static long GetQuality(DependencyObject obj)
        {
            return (long)obj.GetValue(QualityProperty);
        }

		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static void SetQuality(DependencyObject obj, long value)
        {
            obj.SetValue(QualityProperty, value);
        }
    }
}
