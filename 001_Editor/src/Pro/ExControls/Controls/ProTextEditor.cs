/*
 * Extends the AvalonEdit text editor with default auto-indentation and a way to recolor the text
 * of one document line. SetLineColor appends a LineColorizer to the text view's line transformers.
 * The view then calls its ColorizeLine for each line it renders, painting the matching line in the
 * given brush, or in red when no brush is given.
 */
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Indentation;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Windows;
using System.Windows.Media;

namespace Pro.ExControls.Controls
{
    public class ProTextEditor : TextEditor
    {
        public ProTextEditor()
        {
            this.TextArea.IndentationStrategy = new DefaultIndentationStrategy();
        }

        public void SetLineColor(int lineNumber, Brush colorValue)
        {
            var editor = this as TextEditor;
            if (editor != null && editor.Document != null)
            {
                // Numbers past the last line are skipped silently. Zero or a negative number
                // passes this test, and the LineColorizer constructor then throws
                // ArgumentOutOfRangeException.
                if (editor.Document.Lines.Count >= lineNumber)
                {
                    // Each call adds another transformer and none are removed here. The target is
                    // a fixed number, so after lines are inserted or removed above it, a different
                    // line gets colored.
                    editor.TextArea.TextView.LineTransformers.Add(new LineColorizer(lineNumber, colorValue));
                }
            }
        }
    }

    public class LineColorizer : DocumentColorizingTransformer
    {
        private int lineNumber;
        private Brush colorValue;
        public LineColorizer(int lineNumber)
        {
            if (lineNumber < 1)
            {
                throw new ArgumentOutOfRangeException("lineNumber", lineNumber, "Line numbers are 1-based.");
            }
            this.lineNumber = lineNumber;
        }
        public LineColorizer(int lineNumber, Brush colorValue)
        {
            this.colorValue = colorValue;
            if (lineNumber < 1)
            {
                throw new ArgumentOutOfRangeException("lineNumber", lineNumber, "Line numbers are 1-based.");
            }
            this.lineNumber = lineNumber;
        }
        public int LineNumber
        {
            get { return lineNumber; }
            set
            {
                // The setter only validates and stores the number; nothing here asks the view to
                // redraw.
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Line numbers are 1-based.");
                }
                lineNumber = value;
            }
        }

        protected override void ColorizeLine(DocumentLine line)
        {
            // ChangeLinePart spans Offset to EndOffset, which excludes the line delimiter, and
            // deleted lines are skipped.
            if (!line.IsDeleted && line.LineNumber == lineNumber)
            {
                ChangeLinePart(line.Offset, line.EndOffset, (VisualLineElement element) =>
                {
                    if (colorValue == null)
                    {
                        element.TextRunProperties.SetForegroundBrush(Brushes.Red);
                    }
                    else
                    {
                        element.TextRunProperties.SetForegroundBrush(colorValue);
                    }
                });
            }
        }
    }
}
