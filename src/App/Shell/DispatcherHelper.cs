namespace App.Dashboard
{
    using System;
    using System.Windows.Threading;

    /// <summary>
    /// Runs work on a dispatcher's thread: Invoke waits for it (the DoInvokeAction extension is
    /// the same), BeginInvoke queues it.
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

        public static void DoInvokeAction(this Dispatcher dispatcher, Action action)
        {
            Invoke(dispatcher, action);
        }
    }
}
