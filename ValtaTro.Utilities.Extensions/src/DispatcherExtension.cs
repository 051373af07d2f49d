/*
 * Runs an action on the thread that owns a WPF object, going through its Dispatcher only when the
 * caller is on some other thread.
 */
using System;
using System.Threading;
using System.Windows.Threading;

using Action = System.Action;

namespace ValtaTro.Utilities.Extensions
{
    public static class DispatcherExtension
    {
        public static void InvokeIfNeeded(this DispatcherObject dispatcher, Action action, DispatcherPriority priority)
        {
            if (Thread.CurrentThread != dispatcher.Dispatcher.Thread)
            {
                // Invoke is synchronous, so the caller blocks until the action has run on the
                // owning thread.
                dispatcher.Dispatcher.Invoke(action, priority);
                return;
            }

            // The caller is already on the owning thread, so the action runs at once and the
            // priority argument is ignored.
            action();
        }

        public static void InvokeIfNeeded(this DispatcherObject dispatcher, Action action)
        {
            if (Thread.CurrentThread != dispatcher.Dispatcher.Thread)
            {
                dispatcher.Dispatcher.Invoke(action);
                return;
            }

            action();
        }
    }
}
