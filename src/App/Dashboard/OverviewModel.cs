/*
 * Status models for the overview panel and the scan result summary. OverviewModel keeps the last
 * scan's counts, texts and levels, and every setter goes through Set, which raises PropertyChanged
 * with the property's name. ScanResultModel adds a description, titles and levels per category,
 * and uses the same Set. OverviewModelLoader builds an OverviewModel from the last-scan store and
 * reports whether every remaining issue is a web protection one. cHardwareDetails has no members.
 */
namespace App.Dashboard
{
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using ElraRo.Settings;

    /// <summary>
    /// The overview panel's status: the saved last scan and the texts and levels shown for it.
    /// Raises PropertyChanged on the calling thread, so it loads without WPF.
    /// </summary>
    public class OverviewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Filled by OverviewModelLoader from LastScanStore.ReadIssuesCounts. Its TotalErrorCount
        /// and WebSecCount decide isFixAllIssues.
        /// </summary>
        private cLastScanSettings lastScanDetails;
        private ScanStates.ScanLevel finalLevel;
        private ScanStates.ScanCleanStage scanCleanFinalLevel;
        private string pcHealth;
        private string lastScanText;
        private string lastScanStatusText;
        private string lastScanStatusTitle;
        private string statusTitle;

        /// <summary>
        /// Set raises this only when at least one handler is attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName gives Set the property's own name. Setting PCHealth, for example,
        /// raises "PCHealth".
        /// </summary>
        public cLastScanSettings LastScanDetails { get { return lastScanDetails; } set { Set(ref lastScanDetails, value); } }
        public ScanStates.ScanLevel EFinalLevel { get { return finalLevel; } set { Set(ref finalLevel, value); } }
        public ScanStates.ScanCleanStage ScanCleanFinalLevel { get { return scanCleanFinalLevel; } set { Set(ref scanCleanFinalLevel, value); } }
        public string PCHealth { get { return pcHealth; } set { Set(ref pcHealth, value); } }
        public string LastScanText { get { return lastScanText; } set { Set(ref lastScanText, value); } }
        public string LastScanStatusText { get { return lastScanStatusText; } set { Set(ref lastScanStatusText, value); } }
        public string LastScanStatusTitle { get { return lastScanStatusTitle; } set { Set(ref lastScanStatusTitle, value); } }
        public string StatusTitle { get { return statusTitle; } set { Set(ref statusTitle, value); } }

        /// <summary>
        /// Set assigns and raises every time, even when the new value equals the old one, so
        /// bindings refresh on each set. A caller that passes name explicitly overrides the member
        /// name.
        /// </summary>
        protected void Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            field = value;
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

    /// <summary>
    /// The result summary's status: the overview's fields plus a title and a level per category.
    /// </summary>
    public sealed class ScanResultModel : OverviewModel
    {
        /// <summary>
        /// These fields follow the same pattern as the base class: each has its own property whose
        /// setter calls the inherited Set.
        /// </summary>
        private string lastScanStatusDescription;
        private string malwareTitle;
        private string discSpeedupTitle;
        private string systemSpeedupTitle;
        private string webProtectionTitle;
        /// <summary>
        /// The three malware levels and the three system levels are separate fields. Each raises
        /// its own property name when set.
        /// </summary>
        private ScanStates.ScanLevel malware;
        private ScanStates.ScanLevel malware1;
        private ScanStates.ScanLevel malware2;
        private ScanStates.ScanLevel disc;
        private ScanStates.ScanLevel system;
        private ScanStates.ScanLevel system1;
        private ScanStates.ScanLevel system2;
        private ScanStates.ScanLevel web;

        public string LastScanStatusDescription { get { return lastScanStatusDescription; } set { Set(ref lastScanStatusDescription, value); } }
        public string MalwareTitle { get { return malwareTitle; } set { Set(ref malwareTitle, value); } }
        public string DiscSpeedupTitle { get { return discSpeedupTitle; } set { Set(ref discSpeedupTitle, value); } }
        public string SystemSpeedupTitle { get { return systemSpeedupTitle; } set { Set(ref systemSpeedupTitle, value); } }
        public string WebProtectionTitle { get { return webProtectionTitle; } set { Set(ref webProtectionTitle, value); } }
        public ScanStates.ScanLevel EMalwareLevel { get { return malware; } set { Set(ref malware, value); } }
        public ScanStates.ScanLevel EMalwareLevel1 { get { return malware1; } set { Set(ref malware1, value); } }
        public ScanStates.ScanLevel EMalwareLevel2 { get { return malware2; } set { Set(ref malware2, value); } }
        public ScanStates.ScanLevel EDiscSpeedupLevel { get { return disc; } set { Set(ref disc, value); } }
        public ScanStates.ScanLevel ESystemSpeedupLevel { get { return system; } set { Set(ref system, value); } }
        public ScanStates.ScanLevel ESystemSpeedupLevel1 { get { return system1; } set { Set(ref system1, value); } }
        public ScanStates.ScanLevel ESystemSpeedupLevel2 { get { return system2; } set { Set(ref system2, value); } }
        public ScanStates.ScanLevel EWebProtectionLevel { get { return web; } set { Set(ref web, value); } }
    }

    /// <summary>
    /// Builds the overview's status from the saved last scan.
    /// </summary>
    public static class OverviewModelLoader
    {
        /// <summary>
        /// isFixAllIssues: every issue left is a web protection one, which the clean cannot
        /// remove (the case ScanResultViewModel.StartScan sends to manual removal).
        /// </summary>
        public static OverviewModel GetOverviewModel(out bool isFixAllIssues)
        {
            // Only LastScanDetails is filled. The texts stay null and the levels keep their enum
            // defaults until something else sets them.
            OverviewModel model = new OverviewModel();
            model.LastScanDetails = AppContext.LastScanStore.ReadIssuesCounts();
            // If TotalErrorCount is 5 and WebSecCount is 5, the result is true; with 5 and 3 it is
            // false. With 0 and 0 the greater-than-zero check makes it false, so an empty scan
            // never counts as all web protection.
            isFixAllIssues = model.LastScanDetails.TotalErrorCount > 0 && model.LastScanDetails.TotalErrorCount == model.LastScanDetails.WebSecCount;
            return model;
        }
    }

    /// <summary>
    /// The machine details the overview panel may show; the code reads none yet.
    /// </summary>
    public sealed class cHardwareDetails
    {
    }
}
