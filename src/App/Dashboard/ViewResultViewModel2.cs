/*
 * Backs a dashboard view that lists the results of one scan category and lets the user act on
 * them. LoadScanLog records the category, rebuilds the header text and levels in UpdateResultData
 * from the stored last-scan settings, then hands the result list to a BackgroundWorker whose
 * DoWork picks a loader by category. Each loader clears lstResult, groups the results, and adds at
 * most one CleanOptions row per group on the UI dispatcher; the two speedup loaders then re-sort
 * by count. Commands for hiding, excluding, opening keys or folders, viewing and browser
 * extensions act on those rows and on the main window's scan data, and report back through three
 * subscriber lists that are changed with lock-free add and remove methods. mainViewModel is set
 * only in LoadScanLog, so the key, folder and exclusion commands rely on it having run first.
 */
namespace App.Dashboard
{
    using System;
    using AppContext = global::AppContext;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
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

    public sealed partial class ViewResultViewModel2 : ViewModelBase
    {
        /// <summary>
        /// Subscribers told that the result view was hidden; HideResult raises it with a null
        /// sender and null arguments. It changes only through AddHideHandler and RemoveHideHandler.
        /// </summary>
        private event EventHandler hideResultHandler;
        /// <summary>
        /// Raised at the end of AddToExclusion, after the result is removed, the exclusion
        /// recorded, the results saved and the header rebuild queued; also raised with a null
        /// sender and null arguments.
        /// </summary>
        private event EventHandler exclusionHandler;
        /// <summary>
        /// Receives the current scan category and the chosen row each time ViewAndClean runs with a
        /// CleanOptions parameter.
        /// </summary>
        private event ResultActionHandler viewHandler;

        /// <summary>
        /// Signature for viewHandler: the category in effect when the row was picked, plus the
        /// CleanOptions row itself, so a subscriber can tell which loader built the row.
        /// </summary>
        public delegate void ResultActionHandler(ViewStates.ScanCategory scanType, CleanOptions item);

        /// <summary>
        /// Main window view model, taken from the startup window's DataContext in LoadScanLog. It
        /// stays null until then, and GoToKey, GoToFolder and AddToExclusion dereference it, so
        /// calling them first only ends in a logged exception.
        /// </summary>
        private MainWindowViewModel mainViewModel = null;
        /// <summary>
        /// Chooses both the loader in bgLoadResult_DoWork and the header branch in
        /// UpdateResultData. LoadScanLog sets it before starting either, and ViewAndClean passes it
        /// on to subscribers.
        /// </summary>
        private ViewStates.ScanCategory currentScanType = ViewStates.ScanCategory.Malware;
        /// <summary>
        /// Replaced on every load by ReloadWorker and set to null by bgLoadResult_Disposed when the
        /// worker is disposed, so code that reads it between a DisposeWorker and the next
        /// ReloadWorker sees null.
        /// </summary>
        private BackgroundWorker bgLoadResult = null;
        /// <summary>
        /// Backing field for lstResult. The speedup loaders install a new sorted instance when they
        /// finish, so the object is not the same across loads.
        /// </summary>
        private ObservableCollection<CleanOptions> resultList = null;
        /// <summary>
        /// Levels for the header as a whole and for its two detail lines, each cast from a stored
        /// percentage, or -1 when the count that guards it is zero.
        /// </summary>
        private ScanStates.ScanLevel point1Color, point2Color, itemColor;
        private bool isWebProtection = false, isMalwareResult = false, isProblemFound = false, isShowContextMenu = false, isGoogleChromeExtShow = false, isImgShield = false;
        private string icon = null, title = null, point1 = null, point2 = null, threatLevel = null, description = null, commonTitle = null;
        /// <summary>
        /// Per-browser extension details for the web protection screen; SetWebResultScreen fills
        /// all three, and InstallExtension reads their WebResults.
        /// </summary>
        private ScanResult webFFResultDetail = null, webIEResultDetail = null, webGCResultDetail = null;

        /// <summary>
        /// Sets up the same worker wiring as ReloadWorker, so a new instance is ready for
        /// LoadScanLog without another call. Any failure here is only logged, and the fields keep
        /// their defaults.
        /// </summary>
        public ViewResultViewModel2()
        {
            try
            {
                // resultList starts null, so this always creates the empty collection that the
                // view binds to before any load.
                if (lstResult == null)
                    lstResult = new ObservableCollection<CleanOptions>();

                bgLoadResult = new BackgroundWorker();
                // BackgroundWorker.CancelAsync throws InvalidOperationException unless this flag
                // is set, and both HideResult and CancelResultLoading call it through
                // CancelLoading.
                bgLoadResult.WorkerSupportsCancellation = true;
                this.bgLoadResult.DoWork += bgLoadResult_DoWork;
                this.bgLoadResult.RunWorkerCompleted += bgLoadResult_RunWorkerCompleted;
                // The Disposed handler detaches the other two handlers and nulls the field when
                // DisposeWorker runs.
                this.bgLoadResult.Disposed += bgLoadResult_Disposed;

                this.bIsImgShield = false;
                // Decided once here. UpdateResultData asks AppContext.IsChromeExtensionSupported()
                // again when it picks the web protection description.
                this.IsGoogleChromeExtShow = AppContext.IsChromeExtensionSupported();
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModelTrail|ViewResultViewModelTrail|", Ex);
            }
        }

        #region Variables and Properties
        /// <summary>
        /// The setter raises PropertyChanged so that a whole new collection, as installed after
        /// sorting, reaches the binding. Clear, Add and Remove on the existing collection notify
        /// through its own CollectionChanged instead.
        /// </summary>
        public ObservableCollection<CleanOptions> lstResult
        {
            get { return this.resultList; }
            set { this.resultList = value; this.OnPropertyChanged(nameof(lstResult)); }
        }

        public ScanStates.ScanLevel EPoint1Color
        {
            get { return this.point1Color; }
            set { this.point1Color = value; this.OnPropertyChanged(nameof(EPoint1Color)); }
        }

        public ScanStates.ScanLevel EPoint2Color
        {
            get { return this.point2Color; }
            set { this.point2Color = value; this.OnPropertyChanged(nameof(EPoint2Color)); }
        }

        public ScanStates.ScanLevel EItemColor
        {
            get { return this.itemColor; }
            set { this.itemColor = value; this.OnPropertyChanged(nameof(EItemColor)); }
        }

        public bool IsWebProtection
        {
            get { return this.isWebProtection; }
            set { this.isWebProtection = value; this.OnPropertyChanged(nameof(IsWebProtection)); }
        }

        public bool IsMalwareResult
        {
            get { return this.isMalwareResult; }
            set { this.isMalwareResult = value; this.OnPropertyChanged(nameof(IsMalwareResult)); }
        }

        public bool IsProblemFound
        {
            get { return this.isProblemFound; }
            set { this.isProblemFound = value; this.OnPropertyChanged(nameof(IsProblemFound)); }
        }

        public bool IsShowContextMenu
        {
            get { return this.isShowContextMenu; }
            set { this.isShowContextMenu = value; this.OnPropertyChanged(nameof(IsShowContextMenu)); }
        }

        public string Icon { get { return this.icon; } set { this.icon = value; this.OnPropertyChanged(nameof(Icon)); } }

        public bool IsGoogleChromeExtShow
        {
            get { return this.isGoogleChromeExtShow; }
            set { this.isGoogleChromeExtShow = value; this.OnPropertyChanged(nameof(IsGoogleChromeExtShow)); }
        }

        public string Title { get { return this.title; } set { this.title = value; this.OnPropertyChanged(nameof(Title)); } }

        public string Point1 { get { return this.point1; } set { this.point1 = value; this.OnPropertyChanged(nameof(Point1)); } }

        public string Point2 { get { return this.point2; } set { this.point2 = value; this.OnPropertyChanged(nameof(Point2)); } }

        public string ThreatLevel { get { return this.threatLevel; } set { this.threatLevel = value; this.OnPropertyChanged(nameof(ThreatLevel)); } }

        public string Description { get { return this.description; } set { this.description = value; this.OnPropertyChanged(nameof(Description)); } }

        public bool bIsImgShield { get { return this.isImgShield; } set { this.isImgShield = value; this.OnPropertyChanged(nameof(bIsImgShield)); } }

        public ScanResult WebFFResultDetail
        {
            get { return this.webFFResultDetail; }
            set { this.webFFResultDetail = value; this.OnPropertyChanged(nameof(WebFFResultDetail)); }
        }

        public ScanResult WebIEResultDetail
        {
            get { return this.webIEResultDetail; }
            set { this.webIEResultDetail = value; this.OnPropertyChanged(nameof(WebIEResultDetail)); }
        }

        public ScanResult WebGCResultDetail
        {
            get { return this.webGCResultDetail; }
            set { this.webGCResultDetail = value; this.OnPropertyChanged(nameof(WebGCResultDetail)); }
        }

        public string CommonTitle
        {
            get { return this.commonTitle; }
            set { this.commonTitle = value; this.OnPropertyChanged(nameof(CommonTitle)); }
        }
        #endregion

        #region Public Function
        /// <summary>
        /// Adds a subscriber without a lock. It reads the current delegate, builds a combined one,
        /// and publishes it with CompareExchange only if the field still holds what was read; if
        /// another thread changed it meanwhile, the loop retries from the newer value. Adding the
        /// same handler twice registers it twice.
        /// </summary>
        public void AddHideHandler(EventHandler value)
        {
            EventHandler eventHandler = this.hideResultHandler;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.hideResultHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Same retry loop as AddHideHandler but with Delegate.Remove, which drops the last
        /// matching occurrence and leaves the list as it was when the handler is not registered.
        /// </summary>
        public void RemoveHideHandler(EventHandler value)
        {
            EventHandler eventHandler = this.hideResultHandler;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.hideResultHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Lock-free add for exclusionHandler, using the same read, combine and CompareExchange
        /// loop as AddHideHandler.
        /// </summary>
        public void AddExclusionHandler(EventHandler value)
        {
            EventHandler eventHandler = this.exclusionHandler;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Combine(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.exclusionHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Lock-free removal from exclusionHandler, retried until no other thread changed the field
        /// between the read and the exchange.
        /// </summary>
        public void RemoveExclusionHandler(EventHandler value)
        {
            EventHandler eventHandler = this.exclusionHandler;
            EventHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                EventHandler value2 = (EventHandler)Delegate.Remove(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.exclusionHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Lock-free add for viewHandler; the loop is the same, typed to ResultActionHandler.
        /// </summary>
        public void AddViewHandler(ResultActionHandler value)
        {
            ResultActionHandler eventHandler = this.viewHandler;
            ResultActionHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                ResultActionHandler value2 = (ResultActionHandler)Delegate.Combine(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<ResultActionHandler>(ref this.viewHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Lock-free removal from viewHandler, with the same retry rule as the other removal
        /// methods.
        /// </summary>
        public void RemoveViewHandler(ResultActionHandler value)
        {
            ResultActionHandler eventHandler = this.viewHandler;
            ResultActionHandler eventHandler2;
            do
            {
                eventHandler2 = eventHandler;
                ResultActionHandler value2 = (ResultActionHandler)Delegate.Remove(eventHandler2, value);
                eventHandler = System.Threading.Interlocked.CompareExchange<ResultActionHandler>(ref this.viewHandler, value2, eventHandler2);
            }
            while (eventHandler != eventHandler2);
        }

        /// <summary>
        /// Dispose raises the worker's Disposed event, so bgLoadResult_Disposed detaches the
        /// handlers and sets bgLoadResult to null before this returns. Disposing does not stop a
        /// DoWork that is already running.
        /// </summary>
        public void DisposeWorker()
        {
            if (bgLoadResult != null)
                bgLoadResult.Dispose();
        }

        /// <summary>
        /// Only requests cancellation. CancellationPending becomes true, and each loader leaves its
        /// group loop at its next per-group check, before that group's row is added; rows added
        /// earlier stay.
        /// </summary>
        public void CancelLoading()
        {
            if (bgLoadResult != null)
                bgLoadResult.CancelAsync();
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Runs inside Dispose. Detaching DoWork and RunWorkerCompleted and dropping the field lets
        /// ReloadWorker install a new worker without the old one firing into this view model.
        /// </summary>
        private void bgLoadResult_Disposed(object sender, EventArgs e)
        {
            try
            {
                bgLoadResult.DoWork -= bgLoadResult_DoWork;
                bgLoadResult.RunWorkerCompleted -= bgLoadResult_RunWorkerCompleted;
                bgLoadResult = null;
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_Disposed|", Ex);
            }
        }

        /// <summary>
        /// Runs on a pool thread. e.Argument is the list that LoadScanLog passed to RunWorkerAsync.
        /// Overview and WebProtection add no rows here; the web screen is filled by
        /// SetWebResultScreen instead. Every exception is caught and e.Cancel is never set, so the
        /// completed event always reports a normal finish.
        /// </summary>
        private void bgLoadResult_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                switch (currentScanType)
                {
                    case ViewStates.ScanCategory.Malware:
                        this.LoadSecurityResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        this.LoadDiskSpeedupResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.SystemSpeedup:
                        this.LoadSystemSpeedupResult((List<ScanResult>)e.Argument);
                        break;
                    case ViewStates.ScanCategory.Overview:
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        break;
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_DoWork|", Ex);
            }
        }

        /// <summary>
        /// RunWorkerCompleted is raised on success, cancellation and error alike, so
        /// CacheHelper.ReleaseMemory runs after every load.
        /// </summary>
        private void bgLoadResult_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                CacheHelper.ReleaseMemory();
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|bgLoadResult_RunWorkerCompleted|", Ex);
            }
        }

        /// <summary>
        /// All four can-execute checks ignore their parameter and return CanExecute, so the four
        /// row commands are enabled or disabled together.
        /// </summary>
        private bool CanGoToKey(object param) { return CanExecute; }

        private bool CanGoToFolder(object param) { return CanExecute; }

        private bool CanAddToExclusion(object param) { return CanExecute; }

        private bool CanViewAndClean(object param) { return CanExecute; }
        #endregion

        #region Commanding
        /// <summary>
        /// Each read of a command property builds a new RelayCommand around the matching private
        /// method.
        /// </summary>
        public ICommand HideResultCommand
        {
            get { return new RelayCommand(this.HideResult); }
        }

        public ICommand InstallExtensionCommand
        {
            get { return new RelayCommand(this.InstallExtension); }
        }

        public ICommand EnableExtensionCommand
        {
            get { return new RelayCommand(this.EnableExtension); }
        }

        /// <summary>
        /// GoToKey, GoToFolder, AddToExclusion and ViewAndClean also pass their can-execute check;
        /// the three commands above have none.
        /// </summary>
        public ICommand GoToKeyCommand
        {
            get { return new RelayCommand(this.GoToKey, this.CanGoToKey); }
        }

        public ICommand GoToFolderCommand
        {
            get { return new RelayCommand(this.GoToFolder, this.CanGoToFolder); }
        }

        public ICommand AddToExclusionCommand
        {
            get { return new RelayCommand(this.AddToExclusion, this.CanAddToExclusion); }
        }

        public ICommand ViewAndCleanCommand
        {
            get { return new RelayCommand(this.ViewAndClean, this.CanViewAndClean); }
        }

        /// <summary>
        /// Steps in order: request a cancel if a load is running, notify hide subscribers, then
        /// empty the rows and call CacheHelper.ReleaseMemory. param is ignored, which lets
        /// ResetLoadedDetails pass null.
        /// </summary>
        private void HideResult(object param)
        {
            try
            {
                if (bgLoadResult.IsBusy)
                    this.CancelLoading();

                if (hideResultHandler != null)
                    hideResultHandler(null, null);

                lstResult.Clear();
                CacheHelper.ReleaseMemory();
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|HideResult|", Ex);
            }
        }

        /// <summary>
        /// value names the browser, either as an eBrowserType or as text that Enum.Parse accepts,
        /// such as "Firefox"; an unknown name throws ArgumentException, which is only logged. The
        /// method returns early when value or WebIEResultDetail is null.
        /// </summary>
        private void InstallExtension(object value)
        {
            try
            {
                InstallExtensionContext context = new InstallExtensionContext();

                if (value == null)
                    return;

                if (this.WebIEResultDetail == null)
                    return;

                context.browserType = (eBrowserType)Enum.Parse(typeof(eBrowserType), value.ToString());
                // Reads the startup window's DataContext directly instead of using mainViewModel,
                // so it does not need LoadScanLog to have run.
                context.viewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                context.extensionStatus = eExtensionStatus.InstalledEnable;

                // StartInstall returns as soon as its work is queued. The switch hands it the
                // chosen browser's WebResults and skips a null one.
                Action<cWebItem> installExt = context.StartInstall;

                switch (context.browserType)
                {
                    case eBrowserType.InternetExplorer: if (this.WebIEResultDetail.WebResults != null) installExt(WebIEResultDetail.WebResults); break;
                    case eBrowserType.Firefox: if (this.WebFFResultDetail.WebResults != null) installExt(WebFFResultDetail.WebResults); break;
                    case eBrowserType.GoogleChrome: if (this.WebGCResultDetail.WebResults != null) installExt(WebGCResultDetail.WebResults); break;
                    case eBrowserType.Unknown: break;
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|InstallExtension|", Ex);
            }
        }

        /// <summary>
        /// Parses value the same way as InstallExtension, then starts the chosen browser's
        /// executable through StartProcess. eBrowserType.Firefox is the only case that passes an
        /// argument, its about:addons page, and Unknown starts nothing.
        /// </summary>
        private void EnableExtension(object value)
        {
            try
            {
                if (value == null)
                    return;

                eBrowserType browserType = (eBrowserType)Enum.Parse(typeof(eBrowserType), value.ToString());

                switch (browserType)
                {
                    case eBrowserType.InternetExplorer: AppContext.Utilities.StartProcess("iexplore.exe", "", false, true, true); break;
                    case eBrowserType.Firefox: AppContext.Utilities.StartProcess("firefox.exe", "about:addons", false, true, true); break;
                    case eBrowserType.GoogleChrome: AppContext.Utilities.StartProcess("chrome.exe", "", false, true, true); break;
                    case eBrowserType.Unknown: break;
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|EnableExtension|", Ex);
            }
        }

        /// <summary>
        /// Acts only on an IssueItem parameter. The first scan result that the context's
        /// MatchesResult predicate accepts is opened in the registry editor; when none matches,
        /// OpenKey receives null and its own catch logs the failure.
        /// </summary>
        private void GoToKey(object param)
        {
            try
            {
                if (param is IssueItem)
                {
                    GoToKeyContext context = new GoToKeyContext();
                    context.item = (IssueItem)param;
                    ScanResult scanResult = this.mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    this.OpenKey(scanResult);
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewIssuesViewModel|GoToKey", Ex);
            }
        }

        /// <summary>
        /// Works like GoToKey but opens the result's folder. OpenFolder has no catch of its own, so
        /// a null match fails there and is logged here.
        /// </summary>
        private void GoToFolder(object param)
        {
            try
            {
                if (param is IssueItem)
                {
                    GoToFolderContext context = new GoToFolderContext();
                    context.item = (IssueItem)param;
                    ScanResult scanResult = this.mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    this.OpenFolder(scanResult);
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewIssuesViewModel|GoToFolder", Ex);
            }
        }

        /// <summary>
        /// Turns one row into an exclusion. The row's first matching result leaves the main scan
        /// data and is excluded, and the row leaves lstResult; then the last-scan results are
        /// saved, the header rebuild is sent to the UI thread, and exclusion subscribers are told.
        /// With no match, nothing changes and no event is raised.
        /// </summary>
        private void AddToExclusion(object param)
        {
            try
            {
                if (param is CleanOptions)
                {
                    RemoveResultContext context = new RemoveResultContext();
                    context.item = (CleanOptions)param;
                    ScanResult scanResult = this.mainViewModel.ScanDataContext.Data.Where(context.MatchesResult).FirstOrDefault();
                    if (scanResult != null)
                    {
                        // Only the first result that the predicate accepts is removed and excluded
                        // on each run.
                        mainViewModel.ScanDataContext.Data.Remove(scanResult);

                        // Non-Quick scans hand the whole result to Exclusions.AddExclusion. Quick scans record a
                        // manual KeyContains exclusion from the root and the lower-cased key.
                        if (scanResult.secScanType != eSecScanType.Quick)
                        {
                            AppContext.Exclusions.AddExclusion(scanResult);
                        }
                        else
                        {
                            ExclusionItem exc = new ExclusionItem();
                            exc.RegHive = scanResult.Root;
                            exc.RegKey = scanResult.Key.ToLower();
                            exc.isManual = true;
                            exc.ExclusionType = eExclusionType.KeyContains;
                            AppContext.Exclusions.Add(exc);
                        }

                        // Removes the row by reference from the current collection, which is the
                        // sorted copy once a speedup loader has finished.
                        lstResult.Remove(context.item);

                        // Saved before UpdateResultData below, so the header is rebuilt from
                        // settings read after this save.
                        mainViewModel.SaveLastScanResults(true, true, false);
                        // The header properties feed bindings, so the rebuild runs on the UI
                        // dispatcher.
                        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { this.UpdateResultData(); }));

                        if (exclusionHandler != null)
                            exclusionHandler(null, null);
                    }
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|AddToExclustion|", Ex);
            }
        }

        /// <summary>
        /// Acts only when Key is non-empty. The full path is handed to SetLastKey, which must
        /// return true before the second launch or shell open happens. For example, a Root that
        /// prints as HKEY_CURRENT_USER and the Key Software\Foo give keyPath
        /// HKEY_CURRENT_USER\Software\Foo. A null scanResult throws on the first line and is
        /// logged.
        /// </summary>
        private void OpenKey(ScanResult scanResult)
        {
            try
            {
                string keyPath = scanResult.Key;

                if (keyPath.Length > 0)
                {
                    keyPath = scanResult.Root + @"\" + scanResult.Key;
                    cRegMainLight regmain = new cRegMainLight();

                    // regedit is launched before either branch, even when SetLastKey returns false below.
                    AppContext.Utilities.StartProcess("regedit");

                    // Startup entries in the 32-bit registry view open regedit.exe from the folder
                    // given by SizeFormatter.GetSystemX86Folder instead of going through OpenWithShell.
                    if (scanResult.SubCategory == eSubTypes.Sec_Startup && scanResult.StartupType == StartupManager.eStartupType.Registry32View)
                    {
                        if (regmain.SetLastKey(keyPath))
                        {
                            string regEdit32FilePath = Path.Combine(SizeFormatter.GetSystemX86Folder(cEnumsAll.SystemFolder.Reg32), "regedit.exe");
                            AppContext.Utilities.StartProcess(regEdit32FilePath, "", false, true, false);
                        }
                    }
                    else
                    {
                        if (regmain.SetLastKey(keyPath))
                            regmain.OpenWithShell("regedit", cRegMainLight.WindowShowMode.FirstItem);
                    }
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|OpenKey|", Ex);
            }
        }

        private void OpenFolder(ScanResult scanResult)
        {
            // Value is used only if it contains ":\", as in "C:\Temp\a.exe". Otherwise Directory
            // is used, with null taken as empty. Value is never null (a ScanResult starts with "").
            string regDirPath = scanResult.Value;

            if ((regDirPath.Length == 0) || (!regDirPath.Contains(@":\")))
                regDirPath = scanResult.Directory ?? "";

            // Only a path that contains a drive separator is opened. For instance, Value
            // "C:\Temp\a.exe" passes unchanged, while an empty Value with a null Directory ends as
            // an empty path, and nothing opens.
            if (regDirPath.Length > 0 && regDirPath.Contains(@":\"))
            {
                cRegMainLight regmain = new cRegMainLight();
                regmain.OpenWithShell(regDirPath, cRegMainLight.WindowShowMode.FirstItem);
            }
        }

        /// <summary>
        /// Parameters that are not CleanOptions are ignored. The row and currentScanType go to
        /// every viewHandler subscriber; no cleaning happens in this class.
        /// </summary>
        private void ViewAndClean(object param)
        {
            try
            {
                if (param is CleanOptions)
                {
                    CleanOptions item = ((CleanOptions)param);

                    if (viewHandler != null)
                        viewHandler(currentScanType, item);
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|ViewAndClean|", Ex);
            }
        }
        #endregion

        #region Result Loading and Manipulation Function

        /// <summary>
        /// Replaces the worker. DisposeWorker runs first, and its Disposed handler nulls the field;
        /// then a new BackgroundWorker gets the same three handlers and cancellation support.
        /// LoadScanLog calls this just before RunWorkerAsync, so each load runs on its own worker.
        /// </summary>
        public void ReloadWorker()
        {
            try
            {
                if (bgLoadResult != null)
                    this.DisposeWorker();

                bgLoadResult = new BackgroundWorker();
                bgLoadResult.WorkerSupportsCancellation = true;
                this.bgLoadResult.DoWork += bgLoadResult_DoWork;
                this.bgLoadResult.RunWorkerCompleted += bgLoadResult_RunWorkerCompleted;
                this.bgLoadResult.Disposed += bgLoadResult_Disposed;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|AsyncLoad|", ex);
            }
        }

        /// <summary>
        /// Entry point for showing a category. It stores the main view model and the category, sets
        /// the two category flags, refreshes the header, then starts a background load only when
        /// the current worker is idle and the list is non-empty. During a running load the header
        /// still changes but the new list is dropped, and with an empty list lstResult keeps its
        /// earlier rows. A null list throws at Count and is only logged.
        /// </summary>
        internal void LoadScanLog(ViewStates.ScanCategory eScanType, List<ScanResult> lstResultToLoad)
        {
            try
            {
                mainViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;

                currentScanType = eScanType;
                // Both flags are false for the speedup and overview categories.
                IsWebProtection = (eScanType == ViewStates.ScanCategory.WebProtection);
                IsMalwareResult = (eScanType == ViewStates.ScanCategory.Malware);

                // Runs synchronously before the worker starts, so the header is in place before
                // any row arrives.
                this.UpdateResultData();

                // IsBusy is read on the current worker, before ReloadWorker replaces it.
                if (!bgLoadResult.IsBusy)
                {
                    if (lstResultToLoad.Count > 0)
                    {
                        this.ReloadWorker();
                        // The loaders enumerate this same list on the pool thread for the length
                        // of the load.
                        bgLoadResult.RunWorkerAsync(lstResultToLoad);
                    }
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|LoadScanLog|", Ex);
            }
        }

        /// <summary>
        /// Rebuilds the header from the stored last-scan settings for currentScanType. Each level
        /// is the category's stored percentage cast to ScanStates.ScanLevel, or -1 when its
        /// guarding count is zero. For example, SecCount 3 with SecurityPercent 2 gives EItemColor
        /// (ScanLevel)2, while SecCount 0 gives (ScanLevel)-1 whatever the percentage. ThreatLevel
        /// is the localized text for the key that EnumKeyResolver derives from EItemColor. Overview
        /// leaves every property as it was.
        /// </summary>
        private void UpdateResultData()
        {
            cLastScanSettings lastScanSetting = null;
            try
            {
                lastScanSetting = AppContext.LastScanStore.LoadLastScanSettings();

                switch (currentScanType)
                {
                    case ViewStates.ScanCategory.Malware:

                        Icon = "w";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER1");

                        EItemColor = (ScanStates.ScanLevel)(lastScanSetting.SecCount > 0 ? lastScanSetting.SecurityPercent : -1);

                        // Each detail line has its own guard: the file and folder count for the
                        // first and the registry count for the second.
                        EPoint1Color = (ScanStates.ScanLevel)(lastScanSetting.SecFileFolderCount >= 1 ? lastScanSetting.SecurityPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTED_FILE_FOLDER"), lastScanSetting.SecFileFolderCount);

                        EPoint2Color = (ScanStates.ScanLevel)(lastScanSetting.SecRegistryCount >= 1 ? lastScanSetting.SecurityPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTED_REGISTRY"), lastScanSetting.SecRegistryCount);

                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));

                        Description = LocalizedStrings.GetLocalizedString("IDS_MALWARE_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTION_FOUND"), lastScanSetting.SecCount);

                        IsShowContextMenu = true;

                        break;

                    case ViewStates.ScanCategory.DiskSpeedup:

                        Icon = "v";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER2");

                        EItemColor = (ScanStates.ScanLevel)(lastScanSetting.JunkPrivCount > 0 ? lastScanSetting.JunkPercent : -1);

                        // Both detail levels here are guarded by JunkPrivCount, and the first line
                        // shows the formatted total size rather than a count.
                        EPoint1Color = (ScanStates.ScanLevel)(lastScanSetting.JunkPrivCount >= 1 ? lastScanSetting.JunkPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_JUNK_DATA_FOUND"), SizeFormatter.FormatSize(lastScanSetting.JunkPrivSize));

                        EPoint2Color = (ScanStates.ScanLevel)(lastScanSetting.JunkPrivCount >= 1 ? lastScanSetting.JunkPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_PRIVACY_DATA_FOUND"), lastScanSetting.JunkPrivCount);

                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));

                        Description = LocalizedStrings.GetLocalizedString("IDS_DISC_SPEEDUP_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_SPACE_RECOVER"), SizeFormatter.FormatSize(lastScanSetting.JunkPrivSize));

                        IsShowContextMenu = false;

                        break;

                    case ViewStates.ScanCategory.SystemSpeedup:

                        Icon = "t";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER3");

                        EItemColor = (ScanStates.ScanLevel)(lastScanSetting.RegCount > 0 ? lastScanSetting.RegPercent : -1);

                        EPoint1Color = (ScanStates.ScanLevel)(lastScanSetting.RegOnlyCount >= 1 ? lastScanSetting.RegPercent : -1);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_INVALID_REGISTRY_FOUND"), lastScanSetting.RegOnlyCount);

                        // Point2 counts startup entries through RegStartupDisplayCount, while
                        // CommonTitle shows the total RegCount.
                        EPoint2Color = (ScanStates.ScanLevel)(lastScanSetting.RegStartupDisplayCount >= 1 ? lastScanSetting.RegPercent : -1);
                        Point2 = string.Format(LocalizedStrings.GetLocalizedString("IDS_STARTUP_ITEM_FOUND"), lastScanSetting.RegStartupDisplayCount);

                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));

                        Description = LocalizedStrings.GetLocalizedString("IDS_SYSTEM_SPEEDUP_DECRIPTION");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ITEM_FOUND"), lastScanSetting.RegCount);

                        IsShowContextMenu = true;

                        break;

                    case ViewStates.ScanCategory.WebProtection:

                        Icon = "a";
                        Title = LocalizedStrings.GetLocalizedString("IDS_HEADER4");

                        EItemColor = (ScanStates.ScanLevel)(lastScanSetting.WebSecCount > 0 ? lastScanSetting.WebPercent : -1);

                        // Web protection detail levels are not guarded by a count; both take
                        // WebPercent as it is, and Point2 is left blank.
                        EPoint1Color = (ScanStates.ScanLevel)(lastScanSetting.WebPercent);
                        Point1 = string.Format(LocalizedStrings.GetLocalizedString("IDS_NOT_PROCTECTED_FOUND"), lastScanSetting.WebSecCount);

                        EPoint2Color = (ScanStates.ScanLevel)(lastScanSetting.WebPercent);
                        Point2 = "";

                        ThreatLevel = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(EItemColor));

                        // Uses the same AppContext.IsChromeExtensionSupported() value that sets IsGoogleChromeExtShow.
                        Description = AppContext.IsChromeExtensionSupported() ? LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION") : LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION_NEW");
                        CommonTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ACT_REQUIRED"), lastScanSetting.WebSecCount);

                        IsShowContextMenu = false;

                        // Refreshes the three browser details from the main window's scan data,
                        // since the worker adds no rows for this category.
                        this.SetWebResultScreen(null);
                        break;

                    case ViewStates.ScanCategory.Overview:
                        break;
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|UpdateResultData|", Ex);
            }
        }

        /// <summary>
        /// Does nothing when no load is running. Unlike HideResult, it notifies no hide
        /// subscribers; it requests a cancel, empties the rows and calls ReleaseMemory.
        /// </summary>
        internal void CancelResultLoading()
        {
            try
            {
                if (bgLoadResult.IsBusy)
                {
                    this.CancelLoading();
                    lstResult.Clear();
                    CacheHelper.ReleaseMemory();
                }
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|CancelResultLoading|", Ex);
            }
        }
        #endregion

        #region Private Loading Function
        /// <summary>
        /// Runs on the worker thread. Results without an oSecurityScanResult are skipped, and the
        /// rest are grouped by nMalwareId. Each group is reduced by ScanResultHelper.GetGroupResult
        /// to one representative, whose SubCategory, and for startup entries whose StartupType,
        /// picks the SecurityLoadContext row method run on the UI dispatcher. A failure in one
        /// group is logged, and the loop moves on to the next group.
        /// </summary>
        private void LoadSecurityResult(List<ScanResult> scanResult)
        {
            try
            {
                // lstResult is bound to the view, so even the clear goes to the UI thread. Invoke
                // waits, so no row can be added before the clear has run.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { lstResult.Clear(); }));

                foreach (var scanResultItem in scanResult.Where(result => result.oSecurityScanResult != null).GroupBy(result => result.oSecurityScanResult.nMalwareId))
                {
                    // New context objects for each group keep that group's list, count and
                    // representative apart for the row methods, which read them through
                    // loadContext.
                    GroupedResultsContext group = new GroupedResultsContext();
                    group.results = null;
                    try
                    {
                        SecurityCountContext count = new SecurityCountContext();
                        group.results = new List<ScanResult>(scanResultItem.ToList());
                        count.count = group.results.Count;

                        if (count.count > 0)
                        {
                            SecurityResultContext item = new SecurityResultContext();
                            item.result = null;
                            try
                            {
                                SecurityLoadContext loadContext = new SecurityLoadContext();
                                loadContext.item = item;
                                loadContext.count = count;
                                loadContext.group = group;
                                loadContext.owner = this;
                                item.result = ScanResultHelper.GetGroupResult(group.results);
                                // The label is looked up before the cancellation check, so a
                                // cancelled run still does one GetGroupResult and one lookup for
                                // the group it stops on.
                                loadContext.label = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(item.result.SubCategory));

                                // This break leaves the foreach, not a switch, and so ends the
                                // load; rows added before it stay in lstResult.
                                if (bgLoadResult.CancellationPending) break;

                                // A startup entry whose startup type is not listed below adds no
                                // row. Every other subcategory goes to AddTraceKeyRow.
                                switch (item.result.SubCategory)
                                {
                                    case eSubTypes.Sec_File_Folders:
                                    case eSubTypes.Sec_Services:
                                    case eSubTypes.Sec_FF:
                                    case eSubTypes.Sec_GC:
                                        // Dispatcher.Invoke blocks the worker until the row method
                                        // has run. Background priority lets input and rendering go
                                        // first between rows.
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(loadContext.AddFileRow));
                                        break;
                                    case eSubTypes.Sec_Startup:
                                        switch (item.result.StartupType)
                                        {
                                            case StartupManager.eStartupType.RegistryDefault_64_32_view:
                                            case StartupManager.eStartupType.Registry32View:
                                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(loadContext.AddStartupKeyRow));
                                                break;
                                            case StartupManager.eStartupType.TaskSchedule:
                                            case StartupManager.eStartupType.StartupFolder:
                                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(loadContext.AddStartupPathRow));
                                                break;
                                        }
                                        break;
                                    default:
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(loadContext.AddTraceKeyRow));
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppContext.Log.Write("ViewResultViewModel|LoadSecurityResult|in first or default|", ex);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppContext.Log.Write("ViewResultViewModel|LoadSecurityResult|in grouped foreach Loop|", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|LoadSecurityResult|", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread for system speedup. Results that carry an oSecurityScanResult
        /// are skipped; the rest are grouped by SubCategory, so each subcategory gives at most one
        /// row. The row is built from GetGroupResult's representative, with DetectedItemCount set
        /// to the group size and lstScanResult a copy of the group. A group that fails is logged
        /// and skipped.
        /// </summary>
        private void LoadSystemSpeedupResult(List<ScanResult> scanResult)
        {
            try
            {
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { lstResult.Clear(); }));

                foreach (var scanResultItem in scanResult.Where(result => result.oSecurityScanResult == null).GroupBy(result => result.SubCategory))
                {
                    List<ScanResult> Results = null;
                    try
                    {
                        Results = scanResultItem.ToList();
                        int count = Results.Count;

                        if (count > 0)
                        {
                            ScanResult items = null;
                            try
                            {
                                items = ScanResultHelper.GetGroupResult(Results);
                                string scanPhase = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(items.SubCategory));

                                // As in the security loader, this break ends the whole foreach.
                                if (bgLoadResult.CancellationPending) break;

                                switch (items.SubCategory)
                                {
                                    case eSubTypes.Sec_File_Folders:
                                    case eSubTypes.Sec_Services:
                                    case eSubTypes.Sec_FF:
                                    case eSubTypes.Sec_GC:
                                        // The lambdas read items and Results, which the finally
                                        // blocks set to null right afterwards. This works only
                                        // because Dispatcher.Invoke waits until the lambda has
                                        // finished.
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                        {
                                            CleanOptions itemViewModel = new CleanOptions();
                                            itemViewModel.sGuid = items.sGuid;
                                            itemViewModel.Icon = "N";
                                            itemViewModel.ScanPhase = scanPhase;
                                            itemViewModel.DetectedItem = items.FullPath;
                                            itemViewModel.DetectedItemCount = Results.Count;
                                            itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                            lstResult.Add(itemViewModel);
                                        }));
                                        break;
                                    case eSubTypes.Sec_Startup:
                                        switch (items.StartupType)
                                        {
                                            case StartupManager.eStartupType.RegistryDefault_64_32_view:
                                            case StartupManager.eStartupType.Registry32View:
                                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                {
                                                    CleanOptions itemViewModel = new CleanOptions();
                                                    itemViewModel.sGuid = items.sGuid;
                                                    itemViewModel.Icon = @";";
                                                    itemViewModel.ScanPhase = scanPhase;
                                                    // Registry rows show root\key, adding the value in
                                                    // quotes when there is one, all in lower case. For
                                                    // example, a Root that prints as HKEY_CURRENT_USER
                                                    // with Key Software\Foo and Value Bar gives
                                                    // hkey_current_user\software\foo "bar", and an empty
                                                    // Value gives hkey_current_user\software\foo.
                                                    itemViewModel.DetectedItem = (string.IsNullOrEmpty(items.Value) ? string.Format(@"{0}\{1}", items.Root.ToString(), items.Key) : string.Format(@"{0}\{1} ""{2}""", items.Root.ToString(), items.Key, items.Value)).ToLower();
                                                    itemViewModel.DetectedItemCount = Results.Count;
                                                    itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                    lstResult.Add(itemViewModel);
                                                }));
                                                break;
                                            case StartupManager.eStartupType.TaskSchedule:
                                            case StartupManager.eStartupType.StartupFolder:
                                                Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                {
                                                    CleanOptions itemViewModel = new CleanOptions();
                                                    itemViewModel.sGuid = items.sGuid;
                                                    itemViewModel.Icon = ";";
                                                    itemViewModel.ScanPhase = scanPhase;
                                                    itemViewModel.DetectedItem = items.FullPath;
                                                    itemViewModel.DetectedItemCount = Results.Count;
                                                    itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                    lstResult.Add(itemViewModel);
                                                }));
                                                break;
                                        }
                                        break;
                                    // Every other subcategory gets the same lower-cased root\key
                                    // text as the registry startup rows, with its own icon.
                                    default:
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                        {
                                            CleanOptions itemViewModel = new CleanOptions();
                                            itemViewModel.sGuid = items.sGuid;
                                            itemViewModel.Icon = "t";
                                            itemViewModel.ScanPhase = scanPhase;
                                            itemViewModel.DetectedItem = (string.IsNullOrEmpty(items.Value) ? string.Format(@"{0}\{1}", items.Root.ToString(), items.Key) : string.Format(@"{0}\{1} ""{2}""", items.Root.ToString(), items.Key, items.Value)).ToLower();
                                            itemViewModel.DetectedItemCount = Results.Count;
                                            itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                            lstResult.Add(itemViewModel);
                                        }));
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppContext.Log.Write("ViewResultViewModel|LoadSystemSpeedupResult|in foreach Loop|", ex);
                            }
                            finally
                            {
                                items = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppContext.Log.Write("ViewResultViewModel|LoadSystemSpeedupResult|in foreach in grouped Loop|", ex);
                    }
                    finally
                    {
                        Results = null;
                    }
                }

                // The collection is replaced rather than sorted in place, on the UI thread like
                // every other change while loading, so the view gets a new instance through the
                // property setter. Anyone holding the old instance keeps the unsorted rows. This
                // also runs after a cancelled loop, over the rows added so far. For example,
                // counts 2, 7, 4 become 7, 4, 2, and ties keep their arrival order because
                // OrderByDescending is stable.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { lstResult = new ObservableCollection<CleanOptions>(lstResult.OrderByDescending(i => i.DetectedItemCount)); }));
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|LoadSystemSpeedupResult|", ex);
            }
        }

        /// <summary>
        /// Runs on the worker thread for disk speedup, grouping all results by SubCategory without
        /// an oSecurityScanResult filter. Trace and system subcategories read the representative's
        /// PrivacyFoundItem, and junk subcategories read its JunkFoundItem. In both, PathType
        /// decides the row: Registry and Sqlite give none, files show FileDetails with the group
        /// size, and folders show the summed TotalItem. Subcategories not listed add no row, and
        /// neither does a null found item.
        /// </summary>
        private void LoadDiskSpeedupResult(List<ScanResult> scanResult)
        {
            try
            {
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { lstResult.Clear(); }));

                foreach (var scanResultItem in scanResult.GroupBy(result => result.SubCategory))
                {
                    List<ScanResult> Results = null;
                    try
                    {
                        Results = scanResultItem.ToList();
                        int count = Results.Count;

                        if (count > 0)
                        {
                            ScanResult items = null;
                            try
                            {
                                items = ScanResultHelper.GetGroupResult(Results);
                                string scanPhase = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(items.SubCategory));
                                // This break also ends the whole foreach, keeping the rows added
                                // so far.
                                if (bgLoadResult.CancellationPending) break;

                                switch (items.SubCategory)
                                {
                                    case eSubTypes.Disk_IETrace:
                                    case eSubTypes.Disk_FFTrace:
                                    case eSubTypes.Disk_CGTrace:
                                    case eSubTypes.Disk_System:
                                        if (items.PrivacyFoundItem != null)
                                        {
                                            string filePath = "";
                                            switch (items.PrivacyFoundItem.PathType)
                                            {
                                                case ePathType.Registry:
                                                    break;

                                                case ePathType.Sqlite:
                                                    break;

                                                case ePathType.ShellFolder:
                                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                    {
                                                        // A shell-folder row appears only when FileSize is
                                                        // above zero. Its text is the formatted size, and
                                                        // its count is TotalItem rather than the group size.
                                                        if (items.PrivacyFoundItem.FileSize > 0)
                                                        {
                                                            CleanOptions itemViewModel = new CleanOptions();
                                                            itemViewModel.sGuid = items.sGuid;
                                                            itemViewModel.Icon = "\uE003";
                                                            itemViewModel.ScanPhase = scanPhase;
                                                            itemViewModel.DetectedItem = string.Format(LocalizedStrings.GetLocalizedString("IDS_SYSTEM_JUNK_DATA_FOUND"), SizeFormatter.FormatSize(items.PrivacyFoundItem.FileSize));
                                                            itemViewModel.DetectedItemCount = Convert.ToInt32(items.PrivacyFoundItem.TotalItem);
                                                            itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                            lstResult.Add(itemViewModel);
                                                        }
                                                    }));
                                                    break;

                                                case ePathType.File:
                                                case ePathType.FileStartsWith:
                                                    // FileDetails from JunkFoundItem takes priority over
                                                    // PrivacyFoundItem's.
                                                    filePath = "";
                                                    if (items.JunkFoundItem != null)
                                                    {
                                                        filePath = items.JunkFoundItem.FileDetails;
                                                    }
                                                    else if (items.PrivacyFoundItem != null)
                                                    {
                                                        filePath = items.PrivacyFoundItem.FileDetails;
                                                    }

                                                    else
                                                    {
                                                        System.Diagnostics.Trace.WriteLine("Error Aaya hai");
                                                    }
                                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                    {
                                                        CleanOptions itemViewModel = new CleanOptions();
                                                        itemViewModel.sGuid = items.sGuid;
                                                        itemViewModel.Icon = "a";
                                                        itemViewModel.ScanPhase = scanPhase;
                                                        itemViewModel.DetectedItem = filePath;
                                                        // File rows count the results in the group, not
                                                        // TotalItem.
                                                        itemViewModel.DetectedItemCount = Results.Count;
                                                        itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                        lstResult.Add(itemViewModel);
                                                    }));

                                                    break;

                                                case ePathType.Folder:
                                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                    {
                                                        CleanOptions itemViewModel = new CleanOptions();
                                                        itemViewModel.sGuid = items.sGuid;
                                                        itemViewModel.Icon = "a";
                                                        itemViewModel.ScanPhase = scanPhase;
                                                        // Folder rows leave DetectedItem unset. Their count
                                                        // is TotalItem summed over the group, so 120 and 30
                                                        // give 150. Convert.ToInt32 throws OverflowException
                                                        // when the sum is beyond int range.
                                                        itemViewModel.DetectedItemCount = Convert.ToInt32(Results.Sum(r => r.PrivacyFoundItem.TotalItem));
                                                        itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                        lstResult.Add(itemViewModel);
                                                    }));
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
                                        // Junk subcategories read JunkFoundItem. ShellFolder,
                                        // Registry and Sqlite give no row here.
                                        if (items.JunkFoundItem != null)
                                        {
                                            switch (items.JunkFoundItem.PathType)
                                            {
                                                case ePathType.ShellFolder:
                                                case ePathType.Registry:
                                                case ePathType.Sqlite:
                                                    break;

                                                case ePathType.File:
                                                case ePathType.FileStartsWith:
                                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                    {
                                                        CleanOptions itemViewModel = new CleanOptions();
                                                        itemViewModel.sGuid = items.sGuid;
                                                        itemViewModel.Icon = "P";
                                                        itemViewModel.ScanPhase = scanPhase;
                                                        itemViewModel.DetectedItem = items.JunkFoundItem.FileDetails;
                                                        itemViewModel.DetectedItemCount = Results.Count;
                                                        itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                        lstResult.Add(itemViewModel);
                                                    }));
                                                    break;

                                                case ePathType.Folder:
                                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
                                                    {
                                                        // This lambda catches and logs its own failures on
                                                        // the UI thread, unlike the privacy folder row
                                                        // above.
                                                        try
                                                        {
                                                            CleanOptions itemViewModel = new CleanOptions();
                                                            itemViewModel.sGuid = items.sGuid;
                                                            itemViewModel.Icon = "P";
                                                            itemViewModel.ScanPhase = scanPhase;
                                                            // The count is the group's TotalItem total, for
                                                            // example 40 and 60 give 100; DetectedItem stays
                                                            // unset.
                                                            itemViewModel.DetectedItemCount = Convert.ToInt32(Results.Sum(r => r.JunkFoundItem.TotalItem));
                                                            itemViewModel.lstScanResult = new List<ScanResult>(Results);

                                                            lstResult.Add(itemViewModel);
                                                        }
                                                        catch (Exception Ex)
                                                        {
                                                            AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in foreach Loop|", Ex);
                                                        }
                                                    }));
                                                    break;
                                            }
                                        }
                                        break;
                                }
                            }
                            catch (Exception ex)
                            {
                                AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in foreach Loop|", ex);
                            }
                            finally
                            {
                                items = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|in foreach in grouped Loop|", ex);
                    }
                    finally
                    {
                        Results = null;
                    }
                }

                // Same ordering as the system speedup list: the collection is replaced on the UI
                // thread, highest DetectedItemCount first.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { lstResult = new ObservableCollection<CleanOptions>(lstResult.OrderByDescending(i => i.DetectedItemCount)); }));
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ViewResultViewModel|LoadDiskSpeedupResult|", ex);
            }
        }
        #endregion Private Loading Function

        #region WebScreen Function
        /// <summary>
        /// Fills WebGCResultDetail, WebFFResultDetail and WebIEResultDetail. A null argument is
        /// replaced by the main window's scan data, read on the UI dispatcher. A browser counts as
        /// enabled when GetEnabledExtensions returns an entry whose GetBrowserType matches it, and
        /// SetBrowserStatus then builds that browser's result. Each setter raises PropertyChanged.
        /// An exception is logged, and the details set before it remain.
        /// </summary>
        public void SetWebResultScreen(List<ScanResult> scanResult)
        {
            List<BrowserExtension> lstSpyBrowser = null;
            ThreatAnalyzer analyzer = null;

            try
            {
                analyzer = new ThreatAnalyzer();
                // The enabled-extension list is fetched even when the scan data then supplies a
                // result for every browser.
                lstSpyBrowser = analyzer.GetEnabledExtensions();

                // The read of the main window's scan data is sent to the UI dispatcher, so the
                // captured scanResult is filled before the check below.
                if (scanResult == null)
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() => { scanResult = ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ScanDataContext.Data; }));

                if (scanResult != null)
                {
                    // For each browser, the scan's own Web_Addon result wins. Otherwise one is
                    // built from whether GetEnabledExtensions() returned an entry for that browser. The order is
                    // Chrome, Firefox, then IE.
                    WebGCResultDetail = scanResult.Where(i => i.SubCategory == eSubTypes.Web_AddonGC).FirstOrDefault();
                    if (WebGCResultDetail == null)
                    {
                        // The FirstOrDefault() == null ? false : true test is true when at least
                        // one entry for that browser is returned.
                        WebGCResultDetail = SetBrowserStatus(eBrowserType.GoogleChrome, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.GoogleChrome).FirstOrDefault() == null ? false : true);
                    }

                    WebFFResultDetail = scanResult.Where(i => i.SubCategory == eSubTypes.Web_AddonFF).FirstOrDefault();
                    if (WebFFResultDetail == null)
                    {
                        WebFFResultDetail = SetBrowserStatus(eBrowserType.Firefox, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.Firefox).FirstOrDefault() == null ? false : true);
                    }

                    WebIEResultDetail = scanResult.Where(i => i.SubCategory == eSubTypes.Web_AddonIE).FirstOrDefault();
                    if (WebIEResultDetail == null)
                    {
                        WebIEResultDetail = SetBrowserStatus(eBrowserType.InternetExplorer, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.InternetExplorer).FirstOrDefault() == null ? false : true);
                    }
                }
                else
                {
                    // Without scan data, all three details come from the GetEnabledExtensions() list alone.
                    WebGCResultDetail = SetBrowserStatus(eBrowserType.GoogleChrome, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.GoogleChrome).FirstOrDefault() == null ? false : true);
                    WebFFResultDetail = SetBrowserStatus(eBrowserType.Firefox, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.Firefox).FirstOrDefault() == null ? false : true);
                    WebIEResultDetail = SetBrowserStatus(eBrowserType.InternetExplorer, lstSpyBrowser.Where(p => p.GetBrowserType() == eBrowserType.InternetExplorer).FirstOrDefault() == null ? false : true);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ScanResultViewModel|SetWebResultScreen|", ex);
            }
            finally
            {
                lstSpyBrowser = null;
                analyzer = null;
            }
        }

        /// <summary>
        /// Builds a ScanResult that describes one browser's extension state without scanning.
        /// SubCategory follows the browser, with Unknown mapped to eSubTypes.None. WebResults gets
        /// the type, BrowserStatus equal to isEnabled, Status InstalledEnable when enabled and
        /// NotInstalled otherwise, and a null BtnStatus. For example, (Firefox, false) gives
        /// SubCategory Web_AddonFF with Status NotInstalled. On an exception the catch returns
        /// whatever result held, which may be null or partly filled.
        /// </summary>
        internal static ScanResult SetBrowserStatus(eBrowserType type, bool isEnabled)
        {
            ScanResult result = null;
            try
            {
                result = new ScanResult();
                switch (type)
                {
                    case eBrowserType.Unknown:
                        result.SubCategory = eSubTypes.None;
                        break;
                    case eBrowserType.InternetExplorer:
                        result.SubCategory = eSubTypes.Web_AddonIE;
                        break;
                    case eBrowserType.Firefox:
                        result.SubCategory = eSubTypes.Web_AddonFF;
                        break;
                    case eBrowserType.GoogleChrome:
                        result.SubCategory = eSubTypes.Web_AddonGC;
                        break;
                }
                result.WebResults = new cWebItem();
                result.WebResults.ExtensionType = type;
                result.WebResults.BrowserStatus = isEnabled;
                result.WebResults.Status = isEnabled ? eExtensionStatus.InstalledEnable : eExtensionStatus.NotInstalled;
                result.WebResults.BtnStatus = null;
                return result;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("ScanResultViewModel|SetBrowserStatus|", ex);
                return result;
            }
            finally
            {
                result = null;
            }
        }
        #endregion WebScreen Function

        #region Other Function
        /// <summary>
        /// Does the same as the hide command: it cancels a running load, notifies hide subscribers
        /// and empties the rows.
        /// </summary>
        internal void ResetLoadedDetails()
        {
            try
            {
                this.HideResult(null);
            }
            catch (Exception Ex)
            {
                AppContext.Log.Write("ViewResultViewModel|ResetLoadedDetails|", Ex);
            }
        }
        #endregion Other Function

        #region Context Classes
        private sealed partial class GoToKeyContext
        {
            /// <summary>
            /// The IssueItem that GoToKey looks for; this context's MatchesResult is the Where
            /// predicate there.
            /// </summary>
            public IssueItem item;
        }

        private sealed partial class GoToFolderContext
        {
            /// <summary>
            /// The IssueItem that GoToFolder looks for, matched through this context's
            /// MatchesResult.
            /// </summary>
            public IssueItem item;
        }

        private sealed partial class RemoveResultContext
        {
            /// <summary>
            /// The row that AddToExclusion is handling. MatchesResult on this context finds its
            /// scan result, and the same object is then removed from lstResult.
            /// </summary>
            public CleanOptions item;
        }

        private sealed class SecurityCountContext
        {
            /// <summary>
            /// Group size, held in an object so that SecurityLoadContext shares it by reference.
            /// </summary>
            public int count;
        }

        private sealed class GroupedResultsContext
        {
            /// <summary>
            /// The current nMalwareId group's results, copied into a list.
            /// </summary>
            public List<ScanResult> results;
        }

        private sealed class SecurityResultContext
        {
            /// <summary>
            /// The representative that GetGroupResult picked for the group; its SubCategory and
            /// StartupType chose the row method.
            /// </summary>
            public ScanResult result;
        }

        private sealed partial class SecurityLoadContext
        {
            public SecurityResultContext item;
            public SecurityCountContext count;
            public GroupedResultsContext group;
            /// <summary>
            /// Localized name of the representative's SubCategory.
            /// </summary>
            public string label;
            /// <summary>
            /// Points back to the view model that queued the row method.
            /// </summary>
            public ViewResultViewModel2 owner;
        }

        internal sealed partial class InstallExtensionContext
        {
            /// <summary>
            /// Parsed in InstallExtension from the command parameter.
            /// </summary>
            public eBrowserType browserType;
            /// <summary>
            /// The startup window's DataContext at the time the command ran.
            /// </summary>
            public MainWindowViewModel viewModel;
            /// <summary>
            /// Set to InstalledEnable in InstallExtension.
            /// </summary>
            public eExtensionStatus extensionStatus;

            /// <summary>
            /// Called from InstallExtension. It puts the main window into its wait state with the
            /// IDS_WAIT_FOR_ISSUES text, then queues the install chain and returns without waiting
            /// for it.
            /// </summary>
            public void StartInstall(cWebItem webItem)
            {
                // A new task object for each call pairs this context with the chosen cWebItem for
                // Install and RefreshAfterInstall.
                InstallExtensionTask task = new InstallExtensionTask();
                task.owner = this;
                task.webItem = webItem;

                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(() =>
                {
                    ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).SetWaitStatus(true, LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES"));
                }));

                // Three steps: task.Install(), then a 3000 ms Thread.Sleep on a pool thread, then the
                // task.RefreshAfterInstall. ContinueWith with default options runs each step
                // whatever the outcome of the one before, so the last call happens even when the
                // first faults. The UI thread does not wait.
                Task.Factory.StartNew(new Action(task.Install))
                    .ContinueWith((previous) => { Thread.Sleep(3000); })
                    .ContinueWith(new Action<Task>(task.RefreshAfterInstall));
            }

            internal sealed partial class InstallExtensionTask
            {
                /// <summary>
                /// Context from which the install was started.
                /// </summary>
                public InstallExtensionContext owner;
                /// <summary>
                /// The WebResults item passed to StartInstall.
                /// </summary>
                public cWebItem webItem;
            }
        }
        #endregion Context Classes
    }
}
