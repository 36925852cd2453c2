using System;
using System.Windows.Threading;

namespace Editor.Application
{
    /// <summary>
    /// Runs UI work on the dispatcher of a control (or of the application when none is given).
    /// </summary>
    public static class InvokeHelper
    {
        private static Dispatcher GetDispatcher(DispatcherObject aObj)
        {
            return aObj != null ? aObj.Dispatcher : System.Windows.Application.Current.Dispatcher;
        }

        /// <summary>
        /// Always goes through the dispatcher and returns when the action has run.
        /// </summary>
        public static void Invoke(DispatcherObject aObj, Action aAction, DispatcherPriority aPriority = DispatcherPriority.Normal)
        {
            GetDispatcher(aObj).Invoke(aAction, aPriority);
        }

        /// <summary>
        /// Runs the action at once on the owning thread, else through the dispatcher.
        /// </summary>
        public static void InvokeOnCheck(this DispatcherObject aObj, Action aAction, DispatcherPriority aPriority = DispatcherPriority.Normal)
        {
            Dispatcher lDispatcher = GetDispatcher(aObj);
            if (lDispatcher.CheckAccess())
            {
                aAction();
            }
            else
            {
                lDispatcher.Invoke(aAction, aPriority);
            }
        }

        /// <summary>
        /// Queues the action on the control's dispatcher and returns at once.
        /// </summary>
        public static void BeginInvoke(this DispatcherObject aObj, Action aAction, DispatcherPriority aPriority = DispatcherPriority.Normal)
        {
            GetDispatcher(aObj).BeginInvoke(aAction, aPriority);
        }
    }
}
