// Stand-in for AvalonEdit's indentation strategies (ICSharpCode.AvalonEdit.Indentation, not served
// here): the plain TextBox editor does no automatic indenting, so they only name the choice.
namespace ICSharpCode.AvalonEdit.Indentation
{
    public interface IIndentationStrategy
    {
    }

    public class DefaultIndentationStrategy : IIndentationStrategy
    {
    }
}
