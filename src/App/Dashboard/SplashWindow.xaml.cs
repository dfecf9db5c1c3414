/*
 * Splash window that the user cannot close: every close is cancelled until ForceClose sets
 * canClose. The public Show, Close and Set methods marshal their work onto the application
 * dispatcher through DispatcherHelper. When the splash media ends, it sets
 * AppContext.IsSplashCompleted, closes the window and calls the registered state handlers with
 * true. A message hook, attached once the window handle exists, marks one kind of system command
 * as handled.
 */
namespace App.Dashboard
{
    public sealed partial class SplashWindow : System.Windows.Window
    {
        /// <summary>
        /// Multicast listener delegate. Delegates are immutable, so every add or remove swaps in a
        /// newly combined delegate instead of changing this one.
        /// </summary>
        private SplashWindow.StateChangedHandler stateChangedHandlers;
        /// <summary>
        /// Stays false until ForceClose runs, so SplashWindow_Closing cancels every other attempt
        /// to close the window.
        /// </summary>
        private bool canClose;

        public SplashWindow()
        {
            this.InitializeComponent();
            // The Width and Height set in XAML are passed through DpiHelper.Scale once, at
            // construction.
            this.Width = DpiHelper.Scale(this.Width);
            this.Height = DpiHelper.Scale(this.Height);
            this.Closing += this.SplashWindow_Closing;
            this.SourceInitialized += this.SplashWindow_SourceInitialized;
            return;
        }
        /// <summary>
        /// Lock-free add: combine the handler onto a snapshot, then publish with CompareExchange.
        /// CompareExchange returns the value it found, so if another thread changed the field in
        /// between, the loop retries with that newer value.
        /// </summary>
        public void AddStateChangedHandler(SplashWindow.StateChangedHandler handler)
        {
            StateChangedHandler current;
            StateChangedHandler previous;
            current = this.stateChangedHandlers;
            do
            {
                previous = current;
                StateChangedHandler combined;
                combined = (StateChangedHandler)System.Delegate.Combine(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<StateChangedHandler>(ref this.stateChangedHandlers, combined, previous);
            }
            while (current != previous);
            return;
        }
        /// <summary>
        /// Uses the same compare-and-swap retry as AddStateChangedHandler. Removing a handler that
        /// is not registered leaves the delegate unchanged.
        /// </summary>
        public void RemoveStateChangedHandler(SplashWindow.StateChangedHandler handler)
        {
            StateChangedHandler current;
            StateChangedHandler previous;
            current = this.stateChangedHandlers;
            do
            {
                previous = current;
                StateChangedHandler remaining;
                remaining = (StateChangedHandler)System.Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange<StateChangedHandler>(ref this.stateChangedHandlers, remaining, previous);
            }
            while (current != previous);
            return;
        }
        private void SplashWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (!this.canClose)
            {
                // Cancelling here blocks user-initiated closes; only ForceClose, which sets
                // canClose first, gets past this check.
                e.Cancel = true;
            }

            return;
        }
        private void Splash_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                AppContext.IsSplashCompleted = true;
                // Closing goes through ForceClose so that the Closing guard lets it through; the
                // handlers are told true after the close request.
                DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(this.ForceClose));
                if (this.stateChangedHandlers != null)
                {
                    this.stateChangedHandlers(true);
                }
            }
            catch (System.Exception exc)
            {
                // Errors from the close or from any handler are logged and not rethrown into the
                // media event.
                AppContext.Log.WriteError("MainWindowViewModel|meSplash_MediaEnded|", exc);
            }

            return;
        }
        public void ShowSplash()
        {
            DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(this.DisplaySplash));
            return;
        }
        public void CloseSplash()
        {
            DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(this.ForceClose));
            return;
        }
        public void SetLoadingText(string text)
        {
            DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(() => this.UpdateLoadingText(text)));
            return;
        }
        public void SetStatusText(string text, StatusKind kind)
        {
            DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(() => this.UpdateLoadingText(text)));
            return;
        }
        private void SplashWindow_SourceInitialized(object sender, System.EventArgs e)
        {
            System.IntPtr handle;
            System.Windows.Interop.HwndSource source;
            // The HWND exists only once SourceInitialized has fired, which is why the hook is
            // attached here and not in the constructor.
            handle = new System.Windows.Interop.WindowInteropHelper(this).Handle;
            source = System.Windows.Interop.HwndSource.FromHwnd(handle);
            source.AddHook(new System.Windows.Interop.HwndSourceHook(SplashWindow.WndProc));
            return;
        }
        /// <summary>
        /// Keeps the lower 16 bits; for example, 127232 &amp; 65535 gives 61696.
        /// </summary>
        public static int GetLowWord(int value)
        {
            return value & 65535;
        }
        private static System.IntPtr WndProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam, ref bool handled)
        {
            int command;
            // For message 274, the low word of wParam is masked with 65520 to clear its low four
            // bits. The message is marked handled only when the result equals 61696. Every other
            // message passes on unhandled, and the hook always returns zero.
            if (msg == 274)
            {
                command = (SplashWindow.GetLowWord(wParam.ToInt32()) & 65520);
                handled = (command == 61696);
            }

            return System.IntPtr.Zero;
        }
        private void ForceClose()
        {
            // This must be set before Close, or the Closing handler would cancel this close too.
            this.canClose = true;
            this.Close();
            return;
        }
        private void DisplaySplash()
        {
            // Each time the splash is shown, the text is reset to the localized loading message.
            this.loadingText.Text = LocalizedStrings.GetLocalizedString("IDS_LOADING");
            this.Show();
            return;
        }
        private void UpdateLoadingText(string text)
        {
            this.loadingText.Text = text;
            return;
        }
        private delegate void ActionHandler();
        private delegate void TextHandler(string text);
        private delegate void TextStatusHandler(string text, StatusKind kind);
        public delegate void StateChangedHandler(bool state);
    }
}
