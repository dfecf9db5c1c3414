/*
 * Shows a tray pop-up that slides in from the screen edge. The constructor scales its size and
 * sets the slide animation's start and end from that scaled width, Loaded parks it at the end
 * position, and a window hook filters system-menu keys.
 */
using System;
using System.Windows;
using System.Windows.Interop;

namespace App.Dashboard
{
	public sealed partial class TrayKeyReadyWindow : Window
	{
		public TrayKeyReadyWindow()
		{
			try
			{
				this.InitializeComponent();
				base.Width = DpiHelper.Scale(base.Width);
				base.Height = DpiHelper.Scale(base.Height);
				this.ReadyAnimation.From = new double?(NotificationService.GetSlideInStartLeft(base.Width));
				this.ReadyAnimation.To = new double?(NotificationService.GetSlideInEndLeft(base.Width));
				base.Loaded += this.Window_Loaded;
				// The hook is attached on SourceInitialized because the window handle exists only
				// from then on.
				base.SourceInitialized += delegate(object sender, EventArgs e)
				{
					IntPtr handle = new WindowInteropHelper(this).Handle;
					HwndSource.FromHwnd(handle).AddHook(new HwndSourceHook(TrayKeyReadyWindow.WndProc));
				};
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("WindowTrayKeyReady|WindowTrayKeyReady|", ex);
			}
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				base.Left = NotificationService.GetSlideInEndLeft(base.Width);
				base.Top = NotificationService.GetSlideInTop(base.Height);
			}
			catch (Exception ex)
			{
				AppContext.Log.Write("WindowTrayKeyReady|MainWindow_Loaded|", ex);
			}
		}

		public static int GetLowWord(int value)
		{
			return value & 65535;
		}

		/// <summary>
		/// Handles WM_SYSCOMMAND (274). When the command masked with 0xFFF0 is SC_KEYMENU (61696),
		/// marking it handled stops Alt or F10 from opening the window's system menu. All other
		/// messages pass through.
		/// </summary>
		private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			int command;
			if (msg == 274)
			{
				// Example: wParam 61697 keeps its low word 61697, and masking off the low four
				// bits gives 61696, so the message is marked handled.
				command = (TrayKeyReadyWindow.GetLowWord(wParam.ToInt32()) & 65520);
				handled = (command == 61696);
			}
			return IntPtr.Zero;
		}
	}
}
