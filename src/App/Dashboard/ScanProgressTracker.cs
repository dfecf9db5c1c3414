/*
 * Holds the clean page's observable state: ScanProgressTracker keeps the clean's stage and whether
 * stopping is allowed, while Scanner carries the counts, size and category of the running clean.
 * Setters that call OnPropertyChanged update bound views at once; the others change quietly until
 * a later notification.
 */
namespace App.Dashboard
{
    using ElraRo.Base;

    /// <summary>
    /// The clean page's state (MainWindowViewModel.ScanProgressTracker): the clean's stage.
    /// </summary>
    public sealed class ScanProgressTracker : ViewModelBase
    {
        private CleanStage stage;

        public CleanStage Stage
        {
            get { return this.stage; }
            set { this.stage = value; this.OnPropertyChanged("Stage"); }
        }

        /// <summary>
        /// Whether the page's stop button works (not while the clean prepares).
        /// </summary>
        public bool CanStop { get; set; }

        /// <summary>
        /// Stage is set through its property so its change is announced; CanStop is left as it was.
        /// </summary>
        public void ResetProgress()
        {
            this.Stage = CleanStage.Preparing;
            this.LoadSettings(null);
        }
    }

    /// <summary>
    /// The figures of a running clean (MainWindowViewModel.Scanner), made anew for each clean.
    /// </summary>
    public sealed class Scanner : ViewModelBase
    {
        private string currentScanPath;

        public string CurrentScanPath
        {
            get { return this.currentScanPath; }
            set { this.currentScanPath = value; this.OnPropertyChanged("CurrentScanPath"); }
        }

        /// <summary>
        /// The malware clean's total (HandleCleanInitiated): the page's TotalCount.
        /// </summary>
        public int SecurityTotalValue
        {
            // Reads and writes TotalCount's value, so a write raises a change for TotalCount only,
            // not for SecurityTotalValue.
            get { return this.TotalCount; }
            set { this.SetTotalCount(value); }
        }

        public int TotalCount { get; private set; }
        public int CleanedCount { get; private set; }
        public long ProcessedSize { get; private set; }
        public eSubTypes SubCategory { get; private set; }
        public eBaseSections Category { get; private set; }
        public string CategoryText { get; private set; }

        public void SetTotalCount(int count)
        {
            this.TotalCount = count;
            this.OnPropertyChanged("TotalCount");
        }

        public void SetCleanedCount(int count)
        {
            this.CleanedCount = count;
            this.OnPropertyChanged("CleanedCount");
        }

        /// <summary>
        /// ProcessedSize, SubCategory and Category raise no change, so views bound to them see a
        /// new value only after another notification.
        /// </summary>
        public void SetProcessedSize(long size)
        {
            this.ProcessedSize = size;
        }

        public void SetSubCategory(eSubTypes sub)
        {
            this.SubCategory = sub;
        }

        public void SetCategory(eBaseSections category)
        {
            this.Category = category;
        }

        public void SetCategoryText(string text)
        {
            this.CategoryText = text;
            this.OnPropertyChanged("CategoryText");
        }
    }
}
