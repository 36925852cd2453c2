// Stand-in for ICSharpCode.AvalonEdit.Document.TextDocument (AvalonEdit, not served here): the
// editor's text and its lines.
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Document
{
    public class TextDocument
    {
        private string _text = "";

        public string Text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        /// <summary>
        /// The lines, split at "\r\n", "\n" or "\r"; text ending in a line break has a last, empty
        /// line, as in AvalonEdit.
        /// </summary>
        public IList<DocumentLine> Lines
        {
            get
            {
                List<DocumentLine> tLines = new List<DocumentLine>();
                int tStart = 0;
                for (int i = 0; i < _text.Length; i++)
                {
                    if (_text[i] == '\r' || _text[i] == '\n')
                    {
                        tLines.Add(new DocumentLine(tLines.Count + 1, tStart, i - tStart));
                        if (_text[i] == '\r' && i + 1 < _text.Length && _text[i + 1] == '\n')
                        {
                            i++;
                        }
                        tStart = i + 1;
                    }
                }
                tLines.Add(new DocumentLine(tLines.Count + 1, tStart, _text.Length - tStart));
                return tLines;
            }
        }

        public string GetText(int offset, int length)
        {
            return _text.Substring(offset, length);
        }
    }
}
