// Stand-in for FontAwesome.WPF (namespace FontAwesome.WPF, XAML namespace
// http://schemas.fontawesome.io/icons/), which is not served: the icon image with the members
// the XAML sets. No glyph is drawn.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.fontawesome.io/icons/", "FontAwesome.WPF")]

namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        None,
        Spinner
    }

    public class ImageAwesome : Image
    {
        public FontAwesomeIcon Icon { get; set; }

        public bool Spin { get; set; }
    }
}
