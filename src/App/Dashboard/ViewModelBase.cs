namespace App.Dashboard
{
    /// <summary>
    /// Base of the view models. The property-change raiser of NotifyBase under the names the
    /// view models call it by.
    /// </summary>
    public partial class ViewModelBase : NotifyBase
    {
        public void brw(string propertyName)
        {
            this.RaisePropertyChanged(propertyName);
        }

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
