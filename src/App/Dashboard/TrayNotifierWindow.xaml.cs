/*
 * Tray notification window that scales its size for DPI, slides in horizontally between positions
 * from NotificationService, and blocks the keyboard system menu. The constructor sets the
 * animation endpoints, Loaded places the window at its final spot, and SourceInitialized installs
 * a message hook once the native handle exists.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace App.Dashboard
{
    public partial class TrayNotifierWindow : Window
    {
        public TrayNotifierWindow()
        {
            try
            {
                InitializeComponent();
                // Size is scaled first, because both animation endpoints are computed from the
                // scaled width.
                this.Width = DpiHelper.Scale(this.Width);
                this.Height = DpiHelper.Scale(this.Height);
                this.trayAnimation.From = NotificationService.GetSlideInStartLeft(this.Width);
                this.trayAnimation.To = NotificationService.GetSlideInEndLeft(this.Width);
                this.Loaded += new RoutedEventHandler(Window_Loaded);
                this.SourceInitialized += new EventHandler(Window_SourceInitialized);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("WindowTrayStatupMonitor|WindowTrayNotifier|", ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                this.Left = NotificationService.GetSlideInEndLeft(this.Width);
                this.Top = NotificationService.GetSlideInTop(this.Height);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("WindowTrayStatupMonitor|MainWindow_Loaded|", ex);
            }
        }

        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            // The native handle exists only from SourceInitialized onward, which is why the hook
            // is added here.
            IntPtr handle = (new WindowInteropHelper(this)).Handle;
            HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// Keeps the low 16 bits, for example 0x00120034 becomes 0x0034.
        /// </summary>
        public static int LowWord(int number)
        {
            return number & 0xffff;
        }

        static private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool isHandled)
        {
            const int WM_SYSCOMMAND = 0x112;
            const int SC_KEYMENU = 61696;
            switch (msg)
            {
                case WM_SYSCOMMAND:
                    // Windows uses the low four bits of WM_SYSCOMMAND codes internally, so they
                    // are masked off before comparing with SC_KEYMENU. Marking the message handled
                    // stops Alt or F10 from opening the window menu.
                    int command = LowWord(wParam.ToInt32()) & 0xfff0;
                    isHandled = command == SC_KEYMENU;
                    break;
            }
            return IntPtr.Zero;
        }
    }
}
