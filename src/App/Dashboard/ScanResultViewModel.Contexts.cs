namespace App.Dashboard
{
    public sealed partial class ScanResultViewModel
    {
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
