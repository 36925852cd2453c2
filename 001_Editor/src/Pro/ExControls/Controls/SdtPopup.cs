using System.Windows.Controls.Primitives;

namespace Pro.ExControls.Controls
{
    /// <summary>
    /// The popup that PopupFilter shows its filter panels in; a plain Popup, since it is made in
    /// code outside any window (ColumnPopup needs the window it stands in).
    /// </summary>
    public class SdtPopup : Popup
    {
    }
}
