namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Pipes;
    using System.Threading;
    using System.Windows.Threading;
    using AppContext = global::AppContext;

    /// <summary>
    /// Single instance of the application T. The first copy owns a named mutex and listens on a
    /// named pipe, both named from the unique id; a later copy sends its command line through the
    /// pipe and is told to end. The first copy hands the lines to T's SignalExternalCommandLineArgs on its UI thread.
    /// </summary>
    public static class SingleInstance<T> where T : class, ISingleInstanceApp
    {
        private static Mutex singleInstanceMutex;
        private static string channelName;
        private static Dispatcher dispatcher;
        private static Thread listener;

        /// <summary>
        /// True for the first copy; a later copy forwards its arguments and gets false.
        /// </summary>
        public static bool InitializeAsFirstInstance(string uniqueName)
        {
            bool firstInstance;
            string applicationIdentifier = uniqueName + Environment.UserName;
            channelName = applicationIdentifier + "_SingleInstanceChannel";
            Mutex mutex = new Mutex(true, applicationIdentifier, out firstInstance);
            if (firstInstance)
            {
                singleInstanceMutex = mutex;
                dispatcher = Dispatcher.CurrentDispatcher;
                listener = new Thread(Listen) { IsBackground = true, Name = channelName };
                listener.Start();
            }
            else
            {
                mutex.Close();
                SignalFirstInstance(Environment.GetCommandLineArgs());
            }
            return firstInstance;
        }

        /// <summary>
        /// Releases the mutex and closes the channel on exit.
        /// </summary>
        public static void Cleanup()
        {
            Mutex mutex = singleInstanceMutex;
            singleInstanceMutex = null;
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Close();
            }
            Thread thread = listener;
            listener = null;
            if (thread != null)
            {
                // An empty command line tells the listener that the channel is closed.
                SignalFirstInstance(new string[0]);
                thread.Join(3000);
            }
        }

        private static void SignalFirstInstance(IList<string> args)
        {
            try
            {
                using (NamedPipeClientStream client = new NamedPipeClientStream(".", channelName, PipeDirection.Out))
                {
                    client.Connect(3000);
                    StreamWriter writer = new StreamWriter(client);
                    foreach (string arg in args)
                    {
                        writer.WriteLine(arg);
                    }
                    writer.Flush();
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("SingleInstance|SignalFirstInstance|", ex);
            }
        }

        private static void Listen()
        {
            try
            {
                using (NamedPipeServerStream server = new NamedPipeServerStream(channelName, PipeDirection.In))
                {
                    while (true)
                    {
                        server.WaitForConnection();
                        List<string> args = new List<string>();
                        StreamReader reader = new StreamReader(server);
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            args.Add(line);
                        }
                        server.Disconnect();
                        if (args.Count == 0)
                        {
                            return;
                        }
                        dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(ActivateFirstInstance), args);
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("SingleInstance|Listen|", ex);
            }
        }

        private static object ActivateFirstInstance(object args)
        {
            T application = System.Windows.Application.Current as T;
            if (application != null)
            {
                application.SignalExternalCommandLineArgs((IList<string>)args);
            }
            return null;
        }
    }
}
