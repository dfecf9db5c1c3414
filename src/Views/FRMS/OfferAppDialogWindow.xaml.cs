namespace App.Dashboard
{
    using System.Windows;

    /// <summary>
    /// The recommended-install dialog: the texts, the do-not-show-again choice and the commands of
    /// its OfferAppDialogViewModel, each command given the window.
    /// </summary>
    public partial class OfferAppDialogWindow : Window
    {
        public OfferAppDialogWindow()
        {
            this.InitializeComponent();
        }
    }
}
