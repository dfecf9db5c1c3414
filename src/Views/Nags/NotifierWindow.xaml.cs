namespace App.Dashboard
{
    using System.Windows;

    /// <summary>
    /// The centre notifier: the PPI nag and the upgrade notifiers. It shows its DataContext by the
    /// model's template.
    /// </summary>
    public partial class NotifierWindow : Window
    {
        public NotifierWindow()
        {
            this.InitializeComponent();
        }
    }
}
