/*
 * View model for the web protection page. It holds the Internet Explorer, Firefox and Chrome
 * extension scan results and a summary status for binding, and exposes commands to install or
 * enable the extension, refresh, and open the ad-blocker site. LoadWebResults chooses between
 * redrawing from stored data, using the engine's current web results, or starting a refresh. A
 * refresh shows a wait status, rescans the browsers on a background task, waits three seconds,
 * then replaces the web entries in the main view model's scan data, saves them and redraws. UI
 * work goes through DispatcherHelper onto the application dispatcher.
 */
namespace App.Dashboard
{
    public sealed partial class WebProtectionViewModel : ViewModelBase
    {
        /// <summary>
        /// Only RefreshWebResults assigns this, from the startup window's DataContext.
        /// LoadWebResults, RefreshBackgroundOperation and OnRefreshCompleted read it, and any
        /// exception from that is caught and logged in those methods.
        /// </summary>
        private MainWindowViewModel mainViewModel;
        /// <summary>
        /// Public field behind LastScanSettings; assigning it directly skips the change
        /// notification.
        /// </summary>
        public ElraRo.Settings.cLastScanSettings CurrentScanSettings;
        private bool isImgShield;
        private ScanStates.ScanLevel finalLevel;
        private ElraRo.WebBase.eExtensionStatus finalColorLevel;
        private ElraRo.Base.ScanResult webFFResultDetail;
        private ElraRo.Base.ScanResult webIEResultDetail;
        private ElraRo.Base.ScanResult webGCResultDetail;
        private bool isGoogleChromeExtShow;
        private string webProtDescription;

        public ElraRo.Settings.cLastScanSettings LastScanSettings { get => this.CurrentScanSettings; set { this.CurrentScanSettings = value; this.RaisePropertyChanged("LastScanSettings"); } }
        public bool bIsImgShield { get => this.isImgShield; set { this.isImgShield = value; this.RaisePropertyChanged("bIsImgShield"); } }
        public ScanStates.ScanLevel EFinalLevel { get => this.finalLevel; set { this.finalLevel = value; this.RaisePropertyChanged("EFinalLevel"); } }
        public ElraRo.WebBase.eExtensionStatus EFinalColorLevel { get => this.finalColorLevel; set { this.finalColorLevel = value; this.RaisePropertyChanged("EFinalColorLevel"); } }
        public ElraRo.Base.ScanResult WebFFResultDetail { get => this.webFFResultDetail; set { this.webFFResultDetail = value; this.RaisePropertyChanged("WebFFResultDetail"); } }
        public ElraRo.Base.ScanResult WebIEResultDetail { get => this.webIEResultDetail; set { this.webIEResultDetail = value; this.RaisePropertyChanged("WebIEResultDetail"); } }
        public ElraRo.Base.ScanResult WebGCResultDetail { get => this.webGCResultDetail; set { this.webGCResultDetail = value; this.RaisePropertyChanged("WebGCResultDetail"); } }
        public bool IsGoogleChromeExtShow { get => this.isGoogleChromeExtShow; set { this.isGoogleChromeExtShow = value; this.RaisePropertyChanged("IsGoogleChromeExtShow"); } }
        /// <summary>
        /// Raises PropertyChanged with an empty name, which WPF bindings treat as a change to every
        /// property of this object.
        /// </summary>
        public string WebProtDescription { get => this.webProtDescription; set { this.webProtDescription = value; this.RaisePropertyChanged(""); } }

        public WebProtectionViewModel()
        {

            try
            {
                this.bIsImgShield = false;
                // Chrome extension support decides both whether the Chrome panel is shown and
                // which of the two description strings is used.
                this.IsGoogleChromeExtShow = AppContext.IsChromeExtensionSupported();
                this.WebProtDescription = AppContext.IsChromeExtensionSupported() ? LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION") : LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION_NEW");
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|WebProtectionViewModel", exc);
            }

        }

        /// <summary>
        /// Each read of the property builds a new RelayCommand; none of these command instances is
        /// cached.
        /// </summary>
        public System.Windows.Input.ICommand InstallExtensionCommand
        {
            get
            {
                return new RelayCommand(InstallExtension);
            }
        }
        public System.Windows.Input.ICommand EnableExtensionCommand
        {
            get
            {
                return new RelayCommand(EnableExtension);
            }
        }
        public System.Windows.Input.ICommand RefreshCommand
        {
            get
            {
                return new RelayCommand(this.RefreshWebResults);
            }
        }
        public System.Windows.Input.ICommand OpenAdBlockerWebsiteCommand
        {
            get
            {
                return new RelayCommand(this.OpenAdBlockerWebsite);
            }
        }
        private void OpenAdBlockerWebsite(object parameter)
        {
            try
            {
                // Passes the URL from AppContext to Process.Start; failures, for example when no
                // program handles it, are logged and not rethrown.
                System.Diagnostics.Process.Start(AppContext.GetAdBlockerUrl());
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|OpenAdBlockerWebsite|", exc);
            }
        }
        internal void LoadWebResults()
        {
            try
            {
                // When the stored summary counts any web-security items, the screen is redrawn
                // with no engine results passed and nothing else runs.
                if (AppContext.LastScanStore.GetScanSummary().WebSecCount > 0)
                {
                    this.SetWebResultScreen(null);
                    return;
                }

                // Otherwise the screen is first drawn without results, then drawn again from the
                // engine's web results if no scan is loading.
                this.SetWebResultScreen(null);
                if (!this.IsScanOnLoading())
                {
                    this.SetWebResultScreen(this.mainViewModel.ScanDataContext.ScanEngine.WebScanResults);
                    return;
                }

                // Counts the stored scan-type entries that are in the WebProtection section and
                // selected. For example, one selected WebProtection entry gives 1, which starts a
                // background refresh.
                if (System.Linq.Enumerable.Count(AppContext.LastScanStore.GetScanTypeResults(), IsWebProtectionSelected) > 0)
                {
                    this.RefreshWebResults(null);
                }
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|LoadWebResult|", exc);
            }

        }
        private bool IsScanOnLoading()
        {
            // The context carries isLoading out of the dispatcher callback. It starts true, so an
            // exception from the dispatch leaves the answer as loading.
            ScanLoadingContext context = new ScanLoadingContext();
            context.owner = this;
            context.isLoading = true;
            try
            {
                DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(context.CheckScanLoading));
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|IsScanOnLoading|", exc);
            }

            return context.isLoading;
        }
        private void RefreshWebResults(object parameter)
        {
            try
            {
                // The main view model is re-read before the background stages use it.
                this.mainViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(ShowWaitStatus));
                System.Threading.Tasks.TaskFactory taskFactory = System.Threading.Tasks.Task.Factory;
                // Three chained stages run: the browser scan on a task, a fixed three-second wait,
                // then OnRefreshCompleted. ContinueWith without options runs each stage even if
                // the previous one faulted. This method returns without waiting, so errors inside
                // the stages are handled there and not by this catch.
                System.Threading.Tasks.Task refreshTask = taskFactory.StartNew(new System.Action(this.RefreshBackgroundOperation));
                System.Threading.Tasks.Task waitTask = refreshTask.ContinueWith(new System.Action<System.Threading.Tasks.Task>(WaitAfterRefresh));
                waitTask.ContinueWith(new System.Action<System.Threading.Tasks.Task>(this.OnRefreshCompleted));
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|RefreshWebResults|", exc);
            }

        }
        private void InstallExtension(object parameter)
        {
            try
            {
                System.Action<ElraRo.WebBase.cWebItem> install;
                // The context carries the browser type, the main view model and the
                // InstalledEnable target status into InstallForItem.
                BrowserActionContext context = new BrowserActionContext();
                if (parameter == null)
                {
                    return;
                }

                // The parameter's text must be an eBrowserType member name or a number. Anything
                // else makes Enum.Parse throw, and the error is logged.
                context.BrowserType = (ElraRo.WebBase.eBrowserType)System.Enum.Parse(typeof(ElraRo.WebBase.eBrowserType), parameter.ToString());
                context.viewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;
                context.targetStatus = ElraRo.WebBase.eExtensionStatus.InstalledEnable;
                install = new System.Action<ElraRo.WebBase.cWebItem>(context.InstallForItem);
                // InstallForItem runs only when the chosen browser's result and its WebResults
                // both exist; Unknown and other types return without acting.
                switch (context.BrowserType)
                {
                    case ElraRo.WebBase.eBrowserType.InternetExplorer:
                        if (this.WebIEResultDetail != null && this.WebIEResultDetail.WebResults != null)
                        {
                            install(this.WebIEResultDetail.WebResults);
                        }
                        break;
                    case ElraRo.WebBase.eBrowserType.Firefox:
                        if (this.WebFFResultDetail != null && this.WebFFResultDetail.WebResults != null)
                        {
                            install(this.WebFFResultDetail.WebResults);
                        }
                        break;
                    case ElraRo.WebBase.eBrowserType.GoogleChrome:
                        if (this.WebGCResultDetail != null && this.WebGCResultDetail.WebResults != null)
                        {
                            install(this.WebGCResultDetail.WebResults);
                        }
                        break;
                    default:
                        return;
                }
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|InstallExtension|", exc);
            }

        }
        private void EnableExtension(object parameter)
        {
            try
            {
                if (parameter == null)
                {
                    return;
                }

                // This starts the browser itself so the extension can be enabled there; Firefox is
                // opened directly on its about:addons page.
                switch ((ElraRo.WebBase.eBrowserType)System.Enum.Parse(typeof(ElraRo.WebBase.eBrowserType), parameter.ToString()))
                {
                    case ElraRo.WebBase.eBrowserType.InternetExplorer:
                        AppContext.Utilities.StartProcess("iexplore.exe", "", false, true, true);
                        break;
                    case ElraRo.WebBase.eBrowserType.Firefox:
                        AppContext.Utilities.StartProcess("firefox.exe", "about:addons", false, true, true);
                        break;
                    case ElraRo.WebBase.eBrowserType.GoogleChrome:
                        AppContext.Utilities.StartProcess("chrome.exe", "", false, true, true);
                        break;
                    default:
                        return;
                }
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|EnableExtension|", exc);
            }

        }
        /// <summary>
        /// Reduces the web results to a single status. A null list, or one with no recognized
        /// status, gives BrowserNotScanned. Any entry that is not enabled gives NotInstalled;
        /// otherwise any enabled entry gives InstalledEnable. For example, Chrome at
        /// InstalledEnable plus Firefox at InstalledDisable gives NotInstalled.
        /// </summary>
        private ElraRo.WebBase.eExtensionStatus GetFinalStatus(System.Collections.Generic.List<ElraRo.Base.ScanResult> results)
        {
            ElraRo.WebBase.eExtensionStatus result;
            try
            {
                result = ElraRo.WebBase.eExtensionStatus.BrowserNotScanned;
                if (results == null)
                {
                    return result;
                }

                bool anyNotEnabled = false;
                bool anyEnabled = false;
                System.Collections.Generic.IEnumerable<ElraRo.Base.ScanResult> enumerable;
                // Entries without WebResults are filtered out, so current.WebResults below is not
                // null.
                enumerable = System.Linq.Enumerable.Where(results, IsWebResult);
                using (System.Collections.Generic.IEnumerator<ElraRo.Base.ScanResult> enumerator = enumerable.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ElraRo.Base.ScanResult current = enumerator.Current;
                        // A failure on one entry is logged, and the loop goes on with the next
                        // entry.
                        try
                        {
                            switch (current.WebResults.Status)
                            {
                                case ElraRo.WebBase.eExtensionStatus.None:
                                case ElraRo.WebBase.eExtensionStatus.NotInstalled:
                                case ElraRo.WebBase.eExtensionStatus.InstalledDisable:
                                case ElraRo.WebBase.eExtensionStatus.InstalledNotConfigured:
                                    anyNotEnabled = true;
                                    break;
                                case ElraRo.WebBase.eExtensionStatus.InstalledEnable:
                                case ElraRo.WebBase.eExtensionStatus.InstalledEnableGPO:
                                    anyEnabled = true;
                                    break;
                            }
                        }
                        catch (System.Exception exc)
                        {
                            AppContext.Log.WriteError("WebProtectionViewModel|GetFinalStatus|in foreach loop|", exc);
                        }
                    }
                }

                // One browser that is not enabled outweighs any number of enabled ones.
                if (anyNotEnabled)
                {
                    result = ElraRo.WebBase.eExtensionStatus.NotInstalled;
                    return result;
                }

                if (anyEnabled)
                {
                    result = ElraRo.WebBase.eExtensionStatus.InstalledEnable;
                }
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|GetFinalStatus|", exc);
                result = ElraRo.WebBase.eExtensionStatus.BrowserNotScanned;
            }

            return result;
        }
        public void SetWebResultScreen(System.Collections.Generic.List<ElraRo.Base.ScanResult> results)
        {
            WebResultsProvider provider;
            // The context captures the results and this view model, so ApplyResults can run on the
            // dispatcher thread.
            ResultScreenContext context = new ResultScreenContext();
            context.results = results;
            context.owner = this;
            provider = null;
            context.items = null;
            try
            {
                provider = new WebResultsProvider();
                // A new WebResultsProvider supplies the list items on every call.
                context.items = provider.GetItems();
                DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(context.ApplyResults));
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|SetWebResultScreen|", exc);
            }
            finally
            {
                // Clears context.items whether or not the dispatch succeeded, so ApplyResults can
                // use the list only up to this point.
                provider = null;
                context.items = null;
            }

        }
        /// <summary>
        /// Builds a result for one browser. The sub-category follows the browser type,
        /// BrowserStatus records the flag, BtnStatus is null, and the extension status is
        /// NotInstalled for either value of status.
        /// </summary>
        private ElraRo.Base.ScanResult SetBrowserStatus(ElraRo.WebBase.eBrowserType type, bool status)
        {
            ElraRo.Base.ScanResult scanResult = null;
            try
            {
                scanResult = new ElraRo.Base.ScanResult();
                switch (type)
                {
                    // A browser type with no case keeps the new result's default SubCategory.
                    case ElraRo.WebBase.eBrowserType.Unknown:
                        scanResult.SubCategory = ElraRo.Base.eSubTypes.None;
                        break;
                    case ElraRo.WebBase.eBrowserType.InternetExplorer:
                        scanResult.SubCategory = ElraRo.Base.eSubTypes.Web_AddonIE;
                        break;
                    case ElraRo.WebBase.eBrowserType.Firefox:
                        scanResult.SubCategory = ElraRo.Base.eSubTypes.Web_AddonFF;
                        break;
                    case ElraRo.WebBase.eBrowserType.GoogleChrome:
                        scanResult.SubCategory = ElraRo.Base.eSubTypes.Web_AddonGC;
                        break;
                }

                scanResult.WebResults = new ElraRo.WebBase.cWebItem();
                scanResult.WebResults.ExtensionType = type;
                scanResult.WebResults.BrowserStatus = status;
                scanResult.WebResults.Status = (status ? ElraRo.WebBase.eExtensionStatus.NotInstalled : ElraRo.WebBase.eExtensionStatus.NotInstalled);
                scanResult.WebResults.BtnStatus = null;
                return scanResult;
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|SetBrowserStatus|", exc);
            }

            return scanResult;
        }
        /// <summary>
        /// An entry counts only when it is in the WebProtection super-section and also marked as
        /// selected.
        /// </summary>
        private static bool IsWebProtectionSelected(ElraRo.Base.Scan_Type_Results item)
        {
            return item.SuperCatagory == ElraRo.Base.eSuperSections.WebProtection && item.SelectedState;
        }
        private static void ShowWaitStatus()
        {
            ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).SetWaitStatus(true, LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES"));
            return;
        }
        /// <summary>
        /// Runs as the last continuation, after the three-second wait. If the engine has web
        /// results, it swaps them into the shared scan data, saves and redraws; if the engine's
        /// list is null, the old data stays.
        /// </summary>
        private void OnRefreshCompleted(System.Threading.Tasks.Task task)
        {
            try
            {
                if (this.mainViewModel.ScanDataContext.ScanEngine.WebScanResults != null)
                {
                    // Every entry with WebResults is removed before the new ones are appended, so
                    // repeated refreshes do not pile up duplicate web entries.
                    this.mainViewModel.ScanDataContext.Data.RemoveAll(HasWebResults);
                    this.mainViewModel.ScanDataContext.Data.AddRange(this.mainViewModel.ScanDataContext.ScanEngine.WebScanResults);
                    this.mainViewModel.SaveLastScanResults(true, false, true);
                    this.SetWebResultScreen(null);
                }
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("WebProtectionViewModel|ContinueWith|RefreshWebResults|", exc);
            }
            finally
            {
                // The wait status is hidden in finally, so it clears even when saving or redrawing
                // throws.
                DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, new System.Action(HideWaitStatus));
            }

        }
        private static void WaitAfterRefresh(System.Threading.Tasks.Task task)
        {
            // Blocks the continuation's thread for 3000 ms before OnRefreshCompleted runs.
            System.Threading.Thread.Sleep(3000);
        }
        private void RefreshBackgroundOperation()
        {
            try
            {
                // ScanWebBrowsers takes the worker by ref; a null reference is passed here.
                System.ComponentModel.BackgroundWorker backgroundWorker;
                backgroundWorker = null;
                // Each browser's scan flag is set from whether its sub-category is selected in the
                // main view model, before ScanWebBrowsers runs.
                this.mainViewModel.ScanDataContext.ScanEngine.SetScanInternetExplorer(this.mainViewModel.GetSubCategorySelectedState(ElraRo.Base.eSubTypes.Web_AddonIE));
                this.mainViewModel.ScanDataContext.ScanEngine.SetScanFirefox(this.mainViewModel.GetSubCategorySelectedState(ElraRo.Base.eSubTypes.Web_AddonFF));
                this.mainViewModel.ScanDataContext.ScanEngine.SetScanChrome(this.mainViewModel.GetSubCategorySelectedState(ElraRo.Base.eSubTypes.Web_AddonGC));
                this.mainViewModel.ScanDataContext.ScanEngine.ScanWebBrowsers(ref backgroundWorker, true, true);
            }
            catch (System.Exception exc)
            {
                AppContext.Log.WriteError("GeneralSettingsViewModel|Task.Factory.StartNew|RefreshWebResults", exc);
            }

        }
        /// <summary>
        /// Predicate for RemoveAll in OnRefreshCompleted: any entry with WebResults counts as a web
        /// entry, whatever its browser.
        /// </summary>
        private static bool HasWebResults(ElraRo.Base.ScanResult result)
        {
            return result.WebResults != null;
        }
        private static void HideWaitStatus()
        {
            ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).SetWaitStatus(false, LocalizedStrings.GetLocalizedString("IDS_WAIT_FOR_ISSUES"));
            return;
        }
        private static bool IsWebResult(ElraRo.Base.ScanResult ext)
        {
            return ext.WebResults != null;
        }
        private sealed partial class BrowserActionContext
        {
            /// <summary>
            /// Parsed from the command parameter in InstallExtension and used to pick which
            /// browser's result to install for.
            /// </summary>
            public ElraRo.WebBase.eBrowserType BrowserType;
            public MainWindowViewModel viewModel;
            public ElraRo.WebBase.eExtensionStatus targetStatus;

            /// <summary>
            /// Pairs one web item with its parent context, giving access to the parent's browser
            /// type, view model and target status.
            /// </summary>
            internal sealed class InstallWorkerContext
            {
                public BrowserActionContext parent;
                public ElraRo.WebBase.cWebItem webItem;
            }
        }
        private sealed partial class ResultScreenContext
        {
            /// <summary>
            /// Set just before the dispatch in SetWebResultScreen and cleared in its finally block.
            /// </summary>
            public System.Collections.Generic.List<WebListItem> items;
            public WebProtectionViewModel owner;
            public System.Collections.Generic.List<ElraRo.Base.ScanResult> results;
        }
        private sealed partial class ScanLoadingContext
        {
            /// <summary>
            /// Starts true in IsScanOnLoading, and that method returns whatever this holds after
            /// the dispatcher call.
            /// </summary>
            public bool isLoading;
            public WebProtectionViewModel owner;
        }
    }
}
