/*
 * Code-behind for a tray pop-up window. The constructor scales the XAML size by DPI and derives
 * the slide animation's start and end values from the scaled width. NotificationService positions
 * the window once it loads. When the native window handle exists, a message hook swallows the
 * SC_KEYMENU system command, so a keystroke does not open the window menu. Failures in each step
 * are logged and the window continues.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace App.Dashboard
{
    public sealed partial class TrayJunkPrivacyWindow : Window
    {
        /// <summary>
        /// Win32 message and system-command values tested in WindowProc.
        /// </summary>
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_KEYMENU = 0xF100;

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, so that the XAML Width and Height and slideAnimation
        /// exist. Scaling then happens before the animation values are computed, so From and To use
        /// the scaled width.
        /// </summary>
        public TrayJunkPrivacyWindow()
        {
            try
            {
                InitializeComponent();
                Width = DpiHelper.Scale(Width);
                Height = DpiHelper.Scale(Height);
                slideAnimation.From = NotificationService.SecuritySizeInAnimation(Width);
                slideAnimation.To = NotificationService.SecuritySizeOutAnimation(Width);
                // Position is set on Loaded and the hook on SourceInitialized, because the handle
                // is only available once the source is initialized.
                Loaded += Window_Loaded;
                SourceInitialized += Window_SourceInitialized;
            }

            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayJunkPrivacy|WindowTraySecutiry|", ex);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Places the window from its scaled Width and Height using NotificationService.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Left = NotificationService.GetSlideInEndLeft(Width);
                Top = NotificationService.GetSlideInTop(Height);

            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayJunkPrivacy|MainWindow_Loaded|", ex);
            }
        }

        /// <summary>
        /// SourceInitialized is raised once the HWND exists, which is the earliest point at which
        /// HwndSource can attach the hook.
        /// </summary>
        private void Window_SourceInitialized(object sender, EventArgs e)
        {
            try
            {
                IntPtr handle = new WindowInteropHelper(this).Handle;
                HwndSource.FromHwnd(handle).AddHook(WindowProc);
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayJunkPrivacy|Window_SourceInitialized|", ex);
            }
        }

        /// <summary>
        /// Keeps the low 16 bits. Example: 0x0001F100 gives 0xF100.
        /// </summary>
        public static int GetLowWord(int value)
        {
            return value & 0xffff;
        }

        private static IntPtr WindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            try
            {
                if (msg == WM_SYSCOMMAND)
                {
                    // Win32 reserves the low four bits of a system-command value, so they are
                    // masked off before comparing. Example: 0xF10D becomes 0xF100.
                    int command = GetLowWord(wParam.ToInt32()) & 0xFFF0;

                    // Marks only the keyboard window-menu command as handled. Any other system
                    // command sets handled to false and is processed normally.
                    handled = command == SC_KEYMENU;
                }

            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayJunkPrivacy|WindowProc|", ex);
            }
            // The return value is always zero; only the handled flag decides whether WPF passes
            // the message on.
            return IntPtr.Zero;
        }

        #endregion
    }
}
