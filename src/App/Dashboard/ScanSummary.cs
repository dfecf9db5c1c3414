namespace App.Dashboard
{
    using System;
    using ElraRo.Base;

    /// <summary>
    /// The scan page's figures (MainWindowViewModel.ScanSummary): the section being scanned, the
    /// progress, and per section the status, the found counts and sizes and the clean level.
    /// LoadSettings refreshes every binding (the progress timer calls it during a scan).
    /// </summary>
    public sealed class ScanSummary : ViewModelBase
    {
        public string ScanSectionText { get; set; }
        public string CurrentScanPath { get; set; }
        public eBaseSections MainScanSection { get; set; }
        public eSubTypes ScanSubSection { get; set; }
        public long CurrentProgressValue { get; set; }
        public long TotalProgressValue { get; set; }
        public long TotalItemsScanned { get; set; }
        public Enum eSecurityScanStatus { get; set; }
        public ScanStates.ScannerState eJunkScanStatus { get; set; }
        public ScanStates.ScannerState eWebScanStatus { get; set; }
        public ScanStates.ScannerState eRegScanStatus { get; set; }
        public ScanStates.ScanCleanStage SecurityScanCleanLevel { get; set; }
        public ScanStates.ScanCleanStage JunkPrivacyScanCleanLevel { get; set; }
        public ScanStates.ScanCleanStage WebProtectionScanCleanLevel { get; set; }
        public ScanStates.ScanCleanStage RegistryScanCleanLevel { get; set; }
        public string SecurityStatusText { get; set; }
        public string DiskSpeedupStatusText { get; set; }
        public string WebProtectionStatusText { get; set; }
        public string RegistryStatusText { get; set; }
        public int SecurityTotalValue { get; set; }
        public int RegTotalValue { get; set; }
        public int WebSecTotalValue { get; set; }
        public int JunkValue { get; set; }
        public int PrivValue { get; set; }
        public int JunkTotalValue { get; set; }
        public long JunkSize { get; set; }
        public long PrivSize { get; set; }
        public long JunkTotalSize { get; set; }

        /// <summary>
        /// The super section of the section being scanned (the scan page's animation).
        /// </summary>
        public eSuperSections SuperSection
        {
            get
            {
                switch (this.MainScanSection)
                {
                    case eBaseSections.Disk_Junk_Cleaner:
                        return eSuperSections.DiskSpeedup;
                    case eBaseSections.Web_Protection_Addn:
                        return eSuperSections.WebProtection;
                    default:
                        return this.eRegScanStatus == ScanStates.ScannerState.ScanStarted ? eSuperSections.SystemSpeedup : eSuperSections.Security;
                }
            }
        }

        private int FoundTotal { get { return this.RegTotalValue + this.SecurityTotalValue + this.JunkTotalValue + this.WebSecTotalValue; } }

        /// <summary>
        /// A section's level from what it found: Low (25, what the clean stores when nothing is found) for nothing, else
        /// by its share of everything found Moderate (up to 50 %), Severe (75 %) or High, so the highest level is the
        /// section that found the most.
        /// </summary>
        private ScanStates.ScanLevel Level(int value)
        {
            return value == 0 ? ScanStates.ScanLevel.Low : (ScanStates.ScanLevel)((int)ScanStates.ScanLevel.Low * Math.Max(2, 1 + (value * 4 - 1) / this.FoundTotal));
        }

        public ScanStates.ScanLevel RegFoundPercent { get { return this.Level(this.RegTotalValue); } }
        public ScanStates.ScanLevel SecurityFoundPercent { get { return this.Level(this.SecurityTotalValue); } }
        public ScanStates.ScanLevel JunkFoundPercent { get { return this.Level(this.JunkTotalValue); } }
        public ScanStates.ScanLevel WebFoundPercent { get { return this.Level(this.WebSecTotalValue); } }

        /// <summary>
        /// A new scan: every figure back to its start.
        /// </summary>
        public void ResetSummary()
        {
            this.CurrentProgressValue = this.TotalProgressValue = this.TotalItemsScanned = 0L;
            this.SecurityTotalValue = this.RegTotalValue = this.WebSecTotalValue = 0;
            this.JunkValue = this.PrivValue = this.JunkTotalValue = 0;
            this.JunkSize = this.PrivSize = this.JunkTotalSize = 0L;
            this.eSecurityScanStatus = this.eJunkScanStatus = this.eWebScanStatus = this.eRegScanStatus = ScanStates.ScannerState.None;
            this.LoadSettings(null);
        }

        /// <summary>
        /// The scan ended: the progress is full.
        /// </summary>
        public void SetProgressComplete()
        {
            this.CurrentProgressValue = this.TotalProgressValue;
            this.LoadSettings(null);
        }
    }
}
