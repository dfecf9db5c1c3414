/*
 * Predicates and value readers that pick, out of the stored scan results, the ones a count or a
 * size is built from. IsFoundResult is the base rule that almost every filter ends in. The
 * registry and security candidates add an engine test in front of it, and each matching Match then
 * narrows by sub-category or sub-type. The junk and privacy candidates instead test for their
 * found item, and the Get...Value readers supply the number to add up for a result that passed. In
 * the web pair the order is reversed: the Candidate takes every web result and the Match applies
 * the found rule.
 */
using ElraRo.Base;

namespace App.Dashboard
{
    /// <summary>
    /// The filters SaveTrialCleanResults and GetLastScanSettings count the scan data with. A result is
    /// found while the clean has not fixed it (Cleaned 0; a browser only while its protection needs action),
    /// as the scanners' GetFoundCount count them; each Candidate is the found results of one engine, each
    /// Match the part of that engine's scan.
    /// </summary>
    public sealed partial class MainWindowViewModel
    {
        private static bool IsSavableResult(ScanResult result)
        {
            // Savable ignores the web state. A browser result with Cleaned 0 is saved even when
            // its IsIssue is false, although IsFoundResult would not count it.
            return result.Cleaned == 0;
        }

        private static bool IsFoundResult(ScanResult result)
        {
            // Worked cases: a file result with Cleaned 0 and WebResults null is found; a browser
            // result with Cleaned 0 and IsIssue false is not; any result with a non-zero Cleaned
            // is not.
            return result.Cleaned == 0 && (result.WebResults == null || result.WebResults.IsIssue);
        }

        private static bool IsPendingCleanResult(ScanResult result)
        {
            return IsFoundResult(result);
        }

        private static bool IsRegistryCountResult(ScanResult result)
        {
            // The shared base of the three registry Candidate filters and of the startup display
            // filter: the result must be a registry result and must pass the found rule.
            return result.IsRegistryEx() && IsFoundResult(result);
        }

        private static bool IsRegSystemCandidate(ScanResult result)
        {
            return IsRegistryCountResult(result);
        }

        private static bool IsRegSystemMatch(ScanResult result)
        {
            // Unlike the other Match filters, this one tests SubTypeEx rather than SubCategory.
            return result.SubTypeEx == eScanResultSubType.RegistryRootkit;
        }

        private static bool IsRegSoftwareCandidate(ScanResult result)
        {
            return IsRegistryCountResult(result);
        }

        private static bool IsRegSoftwareMatch(ScanResult result)
        {
            // A result of either sub-category counts, so this part's count is the sum of both.
            return result.SubCategory == eSubTypes.CurrentUser || result.SubCategory == eSubTypes.FileType_SoftwarePath;
        }

        private static bool IsRegHistoryCandidate(ScanResult result)
        {
            return IsRegistryCountResult(result);
        }

        private static bool IsRegHistoryMatch(ScanResult result)
        {
            return result.SubCategory == eSubTypes.StartMenu_Shortcuts || result.SubCategory == eSubTypes.MRU;
        }

        private static bool IsRegStartupDisplayResult(ScanResult result)
        {
            // A registry result that is found and is also a startup entry; it has no separate
            // Match.
            return IsRegistryCountResult(result) && result.IsStartupEx();
        }

        private static bool IsSecurityCountResult(ScanResult result)
        {
            // The shared base of every security Candidate below: an antivirus result that passes
            // the found rule.
            return result.IsAntivirusEx() && IsFoundResult(result);
        }

        private static bool IsSecFileCandidate(ScanResult result)
        {
            return IsSecurityCountResult(result);
        }

        private static bool IsSecFileMatch(ScanResult result)
        {
            return result.SubCategory == eSubTypes.Sec_File_Folders;
        }

        private static bool IsSecProcessCandidate(ScanResult result)
        {
            return IsSecurityCountResult(result);
        }

        /// <summary>
        /// Malware programs (the softwares and products tables).
        /// </summary>
        private static bool IsSecProcessMatch(ScanResult result)
        {
            // Only Sec_Softwares is tested here.
            return result.SubCategory == eSubTypes.Sec_Softwares;
        }

        private static bool IsSecRegistryCandidate(ScanResult result)
        {
            return IsSecurityCountResult(result);
        }

        private static bool IsSecRegistryMatch(ScanResult result)
        {
            return result.SubCategory == eSubTypes.Sec_Registry;
        }

        private static bool IsSecStartupCandidate(ScanResult result)
        {
            return IsSecurityCountResult(result);
        }

        private static bool IsSecStartupMatch(ScanResult result)
        {
            return result.SubCategory == eSubTypes.Sec_Startup;
        }

        private static bool IsSecServiceCandidate(ScanResult result)
        {
            return IsSecurityCountResult(result);
        }

        private static bool IsSecServiceMatch(ScanResult result)
        {
            return result.SubCategory == eSubTypes.Sec_Services;
        }

        private static bool IsJunkCountCandidate(ScanResult result)
        {
            // The null test is what lets GetJunkSizeValue read JunkFoundItem.FileSize without a
            // null check, so that reader must only be given results that passed this filter.
            return result.JunkFoundItem != null && IsFoundResult(result);
        }

        private static bool IsJunkSizeCandidate(ScanResult result)
        {
            return IsJunkCountCandidate(result);
        }

        private static bool IsPrivCountCandidate(ScanResult result)
        {
            // This likewise guards GetPrivSizeValue, which reads PrivacyFoundItem.FileSize
            // directly.
            return result.PrivacyFoundItem != null && IsFoundResult(result);
        }

        private static bool IsPrivSizeCandidate(ScanResult result)
        {
            return IsPrivCountCandidate(result);
        }

        private static long GetJunkCountValue(ScanResult result)
        {
            return result.JunkCount;
        }

        private static long GetPrivCountValue(ScanResult result)
        {
            return result.JunkCount;
        }

        private static long GetJunkSizeValue(ScanResult result)
        {
            return result.JunkFoundItem.FileSize;
        }

        private static long GetPrivSizeValue(ScanResult result)
        {
            return result.PrivacyFoundItem.FileSize;
        }

        private static bool IsWebSecCandidate(ScanResult result)
        {
            // Every web result is a candidate whatever its Cleaned value; the found rule is only
            // applied by IsWebSecMatch.
            return result.IsWebEx();
        }

        private static bool IsWebSecMatch(ScanResult result)
        {
            return IsFoundResult(result);
        }
    }
}
