using App.Dashboard;
using ElraRo.SecBase;

namespace ElraRo.Base
{
    /// <summary>
    /// A result's kind, as SaveLastScanResults' formulas read it: Temporary = a registry problem or a junk file (the
    /// junk filter reads it; CleanCount tells them apart), Registry = a privacy trace,
    /// AntiVirus = a security finding, WebPrivacy = a browser whose protection is an issue.
    /// </summary>
    public enum eScanResultType
    {
        None,
        Registry,
        AntiVirus,
        Temporary,
        WebPrivacy
    }

    /// <summary>
    /// The part of its scan a result belongs to (from SubCategory): RegistryRootkit = the registry's system
    /// section, Unused = privacy traces (the disk files that are not junk), the security
    /// browser/registry/startup parts, RegistryWeb = IE hijacks, WebDefaultHomepage = a
    /// browser whose protection needs action. RootKey is named by the dashboard but no scan part maps to it.
    /// </summary>
    public enum eScanResultSubType
    {
        None,
        RegistryRootkit,
        Unused,
        RootKey,
        RegistryWeb,
        WebBrowser,
        WebRoutine,
        WebRegistry,
        WebDefaultHomepage
    }

    /// <summary>
    /// The dashboard's view of a result, worked out from what the scanners fill in.
    /// </summary>
    public partial class ScanResult
    {
        private DiskFoundItem FoundItem { get { return this.JunkFoundItem ?? this.PrivacyFoundItem; } }

        public ViewStates.ScanCategory MainCategory
        {
            get
            {
                if (this.WebResults != null)
                {
                    return ViewStates.ScanCategory.Addn;
                }
                if (this.PrivacyFoundItem != null)
                {
                    return ViewStates.ScanCategory.Privacy;
                }
                if (this.JunkFoundItem != null)
                {
                    return ViewStates.ScanCategory.Cleaners;
                }
                if (this.secScanType == eSecScanType.Registry)
                {
                    return ViewStates.ScanCategory.Registry;
                }
                return this.secScanType != eSecScanType.None ? ViewStates.ScanCategory.Scanners : ViewStates.ScanCategory.Overview;
            }
        }

        public eScanResultType TypeEx
        {
            get
            {
                switch (this.MainCategory)
                {
                    case ViewStates.ScanCategory.Addn:
                        return this.WebResults.IsIssue ? eScanResultType.WebPrivacy : eScanResultType.None;
                    case ViewStates.ScanCategory.Privacy:
                        return eScanResultType.Registry;
                    case ViewStates.ScanCategory.Cleaners:
                    case ViewStates.ScanCategory.Registry:
                        return eScanResultType.Temporary;
                    case ViewStates.ScanCategory.Scanners:
                        return eScanResultType.AntiVirus;
                    default:
                        return eScanResultType.None;
                }
            }
        }

        public eScanResultSubType SubTypeEx { get { return this.SubTypeComputed(); } }

        public eScanResultSubType SubTypeComputed()
        {
            if (this.WebResults != null)
            {
                return this.WebResults.IsIssue ? eScanResultSubType.WebDefaultHomepage : eScanResultSubType.None;
            }
            switch (this.SubCategory)
            {
                case eSubTypes.Control:
                case eSubTypes.Font:
                case eSubTypes.Help:
                case eSubTypes.Shared:
                case eSubTypes.VirtualDev:
                case eSubTypes.DeepScan:
                    return eScanResultSubType.RegistryRootkit;
                case eSubTypes.Disk_IETrace:
                case eSubTypes.Disk_FFTrace:
                case eSubTypes.Disk_CGTrace:
                case eSubTypes.Disk_System:
                    return eScanResultSubType.Unused;
                case eSubTypes.Sec_IE:
                    return eScanResultSubType.RegistryWeb;
                case eSubTypes.Sec_FF:
                case eSubTypes.Sec_GC:
                    return eScanResultSubType.WebBrowser;
                case eSubTypes.Sec_Startup:
                    return eScanResultSubType.WebRoutine;
                case eSubTypes.Sec_Registry:
                    return eScanResultSubType.WebRegistry;
                default:
                    return eScanResultSubType.None;
            }
        }

        /// <summary>
        /// The files a junk or privacy result stands for (DiskFoundItem.TotalItem); 0 for other results.
        /// </summary>
        public long JunkCount { get { return this.FoundItem == null ? 0 : this.FoundItem.TotalItem; } }

        /// <summary>
        /// The files a junk or privacy result still stands for (0 once cleaned): the junk and privacy counts.
        /// </summary>
        public double RemainingFileCountEx { get { return this.Cleaned == 0 ? this.JunkCount : 0; } }

        /// <summary>
        /// The files cleaning a junk or privacy result removed (0 until cleaned).
        /// </summary>
        public int CleanedFileCountEx { get { return this.Cleaned == 0 ? 0 : (int)this.JunkCount; } }

        /// <summary>
        /// A junk or privacy result: its files (found or cleaned); any other result: 1 once the clean removed or fixed it (Cleaned), else 0.
        /// </summary>
        public int CleanCount { get { return this.FoundItem == null ? this.Cleaned : (int)this.JunkCount; } }

        /// <summary>
        /// Tells one finding from another within its scan type (ViewIssuesViewModel's exclusion).
        /// </summary>
        public string uniqueKey { get { return this.SubCategory + "|" + this.FullPath + "|" + this.DisplayName; } }
    }

    public static class ScanResultExtensions
    {
        public static bool IsMalwareEx(this ScanResult result)
        {
            return result.TypeEx == eScanResultType.AntiVirus;
        }

        public static bool IsAntivirusEx(this ScanResult result)
        {
            return result.IsMalwareEx();
        }

        /// <summary>
        /// A Run-key entry found by the registry scan (the dashboard's startup items).
        /// </summary>
        public static bool IsStartupEx(this ScanResult result)
        {
            return result.IsRegistryEx() && result.SubCategory == eSubTypes.Startup;
        }

        public static bool IsTempEx(this ScanResult result)
        {
            return result.TypeEx == eScanResultType.Temporary;
        }

        /// <summary>
        /// A junk file (a disk result that is not a privacy trace).
        /// </summary>
        public static bool IsJunkEx(this ScanResult result)
        {
            return result.JunkFoundItem != null;
        }

        /// <summary>
        /// A privacy trace file.
        /// </summary>
        public static bool IsPrivacyEx(this ScanResult result)
        {
            return result.PrivacyFoundItem != null;
        }

        /// <summary>
        /// A registry problem found by the registry scan.
        /// </summary>
        public static bool IsRegistryEx(this ScanResult result)
        {
            return result.MainCategory == ViewStates.ScanCategory.Registry;
        }

        public static bool IsWebEx(this ScanResult result)
        {
            return result.TypeEx == eScanResultType.WebPrivacy;
        }
    }
}
