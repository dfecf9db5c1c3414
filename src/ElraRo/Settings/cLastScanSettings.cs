/*
 * Holds the counts, sizes, percentages and dates of the last scan and clean, which LastScanStore
 * loads and saves as XML. Plain read-write properties carry the stored numbers, and the get-only
 * ones are worked out from them on each read. Get/Set methods only read or write the matching
 * property. GetCategoryErrorCount in the store reads SecCount, JunkPrivCount, RegCount and
 * WebSecCount from here, and GetFinalLevel takes the highest of the four section percentages.
 */
using System;
using ElraRo.Base;

namespace ElraRo.Settings
{
    /// <summary>
    /// The summary of the last scan and clean, saved as XML by the last-scan store (AppContext.LastScanStore).
    /// </summary>
    public class cLastScanSettings
    {
        public int TotalErrorCount { get; set; }
        public int RegCount { get; set; }
        public int SecCount { get; set; }
        public int WebSecCount { get; set; }
        public int JunkCount { get; set; }
        public int PrivCount { get; set; }
        public long JunkSize { get; set; }
        public long PrivSize { get; set; }
        /// <summary>
        /// Registry findings minus the startup items shown on their own, held at zero or above:
        /// RegCount 10 with RegStartupDisplayCount 14 gives 0, not -4.
        /// </summary>
        public int RegOnlyCount { get { return Math.Max(0, RegCount - RegStartupDisplayCount); } }
        public int RegSystemCount { get; set; }
        public int RegSoftwareCount { get; set; }
        public int RegHistoryCount { get; set; }
        public int RegStartupDisplayCount { get; set; }
        public int SecFileCount { get; set; }
        public int SecRegistryCount { get; set; }
        public int SecProcessCount { get; set; }
        public int SecStartupCount { get; set; }
        public int SecServiceCount { get; set; }
        /// <summary>
        /// Security findings minus the registry ones, held at zero or above: SecCount 12 with
        /// SecRegistryCount 5 gives 7.
        /// </summary>
        public int SecFileFolderCount { get { return Math.Max(0, SecCount - SecRegistryCount); } }
        public int RegPercent { get; set; }
        public int JunkPercent { get; set; }
        public int SecurityPercent { get; set; }
        public int WebPercent { get; set; }
        public int ScanCleanRegPercent { get; set; }
        public int ScanCleanJunkPercent { get; set; }
        public int ScanCleanSecurityPercent { get; set; }
        public int ScanCleanWebPercent { get; set; }
        public int ScanCleanOverallPercent { get; set; }
        public int CleanTotalCount { get; set; }
        public int CleanRegCount { get; set; }
        public int CleanSecCount { get; set; }
        public int CleanWebCount { get; set; }
        public int CleanJunkCount { get; set; }
        public int CleanPrivCount { get; set; }
        /// <summary>
        /// Adds the cleaned junk and privacy counts, with no clamp.
        /// </summary>
        public int CleanJunkPrivCount { get { return CleanJunkCount + CleanPrivCount; } }
        public cEnumsAll.eCleanStatus CleanStatus { get; set; }
        public DateTime LastScanDate { get; set; }
        public DateTime LastCleanDate { get; set; }
        public string Path { get; set; }

        /// <summary>
        /// This sum is what the store reports for the DiskSpeedup category.
        /// </summary>
        public int JunkPrivCount { get { return JunkCount + PrivCount; } }
        public long JunkPrivSize { get { return JunkSize + PrivSize; } }
        /// <summary>
        /// Adds the found total and the cleaned total, e.g. 40 found and 25 cleaned gives 65.
        /// </summary>
        public int TotalTotalCount { get { return TotalErrorCount + CleanTotalCount; } }

        public int GetJunkCount()
        {
            return JunkCount;
        }

        public void SetJunkCount(int value)
        {
            JunkCount = value;
        }

        public int GetPrivCount()
        {
            return PrivCount;
        }

        public void SetPrivCount(int value)
        {
            PrivCount = value;
        }

        public long GetJunkSize()
        {
            return JunkSize;
        }

        public void SetJunkSize(long value)
        {
            JunkSize = value;
        }

        public long GetPrivSize()
        {
            return PrivSize;
        }

        public void SetPrivSize(long value)
        {
            PrivSize = value;
        }

        public void SetRegSystemCount(int value)
        {
            RegSystemCount = value;
        }

        public void SetRegSoftwareCount(int value)
        {
            RegSoftwareCount = value;
        }

        public void SetRegHistoryCount(int value)
        {
            RegHistoryCount = value;
        }

        public void SetSecProcessCount(int value)
        {
            SecProcessCount = value;
        }

        public void SetSecStartupCount(int value)
        {
            SecStartupCount = value;
        }

        public void SetSecServiceCount(int value)
        {
            SecServiceCount = value;
        }

        public void SetScanCleanOverallPercent(int value)
        {
            ScanCleanOverallPercent = value;
        }

        public void SetLastScanDate(DateTime value)
        {
            LastScanDate = value;
        }

        /// <summary>
        /// The result is never null, because the stored date is not nullable; a date that was never
        /// set comes back as DateTime.MinValue.
        /// </summary>
        public DateTime? GetLastScanDate()
        {
            return LastScanDate;
        }

        public void SetLastCleanDate(DateTime? value)
        {
            // A null clean date is stored as DateTime.MinValue, so it reads back as MinValue and
            // not as null.
            LastCleanDate = value ?? DateTime.MinValue;
        }

        public int GetCleanJunkCount()
        {
            return CleanJunkCount;
        }

        public void SetCleanJunkCount(int value)
        {
            CleanJunkCount = value;
        }

        public int GetCleanPrivCount()
        {
            return CleanPrivCount;
        }

        public void SetCleanPrivCount(int value)
        {
            CleanPrivCount = value;
        }

        /// <summary>
        /// The summary as it stands, to report once a clean is complete (AppContext.SaveScanResults).
        /// </summary>
        public cLastScanSettings CurrentSummary()
        {
            // Returns this same instance, so any change the caller makes to the result also
            // changes this object.
            return this;
        }

        /// <summary>
        /// The worst (highest) level of the four sections.
        /// </summary>
        public int GetFinalLevel()
        {
            // With Reg 30, Junk 55, Security 10 and Web 40, the result is 55.
            return Math.Max(Math.Max(RegPercent, JunkPercent), Math.Max(SecurityPercent, WebPercent));
        }

        public int GetProblemLevel()
        {
            return GetFinalLevel();
        }

        /// <summary>
        /// The scan-and-clean stage of the whole scan (ScanStates.ScanCleanStage).
        /// </summary>
        public int GetScanCleanFinalLevel()
        {
            // Returns the stored overall percentage as it is; the four per-section ScanClean
            // percentages play no part in it.
            return ScanCleanOverallPercent;
        }
    }
}
