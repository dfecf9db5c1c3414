using System.IO;

namespace ElraRo.Settings
{
    /// <summary>
    /// The one store of the last-scan settings and the trial-clean stats (XML files in the data folder,
    /// through the serializer). AppContext.LastScanStore and AppLogger.LastScanStore hold this one instance.
    /// </summary>
    public sealed class LastScanStore
    {
        public string LastScanPath { get { return System.IO.Path.Combine(AppContext.DataFolder, "LastScan.xml"); } }

        public string TrialCleanPath { get { return System.IO.Path.Combine(AppContext.DataFolder, "TrialClean.xml"); } }

        /// <summary>
        /// The scan types the settings dialog chose (ProgramSettings.GetScanTypes).
        /// </summary>
        public System.Collections.Generic.List<ElraRo.Base.Scan_Type_Results> GetScanTypeResults()
        {
            return AppContext.Settings.GetScanTypes();
        }

        /// <summary>
        /// True when last-scan settings have been saved.
        /// </summary>
        public bool HasLastScanSettings()
        {
            return File.Exists(LastScanPath);
        }

        /// <summary>
        /// The saved last-scan settings; new (not scanned) ones when none are saved or the file is unreadable.
        /// </summary>
        public cLastScanSettings LoadLastScanSettings()
        {
            cLastScanSettings settings = null;
            return AppContext.Serializer.LoadFromFile(ref settings, LastScanPath) && settings != null ? settings : new cLastScanSettings();
        }

        public bool SaveLastScanSettings(cLastScanSettings settings)
        {
            return AppContext.Serializer.SaveToFile(settings, LastScanPath, true);
        }

        /// <summary>
        /// The saved trial-clean stats; new ones when none are saved.
        /// </summary>
        public cTrialCleanStats ktv()
        {
            cTrialCleanStats stats = null;
            return AppContext.Serializer.LoadFromFile(ref stats, TrialCleanPath) && stats != null ? stats : new cTrialCleanStats();
        }

        public bool SaveTrialCleanStats(cTrialCleanStats stats)
        {
            return AppContext.Serializer.SaveToFile(stats, TrialCleanPath, true);
        }

        public cLastScanSettings GetLastScanSettings()
        {
            return LoadLastScanSettings();
        }

        public cLastScanSettings ReadIssuesCounts()
        {
            return LoadLastScanSettings();
        }

        public cLastScanSettings GetTotals()
        {
            return LoadLastScanSettings();
        }

        public cLastScanSettings GetScanSummary()
        {
            return LoadLastScanSettings();
        }

        public cTrialCleanStats GetTrialCleanStats()
        {
            return ktv();
        }

        public cTrialCleanStats ReadTrialCleanStats()
        {
            return ktv();
        }

        /// <summary>
        /// The registration state, whose trial-clean flag (IsTrailClean) comes from this store's stats.
        /// </summary>
        public cRegModel GetSettings()
        {
            return AppContext.fdc.kug();
        }

        /// <summary>
        /// The last scan's count of found items in one category.
        /// </summary>
        public int GetCategoryErrorCount(ElraRo.Base.cEnumsAll.ScanCategories category)
        {
            cLastScanSettings last = LoadLastScanSettings();
            switch (category)
            {
                case ElraRo.Base.cEnumsAll.ScanCategories.Security:
                    return last.SecCount;
                case ElraRo.Base.cEnumsAll.ScanCategories.DiskSpeedup:
                    return last.JunkPrivCount;
                case ElraRo.Base.cEnumsAll.ScanCategories.SystemSpeedup:
                    return last.RegCount;
                case ElraRo.Base.cEnumsAll.ScanCategories.WebProtection:
                    return last.WebSecCount;
                default:
                    return last.TotalErrorCount;
            }
        }

        /// <summary>
        /// Saves last-scan settings or trial-clean stats, whichever is given.
        /// </summary>
        public bool SaveSettings(object settings)
        {
            cTrialCleanStats stats = settings as cTrialCleanStats;
            return stats != null ? SaveTrialCleanStats(stats) : SaveLastScanSettings(settings as cLastScanSettings);
        }
    }
}
