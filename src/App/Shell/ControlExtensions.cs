namespace App.Dashboard
{
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Window and control switches the view models call from any thread: they run on the UI
    /// dispatcher. The main window's menu and title bar are its MenuPanel and TitleBar.
    /// </summary>
    public static class ControlExtensions
    {
        private static void OnUi(System.Action action)
        {
            DispatcherHelper.Invoke(Application.Current.Dispatcher, action);
        }

        private static VaultMainWindow Main { get { return (VaultMainWindow)MainApplication.StartupWindow; } }

        /// <summary>
        /// Shows and brings to the front the open window of that name.
        /// </summary>
        public static void ActivateWindow(string name, bool show)
        {
            OnUi(delegate
            {
                Window window = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.Name == name);
                if (window == null)
                {
                    return;
                }
                if (show)
                {
                    window.Show();
                    if (window.WindowState == WindowState.Minimized)
                    {
                        window.WindowState = MainApplication.initialWindowState;
                    }
                }
                window.Activate();
            });
        }

        /// <summary>
        /// Brings the main window to the front (before a message, after a nag closes).
        /// </summary>
        public static void ActivateMainWindow()
        {
            ActivateWindow(Main.Name, true);
        }

        /// <summary>
        /// True while a dialog window is open over the main window.
        /// </summary>
        public static bool IsOverlayOpen()
        {
            return Application.Current.Windows.Cast<Window>().Any(w => w.Owner == Main && w.IsVisible);
        }

        public static void SetMenuEnabled(bool enabled)
        {
            OnUi(() => Main.MenuPanel.IsEnabled = enabled);
        }

        public static void SetTitleEnabled(bool enabled)
        {
            OnUi(() => Main.TitleBar.IsEnabled = enabled);
        }

        /// <summary>
        /// Menu and title bar off while a clean runs, on again after.
        /// </summary>
        public static void SetUiEnabled(bool enabled)
        {
            SetMenuEnabled(enabled);
            SetTitleEnabled(enabled);
        }

        public static void SetControlEnabled(UIElement element, bool enabled)
        {
            if (element != null)
            {
                OnUi(() => element.IsEnabled = enabled);
            }
        }

        /// <summary>
        /// The open window whose DataContext is this view model.
        /// </summary>
        public static Window GetView(object viewModel)
        {
            Window view = null;
            OnUi(() => view = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.DataContext == viewModel));
            return view;
        }

        public static void CloseWindow(string name)
        {
            OnUi(delegate
            {
                Window window = Application.Current.Windows.Cast<Window>().FirstOrDefault(w => w.Name == name);
                if (window != null)
                {
                    window.Close();
                }
            });
        }
    }
}
