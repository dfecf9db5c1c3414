namespace App.Dashboard
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Input;
    using ElraRo.Base;

    /// <summary>
    /// The view-and-clean dialog (ViewAndCleanWindow): the results behind one row of the result
    /// panel, and the clean of their category through the result summary's licence-gated clean.
    /// </summary>
    public sealed class ViewAndCleanViewModel : ViewModelBase
    {
        public delegate void FinishedHandler();
        public delegate void FinishCleanEventHandler(ViewStates.ScanCategory category);

        public event FinishedHandler FinishCleaning;
        public event FinishedHandler CloseEvent;
        public event FinishCleanEventHandler FinishCleanEvent;
        public event FinishCleanEventHandler CloseTabEvent;

        private ViewStates.ScanCategory category;

        public string Title { get; private set; }
        public List<ScanResult> Items { get; private set; }

        /// <summary>
        /// The dialog's close button (its parameter is the window): the summary reloads the category, then finishes.
        /// </summary>
        public ICommand CloseCommand { get { return new RelayCommand(this.Close); } }

        /// <summary>
        /// Closes the dialog and asks the result summary to clean the category, to reload it, then to finish.
        /// </summary>
        public ICommand CleanCommand { get { return new RelayCommand(this.Clean); } }

        public void ScanTrialInit(ViewStates.ScanCategory eSteps, CleanOptions options, List<ScanResult> data)
        {
            category = eSteps;
            Title = options.ScanPhase;
            Items = data.FindAll(options.lstScanResult.Contains);
            OnPropertyChanged("");
        }

        private void Close(object window)
        {
            if (window is Window)
            {
                ((Window)window).Close();
            }
            if (CloseTabEvent != null)
            {
                CloseTabEvent(category);
            }
            if (CloseEvent != null)
            {
                CloseEvent();
            }
        }

        private void Clean(object window)
        {
            if (window is Window)
            {
                ((Window)window).Close();
            }
            ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).SectionNavigator.StartCleanCommand.Execute((eSuperSections)(int)category);
            if (FinishCleanEvent != null)
            {
                FinishCleanEvent(category);
            }
            if (FinishCleaning != null)
            {
                FinishCleaning();
            }
        }
    }
}
