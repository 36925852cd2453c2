// Stand-in for ICSharpCode.AvalonEdit.Editing.TextArea (AvalonEdit, not served here): the editing
// surface of the stand-in TextEditor, a multi-line TextBox.
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Indentation;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
    public class TextArea : TextBox
    {
        public TextArea(TextDocument aDocument)
        {
            Document = aDocument;
            TextView = new TextView();
            AcceptsReturn = true;
            AcceptsTab = true;
            TextWrapping = TextWrapping.NoWrap;
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
        }

        public TextDocument Document { get; }

        public TextView TextView { get; }

        /// <summary>
        /// Null until set in this stub, whereas AvalonEdit's TextArea starts with a
        /// DefaultIndentationStrategy.
        /// </summary>
        public IIndentationStrategy IndentationStrategy { get; set; }
    }
}
