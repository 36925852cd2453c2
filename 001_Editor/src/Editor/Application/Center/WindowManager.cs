namespace Editor.Application.Center
{
    /// <summary>
    /// Window mode. IsUnion marks a grid shown in union mode, where the senior banner grid stays
    /// unwired; nothing here switches it on, so grids run as written.
    /// </summary>
    public static class WindowManager
    {
        public static bool IsUnion;
    }
}
