// Stand-in for ICSharpCode.AvalonEdit.TextEditor (AvalonEdit, not served here): a plain multi-line
// TextBox (TextArea) with the members the editor's files call; it draws no line numbers and no
// per-line colours.
using System;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit
{
    public class TextEditor : ContentControl
    {
        public TextEditor()
        {
            Document = new TextDocument();
            TextArea = new TextArea(Document);
            TextArea.TextChanged += (aSender, aArgs) =>
            {
                Document.Text = TextArea.Text;
                TextChanged?.Invoke(this, EventArgs.Empty);
            };
            Content = TextArea;
        }

        public TextArea TextArea { get; }

        public TextDocument Document { get; }

        public string Text
        {
            get { return TextArea.Text; }
            set { TextArea.Text = value; }
        }

        /// <summary> Kept for the XAML that sets it; the plain view shows no line-number margin. </summary>
        public bool ShowLineNumbers { get; set; }

        public event EventHandler TextChanged;
    }
}
