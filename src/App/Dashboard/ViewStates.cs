/*
 * Holder class that groups nested enums: the dashboard view, scan, scan-stop and cleanup commands,
 * the scan category pages and the cleaning phases. Each command enum starts with Unknown, so a
 * default value means no command.
 */
namespace App.Dashboard
{
    public sealed class ViewStates
    {
        public ViewStates()
        {
            return;
        }
        public enum ViewCommand
        {
            Unknown,
            ShowOverview,
            SetActivateState
        }
        public enum ScanCommand
        {
            Unknown,
            StartScan,
            CustomScan,
            LoadLastScanResults,
            Cleaning
        }
        public enum ScanStopCommand
        {
            Unknown,
            StopScan
        }
        public enum CleanupCommand
        {
            Unknown,
            Finish,
            Stop,
            RemoveAll,
            Activate
        }
        /// <summary>
        /// Members take the implicit values 0 to 9 in declaration order, so Overview is the default
        /// category.
        /// </summary>
        public enum ScanCategory
        {
            Overview,
            Malware,
            DiskSpeedup,
            SystemSpeedup,
            WebProtection,
            Registry,
            Scanners,
            Cleaners,
            Privacy,
            Addn
        }
        public enum CleanPhase
        {
            None,
            ShowResult,
            BeforeClean,
            Cleaning,
            AfterClean
        }
    }
}
