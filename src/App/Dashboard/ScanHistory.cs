namespace App.Dashboard
{
    using System.Collections.Generic;

    /// <summary>
    /// The sections a scan has shown so far; a new scan starts it empty.
    /// </summary>
    public static class ScanHistory
    {
        public static readonly List<string> Items = new List<string>();

        public static void Clear()
        {
            Items.Clear();
        }
    }

    /// <summary>
    /// Before a clean: the memory of the scan's lists is given back.
    /// </summary>
    public static class SystemCleanHelper
    {
        public static void PrepareClean()
        {
            CacheHelper.ReleaseMemory();
        }
    }
}

namespace ElraRo.Cleaner
{
    /// <summary>
    /// The cleaner's name for the last-scan store's save.
    /// </summary>
    public static class CCleanerManager
    {
        public static bool SaveLastScanResult(ElraRo.Settings.cLastScanSettings settings)
        {
            return AppContext.LastScanStore.SaveLastScanSettings(settings);
        }
    }
}
