namespace ElraRo.Base
{
    /// <summary>
    /// The activate-now slider's texts (ActivateNowViewModel.oActivateNowModel): the activate
    /// button's caption, which shows a wait text while a key is being checked.
    /// </summary>
    public sealed class ActivateNowTexts : NotifyBase
    {
        private string activateNow = LocalizedStrings.GetLocalizedString("IDS_ACTIVATE_NOW");

        public string Activate_now
        {
            get { return this.activateNow; }
            set
            {
                this.activateNow = value;
                this.RaisePropertyChanged("Activate_now");
            }
        }
    }
}
