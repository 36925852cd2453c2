using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace Pro.Common.Tools
{
    public static class MyMeasure
    {
        /// <summary> The width, in device-independent units, that the text takes in the given font. </summary>
        public static double MeasureTextWidth(string aText, double aFontSize, string aFontFamily)
        {
            FormattedText tText = new FormattedText(aText ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(aFontFamily), aFontSize, Brushes.Black, 1.0);
            return tText.WidthIncludingTrailingWhitespace;
        }
    }
}
