namespace App.Dashboard
{
    /// <summary>
    /// Base of the view models: the notifier model's commands (BuyNowCommand...), and the
    /// property-change and state-change raisers of NotifyBase under the names the view models call them by.
    /// </summary>
    public partial class ViewModelBase : NotifierViewModel
    {
        public void OnPropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

        public void Notify(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }
    }
}
