// Stand-in for ICSharpCode.AvalonEdit.Document.DocumentLine (AvalonEdit, not served here): one
// line of a TextDocument, its line break not included.
namespace ICSharpCode.AvalonEdit.Document
{
    public class DocumentLine
    {
        public DocumentLine(int aLineNumber, int aOffset, int aLength)
        {
            LineNumber = aLineNumber;
            Offset = aOffset;
            Length = aLength;
        }

        /// <summary> 1-based. </summary>
        public int LineNumber { get; }

        public int Offset { get; }

        public int Length { get; }

        public int EndOffset => Offset + Length;

        /// <summary> Lines are taken afresh from the text each time, so none is ever deleted. </summary>
        public bool IsDeleted => false;
    }
}
