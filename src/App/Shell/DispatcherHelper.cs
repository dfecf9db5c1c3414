namespace App.Dashboard
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// Runs work on a dispatcher's thread: Invoke waits for it (est, DispatchInvoker and the
    /// DoInvokeAction extension are the same), BeginInvoke queues it (esu is the same).
    /// </summary>
    public static class DispatcherHelper
    {
        public static void Invoke(Dispatcher dispatcher, Action action)
        {
            if (dispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                dispatcher.Invoke(action);
            }
        }

        public static void BeginInvoke(Dispatcher dispatcher, Action action)
        {
            dispatcher.BeginInvoke(action);
        }

        public static void est(Dispatcher dispatcher, Action action)
        {
            Invoke(dispatcher, action);
        }

        public static void DispatchInvoker(Dispatcher dispatcher, Action action)
        {
            Invoke(dispatcher, action);
        }

        public static void DoInvokeAction(this Dispatcher dispatcher, Action action)
        {
            Invoke(dispatcher, action);
        }

        public static void esu(Dispatcher dispatcher, Action action)
        {
            BeginInvoke(dispatcher, action);
        }
    }
}
