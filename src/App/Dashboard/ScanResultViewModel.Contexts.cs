namespace App.Dashboard
{
    public sealed partial class ScanResultViewModel
    {
        /// <summary>
        /// Refreshes the summary (MainWindowViewModel calls it after a trial clean).
        /// </summary>
        internal void gml(bool bFlag)
        {
            SetStatusScreen(bFlag);
        }

        private sealed partial class ErrorDetailsContext
        {
            /// <summary>
            /// On the UI thread: the shield picture stands for a scan that left no issue.
            /// </summary>
            public void RefreshScanStatus()
            {
                owner.bIsImgShield = settingsSnapshot.TotalErrorCount <= 0;
            }
        }
    }
}
