namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using AppContext = global::AppContext;

    /// <summary>
    /// The members of the main window's view model that the start uses: a later launch's command
    /// line, and hiding or showing the main window.
    /// </summary>
    public sealed partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// A later launch of the program handed its command line to this copy
        /// (MainApplication.SignalExternalCommandLineArgs): they become the launch arguments (AppContext.GetLaunchArguments()) and the main window is shown.
        /// </summary>
        public void ApplyExternalCommandLine(List<string> cmds)
        {
            try
            {
                AppContext.LaunchArguments = string.Join(" ", cmds);
                this.HideApplication(false);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("MainWindowViewModel|ApplyExternalCommandLine|", ex);
            }
        }

        /// <summary>
        /// Hides the main window (to the tray), or shows it again in front.
        /// </summary>
        public void HideApplication(bool hide)
        {
            Window window = MainApplication.StartupWindow;
            if (hide)
            {
                window.Hide();
                return;
            }
            window.Show();
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = MainApplication.initialWindowState;
            }
            window.Activate();
        }
    }
}
