namespace App.Dashboard
{
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// The main window (MainApplication's StartupUri): it shows the pages of its
    /// MainWindowViewModel and is the window the view models reach as MainApplication.StartupWindow.
    /// Its title bar holds the window buttons, MenuPanel the pages, SliderHost the open slider.
    /// </summary>
    public partial class VaultMainWindow : Window
    {
        public VaultMainWindow()
        {
            this.InitializeComponent();
            MainApplication.StartupWindow = this;
            this.DataContext = new MainWindowViewModel();
        }

        /// <summary>
        /// Back from a page that has nothing to show: the open slider closes.
        /// </summary>
        public static void BackPress()
        {
            ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).CloseOpenSlider(true);
        }

        private void OnTitleDrag(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }
    }
}
