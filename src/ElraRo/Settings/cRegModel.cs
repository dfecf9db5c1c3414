using System.Collections.Generic;
using System.Linq;
using ElraRo.Base;

namespace ElraRo.Settings
{
    /// <summary>
    /// The registration state of this copy, as AppContext.fdc.kug() returns it, with the last scan
    /// it goes with. The program stores no licence, so the
    /// copy is a trial (eRegStats.Trial, LicenseType.Union_NotRegistered). The last scan and the trial
    /// clean are read from their stores each time they are asked for.
    /// </summary>
    public sealed class cRegModel
    {
        private readonly eRegStats status = eRegStats.Trial;
        private readonly cEnumsAll.LicenseType license = cEnumsAll.LicenseType.Union_NotRegistered;

        public eRegStats kjf()
        {
            return status;
        }

        public eRegStats GetStatus()
        {
            return kjf();
        }

        public eRegStats GetRegStatus()
        {
            return kjf();
        }

        public eRegStats GetRegStat()
        {
            return kjf();
        }

        public cEnumsAll.LicenseType License { get { return license; } }

        /// <summary>
        /// The date the licence is valid until; with no licence stored, today.
        /// </summary>
        public System.DateTime lyy()
        {
            return System.DateTime.Today;
        }

        /// <summary>
        /// True once the trial clean has cleaned a section.
        /// </summary>
        public bool IsTrailClean { get { return AppContext.LastScanStore.ktv().IsCleanDone(); } }

        /// <summary>
        /// The last-scan settings.
        /// </summary>
        public cLastScanSettings lys()
        {
            return AppContext.LastScanStore.LoadLastScanSettings();
        }

        /// <summary>
        /// The results of the last scan, saved at AppContext.GetScanResultsFilePath().
        /// </summary>
        public List<ScanResult> lyt()
        {
            return AppContext.Serializer.Deserialize<ScanResult>(AppContext.GetScanResultsFilePath()).ToList();
        }
    }
}
