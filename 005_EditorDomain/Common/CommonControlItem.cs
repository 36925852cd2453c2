namespace Editor.Domain.Common
{
    public class CommonControlItem
    {
    }
}
