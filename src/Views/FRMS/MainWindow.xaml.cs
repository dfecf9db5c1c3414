namespace App.Dashboard
{
    using System.Windows;

    /// <summary>
    /// The main window (MainApplication's StartupUri): it shows the pages of its
    /// MainWindowViewModel and is the window the view models reach as MainApplication.StartupWindow.
    /// </summary>
    public partial class VaultMainWindow : Window
    {
        public VaultMainWindow()
        {
            this.InitializeComponent();
            MainApplication.StartupWindow = this;
            this.DataContext = new MainWindowViewModel();
        }
    }
}
