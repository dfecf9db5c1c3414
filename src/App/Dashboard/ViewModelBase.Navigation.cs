namespace App.Dashboard
{
    using System;
    using ElraRo.Settings;

    public partial class ViewModelBase
    {
        /// <summary>
        /// Asks the main window for a page (a WindowPage, a ScanCategory, or a list of a page and its
        /// argument): the state-change listeners of NotifyBase get it.
        /// </summary>
        public void Navigate(object page, EventArgs e)
        {
            this.OnStateChanged(page, e);
        }

        public void OnSetCurrentView(object page, EventArgs e)
        {
            this.OnStateChanged(page, e);
        }

        /// <summary>
        /// Redraws the dashboard's risk graph: every binding of the page reads the last scan again.
        /// </summary>
        public void Execute_DashRiskGraph(cLastScanSettings settings)
        {
            this.RaisePropertyChanged("");
        }
    }
}
