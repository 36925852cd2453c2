namespace Editor.Domain.Common.StringCache
{
    public class StringReference
    {
    }
}
