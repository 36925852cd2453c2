namespace Editor.Application
{
    /// <summary> Whether the window host is gone: no application, or it is shutting down; then no window is opened. </summary>
    public static class MyHostDisposable
    {
        public static bool CheckHostDispose()
        {
            System.Windows.Application lApp = System.Windows.Application.Current;
            return lApp == null || lApp.Dispatcher.HasShutdownStarted;
        }
    }
}
