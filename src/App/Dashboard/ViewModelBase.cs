namespace App.Dashboard
{
    /// <summary>
    /// Base of the view models: the notifier model's commands (BuyNowCommand...), and the
    /// property-change raiser of NotifyBase under the name the view models call it by.
    /// </summary>
    public partial class ViewModelBase : NotifierViewModel
    {
        public void OnPropertyChanged(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }
    }
}
