namespace Editor.Domain.Error
{
    public static class ErrorManager
    {
    }
}
