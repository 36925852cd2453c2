// Stand-in for AvalonEdit's rendering types (ICSharpCode.AvalonEdit.Rendering, not served here):
// the transformers are kept, but the plain TextBox view draws all text in one colour, so no
// transformer is run.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
    public interface IVisualLineTransformer
    {
    }

    public class TextView
    {
        public IList<IVisualLineTransformer> LineTransformers { get; } = new List<IVisualLineTransformer>();
    }

    public abstract class DocumentColorizingTransformer : IVisualLineTransformer
    {
        protected abstract void ColorizeLine(DocumentLine line);

        /// <summary> The plain view has no visual elements per text part, so nothing is changed. </summary>
        protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
        {
        }
    }

    public class VisualLineElement
    {
        public VisualLineElementTextRunProperties TextRunProperties { get; } = new VisualLineElementTextRunProperties();
    }

    public class VisualLineElementTextRunProperties
    {
        public Brush ForegroundBrush { get; private set; }

        public void SetForegroundBrush(Brush foregroundBrush)
        {
            ForegroundBrush = foregroundBrush;
        }
    }
}
