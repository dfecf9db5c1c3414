namespace App.Dashboard
{
    public partial class ViewModelBase
    {
        /// <summary>
        /// Shows the model's values anew: every binding reads them again.
        /// </summary>
        public void LoadSettings(object parameter)
        {
            this.RaisePropertyChanged(string.Empty);
        }
    }
}
