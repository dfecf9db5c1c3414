/*
 * Runs and records the clean phase of the dashboard view model. RunCleanWork runs on a background
 * worker: it resets shared flags, creates a new Scanner and cleans the chosen categories through
 * ScanDataContext. The Handle* methods report start and per-item progress into that Scanner.
 * OnCleanWorkCompleted hands off to HandleCleanComplete, which saves and reloads results and picks
 * the next screen. GetLastScanSettings, InitializeScanSettings and SaveTrialCleanResults each
 * build or recompute a cLastScanSettings from ScanDataContext.Data, the license state and the
 * trial-clean flags in AppLogger.LastScanStore. ScanSummary and LastScanSettings are then updated
 * from it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using Microsoft.Win32;
using ElraRo.Base;
using ElraRo.Settings;

namespace App.Dashboard
{
    public sealed partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Sets the security, registry, junk and web trial-clean flags back to false and saves
        /// them. The overall flag, which SaveTrialCleanResults also reads, is not written here. Any
        /// failure is logged and swallowed, so the caller cannot tell whether the flags were saved.
        /// </summary>
        private void ClearTrialCleanFlags()
        {
            cTrialCleanStats trialStats = null;
            try
            {
                try
                {
                    // If the store returns null, the first setter throws and the catch logs it. In
                    // that case nothing is saved.
                    trialStats = AppLogger.LastScanStore.GetTrialCleanStats();
                    trialStats.SetSecurityCleaned(false);
                    trialStats.SetRegistryCleaned(false);
                    trialStats.SetJunkCleaned(false);
                    trialStats.SetWebCleaned(false);
                    AppLogger.LastScanStore.SaveSettings(trialStats);
                }
                catch (Exception ex)
                {
                    AppLogger.Log.WriteError("MainWindowViewModel|SetScanStatusForTrialClean|", ex);
                }
            }
            finally
            {
                trialStats = null;
            }
        }

        /// <summary>
        /// Filters the shared scan data, writes it to the results file and recomputes the stored
        /// counts. The counts are only recomputed when the saved status is CompletePending. The
        /// view model is then refreshed from the settings. The return value reflects only the file
        /// write. It is false when Data is null or the write fails. It stays true if a later step
        /// throws after the write succeeded.
        /// </summary>
        public bool SaveTrialCleanResults()
        {
            cLastScanSettings settings;
            cTrialCleanStats trialStats = null;
            int foundCount;
            bool saved = false;
            try
            {
                // foundCount stays 0 when Data is null, which sends control to the zeroing branch.
                // The found branch can therefore use Data without a null check, because foundCount
                // > 0 implies Data was set.
                foundCount = 0;
                trialStats = AppLogger.LastScanStore.GetTrialCleanStats();
                if (ScanDataContext.Data != null)
                {
                    // Replaces the shared list with a new one that holds only savable results.
                    // Both the saved file and every count below see the filtered set.
                    ScanDataContext.Data = new List<ScanResult>(ScanDataContext.Data.Where(IsSavableResult));
                    saved = AppLogger.Serializer.SaveToFile<List<ScanResult>>(ScanDataContext.Data, AppLogger.GetScanResultsFilePath(), true);
                    foundCount += ScanDataContext.Data.Count(IsFoundResult);
                }

                settings = AppLogger.LastScanStore.LoadLastScanSettings();
                if (settings.CleanStatus == cEnumsAll.eCleanStatus.CompletePending)
                {
                    if (foundCount > 0)
                    {
                        // Most per-section sub-counts use two predicates: a candidate filter in
                        // Where, then a match test in Count. A result adds to a sub-count only
                        // when it passes both.
                        settings.RegCount = ScanDataContext.Data.Count(IsRegistryCountResult);
                        settings.SetRegSystemCount(ScanDataContext.Data.Where(IsRegSystemCandidate).Count(IsRegSystemMatch));
                        settings.SetRegSoftwareCount(ScanDataContext.Data.Where(IsRegSoftwareCandidate).Count(IsRegSoftwareMatch));
                        settings.SetRegHistoryCount(ScanDataContext.Data.Where(IsRegHistoryCandidate).Count(IsRegHistoryMatch));
                        settings.RegStartupDisplayCount = ScanDataContext.Data.Count(IsRegStartupDisplayResult);
                        settings.SecCount = ScanDataContext.Data.Count(IsSecurityCountResult);
                        settings.SecFileCount = ScanDataContext.Data.Where(IsSecFileCandidate).Count(IsSecFileMatch);
                        settings.SetSecProcessCount(ScanDataContext.Data.Where(IsSecProcessCandidate).Count(IsSecProcessMatch));
                        settings.SecRegistryCount = ScanDataContext.Data.Where(IsSecRegistryCandidate).Count(IsSecRegistryMatch);
                        settings.SetSecStartupCount(ScanDataContext.Data.Where(IsSecStartupCandidate).Count(IsSecStartupMatch));
                        settings.SetSecServiceCount(ScanDataContext.Data.Where(IsSecServiceCandidate).Count(IsSecServiceMatch));
                        // Junk and privacy counts add up a value per result, and each sum is cast
                        // to int. The sizes are kept as long sums.
                        settings.SetJunkCount((int)ScanDataContext.Data.Where(IsJunkCountCandidate).Sum(result => GetJunkCountValue(result)));
                        settings.SetJunkSize(ScanDataContext.Data.Where(IsJunkSizeCandidate).Sum(result => GetJunkSizeValue(result)));
                        settings.SetPrivCount((int)ScanDataContext.Data.Where(IsPrivCountCandidate).Sum(result => GetPrivCountValue(result)));
                        settings.SetPrivSize(ScanDataContext.Data.Where(IsPrivSizeCandidate).Sum(result => GetPrivSizeValue(result)));
                        settings.WebSecCount = ScanDataContext.Data.Where(IsWebSecCandidate).Count(IsWebSecMatch);

                        // The summary is read back through the settings getters, so the UI shows
                        // exactly what will be stored. For example, junk 120 items of 40 MB plus
                        // privacy 30 items of 10 MB give JunkTotalValue 150 and JunkTotalSize 50
                        // MB.
                        ScanSummary.JunkSize = settings.GetJunkSize();
                        ScanSummary.JunkValue = settings.GetJunkCount();
                        ScanSummary.PrivSize = settings.GetPrivSize();
                        ScanSummary.PrivValue = settings.GetPrivCount();
                        ScanSummary.JunkTotalSize = settings.GetJunkSize() + settings.GetPrivSize();
                        ScanSummary.JunkTotalValue = settings.GetJunkCount() + settings.GetPrivCount();
                        ScanSummary.RegTotalValue = settings.RegCount;
                        ScanSummary.SecurityTotalValue = settings.SecCount;
                        ScanSummary.WebSecTotalValue = settings.WebSecCount;

                        // Each section's level (ScanStates.ScanLevel) is stored as its number.
                        settings.RegPercent = (int)ScanSummary.RegFoundPercent;
                        // The same cast from the section's level applies to the junk, security and
                        // web sections.
                        settings.JunkPercent = (int)ScanSummary.JunkFoundPercent;
                        settings.SecurityPercent = (int)ScanSummary.SecurityFoundPercent;
                        settings.WebPercent = (int)ScanSummary.WebFoundPercent;

                        // A section gets ScanClean…Percent 7 only when its count is now zero and
                        // the trial clean marked it cleaned. A section that still has items keeps
                        // its stored value. The junk check reads JunkPrivCount from the settings.
                        if (settings.SecCount == 0 && trialStats.IsSecurityCleaned())
                        {
                            settings.ScanCleanSecurityPercent = 7;
                        }
                        if (settings.RegCount == 0 && trialStats.IsRegistryCleaned())
                        {
                            settings.ScanCleanRegPercent = 7;
                        }
                        if (settings.JunkPrivCount == 0 && trialStats.IsJunkCleaned())
                        {
                            settings.ScanCleanJunkPercent = 7;
                        }
                        if (settings.WebSecCount == 0 && trialStats.IsWebCleaned())
                        {
                            settings.ScanCleanWebPercent = 7;
                        }

                        // Adds up every section. For example, registry 10, security 2, junk 120,
                        // privacy 30 and web 1 give a TotalErrorCount of 163.
                        settings.TotalErrorCount = settings.RegCount + settings.SecCount + settings.GetJunkCount() + settings.GetPrivCount() + settings.WebSecCount;
                        AppLogger.LastScanStore.SaveSettings(settings);
                    }
                    else
                    {
                        // Nothing was found, or Data was null. Every count and size is zeroed, the
                        // status becomes NoTracesFound and each level is set to 25.
                        settings.RegCount = 0;
                        settings.SetRegSystemCount(0);
                        settings.SetRegSoftwareCount(0);
                        settings.SetRegHistoryCount(0);
                        settings.RegStartupDisplayCount = 0;
                        settings.SecCount = 0;
                        settings.SecFileCount = 0;
                        settings.SetSecProcessCount(0);
                        settings.SecRegistryCount = 0;
                        settings.SetSecStartupCount(0);
                        settings.SetSecServiceCount(0);
                        settings.SetJunkCount(0);
                        settings.SetJunkSize(0L);
                        settings.SetPrivCount(0);
                        settings.SetPrivSize(0L);
                        settings.WebSecCount = 0;

                        ScanSummary.JunkSize = settings.GetJunkSize();
                        ScanSummary.JunkValue = settings.GetJunkCount();
                        ScanSummary.PrivSize = settings.GetPrivSize();
                        ScanSummary.PrivValue = settings.GetPrivCount();
                        ScanSummary.JunkTotalSize = settings.GetJunkSize() + settings.GetPrivSize();
                        ScanSummary.JunkTotalValue = settings.GetJunkCount() + settings.GetPrivCount();
                        ScanSummary.RegTotalValue = settings.RegCount;
                        ScanSummary.SecurityTotalValue = settings.SecCount;
                        ScanSummary.WebSecTotalValue = settings.WebSecCount;

                        settings.CleanStatus = cEnumsAll.eCleanStatus.NoTracesFound;
                        settings.RegPercent = 25;
                        settings.JunkPercent = 25;
                        settings.SecurityPercent = 25;
                        settings.WebPercent = 25;

                        // Unlike the found branch, this branch also consults the overall flag.
                        // Each flagged section gets 7 without any count check, because all counts
                        // are already zero.
                        if (trialStats.IsOverallCleaned())
                        {
                            settings.SetScanCleanOverallPercent(7);
                        }
                        if (trialStats.IsSecurityCleaned())
                        {
                            settings.ScanCleanSecurityPercent = 7;
                        }
                        if (trialStats.IsRegistryCleaned())
                        {
                            settings.ScanCleanRegPercent = 7;
                        }
                        if (trialStats.IsJunkCleaned())
                        {
                            settings.ScanCleanJunkPercent = 7;
                        }
                        if (trialStats.IsWebCleaned())
                        {
                            settings.ScanCleanWebPercent = 7;
                        }

                        // With every term set to zero just above, the stored total reflects an
                        // empty result.
                        settings.TotalErrorCount = settings.RegCount + settings.SecCount + settings.GetJunkCount() + settings.GetPrivCount() + settings.WebSecCount;
                        AppLogger.LastScanStore.SaveSettings(settings);
                    }
                }

                // Publishes the settings to the view model, whether or not they were recomputed.
                // The status, the busy indicator and the overview are then refreshed in that
                // order, and memory is released last.
                LastScanSettings = settings;
                RefreshStatus();
                SetBusy(false);
                UpdateOverview();
                CacheHelper.ReleaseMemory();
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|SaveLastScanResultsAfterTrialClean|", ex);
            }
            return saved;
        }

        /// <summary>
        /// isQuickScan is written only when the status is set to CompletePending. Otherwise
        /// the caller's value is left as it was. The result is null if loading throws.
        /// </summary>
        private cLastScanSettings GetLastScanSettings(ref bool isQuickScan, bool useSavedSettings)
        {
            cLastScanSettings settings = null;
            try
            {
                // Chooses between the stored settings, possibly marked pending, and a fresh object
                // marked pending.
                if (useSavedSettings)
                {
                    settings = AppLogger.LastScanStore.LoadLastScanSettings();
                    // A status equal to the enum's zero value is treated as never set. It is
                    // marked CompletePending and stamped with the current time.
                    if (settings.CleanStatus == default(cEnumsAll.eCleanStatus))
                    {
                        settings.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                        settings.SetLastScanDate(DateTime.Now);
                        isQuickScan = ScanDataContext.IsQuickScan();
                    }
                    else if (ScanDataContext.Data != null && ScanDataContext.Data.Count(IsPendingCleanResult) > 0)
                    {
                        // The status is already set, but at least one loaded result is still
                        // pending cleaning, so the scan is marked pending again.
                        settings.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                        settings.SetLastScanDate(DateTime.Now);
                        isQuickScan = ScanDataContext.IsQuickScan();
                    }
                    else
                    {
                        // Nothing is pending. Only the web count and the web level are reset;
                        // every other stored count is kept as loaded.
                        settings.WebSecCount = 0;
                        settings.WebPercent = 25;
                    }
                }
                else
                {
                    // A fresh object always starts as CompletePending with the current time, and
                    // it takes the quick-scan flag from ScanDataContext.
                    settings = new cLastScanSettings();
                    settings.CleanStatus = cEnumsAll.eCleanStatus.CompletePending;
                    settings.SetLastScanDate(DateTime.Now);
                    isQuickScan = ScanDataContext.IsQuickScan();
                }
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|GetLastScanDetails|", ex);
            }
            return settings;
        }

        /// <summary>
        /// A section counts as scanned if its scanner found at least one item. Failing that, it
        /// counts as scanned if scanState is one of the done stages in IsScanStateDone. Overview,
        /// any unlisted category and any thrown exception all give false.
        /// </summary>
        private bool IsSectionScanned(ViewStates.ScanCategory category, int scanState)
        {
            bool scanned = false;
            try
            {
                switch (category)
                {
                    case ViewStates.ScanCategory.Malware:
                        scanned = ScanDataContext.SecurityScan.GetFoundCount() > 0;
                        if (!scanned)
                        {
                            scanned = IsScanStateDone(scanState);
                        }
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        scanned = ScanDataContext.JunkScan.GetFoundCount() > 0;
                        if (!scanned)
                        {
                            scanned = IsScanStateDone(scanState);
                        }
                        break;
                    case ViewStates.ScanCategory.SystemSpeedup:
                        scanned = ScanDataContext.GetRegistryFoundCount() > 0;
                        if (!scanned)
                        {
                            scanned = IsScanStateDone(scanState);
                        }
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        scanned = ScanDataContext.WebScan.GetFoundCount() > 0;
                        if (!scanned)
                        {
                            scanned = IsScanStateDone(scanState);
                        }
                        break;
                    case ViewStates.ScanCategory.Overview:
                        break;
                }
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("IsSectionScanned", ex);
            }
            return scanned;
        }

        /// <summary>
        /// The int is cast to the enum without a range check. Any value other than the three listed
        /// stages gives false, including a value with no named member.
        /// </summary>
        private bool IsScanStateDone(int scanState)
        {
            bool done = false;
            try
            {
                switch ((ScanStates.ScanCleanStage)scanState)
                {
                    case ScanStates.ScanCleanStage.TrialScanned:
                    case ScanStates.ScanCleanStage.TrialFullScanned:
                    case ScanStates.ScanCleanStage.RegisterScanned:
                        done = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|IsSectionScanned|", ex);
            }
            return done;
        }

        /// <summary>
        /// Creates settings when null is passed. It then clears the detailed sub-counts and sizes
        /// and sets every level to 25. RegCount, SecCount and the junk count are left as they were
        /// passed in. Both branches then set NoTracesFound, a zero total and the current date. They
        /// differ only in the overall percent and in how the section percents are chosen.
        /// </summary>
        private cLastScanSettings InitializeScanSettings(bool checkFirstClean, cLastScanSettings settings, bool skipSectionPercents)
        {
            if (settings == null)
            {
                settings = new cLastScanSettings();
            }
            settings.SetRegSystemCount(0);
            settings.SetRegSoftwareCount(0);
            settings.SetRegHistoryCount(0);
            settings.RegStartupDisplayCount = 0;
            settings.SecFileCount = 0;
            settings.SetSecProcessCount(0);
            settings.SecRegistryCount = 0;
            settings.SetSecStartupCount(0);
            settings.SetSecServiceCount(0);
            settings.SetPrivSize(0L);
            settings.SetJunkSize(0L);
            settings.SetPrivCount(0);
            settings.WebSecCount = 0;
            settings.RegPercent = 25;
            settings.JunkPercent = 25;
            settings.SecurityPercent = 25;
            settings.WebPercent = 25;

            // This is the first-clean path: checking is requested and the stored last-clean date
            // converts to DateTime.MinValue. Here the overall percent is 2. Otherwise it is 6 when
            // registered and 4 when not.
            if (checkFirstClean && Convert.ToDateTime(AppLogger.GetLastCleanDate()) == DateTime.MinValue)
            {
                settings.CleanStatus = cEnumsAll.eCleanStatus.NoTracesFound;
                settings.TotalErrorCount = 0;
                settings.SetLastScanDate(DateTime.Now);
                settings.SetScanCleanOverallPercent(2);
                // skipSectionPercents leaves the security, junk and registry percents untouched.
                // The web percent below is still written.
                if (!skipSectionPercents)
                {
                    // Each section gets a value that depends on its own found count and the
                    // license. Registered gives 6 and unregistered gives 4, or 1 when nothing was
                    // found. For example, an unregistered run with security 3, junk 0 and registry
                    // 5 gives 4, 1 and 4.
                    if (AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered)
                    {
                        settings.ScanCleanSecurityPercent = ScanDataContext.SecurityScan.GetFoundCount() > 0 ? 6 : 1;
                        settings.ScanCleanJunkPercent = ScanDataContext.JunkScan.GetFoundCount() > 0 ? 6 : 1;
                        settings.ScanCleanRegPercent = ScanDataContext.GetRegistryFoundCount() > 0 ? 6 : 1;
                    }
                    else
                    {
                        settings.ScanCleanSecurityPercent = ScanDataContext.SecurityScan.GetFoundCount() > 0 ? 4 : 1;
                        settings.ScanCleanJunkPercent = ScanDataContext.JunkScan.GetFoundCount() > 0 ? 4 : 1;
                        settings.ScanCleanRegPercent = ScanDataContext.GetRegistryFoundCount() > 0 ? 4 : 1;
                    }
                }
                if (AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered)
                {
                    // For the web section, unregistered uses 5 rather than 4. Registered still
                    // gives 6, and nothing found still gives 1.
                    settings.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? 6 : 1;
                }
                else
                {
                    settings.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? 5 : 1;
                }
            }
            else
            {
                settings.CleanStatus = cEnumsAll.eCleanStatus.NoTracesFound;
                settings.TotalErrorCount = 0;
                settings.SetLastScanDate(DateTime.Now);
                settings.RegPercent = 25;
                settings.JunkPercent = 25;
                settings.SecurityPercent = 25;
                settings.WebPercent = 25;
                // The license status is fetched again at each decision rather than cached.
                settings.SetScanCleanOverallPercent(AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered ? 6 : 4);
                if (!skipSectionPercents)
                {
                    if (AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered)
                    {
                        settings.ScanCleanSecurityPercent = ScanDataContext.SecurityScan.GetFoundCount() > 0 ? 6 : 1;
                        settings.ScanCleanJunkPercent = ScanDataContext.JunkScan.GetFoundCount() > 0 ? 6 : 1;
                        settings.ScanCleanRegPercent = ScanDataContext.GetRegistryFoundCount() > 0 ? 6 : 1;
                    }
                    else
                    {
                        settings.ScanCleanSecurityPercent = ScanDataContext.SecurityScan.GetFoundCount() > 0 ? 4 : 1;
                        settings.ScanCleanJunkPercent = ScanDataContext.JunkScan.GetFoundCount() > 0 ? 4 : 1;
                        settings.ScanCleanRegPercent = ScanDataContext.GetRegistryFoundCount() > 0 ? 4 : 1;
                    }
                }
                if (AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered)
                {
                    settings.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? 6 : 1;
                }
                else
                {
                    settings.ScanCleanWebPercent = ScanDataContext.WebScan.GetFoundCount() > 0 ? 5 : 1;
                }
            }
            return settings;
        }

        /// <summary>
        /// Always empties the shared list first, so stale results never survive. When the stored
        /// status is CleanComplete or NoTracesFound, it returns at once and leaves Data empty, or
        /// null if it was null. Otherwise it reloads the results file. If an exception is thrown,
        /// the status read so far is returned, which is NotScanned when reading the settings threw.
        /// </summary>
        public cEnumsAll.eCleanStatus LoadLastScanResults()
        {
            cEnumsAll.eCleanStatus status = cEnumsAll.eCleanStatus.NotScanned;
            try
            {
                if (ScanDataContext.Data != null)
                {
                    ScanDataContext.Data.Clear();
                }
                status = AppLogger.LastScanStore.LoadLastScanSettings().CleanStatus;
                if (status == cEnumsAll.eCleanStatus.CleanComplete || status == cEnumsAll.eCleanStatus.NoTracesFound)
                {
                    return status;
                }
                List<ScanResult> results = null;
                // When the load fails, Data keeps the emptied list and the stored status is still
                // returned.
                if (AppLogger.Serializer.LoadFromFile<List<ScanResult>>(ref results, AppLogger.GetScanResultsFilePath()))
                {
                    // Data receives a new list copied from the loaded one, and the loaded list is
                    // then handed to ReleaseObject.
                    ScanDataContext.Data = new List<ScanResult>(results);
                }
                AppLogger.ReleaseObject(results);
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("frmMain|LoadLastScanResults|error", ex);
            }
            return status;
        }

        /// <summary>
        /// Runs as the background worker's DoWork on a worker thread. The categories come from the
        /// argument when it is a cEnumsAll.ScanCategories, and otherwise default to All. Every
        /// exception is logged and swallowed here.
        /// </summary>
        private void RunCleanWork(object sender, DoWorkEventArgs e)
        {
            cEnumsAll.ScanCategories categories;
            try
            {
                SetBusy(true);
                categories = cEnumsAll.ScanCategories.All;
                if (e.Argument != null && e.Argument is cEnumsAll.ScanCategories)
                {
                    categories = (cEnumsAll.ScanCategories)e.Argument;
                }
                // Clears any stop request left over from an earlier run before this clean starts.
                AppLogger.StopRequested = false;
                AppLogger.IsCleaning = true;
                ControlExtensions.SetUiEnabled(false);
                SystemCleanHelper.PrepareClean();
                ScanDataContext.PrepareForClean();
                // A new Scanner replaces the previous one. The progress handlers below write into
                // this instance and do nothing while Scanner is null.
                Scanner = new Scanner();
                ScanProgressTracker.ResetProgress();
                // ShowCleanProgress is dispatched to the application's dispatcher so the progress
                // view is built on the UI thread. Only after that do the stage updates and the
                // clean itself run.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(ShowCleanProgress));
                SetCleanStage(CleanStage.Preparing);
                UpdateCleanButtons(false);
                SetCleanStage(CleanStage.Cleaning);
                // The clean of the chosen categories runs here. The progress handlers report into
                // the Scanner created above.
                ScanDataContext.CleanCategories(categories);
                Trace.WriteLine("Ho gaya");
                CacheHelper.ReleaseMemory();
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|bgRegCleaner_DoWork", ex);
            }
        }

        /// <summary>
        /// This runs even if the work threw, so the cleaning flag and the UI are always restored.
        /// The clean's end then reaches the completion handler once, on the UI thread, whatever
        /// categories were cleaned; it saves the results and clears the busy state.
        /// </summary>
        private void OnCleanWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            AppLogger.IsCleaning = false;
            ControlExtensions.SetUiEnabled(true);
            HandleCleanComplete(e.Error == null);
        }

        /// <summary>
        /// Prepares the Scanner for a clean of totalCount items. It resets the shared progress
        /// tracker and zeroes the cleaned count, the processed size and the current path. It
        /// returns early when no Scanner exists yet.
        /// </summary>
        private void HandleCleanStart(int totalCount)
        {
            try
            {
                if (Scanner == null)
                {
                    return;
                }
                ScanProgressTracker.ResetProgress();
                Scanner.SetTotalCount(totalCount);
                Scanner.SetCleanedCount(0);
                Scanner.SetProcessedSize(0L);
                Scanner.CurrentScanPath = string.Empty;
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|oMainScanner_StartClean", ex);
            }
        }

        /// <summary>
        /// Runs at the end of a clean. It saves the results, resets them and reloads them, then
        /// reads the stored settings and updates the section states. It then chooses the next
        /// screen. Registered users go to Finish when the status is CleanComplete and to Overview
        /// otherwise. Unregistered users get a registry value written first. In Normal show mode
        /// they see the plan price screen while errors remain, and Overview when none do. In any
        /// other show mode the screen is left unchanged.
        /// </summary>
        private void HandleCleanComplete(bool completed)
        {
            cLastScanSettings settings = null;
            try
            {
                try
                {
                    SaveLastScanResults(false, false, false);
                    ResetScanResults();
                    // The reload refills Data only when the saved status is neither CleanComplete
                    // nor NoTracesFound. The section states are updated from whichever list
                    // results.
                    LoadLastScanResults();
                    settings = AppLogger.LastScanStore.LoadLastScanSettings();
                    UpdateSectionStates(false, true);
                    if (AppLogger.Registration.GetLicenseInfo().GetRegStatus() == eRegStats.Registered)
                    {
                        if (settings.CleanStatus == cEnumsAll.eCleanStatus.CleanComplete)
                        {
                            ChangeScreen(cEnumsAll.WindowPage.Finish, ViewStates.ScanCategory.Overview, false, null, false);
                        }
                        else
                        {
                            ChangeScreen(cEnumsAll.WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
                        }
                    }
                    else
                    {
                        // Writes 1 as a DWORD under the name shown.
                        AppLogger.SetRegistryValue<int>("isclcomponcecng", 1, RegistryValueKind.DWord);
                        if (AppLogger.CurrentShowMode == cEnumsAll.ShowMode.Normal)
                        {
                            if (settings.TotalErrorCount > 0)
                            {
                                // Error details are set on the navigator only when it exists. The
                                // price screen is shown either way.
                                if (SectionNavigator != null)
                                {
                                    SectionNavigator.SetErrorDetails(ViewStates.ScanCategory.Overview);
                                }
                                ShowPlanPriceScreen();
                            }
                            else
                            {
                                ChangeScreen(cEnumsAll.WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    AppLogger.Log.WriteError("frmMain|oMainScanner_CompleteClean|error", ex);
                }
            }
            finally
            {
                settings = null;
            }
        }

        /// <summary>
        /// Starts the registry part of a clean. Unlike HandleCleanStart, it does not reset the
        /// progress tracker, the processed size or the current path. It only sets the total and
        /// cleaned counts and moves the stage to RegistryCleanStarted.
        /// </summary>
        private void HandleRegCleanStart(int totalCount)
        {
            try
            {
                if (Scanner == null)
                {
                    return;
                }
                Scanner.SetTotalCount(totalCount);
                Scanner.SetCleanedCount(0);
                SetCleanStage(CleanStage.RegistryCleanStarted);
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("MainWindowViewModel|oMainScanner_StartRegClean", ex);
            }
        }

        /// <summary>
        /// Reports each cleaned item. The category, its display text and the current path all come
        /// from the result's sub-category and location. A null result throws, and the catch logs
        /// it.
        /// </summary>
        private void HandleCleanProgress2(int cleanedCount, ScanResult result)
        {
            try
            {
                if (Scanner == null)
                {
                    return;
                }
                Scanner.SetCleanedCount(cleanedCount);
                Scanner.SetSubCategory(result.SubCategory);
                Scanner.SetCategory(ScanDataContext.GetCategory(result.SubCategory));
                Scanner.SetCategoryText(ScanDataContext.GetSubCategoryName(result.SubCategory));
                // The path is built as root, a backslash, the key, a space and the value. For
                // example, root R, key K and value V give "R\K V".
                Scanner.CurrentScanPath = string.Format("{0}\\{1} {2}", result.Root.ToString(), result.Key, result.Value);
                SetCleanStage(CleanStage.RegistryCleanProgress);
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("frmMain|oMainScanner_CleanInProgress|error", ex);
            }
        }

        /// <summary>
        /// Moves the stage to RegistryCleanCompleted, but only when a Scanner exists.
        /// </summary>
        private void HandleRegCleanComplete(bool completed)
        {
            try
            {
                if (Scanner == null)
                {
                    return;
                }
                SetCleanStage(CleanStage.RegistryCleanCompleted);
            }
            catch (Exception ex)
            {
                AppLogger.Log.WriteError("frmMain|oMainScanner_RegCleanComplete|error", ex);
            }
        }
    }
}
