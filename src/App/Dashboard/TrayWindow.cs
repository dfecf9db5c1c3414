/*
 * Shows a DPI-scaled WPF window that slides in and ignores its close button. The constructor
 * scales the size, then computes the animation's start and end left edges from the scaled width.
 * Loaded places the window at the end position, and SourceInitialized adds a hook that swallows
 * close commands. Errors in the constructor and Loaded are logged, not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Interop;
namespace App.Dashboard
{
	/// <summary>
	/// Interaction logic for TrayWindow.xaml
	/// </summary>
	public sealed partial class TrayWindow : Window
	{
		public TrayWindow()
		{
			try
			{
				InitializeComponent();
				// Scaling must come first, because the slide positions below are computed from
				// Width.
				this.Width = DpiHelper.Scale(this.Width);
				this.Height = DpiHelper.Scale(this.Height);
				slideAnimation.From = new double?(PurchaseLauncher.GetSlideInStartLeft(Width));
				this.slideAnimation.To = new double?(PurchaseLauncher.GetSlideInEndLeft(Width));
				this.Loaded += new RoutedEventHandler(this.OnLoaded);
				this.SourceInitialized += new EventHandler(this.OnSourceInitialized);
			}
			catch (Exception ex)
			{
				AppLogger.Log.Write("WindowTraySecutiry|WindowTraySecutiry|", ex);
			}
		}
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			try
			{
				base.Left = PurchaseLauncher.GetSlideInEndLeft(Width);
				base.Top = PurchaseLauncher.GetSlideInTop(Height);
			}
			catch (Exception ex)
			{
				AppLogger.Log.Write("WindowTraySecutiry|MainWindow_Loaded|", ex);
			}
		}
		/// <summary>
		/// Handles the window's SourceInitialized event
		/// </summary>
		private void OnSourceInitialized(object sender, EventArgs e)
		{
			// The native handle exists only from SourceInitialized on, so the hook cannot be added
			// in the constructor.
			IntPtr handle = new WindowInteropHelper(this).Handle;// this window's handle
			HwndSource hWndSource = HwndSource.FromHwnd(handle);
			hWndSource.AddHook(new HwndSourceHook(WndProc));
		}
		public static int GetLowWord(int value)
		{
			return value & 0xFFFF;
		}
		/// <summary>
		/// Handles the window's messages
		/// </summary>
		private static IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref Boolean handled)
		{
			int command;
			switch (msg)
			{
				case 0x112://0x112==WM_SYSCOMMAND       
					// The system uses the low four bits, so they are masked off: 0xF061 becomes
					// 0xF060.
					command = GetLowWord(wParam.ToInt32()) & 0xFFF0;
					if (command == 0xF060)//0xF060==SC_CLOSE: the window's close button
					{
						// Marking it handled stops default processing, so the close button does
						// nothing.
						handled = true;
						return IntPtr.Zero;
					}
					else
					{
						handled = false;
					}
					break;
				default:
					break;
			}
			return IntPtr.Zero;
		}
	}
}
