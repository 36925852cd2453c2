using System;
using System.Diagnostics;
using System.Windows.Threading;

namespace Editor.Application
{
    /// <summary> Runs an action, logging what it throws instead of passing it on. </summary>
    public static class TryCatch
    {
        public static void Run(Action aAction)
        {
            try
            {
                aAction();
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }
    }

    /// <summary>
    /// Lets the UI thread handle what is queued (drawing, input) in the middle of a long step.
    /// </summary>
    public static class DoEventHelper
    {
        /// <summary> Handles everything queued down to background priority. </summary>
        public static void DoEvent()
        {
            DispatcherFrame tFrame = new DispatcherFrame();
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(ExitFrame), tFrame);
            Dispatcher.PushFrame(tFrame);
        }

        /// <summary> As DoEvent, on the UI thread only; other threads have nothing to handle. </summary>
        public static void DoEventPro()
        {
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.Dispatcher.CheckAccess())
            {
                DoEvent();
            }
        }

        private static object ExitFrame(object aFrame)
        {
            ((DispatcherFrame)aFrame).Continue = false;
            return null;
        }
    }

    /// <summary> The protocol heads a URL starts with. </summary>
    public static class StringHelper
    {
        public const string HTTP_HEAD = "http://";
        public const string HTTPS_HEAD = "https://";
    }

    public static class ProcessHelper
    {
        /// <summary> Opens the address in the system's browser. </summary>
        public static void ProcessExplorer(string aUrl)
        {
            Process.Start(new ProcessStartInfo(aUrl) { UseShellExecute = true });
        }
    }
}
