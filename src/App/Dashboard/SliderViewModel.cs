namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using ElraRo.Base;

    /// <summary>
    /// The result slider a category opens from the result summary (the trial view
    /// TrialResultView). It holds the per-category result panel, ViewResultViewModel2.
    /// </summary>
    public class SliderViewModel : ViewModelBase
    {
        public delegate void FinishedHandler();

        public event EventHandler FinishCleaning;
        public event EventHandler CloseEvent;
        public event EventHandler FinishRefreshScanResultEvent;
        public event EventHandler FinishCleanRefreshScanResultEvent;
        public event FinishedHandler FinishEvent;
        public event FinishedHandler FinishCleanEvent;

        private bool isProblemFound;

        public SliderViewModel()
        {
            ResultPanel = new ViewResultViewModel2();
            ResultPanel.AddHideHandler(delegate { Raise(CloseEvent); });
            ResultPanel.AddExclusionHandler(delegate { Raise(FinishRefreshScanResultEvent); });
        }

        public ViewResultViewModel2 ResultPanel { get; private set; }

        public bool IsProblemFound { get { return isProblemFound; } set { isProblemFound = value; OnPropertyChanged("IsProblemFound"); } }

        public ICommand CloseCommand { get { return new RelayCommand(delegate { Raise(CloseEvent); }); } }

        public ICommand FinishCommand { get { return new RelayCommand(delegate { if (FinishEvent != null) { FinishEvent(); } }); } }

        /// <summary>
        /// Loads the category's results into the panel.
        /// </summary>
        public void ScanTrialInit(ViewStates.ScanCategory category, List<ScanResult> results)
        {
            ResultPanel.LoadScanLog(category, results);
        }

        /// <summary>
        /// Stops the panel's loading when the main window changes page.
        /// </summary>
        public void CloseSlider()
        {
            ResultPanel.CancelResultLoading();
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The registered copy's result slider (RegisteredSliderView): the same slider.
    /// </summary>
    public sealed class RegisteredSliderViewModel : SliderViewModel
    {
        public void ScanRegisterInit(ViewStates.ScanCategory category, List<ScanResult> results)
        {
            ScanTrialInit(category, results);
        }
    }
}
