/*
 * Backs a scan-result panel. LoadScanLog records the scan category and fills the header properties
 * from the last saved scan settings through UpdateResultData. It then passes the result list to a
 * BackgroundWorker, whose DoWork sends it to a security or disk loader; each loader clears
 * lstResult and adds one row per result through the UI dispatcher. The item commands look up the
 * chosen IssueItem's ScanResult in the main window's ScanDataContext.Data, then open regedit or a
 * folder, install or open a browser extension, or add an exclusion and refresh the counts. For web
 * protection, no rows are loaded; SetWebResultScreen fills one detail entry per browser instead.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ElraRo.Base;
using ElraRo.JunkBase;
using ElraRo.Settings;
using ElraRo.WebBase;
using ElraRo.SecBase;
using StartupManager = ElraRo.Base.StartupManager;

namespace App.Dashboard
{
    public sealed partial class ViewResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Handlers are called by HideResult with a null sender and null args, before lstResult is
        /// cleared. Subscribers are added and removed through AddResultsCleared and
        /// RemoveResultsCleared, which swap the whole delegate list atomically.
        /// </summary>
        private EventHandler resultsCleared;
        /// <summary>
        /// Raised by AddToExclusion with a null sender and null args. By then the result has left
        /// ScanDataContext.Data and lstResult, the results have been saved, and the header refresh
        /// has been handed to the dispatcher.
        /// </summary>
        private EventHandler exclusionApplied;
        /// <summary>
        /// Built in the constructor and rebuilt by StartAsyncLoad before each load.
        /// BgLoadResult_Disposed sets this field to null while Dispose runs, so it stays null from
        /// a DisposeWorker call until the next StartAsyncLoad.
        /// </summary>
        private BackgroundWorker bgLoadResult;
        /// <summary>
        /// Set from the startup window's DataContext at the start of LoadScanLog. GoToKey,
        /// GoToFolder and AddToExclusion read ScanDataContext.Data through it, so LoadScanLog must
        /// run before those commands can find anything.
        /// </summary>
        private MainWindowViewModel mainViewModel;
        /// <summary>
        /// Backing list for lstResult. The loaders fill it from the worker thread through the
        /// dispatcher. HideResult, CancelResultLoading and AddToExclusion empty it or remove single
        /// rows.
        /// </summary>
        private ObservableCollection<IssueItem> resultList;
        /// <summary>
        /// Header colour levels, written only by UpdateResultData. Each is either a percent from
        /// the last scan settings cast to ScanLevel, or -1 when the matching count is zero.
        /// </summary>
        private ScanStates.ScanLevel point1Color;
        private ScanStates.ScanLevel point2Color;
        private ScanStates.ScanLevel itemColor;
        /// <summary>
        /// Set in LoadScanLog to true only for the WebProtection category.
        /// </summary>
        private bool isWebProtection;
        /// <summary>
        /// Set in LoadScanLog to true only for the Malware category.
        /// </summary>
        private bool isMalwareResult;
        private bool isProblemFound;
        /// <summary>
        /// UpdateResultData sets this true for Malware and SystemSpeedup and false for DiskSpeedup
        /// and WebProtection. The Overview category leaves it unchanged.
        /// </summary>
        private bool isShowContextMenu;
        /// <summary>
        /// Holds the single-letter string that UpdateResultData picks per category: "w", "v", "t"
        /// or "a".
        /// </summary>
        private string icon;
        /// <summary>
        /// Assigned once in the constructor from AppContext.IsChromeExtensionSupported(). Nothing
        /// in this class updates it later.
        /// </summary>
        private bool isGoogleChromeExtShow;
        private string title;
        private string point1;
        private string point2;
        private string threatLevel;
        private string description;
        private bool isImgShield;
        /// <summary>
        /// The three browser entries are filled together by SetWebResultScreen. InstallExtension
        /// passes the chosen entry's WebResults to the install routine.
        /// </summary>
        private ScanResult webFFResultDetail;
        private ScanResult webIEResultDetail;
        private ScanResult webGCResultDetail;
        private string commonTitle;
        /// <summary>
        /// These static delegate caches are created on first use and then reused by every instance.
        /// Each one wraps one of the static predicate or selector methods at the end of the class.
        /// </summary>
        private static Func<ScanResult, bool> chromeResultFilter;
        private static Func<BrowserExtension, bool> chromeExtensionFilter;
        private static Func<ScanResult, bool> firefoxResultFilter;
        private static Func<BrowserExtension, bool> firefoxExtensionFilter;
        private static Func<ScanResult, bool> internetExplorerResultFilter;
        private static Func<BrowserExtension, bool> internetExplorerExtensionFilter;
        private static Func<BrowserExtension, bool> chromeBrowserFilter;
        private static Func<BrowserExtension, bool> firefoxBrowserFilter;
        private static Func<BrowserExtension, bool> internetExplorerBrowserFilter;
        private static Func<ScanResult, bool> securityResultFilter;
        private static Func<ScanResult, int> threatLevelSelector;
        private static Func<ScanResult, bool> nonSecurityResultFilter;
        /// <summary>
        /// Defaults to Malware and is replaced by LoadScanLog before the worker starts.
        /// BgLoadResult_DoWork and UpdateResultData both switch on it, so the rows and the header
        /// always follow the same category.
        /// </summary>
        private ViewStates.ScanCategory scanCategory = ViewStates.ScanCategory.Malware;

        /// <summary>
        /// Starts with an empty result list and a cancellable worker wired the same way
        /// StartAsyncLoad wires one. If any step throws, the exception is logged and the fields set
        /// before that step keep their values.
        /// </summary>
        public ViewResultViewModel()
        {
            try {
                if (lstResult == null) {
                    // Assigning through the property also raises PropertyChanged for lstResult, so
                    // bindings see the new list.
                    lstResult = new ObservableCollection<IssueItem>();
                }
                bgLoadResult = new BackgroundWorker();
                bgLoadResult.WorkerSupportsCancellation = true;
                bgLoadResult.DoWork += this.BgLoadResult_DoWork;
                bgLoadResult.RunWorkerCompleted += this.BgLoadResult_RunWorkerCompleted;
                bgLoadResult.Disposed += this.BgLoadResult_Disposed;
                bIsImgShield = false;
                // The same AppContext.IsChromeExtensionSupported() value also picks the web protection description in
                // UpdateResultData.
                IsGoogleChromeExtShow = AppContext.IsChromeExtensionSupported();
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|ViewResultViewModel|", ex);
            }
        }

        /// <summary>
        /// Adds a handler without a lock. It reads the current list, builds a combined list, and
        /// CompareExchange stores it only if the field still holds what was read; otherwise the
        /// loop retries with the newer value. Adding the same handler twice registers it twice, and
        /// a null handler leaves the list as it was.
        /// </summary>
        public void AddResultsCleared(EventHandler handler)
        {
            EventHandler current = resultsCleared;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
                // CompareExchange returns the value the field held before the call. If that
                // differs from previous, another thread changed the list in between, so the loop
                // runs again.
                current = System.Threading.Interlocked.CompareExchange(ref resultsCleared, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Removes a handler with the same compare-and-swap retry as AddResultsCleared.
        /// Delegate.Remove takes out the last matching occurrence. A handler that is not in the
        /// list leaves it unchanged, and removing the only handler leaves the field null.
        /// </summary>
        public void RemoveResultsCleared(EventHandler handler)
        {
            EventHandler current = resultsCleared;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange(ref resultsCleared, remaining, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Same lock-free add as AddResultsCleared, applied to the exclusionApplied list.
        /// Duplicates are kept, so a handler added twice runs twice per exclusion.
        /// </summary>
        public void AddExclusionApplied(EventHandler handler)
        {
            EventHandler current = exclusionApplied;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler combined = (EventHandler)Delegate.Combine(previous, handler);
                current = System.Threading.Interlocked.CompareExchange(ref exclusionApplied, combined, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Same lock-free removal as RemoveResultsCleared, applied to the exclusionApplied list.
        /// One call removes only the last registration of the handler.
        /// </summary>
        public void RemoveExclusionApplied(EventHandler handler)
        {
            EventHandler current = exclusionApplied;
            EventHandler previous;
            do
            {
                previous = current;
                EventHandler remaining = (EventHandler)Delegate.Remove(previous, handler);
                current = System.Threading.Interlocked.CompareExchange(ref exclusionApplied, remaining, previous);
            } while (current != previous);
        }

        /// <summary>
        /// Each setter below stores the value and then passes its own property name to OnPropertyChanged. Keep
        /// that string in step when renaming a property.
        /// </summary>
        public ObservableCollection<IssueItem> lstResult
        {
            get
            {
                return resultList;
            }

            set
            {
                resultList = value;
                OnPropertyChanged("lstResult");
            }
        }

        public ScanStates.ScanLevel EPoint1Color
        {
            get
            {
                return point1Color;
            }

            set
            {
                point1Color = value;
                OnPropertyChanged("EPoint1Color");
            }
        }

        public ScanStates.ScanLevel EPoint2Color
        {
            get
            {
                return point2Color;
            }

            set
            {
                point2Color = value;
                OnPropertyChanged("EPoint2Color");
            }
        }

        public ScanStates.ScanLevel EItemColor
        {
            get
            {
                return itemColor;
            }

            set
            {
                itemColor = value;
                OnPropertyChanged("EItemColor");
            }
        }

        public bool IsWebProtection
        {
            get
            {
                return isWebProtection;
            }

            set
            {
                isWebProtection = value;
                OnPropertyChanged("IsWebProtection");
            }
        }

        public bool IsMalwareResult
        {
            get
            {
                return isMalwareResult;
            }

            set
            {
                isMalwareResult = value;
                OnPropertyChanged("IsMalwareResult");
            }
        }

        public bool IsProblemFound
        {
            get
            {
                return isProblemFound;
            }

            set
            {
                isProblemFound = value;
                OnPropertyChanged("IsProblemFound");
            }
        }

        public bool IsShowContextMenu
        {
            get
            {
                return isShowContextMenu;
            }

            set
            {
                isShowContextMenu = value;
                OnPropertyChanged("IsShowContextMenu");
            }
        }

        public string Icon
        {
            get
            {
                return icon;
            }

            set
            {
                icon = value;
                OnPropertyChanged("Icon");
            }
        }

        public bool IsGoogleChromeExtShow
        {
            get
            {
                return isGoogleChromeExtShow;
            }

            set
            {
                isGoogleChromeExtShow = value;
                OnPropertyChanged("IsGoogleChromeExtShow");
            }
        }

        public string Title
        {
            get
            {
                return title;
            }

            set
            {
                title = value;
                OnPropertyChanged("Title");
            }
        }

        public string Point1
        {
            get
            {
                return point1;
            }

            set
            {
                point1 = value;
                OnPropertyChanged("Point1");
            }
        }

        public string Point2
        {
            get
            {
                return point2;
            }

            set
            {
                point2 = value;
                OnPropertyChanged("Point2");
            }
        }

        public string ThreatLevel
        {
            get
            {
                return threatLevel;
            }

            set
            {
                threatLevel = value;
                OnPropertyChanged("ThreatLevel");
            }
        }

        public string Description
        {
            get
            {
                return description;
            }

            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Set to false in the constructor. No other code in this class assigns it.
        /// </summary>
        public bool bIsImgShield
        {
            get
            {
                return isImgShield;
            }

            set
            {
                isImgShield = value;
                OnPropertyChanged("bIsImgShield");
            }
        }

        public ScanResult WebFFResultDetail
        {
            get
            {
                return webFFResultDetail;
            }

            set
            {
                webFFResultDetail = value;
                OnPropertyChanged("WebFFResultDetail");
            }
        }

        public ScanResult WebIEResultDetail
        {
            get
            {
                return webIEResultDetail;
            }

            set
            {
                webIEResultDetail = value;
                OnPropertyChanged("WebIEResultDetail");
            }
        }

        public ScanResult WebGCResultDetail
        {
            get
            {
                return webGCResultDetail;
            }

            set
            {
                webGCResultDetail = value;
                OnPropertyChanged("WebGCResultDetail");
            }
        }

        /// <summary>
        /// Formatted by UpdateResultData from a per-category localized pattern. The pattern is
        /// filled with a count, or with a formatted size for DiskSpeedup.
        /// </summary>
        public string CommonTitle
        {
            get
            {
                return commonTitle;
            }

            set
            {
                commonTitle = value;
                OnPropertyChanged("CommonTitle");
            }
        }

        /// <summary>
        /// Dispose raises the Disposed event, and its handler unhooks the worker and sets
        /// bgLoadResult to null. A second call therefore finds null and does nothing.
        /// </summary>
        public void DisposeWorker()
        {
            if (bgLoadResult != null)
            {
                bgLoadResult.Dispose();
            }
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending. The loaders check that flag once per result,
        /// before adding the row, so cancellation takes effect at the next result rather than at
        /// once. WorkerSupportsCancellation is set to true wherever the worker is created, which
        /// CancelAsync requires.
        /// </summary>
        public void CancelWorker()
        {
            if (bgLoadResult != null)
            {
                bgLoadResult.CancelAsync();
            }
        }

        /// <summary>
        /// Runs while the worker is being disposed. It detaches the load handlers and clears the
        /// field; StartAsyncLoad relies on this by disposing first and creating the new worker
        /// afterwards.
        /// </summary>
        private void BgLoadResult_Disposed(object sender, EventArgs e)
        {
            try {
                bgLoadResult.DoWork -= this.BgLoadResult_DoWork;
                bgLoadResult.RunWorkerCompleted -= this.BgLoadResult_RunWorkerCompleted;
                bgLoadResult = null;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_Disposed|", ex);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread with the List&lt;ScanResult&gt; that LoadScanLog passed to
        /// RunWorkerAsync. SystemSpeedup reuses the security loader, while Overview and
        /// WebProtection add no rows. Exceptions are logged here, so RunWorkerCompleted never
        /// receives them as an error.
        /// </summary>
        private void BgLoadResult_DoWork(object sender, DoWorkEventArgs e)
        {
            try {
                switch (scanCategory) {
                    case ViewStates.ScanCategory.Malware:
                        this.LoadSecurityResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        this.LoadDiskSpeedupResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.SystemSpeedup:
                        this.LoadSecurityResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.Overview:
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        break;
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_DoWork|", ex);
            }
        }

        /// <summary>
        /// Runs after DoWork ends, whether the load finished or stopped on cancellation, and
        /// releases cached memory once per load.
        /// </summary>
        private void BgLoadResult_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try {
                CacheHelper.ReleaseMemory();
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_RunWorkerCompleted|", ex);
            }
        }

        /// <summary>
        /// Each read of a command property creates a new RelayCommand. The three item commands
        /// below also take a can-execute check, which returns the base CanExecute value.
        /// </summary>
        public ICommand HideResultCommand
        {
            get
            {
                return new RelayCommand(this.HideResult);
            }
        }

        public ICommand InstallExtensionCommand
        {
            get
            {
                return new RelayCommand(this.InstallExtension);
            }
        }

        public ICommand EnableExtensionCommand
        {
            get
            {
                return new RelayCommand(this.EnableExtension);
            }
        }

        public ICommand GoToKeyCommand
        {
            get
            {
                return new RelayCommand(this.GoToKey, this.CanGoToKey);
            }
        }

        public ICommand GoToFolderCommand
        {
            get
            {
                return new RelayCommand(this.GoToFolder, this.CanGoToFolder);
            }
        }

        public ICommand AddToExclusionCommand
        {
            get
            {
                return new RelayCommand(this.AddToExclusion, this.CanAddToExclusion);
            }
        }

        /// <summary>
        /// The parameter is ignored, and ResetLoadedDetails calls this with null. Steps: request
        /// cancellation if the worker is running, tell resultsCleared subscribers, empty the list,
        /// then release cached memory.
        /// </summary>
        private void HideResult(object parameter)
        {
            try {
                if (bgLoadResult.IsBusy) {
                    this.CancelWorker();
                }
                if (resultsCleared != null) {
                    resultsCleared(null, null);
                }
                lstResult.Clear();
                CacheHelper.ReleaseMemory();
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|HideResult|", ex);
            }
        }

        /// <summary>
        /// The parameter must be a browser type name. Nothing happens without a parameter, or while
        /// WebIEResultDetail is still null. The install routine receives the WebResults of the
        /// chosen browser's entry, and is skipped when that entry has none.
        /// </summary>
        private void InstallExtension(object parameter)
        {
            try {
                Action<cWebItem> installAction;
                var context = new BrowserExtensionContext();
                if (parameter == null) {
                    return;
                }
                if (WebIEResultDetail == null) {
                    return;
                }
                // Enum.Parse matches the name exactly: "Firefox" gives eBrowserType.Firefox. A
                // name that is not in eBrowserType throws ArgumentException, which the catch below
                // logs.
                context.browserType = (eBrowserType)Enum.Parse(typeof(eBrowserType), parameter.ToString());
                context.scanViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                context.extensionStatus = eExtensionStatus.InstalledEnable;
                // InstallExtensionAsync shows a wait message through the dispatcher, starts the
                // install on a Task, and returns without waiting for it.
                installAction = context.InstallExtensionAsync;
                switch (context.browserType) {
                    case eBrowserType.InternetExplorer:
                        if (WebIEResultDetail.WebResults != null) {
                            installAction(WebIEResultDetail.WebResults);
                        }
                        break;
                    case eBrowserType.Firefox:
                        if (WebFFResultDetail.WebResults != null) {
                            installAction(WebFFResultDetail.WebResults);
                        }
                        break;
                    case eBrowserType.GoogleChrome:
                        if (WebGCResultDetail.WebResults != null) {
                            installAction(WebGCResultDetail.WebResults);
                        }
                        break;
                    case eBrowserType.Unknown:
                        break;
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|InstallExtension|", ex);
            }
        }

        /// <summary>
        /// Parses the same browser name as InstallExtension and starts that browser's executable.
        /// Firefox opens on its about:addons page; the other two open with no argument. Unknown
        /// starts nothing, and an unparsable name is logged.
        /// </summary>
        private void EnableExtension(object parameter)
        {
            try {
                if (parameter == null) {
                    return;
                }
                eBrowserType parsedType = (eBrowserType)Enum.Parse(typeof(eBrowserType), parameter.ToString());
                eBrowserType browserType = parsedType;
                switch (browserType) {
                    case eBrowserType.InternetExplorer:
                        AppContext.Utilities.StartProcess("iexplore.exe", "", false, true, true);
                        break;
                    case eBrowserType.Firefox:
                        AppContext.Utilities.StartProcess("firefox.exe", "about:addons", false, true, true);
                        break;
                    case eBrowserType.GoogleChrome:
                        AppContext.Utilities.StartProcess("chrome.exe", "", false, true, true);
                        break;
                    case eBrowserType.Unknown:
                        break;
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|EnableExtension|", ex);
            }
        }

        /// <summary>
        /// Finds the first result in the main view model's ScanDataContext.Data that
        /// KeyResultContext.MatchesResult accepts for the clicked item. If none matches, OpenKey
        /// receives null and its own catch logs the failure. A parameter that is not an IssueItem
        /// does nothing.
        /// </summary>
        private void GoToKey(object parameter)
        {
            try {
                if (parameter is IssueItem) {
                    var context = new KeyResultContext();
                    context.resultItem = (IssueItem)parameter;
                    ScanResult scanResult = mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    this.OpenKey(scanResult);
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewIssuesViewModel|GoToKey", ex);
            }
        }

        /// <summary>
        /// Uses the same lookup as GoToKey, through FolderResultContext. OpenFolder has no catch of
        /// its own, so an exception there, including a null result, is logged by the catch below.
        /// </summary>
        private void GoToFolder(object parameter)
        {
            try {
                if (parameter is IssueItem) {
                    var context = new FolderResultContext();
                    context.resultItem = (IssueItem)parameter;
                    ScanResult scanResult = mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    this.OpenFolder(scanResult);
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewIssuesViewModel|GoToFolder", ex);
            }
        }

        /// <summary>
        /// Steps, in order: find the result, remove it from ScanDataContext.Data, store an
        /// exclusion, remove the row, save the last scan results, refresh the header through the
        /// dispatcher, then raise exclusionApplied. Removing from Data before saving keeps the
        /// excluded item out of the saved results. If no result matches, nothing changes and the
        /// event is not raised.
        /// </summary>
        private void AddToExclusion(object parameter)
        {
            ScanResult scanResult;
            ExclusionItem exclusionItem;
            ExclusionContext context;
            Action refreshAction = null;
            try {
                if (parameter is IssueItem) {
                    context = new ExclusionContext();
                    context.resultItem = (IssueItem)parameter;
                    scanResult = mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    if (scanResult != null) {
                        mainViewModel.ScanDataContext.Data.Remove(scanResult);
                        if (scanResult.secScanType != eSecScanType.Registry) {
                            // Results that are not registry entries are passed to AddExclusion as
                            // the whole ScanResult.
                            AppContext.Exclusions.AddExclusion(scanResult);
                        }
                        else {
                            exclusionItem = new ExclusionItem();
                            exclusionItem.RegHive = scanResult.Root;
                            // Registry exclusions keep the hive and a lowercased key and match by
                            // KeyContains; for example, "SOFTWARE\Foo" is stored as
                            // "software\foo". All other result types go to AddExclusion as the whole
                            // ScanResult.
                            exclusionItem.RegKey = scanResult.Key.ToLower();
                            exclusionItem.isManual = true;
                            exclusionItem.ExclusionType = eExclusionType.KeyContains;
                            ExclusionItem newExclusion = exclusionItem;
                            AppContext.Exclusions.Add(newExclusion);
                        }
                        // Removes the first row equal to the clicked item, found through the
                        // collection's equality check on IssueItem.
                        lstResult.Remove(context.resultItem);
                        mainViewModel.SaveLastScanResults(true, true, false);
                        Dispatcher dispatcher = Application.Current.Dispatcher;
                        if (refreshAction == null) {
                            refreshAction = new Action(this.RefreshResultData);
                        }
                        // RefreshResultData goes through the dispatcher and rebuilds the header
                        // counts from AppContext.LastScanStore.LoadLastScanSettings(), after SaveLastScanResults has been
                        // called.
                        DispatcherHelper.Invoke(dispatcher, refreshAction);
                        if (exclusionApplied != null) {
                            exclusionApplied(null, null);
                        }
                    }
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|AddToExclustion|", ex);
            }
        }

        /// <summary>
        /// Does nothing when Key is empty. Otherwise the path is Root, a backslash, then Key: a
        /// Root that prints as HKEY_CURRENT_USER with Key "Software\Run" gives
        /// "HKEY_CURRENT_USER\Software\Run". A null scanResult throws on the first read, and the
        /// catch below logs it.
        /// </summary>
        private void OpenKey(ScanResult scanResult)
        {
            try {
                string keyPath = scanResult.Key;
                if (keyPath.Length > 0) {
                    keyPath = scanResult.Root + "\\" + scanResult.Key;
                    cRegMainLight regHelper = new cRegMainLight();
                    AppContext.Utilities.StartProcess("regedit");
                    // regedit is started above in every case. For startup entries from the 32-bit
                    // registry view, the regedit.exe under the SystemFolder.SysWOW64 folder is also started
                    // if SetLastKey accepts the path. For all other entries, OpenWithShell is called if SetLastKey accepts
                    // it.
                    if (scanResult.SubCategory == eSubTypes.Sec_Startup && scanResult.StartupType == StartupManager.eStartupType.Registry32View) {
                        if (regHelper.SetLastKey(keyPath)) {
                            string regeditPath = Path.Combine(SizeFormatter.GetSystemX86Folder(cEnumsAll.SystemFolder.SysWOW64), "regedit.exe");
                            AppContext.Utilities.StartProcess(regeditPath, "", false, true, false);
                        }
                    }
                    else if (regHelper.SetLastKey(keyPath)) {
                        regHelper.OpenWithShell("regedit", cRegMainLight.WindowShowMode.ShowNormal);
                    }
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|OpenKey|", ex);
            }
        }

        /// <summary>
        /// Uses Value if it contains a drive separator ":\", otherwise Directory. A Value of
        /// "C:\Temp\a.exe" is used as is; a Value with no drive falls back to Directory, with null
        /// turned into "". If neither holds a drive path, nothing is opened. A null Value throws on
        /// Length, and the exception reaches the caller.
        /// </summary>
        private void OpenFolder(ScanResult scanResult)
        {
            string folderPath = scanResult.Value;
            if (folderPath.Length == 0 || !folderPath.Contains(":\\")) {
                folderPath = scanResult.Directory ?? "";
            }
            if (folderPath.Length > 0 && folderPath.Contains(":\\")) {
                cRegMainLight regHelper = new cRegMainLight();
                regHelper.OpenWithShell(folderPath, cRegMainLight.WindowShowMode.ShowNormal);
            }
        }

        /// <summary>
        /// The old worker must be disposed before the new one is built. The Disposed handler sets
        /// bgLoadResult to null as it runs, so building first would leave the field null. Each load
        /// therefore gets a fresh worker with the three handlers attached.
        /// </summary>
        public void StartAsyncLoad()
        {
            try {
                if (bgLoadResult != null) {
                    this.DisposeWorker();
                }
                bgLoadResult = new BackgroundWorker();
                bgLoadResult.WorkerSupportsCancellation = true;
                bgLoadResult.DoWork += this.BgLoadResult_DoWork;
                bgLoadResult.RunWorkerCompleted += this.BgLoadResult_RunWorkerCompleted;
                bgLoadResult.Disposed += this.BgLoadResult_Disposed;
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|AsyncLoad|", ex);
            }
        }

        /// <summary>
        /// Records the category, updates the header, then starts a background row load. If the
        /// worker is still busy, or the list is empty, the header changes but the rows are neither
        /// reloaded nor cleared, because clearing happens inside the loaders. A DataContext that is
        /// not a MainWindowViewModel throws here, and nothing else changes.
        /// </summary>
        internal void LoadScanLog(ViewStates.ScanCategory opOptions, List<ScanResult> scanResults)
        {
            try {
                mainViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                scanCategory = opOptions;
                IsWebProtection = opOptions == ViewStates.ScanCategory.WebProtection;
                IsMalwareResult = opOptions == ViewStates.ScanCategory.Malware;
                this.UpdateResultData();
                // Both the IsBusy read and the Count read throw if their object is null. The catch
                // then logs the exception after the header has already been updated.
                if (!bgLoadResult.IsBusy && scanResults.Count > 0) {
                    this.StartAsyncLoad();
                    bgLoadResult.RunWorkerAsync(scanResults);
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|LoadScanLog|", ex);
            }
        }

        /// <summary>
        /// Reads the last saved scan settings and fills every header property for the current
        /// category. Each colour is the category percent when its count is positive, and -1
        /// otherwise. For example, SecCount 3, SecRegistryCount 0 and SecurityPercent 2 give
        /// EItemColor (ScanLevel)2 and EPoint2Color (ScanLevel)-1. The Overview category changes
        /// nothing.
        /// </summary>
        private void UpdateResultData()
        {
            cLastScanSettings lastScan = null;
            try {
                // If LoadLastScanSettings() returns null, the first read of lastScan throws and the catch logs it.
                // By then only Icon and Title have changed.
                lastScan = AppContext.LastScanStore.LoadLastScanSettings();
                switch (scanCategory) {
                    case ViewStates.ScanCategory.Malware:
                        Icon = "w";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER1");
                        // EItemColor must be set before ThreatLevel, because ThreatLevel looks up
                        // its localized text from the EItemColor value through EnumKeyResolver.
                        // The same order holds in each branch.
                        EItemColor = (ScanStates.ScanLevel)((lastScan.SecCount > 0) ? lastScan.SecurityPercent : -1);
                        EPoint1Color = (ScanStates.ScanLevel)((lastScan.SecFileFolderCount >= 1) ? lastScan.SecurityPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTED_FILE_FOLDER"), lastScan.SecFileFolderCount);
                        EPoint2Color = (ScanStates.ScanLevel)((lastScan.SecRegistryCount >= 1) ? lastScan.SecurityPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTED_REGISTRY"), lastScan.SecRegistryCount);
                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));
                        Description = LocalizedStrings.GetLocalizedString("IDS_MALWARE_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTION_FOUND"), lastScan.SecCount);
                        IsShowContextMenu = true;
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        Icon = "v";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER2");
                        EItemColor = (ScanStates.ScanLevel)((lastScan.JunkPrivCount > 0) ? lastScan.JunkPercent : -1);
                        // Both disk points use JunkPrivCount for their colour. A single item
                        // therefore colours both the size line and the privacy line.
                        EPoint1Color = (ScanStates.ScanLevel)((lastScan.JunkPrivCount >= 1) ? lastScan.JunkPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_JUNK_DATA_FOUND"), SizeFormatter.FormatSize(lastScan.JunkPrivSize));
                        EPoint2Color = (ScanStates.ScanLevel)((lastScan.JunkPrivCount >= 1) ? lastScan.JunkPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_PRIVACY_DATA_FOUND"), lastScan.JunkPrivCount);
                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));
                        Description = LocalizedStrings.GetLocalizedString("IDS_DISC_SPEEDUP_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_SPACE_RECOVER"), SizeFormatter.FormatSize(lastScan.JunkPrivSize));
                        IsShowContextMenu = false;
                        break;
                    case ViewStates.ScanCategory.SystemSpeedup:
                        Icon = "t";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER3");
                        EItemColor = (ScanStates.ScanLevel)((lastScan.RegCount > 0) ? lastScan.RegPercent : -1);
                        EPoint1Color = (ScanStates.ScanLevel)((lastScan.RegOnlyCount >= 1) ? lastScan.RegPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INVALID_REGISTRY_FOUND"), lastScan.RegOnlyCount);
                        EPoint2Color = (ScanStates.ScanLevel)((lastScan.RegStartupDisplayCount >= 1) ? lastScan.RegPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_STARTUP_ITEM_FOUND"), lastScan.RegStartupDisplayCount);
                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));
                        Description = LocalizedStrings.GetLocalizedString("IDS_SYSTEM_SPEEDUP_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ITEM_FOUND"), lastScan.RegCount);
                        IsShowContextMenu = true;
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        Icon = "a";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER4");
                        EItemColor = (ScanStates.ScanLevel)((lastScan.WebSecCount > 0) ? lastScan.WebPercent : -1);
                        // Web protection points take WebPercent directly, with no -1 fallback.
                        // Point2 is left empty.
                        EPoint1Color = (ScanStates.ScanLevel)lastScan.WebPercent;
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_NOT_PROCTECTED_FOUND"), lastScan.WebSecCount);
                        EPoint2Color = (ScanStates.ScanLevel)lastScan.WebPercent;
                        Point2 = "";
                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));
                        Description = (AppContext.IsChromeExtensionSupported()) ? LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION") : LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION_NEW");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ACT_REQUIRED"), lastScan.WebSecCount);
                        IsShowContextMenu = false;
                        // Passing null makes SetWebResultScreen fetch the scan results itself from
                        // the main window's data context.
                        this.SetWebResultScreen(null);
                        break;
                    case ViewStates.ScanCategory.Overview:
                        break;
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|UpdateResultData|", ex);
            }
        }

        /// <summary>
        /// Acts only while the worker is busy: it requests cancellation, empties the list and
        /// releases cached memory. When no load is running, the current rows stay.
        /// </summary>
        internal void CancelResultLoading()
        {
            try {
                if (bgLoadResult.IsBusy) {
                    this.CancelWorker();
                    lstResult.Clear();
                    CacheHelper.ReleaseMemory();
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|CancelResultLoading|", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread. It first empties lstResult through the dispatcher, so old
        /// rows go before new ones arrive. Results come in threat-level order, and each row is
        /// added with Dispatcher.Invoke at Background priority. Invoke blocks until the UI thread
        /// has run the callback. A failure on one result is logged, and the loop moves on to the
        /// next.
        /// </summary>
        private void LoadSecurityResult(List<ScanResult> scanResults)
        {
            try {
                Dispatcher dispatcher = Application.Current.Dispatcher;
                Action clearAction = null;
                if (clearAction == null) {
                    clearAction = new Action(this.ClearSecurityResults);
                }
                DispatcherHelper.Invoke(dispatcher, clearAction);
                foreach (ScanResult scanResult in SortResultByThreatLevel(scanResults)) {
                    var itemContext = new SecurityItemContext();
                    itemContext.scanResult = scanResult;
                    try {
                        Action fileAction = null;
                        Action registryStartupAction = null;
                        Action otherStartupAction = null;
                        Action defaultAction = null;
                        var loadContext = new SecurityLoadContext();
                        loadContext.itemContext = itemContext;
                        loadContext.owner = this;
                        loadContext.phaseName = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(itemContext.scanResult.SubCategory));
                        // Checked after the phase name is prepared and before the row is
                        // dispatched. A cancel therefore stops the loop at the next result and
                        // adds nothing more.
                        if (bgLoadResult.CancellationPending) {
                            break;
                        }
                        switch (itemContext.scanResult.SubCategory) {
                            case eSubTypes.Sec_File_Folders:
                            case eSubTypes.Sec_Services:
                            case eSubTypes.Sec_FF:
                            case eSubTypes.Sec_GC:
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, fileAction ?? (fileAction = loadContext.AddFileRow));
                                break;
                            case eSubTypes.Sec_Startup:
                                // Registry startup entries and path-based startup entries use
                                // different row builders. Startup types other than these four add
                                // no row.
                                switch (itemContext.scanResult.StartupType) {
                                    case StartupManager.eStartupType.RegistryDefault_64_32_view:
                                    case StartupManager.eStartupType.Registry32View:
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, registryStartupAction ?? (registryStartupAction = loadContext.AddStartupKeyRow));
                                        break;
                                    case StartupManager.eStartupType.TaskSchedule:
                                    case StartupManager.eStartupType.StartupFolder:
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, otherStartupAction ?? (otherStartupAction = loadContext.AddStartupPathRow));
                                        break;
                                }
                                break;
                            default:
                                // Every subcategory not named above goes through AddTraceKeyRow.
                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, defaultAction ?? (defaultAction = loadContext.AddTraceKeyRow));
                                break;
                        }
                    }
                    catch (Exception ex) {
                        AppContext.Log.Write("ViewResultViewModel|LoadSecurityResult|in foreach Loop|", ex);
                    }
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|LoadSecurityResult|", ex);
            }
        }

        /// <summary>
        /// Works like LoadSecurityResult, but keeps the input order. Privacy-trace subcategories
        /// read PrivacyFoundItem, and temp or log subcategories read JunkFoundItem. Registry and
        /// Sqlite paths, null found items, and subcategories outside both lists add no row.
        /// </summary>
        private void LoadDiskSpeedupResult(List<ScanResult> scanResults)
        {
            try {
                Dispatcher dispatcher = Application.Current.Dispatcher;
                Action clearAction = null;
                if (clearAction == null) {
                    clearAction = new Action(this.ClearDiskResults);
                }
                DispatcherHelper.Invoke(dispatcher, clearAction);
                foreach (ScanResult scanResult in scanResults) {
                    var itemContext = new DiskItemContext();
                    itemContext.scanResult = scanResult;
                    try {
                        Action shellFolderAction = null;
                        Action<string> privacyFolderAction = null;
                        Action junkFileAction = null;
                        Action<string> junkFolderAction = null;
                        var loadContext = new DiskLoadContext();
                        loadContext.itemContext = itemContext;
                        loadContext.owner = this;
                        loadContext.phaseName = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(itemContext.scanResult.SubCategory));
                        if (bgLoadResult.CancellationPending) {
                            break;
                        }
                        switch (itemContext.scanResult.SubCategory) {
                            case eSubTypes.Disk_IETrace:
                            case eSubTypes.Disk_FFTrace:
                            case eSubTypes.Disk_CGTrace:
                            case eSubTypes.Disk_System:
                                if (itemContext.scanResult.PrivacyFoundItem != null) {
                                    var junkContext = new JunkItemContext();
                                    junkContext.diskContext = loadContext;
                                    junkContext.itemContext = itemContext;
                                    switch (itemContext.scanResult.PrivacyFoundItem.PathType) {
                                        case ePathType.Registry:
                                            break;
                                        case ePathType.Sqlite:
                                            break;
                                        case ePathType.ShellFolder:
                                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, shellFolderAction ?? (shellFolderAction = loadContext.AddPrivacyRow));
                                            break;
                                        case ePathType.File:
                                        case ePathType.FileStartsWith:
                                            // When both items exist, the JunkFoundItem details are
                                            // used; the PrivacyFoundItem details are the fallback.
                                            junkContext.fileDetails = "";
                                            if (itemContext.scanResult.JunkFoundItem != null) {
                                                junkContext.fileDetails = itemContext.scanResult.JunkFoundItem.FileDetails;
                                            }
                                            else if (itemContext.scanResult.PrivacyFoundItem != null) {
                                                junkContext.fileDetails = itemContext.scanResult.PrivacyFoundItem.FileDetails;
                                            }
                                            else {
                                                Trace.WriteLine("Error Aaya hai");
                                            }
                                            // ShowDetectedItem runs on the UI thread and adds one
                                            // row with icon "a", the phase name and the chosen
                                            // file details.
                                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(junkContext.ShowDetectedItem));
                                            break;
                                        case ePathType.Folder:
                                            // Deserialize turns the folder entry's FileDetails into a list
                                            // of strings, and each string is passed to AddPrivacyRow
                                            // directly on the worker thread. This differs from the
                                            // file and shell folder branches, which go through
                                            // Dispatcher.Invoke.
                                            List<string> folderItems = AppContext.Serializer.Deserialize<string>(itemContext.scanResult.PrivacyFoundItem.FileDetails).ToList<string>();
                                            folderItems.ForEach(privacyFolderAction ?? (privacyFolderAction = loadContext.AddPrivacyRow));
                                            break;
                                    }
                                }
                                break;
                            case eSubTypes.Disk_TempFiles:
                            case eSubTypes.Disk_OldPrefetch:
                            case eSubTypes.Disk_LogFilesActivityTrace:
                            case eSubTypes.Disk_WPFFont:
                            case eSubTypes.Disk_RLogFiles:
                            case eSubTypes.Disk_ThumbCache:
                                if (itemContext.scanResult.JunkFoundItem != null) {
                                    switch (itemContext.scanResult.JunkFoundItem.PathType) {
                                        case ePathType.ShellFolder:
                                        case ePathType.Registry:
                                        case ePathType.Sqlite:
                                            break;
                                        case ePathType.File:
                                        case ePathType.FileStartsWith:
                                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, junkFileAction ?? (junkFileAction = loadContext.AddJunkRow));
                                            break;
                                        case ePathType.Folder:
                                            // Same per-string pattern as the privacy folder
                                            // branch. If Deserialize returns null, ToList throws;
                                            // the per-item catch logs it and the loop moves to the
                                            // next result.
                                            List<string> folderItems = AppContext.Serializer.Deserialize<string>(itemContext.scanResult.JunkFoundItem.FileDetails).ToList<string>();
                                            folderItems.ForEach(junkFolderAction ?? (junkFolderAction = loadContext.AddJunkRow));
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception ex) {
                        AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in foreach Loop|", ex);
                    }
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|", ex);
            }
        }

        /// <summary>
        /// Fills WebGCResultDetail, WebFFResultDetail and WebIEResultDetail, in that order.
        /// GetEnabledExtensions is called first in every case, even when the results already hold
        /// all three browsers. When null is passed, the list is fetched from the main window
        /// through the dispatcher.
        /// </summary>
        public void SetWebResultScreen(List<ScanResult> scanResults)
        {
            List<BrowserExtension> extensions;
            var listContext = new ResultListContext();
            listContext.scanResults = scanResults;
            ThreatAnalyzer analyzer = null;
            extensions = null;
            try {
                analyzer = new ThreatAnalyzer();
                extensions = analyzer.GetEnabledExtensions();
                if (listContext.scanResults == null) {
                    Dispatcher dispatcher = Application.Current.Dispatcher;
                    Action loadAction = null;
                    if (loadAction == null) {
                        loadAction = new Action(listContext.LoadScanResults);
                    }
                    DispatcherHelper.Invoke(dispatcher, loadAction);
                }
                // For each browser, the first scan result with its Web_Addon subcategory is shown.
                // Only when none exists is an entry built from whether analyzer.GetEnabledExtensions() lists an
                // extension of that browser type.
                if (listContext.scanResults != null) {
                    List<ScanResult> chromeResults = listContext.scanResults;
                    if (chromeResultFilter == null) {
                        chromeResultFilter = new Func<ScanResult, bool>(ViewResultViewModel.IsChromeResult);
                    }
                    WebGCResultDetail = chromeResults.FirstOrDefault(chromeResultFilter);
                    if (WebGCResultDetail == null) {
                        List<BrowserExtension> chromeExtensions = extensions;
                        if (chromeExtensionFilter == null) {
                            chromeExtensionFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsChromeExtension);
                        }
                        // For example, with no Web_AddonGC result and an extension list holding
                        // only a Firefox entry, this gives false, and the Chrome entry is built
                        // with InstalledDisable.
                        bool isChromeInstalled = chromeExtensions.FirstOrDefault(chromeExtensionFilter) != null;
                        WebGCResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.GoogleChrome, isChromeInstalled);
                    }
                    List<ScanResult> firefoxResults = listContext.scanResults;
                    if (firefoxResultFilter == null) {
                        firefoxResultFilter = new Func<ScanResult, bool>(ViewResultViewModel.IsFirefoxResult);
                    }
                    WebFFResultDetail = firefoxResults.FirstOrDefault(firefoxResultFilter);
                    if (WebFFResultDetail == null) {
                        List<BrowserExtension> firefoxExtensions = extensions;
                        if (firefoxExtensionFilter == null) {
                            firefoxExtensionFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsFirefoxExtension);
                        }
                        bool isFirefoxInstalled = firefoxExtensions.FirstOrDefault(firefoxExtensionFilter) != null;
                        WebFFResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.Firefox, isFirefoxInstalled);
                    }
                    List<ScanResult> internetExplorerResults = listContext.scanResults;
                    if (internetExplorerResultFilter == null) {
                        internetExplorerResultFilter = new Func<ScanResult, bool>(ViewResultViewModel.IsInternetExplorerResult);
                    }
                    WebIEResultDetail = internetExplorerResults.FirstOrDefault(internetExplorerResultFilter);
                    if (WebIEResultDetail == null) {
                        List<BrowserExtension> internetExplorerExtensions = extensions;
                        if (internetExplorerExtensionFilter == null) {
                            internetExplorerExtensionFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsInternetExplorerExtension);
                        }
                        bool isInternetExplorerInstalled = internetExplorerExtensions.FirstOrDefault(internetExplorerExtensionFilter) != null;
                        WebIEResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.InternetExplorer, isInternetExplorerInstalled);
                    }
                }
                else {
                    // This branch is reached only when no list came in and none was loaded, so all
                    // three entries come from the extension list alone. The Browser filters test
                    // the same GetBrowserType() value as the Extension filters above. If GetEnabledExtensions() returns null,
                    // FirstOrDefault throws, the catch logs it, and the remaining detail
                    // properties stay as they were.
                    List<BrowserExtension> chromeExtensions = extensions;
                    if (chromeBrowserFilter == null) {
                        chromeBrowserFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsChromeBrowser);
                    }
                    bool isInstalled = chromeExtensions.FirstOrDefault(chromeBrowserFilter) != null;
                    WebGCResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.GoogleChrome, isInstalled);
                    List<BrowserExtension> firefoxExtensions = extensions;
                    if (firefoxBrowserFilter == null) {
                        firefoxBrowserFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsFirefoxBrowser);
                    }
                    isInstalled = firefoxExtensions.FirstOrDefault(firefoxBrowserFilter) != null;
                    WebFFResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.Firefox, isInstalled);
                    List<BrowserExtension> internetExplorerExtensions = extensions;
                    if (internetExplorerBrowserFilter == null) {
                        internetExplorerBrowserFilter = new Func<BrowserExtension, bool>(ViewResultViewModel.IsInternetExplorerBrowser);
                    }
                    isInstalled = internetExplorerExtensions.FirstOrDefault(internetExplorerBrowserFilter) != null;
                    WebIEResultDetail = ViewResultViewModel2.SetBrowserStatus(eBrowserType.InternetExplorer, isInstalled);
                }
            }
            catch (Exception ex) {
                AppContext.Log.Write("ScanResultViewModel|SetWebResultScreen|", ex);
            }
            finally {
                analyzer = null;
                extensions = null;
            }
        }

        /// <summary>
        /// Builds a placeholder browser entry: the browser type maps to its Web_Addon subcategory,
        /// and Unknown maps to None. The finally block clears only the local variable. The return
        /// value is already taken by then, so the caller still receives the object.
        /// </summary>
        private ScanResult SetBrowserStatus(eBrowserType browserType, bool isEnabled)
        {
            ScanResult browserResult = null;
            try {
                browserResult = new ScanResult();
                eBrowserType type = browserType;
                switch (type) {
                    case eBrowserType.Unknown:
                        browserResult.SubCategory = eSubTypes.None;
                        break;
                    case eBrowserType.InternetExplorer:
                        browserResult.SubCategory = eSubTypes.Web_AddonIE;
                        break;
                    case eBrowserType.Firefox:
                        browserResult.SubCategory = eSubTypes.Web_AddonFF;
                        break;
                    case eBrowserType.GoogleChrome:
                        browserResult.SubCategory = eSubTypes.Web_AddonGC;
                        break;
                }
                // The built entry carries the same Web_Addon subcategory as a real result, so
                // IsChromeResult and its siblings match it too. An isEnabled of true gives
                // InstalledEnable, and false gives InstalledDisable.
                browserResult.WebResults = new cWebItem();
                browserResult.WebResults.ExtensionType = browserType;
                browserResult.WebResults.BrowserStatus = isEnabled;
                browserResult.WebResults.Status = (isEnabled) ? eExtensionStatus.InstalledEnable : eExtensionStatus.InstalledDisable;
                // BtnStatus is set to null on every entry built here.
                browserResult.WebResults.BtnStatus = null;
                return browserResult;
            }
            catch (Exception ex) {
                AppContext.Log.Write("ScanResultViewModel|SetBrowserStatus|", ex);
                return browserResult;
            }
            finally {
                browserResult = null;
            }
        }

        /// <summary>
        /// Clears exactly as HideResult does, so resultsCleared subscribers are told about it as
        /// well.
        /// </summary>
        internal void ResetLoadedDetails()
        {
            try {
                this.HideResult(null);
            }
            catch (Exception ex) {
                AppContext.Log.Write("ViewResultViewModel|ResetLoadedDetails|", ex);
            }
        }

        /// <summary>
        /// Puts results that have a security result first, ordered by ThreatLevel from highest to
        /// lowest, then all others in input order. OrderByDescending keeps ties in input order. For
        /// example, A(1), B(none), C(3), D(1) becomes C, A, D, B. If sorting throws, an unsorted
        /// copy of the input is returned.
        /// </summary>
        private List<ScanResult> SortResultByThreatLevel(List<ScanResult> scanResults)
        {
            List<ScanResult> sortedResults = null;
            try {
                sortedResults = new List<ScanResult>();
                // AddRange enumerates the lazy Where and OrderByDescending at once, so any
                // exception from GetThreatLevel is raised inside this try.
                sortedResults.AddRange(scanResults.Where(securityResultFilter ?? (securityResultFilter = ViewResultViewModel.HasSecurityResult)).OrderByDescending(threatLevelSelector ?? (threatLevelSelector = ViewResultViewModel.GetThreatLevel)));
                sortedResults.AddRange(scanResults.Where(nonSecurityResultFilter ?? (nonSecurityResultFilter = ViewResultViewModel.HasNoSecurityResult)));
                return sortedResults;
            }
            catch (Exception ex) {
                sortedResults = new List<ScanResult>(scanResults);
                AppContext.Log.Write("ViewResultViewModel|SortResultByThreadLevel|", ex);
                return sortedResults;
            }
            finally {
                // Clears only the local variable. The list being returned was taken before this
                // block runs.
                sortedResults = null;
            }
        }

        /// <summary>
        /// All three item commands ignore their parameter and return the base CanExecute value.
        /// </summary>
        private bool CanGoToKey(object parameter)
        {
            return CanExecute;
        }

        private bool CanGoToFolder(object parameter)
        {
            return CanExecute;
        }

        private bool CanAddToExclusion(object parameter)
        {
            return CanExecute;
        }

        /// <summary>
        /// Passed through the dispatcher by AddToExclusion, so the header counts are read again
        /// after the save.
        /// </summary>
        private void RefreshResultData()
        {
            this.UpdateResultData();
        }

        /// <summary>
        /// Both clear methods are run through the dispatcher at the start of a load, because the
        /// collection is bound on the UI thread.
        /// </summary>
        private void ClearSecurityResults()
        {
            lstResult.Clear();
        }

        private void ClearDiskResults()
        {
            lstResult.Clear();
        }

        /// <summary>
        /// The three Result predicates pick each browser's entry by its Web_Addon subcategory. The
        /// Extension predicates test BrowserExtension.GetBrowserType() instead.
        /// </summary>
        private static bool IsChromeResult(ScanResult scanResult)
        {
            return scanResult.SubCategory == eSubTypes.Web_AddonGC;
        }

        private static bool IsChromeExtension(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.GoogleChrome;
        }

        private static bool IsFirefoxResult(ScanResult scanResult)
        {
            return scanResult.SubCategory == eSubTypes.Web_AddonFF;
        }

        private static bool IsFirefoxExtension(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.Firefox;
        }

        private static bool IsInternetExplorerResult(ScanResult scanResult)
        {
            return scanResult.SubCategory == eSubTypes.Web_AddonIE;
        }

        private static bool IsInternetExplorerExtension(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.InternetExplorer;
        }

        private static bool IsChromeBrowser(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.GoogleChrome;
        }

        private static bool IsFirefoxBrowser(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.Firefox;
        }

        private static bool IsInternetExplorerBrowser(BrowserExtension extension)
        {
            return extension.GetBrowserType() == eBrowserType.InternetExplorer;
        }

        /// <summary>
        /// HasSecurityResult and HasNoSecurityResult split the results into two groups with no
        /// overlap. The sorted list therefore has the same number of results as the input.
        /// </summary>
        private static bool HasSecurityResult(ScanResult scanResult)
        {
            return scanResult.oSecurityScanResult != null;
        }

        /// <summary>
        /// Reached only for results that passed HasSecurityResult, so oSecurityScanResult is not
        /// null here.
        /// </summary>
        private static int GetThreatLevel(ScanResult scanResult)
        {
            return scanResult.oSecurityScanResult.ThreatLevel;
        }

        private static bool HasNoSecurityResult(ScanResult scanResult)
        {
            return scanResult.oSecurityScanResult == null;
        }

        private sealed partial class KeyResultContext
        {
            /// <summary>
            /// The clicked item that GoToKey stores. MatchesResult is passed to Where to find its
            /// ScanResult.
            /// </summary>
            public IssueItem resultItem;
        }

        /// <summary>
        /// Carries one file row's data to the UI thread, because ShowDetectedItem runs as a
        /// parameterless dispatcher callback.
        /// </summary>
        private sealed class JunkItemContext
        {
            public DiskLoadContext diskContext;

            public DiskItemContext itemContext;

            public string fileDetails;

            public void ShowDetectedItem()
            {
                // sGuid is copied from the ScanResult onto the new row.
                this.diskContext.owner.lstResult.Add(new IssueItem
                {
                    sGuid = this.itemContext.scanResult.sGuid,
                    Icon = "a",
                    ScanPhase = this.diskContext.phaseName,
                    DetectedItem = this.fileDetails,
                });
            }
        }

        private sealed partial class FolderResultContext
        {
            /// <summary>
            /// The clicked item that GoToFolder stores for its MatchesResult lookup.
            /// </summary>
            public IssueItem resultItem;
        }

        /// <summary>
        /// Lets the parameterless dispatcher callback hand a list back to SetWebResultScreen.
        /// </summary>
        private sealed class ResultListContext
        {
            public List<ScanResult> scanResults;

            public void LoadScanResults()
            {
                // Stores a reference to the main view model's Data list itself. SetWebResultScreen
                // then reads that same list object.
                this.scanResults = ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ScanDataContext.Data;
            }
        }

        private sealed partial class ExclusionContext
        {
            /// <summary>
            /// Used both by MatchesResult to find the ScanResult, and by lstResult.Remove to drop
            /// the row.
            /// </summary>
            public IssueItem resultItem;
        }

        private sealed partial class BrowserExtensionContext
        {
            /// <summary>
            /// Filled in by InstallExtension before the install starts; InstallExtensionAsync is
            /// then handed to it as an Action&lt;cWebItem&gt;.
            /// </summary>
            public eBrowserType browserType;

            public MainWindowViewModel scanViewModel;

            public eExtensionStatus extensionStatus;

            /// <summary>
            /// Created once and shared by every install.
            /// </summary>
            private static Action showWaitAction;

            private static Action<Task> waitContinuation;

            /// <summary>
            /// Order: the wait status is set through the dispatcher, the install runs on a Task, a
            /// 3-second pause follows, then RefreshAfterInstall runs. The method returns once the
            /// continuations are scheduled, without waiting for any of them.
            /// </summary>
            public void InstallExtensionAsync(cWebItem webItem)
            {
                var state = new InstallExtensionState();
                state.owner = this;
                state.webItem = webItem;
                Dispatcher dispatcher = Application.Current.Dispatcher;
                if (showWaitAction == null) {
                    showWaitAction = new Action(BrowserExtensionContext.ShowWaitMessage);
                }
                DispatcherHelper.Invoke(dispatcher, showWaitAction);
                // Each install gets its own InstallExtensionState, which holds the item and this
                // context for the Install and RefreshAfterInstall callbacks.
                Task installTask = Task.Factory.StartNew(new Action(state.Install));
                if (waitContinuation == null) {
                    waitContinuation = new Action<Task>(BrowserExtensionContext.WaitAfterInstall);
                }
                // ContinueWith runs the 3000 ms pause and then RefreshAfterInstall whether the install
                // task completed, faulted or was cancelled. WaitAfterInstall blocks a thread-pool
                // thread for those 3 seconds.
                installTask.ContinueWith(waitContinuation).ContinueWith(new Action<Task>(state.RefreshAfterInstall));
            }

            /// <summary>
            /// Sets the main view model's wait status to true, with the localized
            /// IDS_WAIT_FOR_ISSUES text.
            /// </summary>
            private static void ShowWaitMessage()
            {
                ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).SetWaitStatus(true, LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES"));
            }

            /// <summary>
            /// The finished task is ignored. The method only sleeps, so the refresh continuation
            /// starts 3 seconds after the install ends.
            /// </summary>
            private static void WaitAfterInstall(Task task)
            {
                Thread.Sleep(3000);
            }

            internal sealed partial class InstallExtensionState
            {
                /// <summary>
                /// Read by the Install and RefreshAfterInstall callbacks that InstallExtensionAsync
                /// starts.
                /// </summary>
                public BrowserExtensionContext owner;

                public cWebItem webItem;
            }
        }

        private sealed partial class SecurityLoadContext
        {
            /// <summary>
            /// One instance per result. The row callbacks AddFileRow, AddStartupKeyRow,
            /// AddStartupPathRow and AddTraceKeyRow read these fields on the UI thread.
            /// </summary>
            public SecurityItemContext itemContext;

            public string phaseName;

            /// <summary>
            /// The view model whose lstResult gets the row.
            /// </summary>
            public ViewResultViewModel owner;
        }

        /// <summary>
        /// Wraps the one result being loaded so the load context can carry it.
        /// </summary>
        private sealed class SecurityItemContext
        {
            public ScanResult scanResult;
        }

        /// <summary>
        /// Disk counterpart of SecurityItemContext, holding the one result being loaded.
        /// </summary>
        private sealed class DiskItemContext
        {
            public ScanResult scanResult;
        }

        private sealed partial class DiskLoadContext
        {
            /// <summary>
            /// One instance per disk result. AddPrivacyRow and AddJunkRow are reached through it,
            /// either by dispatcher callbacks or by per-folder string calls.
            /// </summary>
            public DiskItemContext itemContext;

            public string phaseName;

            public ViewResultViewModel owner;

            /// <summary>
            /// Pairs one folder path with the load and item contexts of its result.
            /// </summary>
            internal sealed class DiskFolderContext
            {
                public DiskLoadContext diskContext;

                public DiskItemContext itemContext;

                public string folderPath;
            }

            /// <summary>
            /// Pairs one file path with the load and item contexts of its result.
            /// </summary>
            internal sealed class DiskFileContext
            {
                public DiskLoadContext diskContext;

                public DiskItemContext itemContext;

                public string filePath;
            }
        }
    }
}
