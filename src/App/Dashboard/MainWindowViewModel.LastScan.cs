/*
 * Records the outcome of a scan or a clean as the stored last-scan settings and then refreshes the
 * dashboard. It saves the malware results to a file, then fills a cLastScanSettings record with
 * per-category counts, sizes and percentages taken from ScanDataContext.Data. Stage values for the
 * security, junk, registry and web sections depend on whether the license reports Registered or
 * not. The record is saved through AppContext.LastScanStore and published as LastScanSettings
 * before the view is refreshed. ScanSummary is shared state: totals are written into it first, and
 * its found-percent properties are read back afterwards.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using TAFactory.IconPack;
using ElraRo.Base;
using ElraRo.Settings;
using Control = System.Windows.Controls.Control;
using Process = System.Diagnostics.Process;


namespace App.Dashboard
{
    public sealed partial class MainWindowViewModel : ViewModelBase
    {



        /// <summary>
        /// Saves the results of a finished scan or clean (isScan is true for a scan) and returns
        /// only the outcome of the malware-results file save. That value stays false when
        /// ScanDataContext.Data is null, and it is not reset by later steps or by a caught
        /// exception. keepStored reloads the stored settings instead of rebuilding them, and
        /// isWebScan selects the web-only handling.
        /// </summary>
        public bool SaveLastScanResults(bool isScan, bool keepStored, bool isWebScan)
        {
            // These stage values are set only in the branch that runs when the clean status is not
            // CompletePending, and each is chosen from isScan.
            int registeredStage, trialStage, trialWebStage;
            // Holds the return value of the malware file save on the next step.
            var result = false;
            // Every exception in the body is logged in the catch below. The steps after the
            // failing one are skipped, including SetBusy(false) and the view refresh.
            try
            {
                // Declared here so that every branch below can set it before it reaches
                // InitializeScanSettings.
                bool isQuickScan;
                // Only the file save is guarded against a null Data. The clean path below reads
                // Data without a check, and an exception there ends in the catch.
                if (ScanDataContext.Data != null)
                {
                    // Only items that IsMalwareEx accepts are written to the scan results file.
                    // The full list is saved separately through SaveScanResults near the end.
                    result = AppContext.Serializer.SaveToFile(ScanDataContext.Data.Where(x => ScanResultExtensions.IsMalwareEx(x)).ToList(), AppContext.GetScanResultsFilePath(), true);
                }

                // With keepStored the flag stays false, because only GetLastScanSettings and
                // IsQuickScan change it.
                isQuickScan = false;
                // Every branch of the if below assigns this before it is dereferenced.
                cLastScanSettings LastScan = null;
                if (isScan)
                {
                    // A web-only scan skips the section state update and the server call.
                    if (!isWebScan)
                    {
                        // The scan path passes true as the first argument, and the clean path in
                        // the else passes false.
                        UpdateSectionStates(true, false);
                        // Runs only after a scan that is not web-only.
                        SaveFirstScanOnServer();
                    }
                    // keepStored reuses the stored settings as they are. Otherwise
                    // GetLastScanSettings builds them and may set isQuickScan.
                    if (keepStored)
                        LastScan = AppContext.LastScanStore.LoadLastScanSettings();
                    else
                        LastScan = GetLastScanSettings(ref isQuickScan, isWebScan);
                }
                else
                {
                    // Clean path: the stored settings are reloaded and updated with the counts of
                    // items cleaned in this pass.
                    UpdateSectionStates(false, false);
                    // Takes the quick-scan flag from the data context, which decides below whether
                    // the clean can be marked complete.
                    isQuickScan = ScanDataContext.IsQuickScan();
                    LastScan = AppContext.LastScanStore.LoadLastScanSettings();

                    // CleanJunkCount holds the cleaned files of the startup results plus those of the junk
                    // results added further down, and both count when CleanTotalCount is summed below.
                    LastScan.SetCleanJunkCount((int)(ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsStartupEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx)));
                    // The cleaned temp-file total is stored as the security service count here. In
                    // the non-web pending branch that value is replaced by the count of cleaned
                    // root-key registry items.
                    LastScan.SetSecServiceCount(ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsTempEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx));
                    // Registry, antivirus and web totals count items, while the startup, temp,
                    // privacy and junk totals sum CleanedFileCountEx.
                    LastScan.CleanRegCount = ScanDataContext.Data.Count(x =>
                        ScanResultExtensions.IsRegistryEx(x) && x.CleanCount > 0);
                    LastScan.CleanSecCount = ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsAntivirusEx(x) && x.CleanCount > 0).Count();
                    LastScan.SetCleanPrivCount((int)(ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsPrivacyEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx)));
                    // Adds to the startup total set above instead of replacing it. For example, 10
                    // startup files and 30 junk files cleaned give CleanJunkCount 40.
                    LastScan.SetCleanJunkCount(LastScan.GetCleanJunkCount() + (int)(ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsJunkEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx)));
                    // For example, 3 registry items, 1 antivirus item, 40 junk files, 25 privacy
                    // files and 2 web items give a CleanTotalCount of 71.
                    LastScan.CleanWebCount = ScanDataContext.Data.Where(x =>
                        ScanResultExtensions.IsWebEx(x) && x.CleanCount > 0).Count();

                    LastScan.SetLastCleanDate(DateTime.Now);
                    // Mixes item counts with the CleanJunkCount and CleanPrivCount file counts. The result is a display
                    // total, not a count of items.
                    LastScan.CleanTotalCount = LastScan.CleanRegCount + LastScan.CleanSecCount + LastScan.GetCleanJunkCount() +
                                               LastScan.GetCleanPrivCount() + LastScan.CleanWebCount;
                    // The clean counts as complete without comparing numbers when every scan
                    // category is selected or the license is registered. A quick scan is never
                    // marked CleanComplete here.
                    if ((EnumExtensions.HasAllFlags(AppContext.GetSelectedCategories(), cEnumsAll.ScanCategories.All) || (AppContext.fdc.kug().kjf() == eRegStats.Registered)))
                    {
                        // The status stays unchanged after a quick scan, so it can still be
                        // CompletePending and lead into the recount branch below.
                        if (!isQuickScan)
                        {
                            LastScan.CleanStatus = cEnumsAll.eCleanStatus.CleanComplete;
                            AppContext.SaveLastScanSummary(LastScan.CurrentSummary());
                        }
                    }
                    else
                    {
                        // Reached only when not every category is selected and the license is not
                        // registered.
                        int cleanedCount = AppContext.GetCleanedItemCount();
                        // The clean is complete only when the number from GetCleanedItemCount equals the errors
                        // found by the scan, for example 12 fixed out of 12 found. Either way, the
                        // results are still pushed whenever that number is positive.
                        if ((cleanedCount == LastScan.TotalErrorCount) && !isQuickScan)
                        {
                            LastScan.CleanStatus = cEnumsAll.eCleanStatus.CleanComplete;
                            AppContext.SaveLastScanSummary(LastScan.CurrentSummary());
                        }
                        if ((cleanedCount > 0) && !isQuickScan)
                        {
                            AppContext.SaveLastScanSummary(LastScan.CurrentSummary());
                        }
                    }
                }
                // Every path below ends by saving through SaveLastScanSettings, so the stored settings always
                // reflect this call.
                if (LastScan.CleanStatus == cEnumsAll.eCleanStatus.CompletePending)
                {
                    // With no scan data, the record is rebuilt through InitializeScanSettings in
                    // one of the two branches at the end of this block instead of being recounted.
                    if ((ScanDataContext.Data != null) && (ScanDataContext.Data.Count > 0))
                    {
                        // A web-only scan keeps the stored counts of the other categories and
                        // recomputes only the web numbers.
                        if (isWebScan)
                        {
                            // Replaces the settings built earlier in this call with the stored
                            // ones, so fields set by GetLastScanSettings are not used on this
                            // path.
                            LastScan = AppContext.LastScanStore.LoadLastScanSettings();
                            // Forced to CompletePending so that the saved record keeps the pending
                            // status.
                            LastScan.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                            LastScan.SetLastScanDate(DateTime.Now);
                            // Refreshed so that InitializeScanSettings below gets the data
                            // context's quick-scan flag.
                            isQuickScan = ScanDataContext.IsQuickScan();
                            // Counts web items whether or not they have been cleaned: RegistryWeb
                            // sub-types and WebPrivacy types.
                            LastScan.WebSecCount = ScanDataContext.Data.Where(x =>
                                x.SubTypeEx == eScanResultSubType.RegistryWeb ||
                                x.TypeEx == eScanResultType.WebPrivacy).Count();
                            // The web total goes into ScanSummary before WebFoundPercent is read
                            // on the next line.
                            ScanSummary.WebSecTotalValue = LastScan.WebSecCount;
                            LastScan.WebPercent = (int) ScanSummary.WebFoundPercent;
                            // Stored counts are mixed with the new web count. For example, stored
                            // Reg 5, Sec 0, Junk 100 and Priv 20 plus 3 web items give 128.
                            LastScan.TotalErrorCount = LastScan.RegCount + LastScan.SecCount + LastScan.GetJunkCount() +
                                                       LastScan.GetPrivCount() + LastScan.WebSecCount;
                            // When nothing was found, the record is rebuilt by
                            // InitializeScanSettings from LastScan instead of being saved as it
                            // is.
                            if (LastScan.TotalErrorCount > 0)
                            {
                                if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
                                {
                                    // Although named as percentages, the ScanClean fields hold
                                    // ScanCleanStage values cast to int.
                                    LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.RegisterScanned);
                                    // The web section gets the scanned stage only when GetFoundCount() is
                                    // positive; otherwise it gets 1.
                                    LastScan.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? (int)ScanStates.ScanCleanStage.RegisterScanned : (int)ScanStates.ScanCleanStage.NotScanned;
                                }
                                else
                                {
                                    // The trial path uses the trial stages, and TrialFullScanned
                                    // for the web section.
                                    LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.TrialScanned);
                                    LastScan.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? (int)ScanStates.ScanCleanStage.TrialFullScanned : (int)ScanStates.ScanCleanStage.NotScanned;
                                }
                                // Saves the record with the pending status and the new web counts.
                                AppContext.LastScanStore.SaveLastScanSettings(LastScan);
                            }
                            else
                            {
                                // No errors in any category, so the record is reset through
                                // InitializeScanSettings, seeded from the reloaded settings.
                                AppContext.LastScanStore.SaveLastScanSettings(InitializeScanSettings(isQuickScan, LastScan, isWebScan));
                            }
                        }
                        else
                        {
                            
                            // Registry totals count the registry problems not yet cleaned; the
                            // junk files are counted by the junk filter further down.
                            LastScan.RegCount = ScanDataContext.Data.Count(x =>
                                ScanResultExtensions.IsRegistryEx(x) && x.CleanCount == 0);
                            // Counts registry items whose computed sub-type is RegistryRootkit and
                            // that have been cleaned.
                            LastScan.SetRegSystemCount(ScanDataContext.Data.Where(x =>
                                (x.SubTypeComputed() == eScanResultSubType.RegistryRootkit) &&
                                x.TypeEx == eScanResultType.Registry && x.CleanCount > 0).Count());
                            // Unused registry items are split by clean state: the software count
                            // holds the uncleaned ones, and the history count on the next step
                            // holds the cleaned ones.
                            LastScan.SetRegSoftwareCount(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Registry && x.SubTypeEx == eScanResultSubType.Unused &&
                                x.CleanCount == 0).Count());
                            LastScan.SetRegHistoryCount(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Registry && x.SubTypeEx == eScanResultSubType.Unused &&
                                x.CleanCount > 0).Count());
                            // Counts every startup item, whether cleaned or not.
                            LastScan.RegStartupDisplayCount = ScanDataContext.Data.Count(x =>
                                ScanResultExtensions.IsStartupEx(x));
                            // Holds only antivirus items that have not been cleaned yet, and it
                            // feeds TotalErrorCount.
                            LastScan.SecCount = ScanDataContext.Data.Count(x =>
                                ScanResultExtensions.IsAntivirusEx(x) && x.CleanCount == 0);
                            // These three security detail counts use SubTypeComputed and count
                            // only items that have been cleaned.
                            LastScan.SecFileCount = ScanDataContext.Data.Where(x =>
                                x.SubTypeComputed() == eScanResultSubType.WebBrowser && x.CleanCount > 0).Count();
                            LastScan.SetSecProcessCount(ScanDataContext.Data.Where(x =>
                                x.SubTypeComputed() == eScanResultSubType.WebRoutine && x.CleanCount > 0).Count());
                            LastScan.SecRegistryCount = ScanDataContext.Data.Where(x =>
                                x.SubTypeComputed() == eScanResultSubType.WebRegistry && x.CleanCount > 0).Count();
                            // This filter asks TypeEx to be both Temporary and AntiVirus, so the
                            // count is always 0.
                            LastScan.SetSecStartupCount(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Temporary && x.SubTypeEx != eScanResultSubType.Unused &&
                                x.TypeEx == eScanResultType.AntiVirus && x.CleanCount > 0).Count());
                            // Replaces the temp-file total set by the clean path above with the
                            // count of cleaned root-key registry items.
                            LastScan.SetSecServiceCount(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Registry && x.SubTypeEx == eScanResultSubType.RootKey &&
                                x.CleanCount > 0).Count());
                            // Sizes come from the helper predicates and value getters rather than
                            // from inline filters.
                            LastScan.SetPrivSize(ScanDataContext.Data.Where(IsPrivSizeCandidate).Sum(result => GetPrivSizeValue(result)));
                            LastScan.SetJunkSize(ScanDataContext.Data.Where(IsJunkSizeCandidate).Sum(result => GetJunkSizeValue(result)));
                            
                            // Uses the same filter as the history count above, but sums
                            // RemainingFileCountEx instead of counting items.
                            LastScan.SetPrivCount((int)(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Registry && x.SubTypeEx == eScanResultSubType.Unused &&
                                x.CleanCount > 0).Sum(x => x.RemainingFileCountEx)));
                            
                            
                            // Sums the remaining files of cleaned Temporary items, leaving out the
                            // Unused sub-type.
                            LastScan.SetJunkCount((int)(ScanDataContext.Data.Where(x =>
                                x.TypeEx == eScanResultType.Temporary && x.SubTypeEx != eScanResultSubType.Unused &&
                                x.CleanCount > 0).Sum(x => x.RemainingFileCountEx)));

                            // Counts only WebPrivacy items with the WebDefaultHomepage sub-type,
                            // whether cleaned or not.
                            LastScan.WebSecCount = ScanDataContext.Data.Count(x =>
                                x.TypeEx == eScanResultType.WebPrivacy &&
                                x.SubTypeEx == eScanResultSubType.WebDefaultHomepage);



                            // All totals are copied into ScanSummary before its found-percent
                            // properties are read below.
                            ScanSummary.JunkSize = LastScan.GetJunkSize();
                            ScanSummary.JunkValue = LastScan.GetJunkCount();
                            ScanSummary.PrivSize = LastScan.GetPrivSize();
                            ScanSummary.PrivValue = LastScan.GetPrivCount();
                            // The junk totals shown combine the junk and privacy figures, in both
                            // bytes and counts.
                            ScanSummary.JunkTotalSize = LastScan.GetJunkSize() + LastScan.GetPrivSize();
                            ScanSummary.JunkTotalValue = LastScan.GetJunkCount() + LastScan.GetPrivCount();
                            ScanSummary.RegTotalValue = LastScan.RegCount;
                            ScanSummary.SecurityTotalValue = LastScan.SecCount;
                            ScanSummary.WebSecTotalValue = LastScan.WebSecCount;


                            // The found percentages are truncated to int when stored.
                            LastScan.RegPercent = (int) ScanSummary.RegFoundPercent;
                            LastScan.JunkPercent = (int) ScanSummary.JunkFoundPercent;
                            LastScan.SecurityPercent = (int) ScanSummary.SecurityFoundPercent;
                            LastScan.WebPercent = (int) ScanSummary.WebFoundPercent;

                            // Item counts and file counts are mixed. For example, 4 registry
                            // items, 1 antivirus item, 120 junk files, 30 privacy files and 1 web
                            // item give 156.
                            LastScan.TotalErrorCount = LastScan.RegCount + LastScan.SecCount + LastScan.GetJunkCount() +
                                                       LastScan.GetPrivCount() + LastScan.WebSecCount;
                            if (LastScan.TotalErrorCount > 0)
                            {
                                // After a clean of a quick scan, only sections that
                                // IsScanStateDone accepts change, and the others keep their stage.
                                if (!isScan && ScanDataContext.IsQuickScan())
                                {

                                    // Registered: a section with items left gets RegisterScanned.
                                    // With none left but some cleaned, it gets
                                    // RegisterCleanCompleted. Otherwise it keeps its stage.
                                    if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
                                    {
                                        LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.RegisterScanned);
                                        LastScan.ScanCleanSecurityPercent =
                                            IsScanStateDone(LastScan.ScanCleanSecurityPercent)
                                                ? (LastScan.SecCount > 0
                                                    ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                                    : LastScan.CleanSecCount > 0
                                                        ? (int)ScanStates.ScanCleanStage.RegisterCleanCompleted
                                                        : LastScan.ScanCleanSecurityPercent)
                                                : LastScan.ScanCleanSecurityPercent;
                                        // JunkPrivCount and CleanJunkPrivCount are read from the
                                        // settings object and are not assigned anywhere in this
                                        // method.
                                        LastScan.ScanCleanJunkPercent = IsScanStateDone(LastScan.ScanCleanJunkPercent)
                                            ? (LastScan.JunkPrivCount > 0
                                                ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                                : LastScan.CleanJunkPrivCount > 0
                                                    ? (int)ScanStates.ScanCleanStage.RegisterCleanCompleted
                                                    : LastScan.ScanCleanJunkPercent)
                                            : LastScan.ScanCleanJunkPercent;
                                        LastScan.ScanCleanRegPercent = IsScanStateDone(LastScan.ScanCleanRegPercent)
                                            ? (LastScan.RegCount > 0
                                                ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                                : LastScan.CleanRegCount > 0
                                                    ? (int)ScanStates.ScanCleanStage.RegisterCleanCompleted
                                                    : LastScan.ScanCleanRegPercent)
                                            : LastScan.ScanCleanRegPercent;
                                        LastScan.ScanCleanWebPercent = IsScanStateDone(LastScan.ScanCleanWebPercent)
                                            ? (LastScan.WebSecCount > 0
                                                ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                                : LastScan.CleanWebCount > 0
                                                    ? (int)ScanStates.ScanCleanStage.RegisterCleanCompleted
                                                    : LastScan.ScanCleanWebPercent)
                                            : LastScan.ScanCleanWebPercent;
                                    }
                                    else
                                    {
                                        // Trial: a done section gets TrialScanned if items remain
                                        // and TrialCleanCompleted otherwise, without checking the
                                        // cleaned counts.
                                        LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.TrialScanned);
                                        LastScan.ScanCleanSecurityPercent = IsScanStateDone(LastScan.ScanCleanSecurityPercent)
                                            ? (LastScan.SecCount > 0 ? (int)ScanStates.ScanCleanStage.TrialScanned : (int)ScanStates.ScanCleanStage.TrialCleanCompleted)
                                            : LastScan.ScanCleanSecurityPercent;
                                        LastScan.ScanCleanJunkPercent = IsScanStateDone(LastScan.ScanCleanJunkPercent)
                                            ? (LastScan.JunkPrivCount > 0 ? (int)ScanStates.ScanCleanStage.TrialScanned : (int)ScanStates.ScanCleanStage.TrialCleanCompleted)
                                            : LastScan.ScanCleanJunkPercent;
                                        LastScan.ScanCleanRegPercent = IsScanStateDone(LastScan.ScanCleanRegPercent)
                                            ? (LastScan.RegCount > 0 ? (int)ScanStates.ScanCleanStage.TrialScanned : (int)ScanStates.ScanCleanStage.TrialCleanCompleted)
                                            : LastScan.ScanCleanRegPercent;
                                        // The web section uses the TrialFull stages instead of the
                                        // plain trial stages.
                                        LastScan.ScanCleanWebPercent = IsScanStateDone(LastScan.ScanCleanWebPercent)
                                            ? (LastScan.WebSecCount > 0 ? (int)ScanStates.ScanCleanStage.TrialFullScanned : (int)ScanStates.ScanCleanStage.TrialFullCleanCompleted)
                                            : LastScan.ScanCleanWebPercent;
                                    }
                                }
                                else
                                {

                                    // After a scan, or a clean of a full scan, each section gets
                                    // the scanned stage when IsSectionScanned accepts its category
                                    // and NotScanned otherwise.
                                    if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
                                    {
                                        LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.RegisterScanned);
                                        // Category mapping: Malware goes to security, DiskSpeedup
                                        // to junk, SystemSpeedup to registry and WebProtection to
                                        // web.
                                        LastScan.ScanCleanSecurityPercent = IsSectionScanned(ViewStates.ScanCategory.Malware, LastScan.ScanCleanSecurityPercent)
                                             ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanJunkPercent = IsSectionScanned(ViewStates.ScanCategory.DiskSpeedup, LastScan.ScanCleanJunkPercent)
                                             ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanRegPercent = IsSectionScanned(ViewStates.ScanCategory.SystemSpeedup, LastScan.ScanCleanRegPercent)
                                             ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanWebPercent = IsSectionScanned(ViewStates.ScanCategory.WebProtection, LastScan.ScanCleanWebPercent)
                                             ? (int)ScanStates.ScanCleanStage.RegisterScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                    }
                                    else
                                    {
                                        // Same mapping with the trial stages, using
                                        // TrialFullScanned for the web section.
                                        LastScan.SetScanCleanOverallPercent((int)ScanStates.ScanCleanStage.TrialScanned);
                                        LastScan.ScanCleanSecurityPercent = IsSectionScanned(ViewStates.ScanCategory.Malware, LastScan.ScanCleanSecurityPercent)
                                             ? (int)ScanStates.ScanCleanStage.TrialScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanJunkPercent = IsSectionScanned(ViewStates.ScanCategory.DiskSpeedup, LastScan.ScanCleanJunkPercent)
                                             ? (int)ScanStates.ScanCleanStage.TrialScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanRegPercent = IsSectionScanned(ViewStates.ScanCategory.SystemSpeedup, LastScan.ScanCleanRegPercent)
                                             ? (int)ScanStates.ScanCleanStage.TrialScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                        LastScan.ScanCleanWebPercent = IsSectionScanned(ViewStates.ScanCategory.WebProtection, LastScan.ScanCleanWebPercent)
                                             ? (int)ScanStates.ScanCleanStage.TrialFullScanned
                                            : (int)ScanStates.ScanCleanStage.NotScanned;
                                    }
                                }
                                // Saves the recounted record together with its section stages.
                                AppContext.LastScanStore.SaveLastScanSettings(LastScan);
                            }
                            else
                            {
                                // No errors were found, so the record is reset instead.
                                AppContext.LastScanStore.SaveLastScanSettings(InitializeScanSettings(isQuickScan, LastScan, isWebScan));
                            }
                        }
                    }
                    else if (isScan && isWebScan)
                    {
                        AppContext.LastScanStore.SaveLastScanSettings(InitializeScanSettings(isQuickScan, LastScan, isWebScan));
                    }
                    else
                    {
                        // In every other empty-data case, the record is rebuilt from nothing.
                        AppContext.LastScanStore.SaveLastScanSettings(InitializeScanSettings(isQuickScan, null, isWebScan));
                    }
                }
                else
                {
                    // Any status other than CompletePending lands here, for example after
                    // CleanComplete was set above. The found counts and sizes are all cleared.
                    LastScan.WebSecCount = 0;
                    LastScan.SetPrivCount(0);
                    LastScan.SetJunkCount(0);
                    LastScan.SecCount = 0;
                    LastScan.RegCount = 0;
                    LastScan.TotalErrorCount = 0;
                    LastScan.SetJunkSize(LastScan.TotalErrorCount);
                    LastScan.SetRegSystemCount(0);
                    LastScan.SetRegSoftwareCount(0);
                    LastScan.SetRegHistoryCount(0);
                    LastScan.SetSecServiceCount(0);
                    LastScan.SecFileCount = 0;
                    LastScan.SecRegistryCount = 0;
                    LastScan.SetSecProcessCount(0);
                    LastScan.SetSecStartupCount(0);
                    LastScan.SetPrivSize(0L);
                    LastScan.SetJunkSize(0L);
                    LastScan.RegStartupDisplayCount = 0;
                    LastScan.SetPrivCount(0);
                    LastScan.WebSecCount = 0;
                    LastScan.RegPercent = 25;
                    LastScan.JunkPercent = 25;
                    LastScan.SecurityPercent = 25;
                    LastScan.WebPercent = 25;
                    // A clean date is stamped here even when this call follows a scan.
                    LastScan.SetLastCleanDate(DateTime.Now);
                    if (AppContext.fdc.kug().kjf() == eRegStats.Registered)
                    {

                        // Uses the scanned stage after a scan and the clean-completed stage after
                        // a clean.
                        registeredStage = (isScan ? (int)ScanStates.ScanCleanStage.RegisterScanned : (int)ScanStates.ScanCleanStage.RegisterCleanCompleted);
                        if (!isWebScan)
                        {
                            LastScan.SetScanCleanOverallPercent(registeredStage);
                            // A done section moves to the new stage only if something in it was
                            // cleaned. In this registered branch the web stage is left as it is.
                            LastScan.ScanCleanSecurityPercent = (IsScanStateDone(LastScan.ScanCleanSecurityPercent)
                                ? (LastScan.CleanSecCount > 0 ? registeredStage : LastScan.ScanCleanSecurityPercent)
                                : LastScan.ScanCleanSecurityPercent);
                            LastScan.ScanCleanJunkPercent = (IsScanStateDone(LastScan.ScanCleanJunkPercent)
                                ? LastScan.CleanJunkPrivCount > 0 ? registeredStage : LastScan.ScanCleanJunkPercent
                                : LastScan.ScanCleanJunkPercent);
                            LastScan.ScanCleanRegPercent = (IsScanStateDone(LastScan.ScanCleanRegPercent)
                                ? (LastScan.CleanRegCount > 0 ? registeredStage : LastScan.ScanCleanRegPercent)
                                : LastScan.ScanCleanRegPercent);
                        }
                        else
                        {
                            // Counts cleaned WebPrivacy items. When there are any, they become
                            // both the web count and the total error count, for example 3 cleaned
                            // items give 3 and 3.
                            int WebSecCount = ScanDataContext.Data.Count(x =>
                                x.TypeEx == eScanResultType.WebPrivacy && x.CleanCount > 0);

                            if (WebSecCount > 0)
                            {
                                LastScan.SetScanCleanOverallPercent(registeredStage);
                                // A CleanComplete status is turned back into CompletePending once
                                // web items have been cleaned.
                                if (LastScan.CleanStatus == cEnumsAll.eCleanStatus.CleanComplete)
                                {
                                    LastScan.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                                }
                                LastScan.WebSecCount = WebSecCount;
                                LastScan.TotalErrorCount = WebSecCount;
                            }

                            // Outside a scan the web stage stays as it was. After a scan it
                            // depends on GetFoundCount().
                            LastScan.ScanCleanWebPercent = (isScan ? ScanDataContext.WebScan.GetFoundCount() > 0 ? registeredStage : (int)ScanStates.ScanCleanStage.NotScanned : LastScan.ScanCleanWebPercent);
                        }
                    }
                    else
                    {
                        // The web section gets the TrialFull stages, and the other sections get
                        // the plain trial stages.
                        trialStage = (isScan ? (int)ScanStates.ScanCleanStage.TrialScanned : (int)ScanStates.ScanCleanStage.TrialCleanCompleted);
                        trialWebStage = (isScan ? (int)ScanStates.ScanCleanStage.TrialFullScanned : (int)ScanStates.ScanCleanStage.TrialFullCleanCompleted);
                        if (!isWebScan)
                        {
                            // Unlike the registered branch, every done section moves to the new
                            // stage regardless of counts, and that includes the web section.
                            LastScan.SetScanCleanOverallPercent(trialStage);
                            LastScan.ScanCleanSecurityPercent =
                                (IsScanStateDone(LastScan.ScanCleanSecurityPercent) ? trialStage : LastScan.ScanCleanSecurityPercent);
                            LastScan.ScanCleanJunkPercent =
                                (IsScanStateDone(LastScan.ScanCleanJunkPercent) ? trialStage : LastScan.ScanCleanJunkPercent);
                            LastScan.ScanCleanRegPercent =
                                (IsScanStateDone(LastScan.ScanCleanRegPercent) ? trialStage : LastScan.ScanCleanRegPercent);
                            LastScan.ScanCleanWebPercent =
                                (IsScanStateDone(LastScan.ScanCleanWebPercent) ? trialWebStage : LastScan.ScanCleanWebPercent);
                        }
                        else
                        {
                            // The web stage is set before the cleaned web items are counted, and
                            // after a scan it follows GetFoundCount() as in the registered branch.
                            LastScan.ScanCleanWebPercent = (isScan ? ScanDataContext.WebScan.GetFoundCount() > 0 ? trialWebStage : (int)ScanStates.ScanCleanStage.NotScanned : LastScan.ScanCleanWebPercent);

                            int WebSecCount = ScanDataContext.Data.Count(x =>
                                x.TypeEx == eScanResultType.WebPrivacy && x.CleanCount > 0);

                            if (WebSecCount > 0)
                            {
                                // Same handling as the registered web branch, using the trial
                                // stage for the overall value.
                                LastScan.SetScanCleanOverallPercent(trialStage);
                                if (LastScan.CleanStatus == cEnumsAll.eCleanStatus.CleanComplete)
                                {
                                    LastScan.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                                }
                                LastScan.WebSecCount = WebSecCount;
                                LastScan.TotalErrorCount = WebSecCount;
                            }
                        }
                    }
                    // Saves the cleared record with the updated stages.
                    AppContext.LastScanStore.SaveLastScanSettings(LastScan);
                }

                // Publishes the final record before the status, busy state and overview are
                // refreshed from it.
                LastScanSettings = LastScan;
                RefreshStatus();
                SetBusy(false);
                UpdateOverview();
                // Saves the full result list, while the file written at the start holds only the
                // malware items.
                AppContext.SaveScanResults(ScanDataContext.Data);
                // After a clean under the Startup license type, a trial license shows the status
                // screen.
                if (!isScan && (AppContext.fer == cEnumsAll.LicenseType.Startup))
                {
                    if (AppContext.fdc.kug().kjf() == ElraRo.Base.eRegStats.Trial)
                    {
                        SectionNavigator.SetStatusScreen(true);
                    }
                }
                CacheHelper.ReleaseMemory();
                if (!isWebScan)
                {
                    // Runs only when the call was not for a web-only scan.
                    ClearTrialCleanFlags();
                }
            }
            catch (Exception exception)
            {
                // The exception is logged with the class and method name as its prefix.
                AppContext.Log.Write("MainWindowViewModel|SaveLastScanResults|", exception);
            }
            // Reflects only the malware file save done at the start.
            return result;
        }
    }
}
