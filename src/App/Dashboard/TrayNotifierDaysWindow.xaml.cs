/*
 * Slide-in tray notification window. The constructor scales its size for DPI and sets the slide
 * animation's start and end from NotificationService using the scaled width, and OnLoaded places
 * the window at the end position. Once the native window exists, a message hook swallows the
 * keyboard-invoked window-menu command.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Interop;
using ElraRo.Base;

namespace App.Dashboard
{
    /// <summary>
    /// Interaction logic for TrayNotifierDaysWindow.xaml
    /// </summary>
    public sealed partial class TrayNotifierDaysWindow : Window
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_KEYMENU = 0xF100;

        public TrayNotifierDaysWindow()
        {
            try
            {
                InitializeComponent();

                // Scaled before the animation is set up, because its From and To values depend on
                // the width.
                this.Width = DpiHelper.Scale(this.Width);
                this.Height = DpiHelper.Scale(this.Height);

                this.sliderAnimation.From = new double?(NotificationService.GetSlideInStartLeft(this.Width));
                this.sliderAnimation.To = new double?(NotificationService.GetSlideInEndLeft(this.Width));

                this.Loaded += OnLoaded;
                this.SourceInitialized += OnSourceInitialized;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("WindowTrayNotifierDays|WindowTrayNotifierDays|", ex);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //Position the window to the right edge of the screen.
                this.Left = NotificationService.GetSlideInEndLeft(this.Width);
                this.Top = NotificationService.GetSlideInTop(this.Height);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("WindowTrayNotifierDays|MainWindow_Loaded|", ex);
            }

        }

        private void OnSourceInitialized(object sender, EventArgs e)
        {
            var handle = new WindowInteropHelper(this).Handle;
            // The hook needs the native window handle, which exists only from SourceInitialized
            // onward.
            HwndSource.FromHwnd(handle).AddHook(WndProc);
        }

        public static int GetLowWord(int value) { return value & 0xFFFF; }

        private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_SYSCOMMAND)
            {
                // Windows reserves the four low bits of a system command, so they are masked off
                // before comparing. A low word of 0xF100 stays 0xF100 and matches SC_KEYMENU.
                int command = GetLowWord(wParam.ToInt32()) & 0xfff0;
                // Marking the message as handled stops default processing of the keyboard menu,
                // while other system commands pass through unchanged.
                handled = (command == SC_KEYMENU);
            }
            return IntPtr.Zero;
        }
      
      
    }
}
