/*
 * The main window's view model: it creates each page view and page model once, ties them together,
 * and routes page state changes, engine events, worker results and tray actions to the screen
 * logic in the other partial files. Field initializers build the scan engine and the pages before
 * the constructor body runs. The constructor can therefore bind each view's DataContext, register
 * OnPageStateChanged on the page models, wire the three workers and the progress timer, and hook
 * the engine in SubscribeEngine. Once the startup window has loaded, the first page is shown, the
 * plan is fetched on a pool thread, and ApplyStartupState then runs back on the UI thread. Fields
 * such as oOfferType, currentControl and the pages are shared with the other partial files.
 */
namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using ElraRo.Base;
    using ElraRo.Settings;
    using FENRIREL.PlanService;
    using AppContext = global::AppContext;
    using UserControl = System.Windows.Controls.UserControl;
    using WindowPage = ElraRo.Base.cEnumsAll.WindowPage;

    /// <summary>
    /// The main window's state: its pages (views and models, made once), the scan engine, the
    /// workers, the tray icon and the commands the window binds; and the members the other partial
    /// files call.
    /// </summary>
    public sealed partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// SubscribeEngine attaches handlers to this instance and to its SecurityScan, JunkScan and
        /// WebScan. An instance assigned here later would raise its events to no handler.
        /// </summary>
        public RegistryCleaner ScanDataContext = new RegistryCleaner();
        /// <summary>
        /// The scan page's DataContext. The progress timer's Tick reloads it.
        /// </summary>
        public ScanSummary ScanSummary = new ScanSummary();
        /// <summary>
        /// The clean page's DataContext. SetCleanStage and UpdateCleanButtons write its Stage and
        /// CanStop.
        /// </summary>
        public ScanProgressTracker ScanProgressTracker = new ScanProgressTracker();
        private Scanner scanner;
        public ScanResultViewModel SectionNavigator = new ScanResultViewModel();
        public SettingsModel oMainWindowModel = new SettingsModel();
        public cLastScanSettings LastScanSettings;

        /// <summary>
        /// The plan shown by the purchase pages, fetched from the plan service at the start.
        /// </summary>
        public PlanInfo CurrentPlan { get; set; }

        /// <summary>
        /// The running clean's figures, which the clean page shows.
        /// </summary>
        public Scanner Scanner
        {
            get { return this.scanner; }
            set { this.scanner = value; this.OnPropertyChanged("Scanner"); }
        }

        /// <summary>
        /// Every page is created here, once, with the view model. The constructor only binds each
        /// view to its model, and screen changes reuse these same instances.
        /// </summary>
        private OverviewPanel overviewPanel = new OverviewPanel();
        private OverviewViewModel overviewScreen = new OverviewViewModel();
        private ScanView scanController = new ScanView();
        private CleanPanel cleanPanel = new CleanPanel();
        private ActivationPanel activateNowView = new ActivationPanel();
        private AboutUsView aboutUsView = new AboutUsView();
        private AboutUsViewModel aboutUsModel = new AboutUsViewModel();
        private FinishView finishView = new FinishView();
        private FinishViewModel finishModel = new FinishViewModel();
        private ToolBoxView toolBoxView = new ToolBoxView();
        private ToolBoxViewModel toolBoxModel = new ToolBoxViewModel();
        private StartupManagerView startupManagerView = new StartupManagerView();
        private StartupManagerViewModel startupManagerModel = new StartupManagerViewModel();
        private ScanResultView scanResultView = new ScanResultView();
        private PurchaseNagView purchaseNagView = new PurchaseNagView();
        /// <summary>
        /// purchaseNagModel and inAppPurchaseModel are two separate instances of the same type,
        /// bound to two different views.
        /// </summary>
        private InAppPurchaseViewModel purchaseNagModel = new InAppPurchaseViewModel();
        private WebProtectionView webProtectionView = new WebProtectionView();
        private WebProtectionViewModel webProtectionModel = new WebProtectionViewModel();
        private InstantActivationNagView instantActivationNagView = new InstantActivationNagView();
        private InAppPurchaseViewModel inAppPurchaseModel = new InAppPurchaseViewModel();
        private TrialFinishView trialFinishView = new TrialFinishView();
        private TrialFinishViewModel trialFinishModel = new TrialFinishViewModel();

        /// <summary>
        /// Each worker is wired to its DoWork and completion handlers once, in the constructor.
        /// </summary>
        private readonly BackgroundWorker cleanWorker = new BackgroundWorker();
        private readonly BackgroundWorker recommendWorker = new BackgroundWorker();
        private readonly BackgroundWorker updateWorker = new BackgroundWorker();
        /// <summary>
        /// A WinForms timer whose interval comes from the "progresstime" setting. It is only
        /// started by StartProgressTimer and stopped by StopRunningTasks or EndScanProgress.
        /// </summary>
        private System.Windows.Forms.Timer progressTimer = new System.Windows.Forms.Timer();
        private readonly NotifyIcon trayIcon = new NotifyIcon();

        private UserControl currentControl;
        private WindowPage currentScreen;
        private WindowPage oLeftMenuMainScreen;
        private cEnumsAll.MainMenuTab menuTabState;
        private cEnumsAll.PopupContent oOfferType;
        private WindowState mainWindowState = WindowState.Normal;

        /// <summary>
        /// Both this private property and the public WindowState read and write mainWindowState.
        /// Only this one raises a "WindowState" change.
        /// </summary>
        private WindowState windowState
        {
            get { return this.mainWindowState; }
            set { this.mainWindowState = value; this.OnPropertyChanged("WindowState"); }
        }

        public WindowState WindowState
        {
            get { return this.mainWindowState; }
            set { this.mainWindowState = value; }
        }
        private LanguageItem currentLanguage;
        private Action deferredAction;
        private bool refreshPending;
        private bool updateRequested;
        private bool systemScanStarted;
        private int progressTicks;
        private int junkItemCount;
        private List<object> showUserControl;
        private int mainMenuTabIndex;
        private bool isSettingsVisible;
        private bool isBusy;
        private string busyText;
        private Effect settingsBlurEffect;

        public MainWindowViewModel()
        {
            // The views already exist at this point, because field initializers run before the
            // constructor body.
            this.overviewPanel.DataContext = this.overviewScreen;
            this.scanController.DataContext = this.ScanSummary;
            this.cleanPanel.DataContext = this.ScanProgressTracker;
            this.aboutUsView.DataContext = this.aboutUsModel;
            this.finishView.DataContext = this.finishModel;
            this.toolBoxView.DataContext = this.toolBoxModel;
            this.startupManagerView.DataContext = this.startupManagerModel;
            this.scanResultView.DataContext = this.SectionNavigator;
            this.purchaseNagView.DataContext = this.purchaseNagModel;
            this.webProtectionView.DataContext = this.webProtectionModel;
            // The instant activation nag shares inAppPurchaseModel, and the purchase nag has its
            // own purchaseNagModel.
            this.instantActivationNagView.DataContext = this.inAppPurchaseModel;
            this.trialFinishView.DataContext = this.trialFinishModel;
            // The activation panel must already have a NotifyBase as its DataContext. A null one
            // becomes a null entry, and AddStateChanged then throws a NullReferenceException.
            foreach (NotifyBase page in new NotifyBase[] { this, this.overviewScreen, this.SectionNavigator, this.purchaseNagModel, this.inAppPurchaseModel, (NotifyBase)this.activateNowView.DataContext })
            {
                page.AddStateChanged(this.OnPageStateChanged);
            }
            this.cleanWorker.DoWork += this.RunCleanWork;
            this.cleanWorker.RunWorkerCompleted += this.OnCleanWorkCompleted;
            this.recommendWorker.DoWork += this.RunRecommendWork;
            this.recommendWorker.RunWorkerCompleted += this.OnRecommendWorkCompleted;
            this.updateWorker.DoWork += this.RunUpdateWork;
            // The update worker's completion goes to HandleWorkerCompleted, not to a handler of
            // its own.
            this.updateWorker.RunWorkerCompleted += this.HandleWorkerCompleted;
            this.progressTimer.Tick += (s, e) => this.ScanSummary.LoadSettings(null);
            // The interval is set after the Tick handler is attached. The timer does not run until
            // StartProgressTimer is called.
            this.SetTimerInterval(ref this.progressTimer, "progresstime");
            this.SubscribeEngine();
            // The tray icon is shown from construction on, and its click brings the main window
            // back to the front.
            this.trayIcon.Icon = ProgramIcon.Extract();
            this.trayIcon.Text = AppContext.GetProductName();
            this.trayIcon.Click += (s, e) => this.HideApplication(false);
            this.trayIcon.Visible = true;
            // Without a startup window, no Loaded handler is attached, so neither the first page
            // nor ApplyStartupState runs from here.
            Window window = MainApplication.StartupWindow;
            if (window != null)
            {
                // The first page: the last scan's page, then the licence routing over it, once the
                // plan prices that its purchase pages show are fetched off the UI thread.
                window.Loaded += (s, e) =>
                {
                    this.LoadInitialScreen();
                    // FromCurrentSynchronizationContext is called inside the Loaded handler, on
                    // the UI thread, so the continuation runs there. It runs even if the fetch
                    // faulted; CurrentPlan then keeps its earlier value.
                    System.Threading.Tasks.Task.Run(() => this.CurrentPlan = NotificationService.FetchPlanInfo())
                        .ContinueWith(t => this.ApplyStartupState(null), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                };
            }
        }

        /// <summary>
        /// The page models' state changes (OnStateChanged, Navigate, OnSetCurrentView): a page, a page
        /// with its argument, a result category or the activation state moves the window.
        /// </summary>
        internal void OnPageStateChanged(object sender, EventArgs e)
        {
            // The sender carries the state itself, not the object that raised the event. The tests
            // run in order and only the first kind that matches acts.
            List<object> pageAndArgument = sender as List<object>;
            if (sender is WindowPage)
            {
                this.ChangeScreen((WindowPage)sender, ViewStates.ScanCategory.Overview, false, null, false);
            }
            else if (pageAndArgument != null)
            {
                // The list form expects the page at index 0 and its argument at index 1. A shorter
                // list throws.
                this.ChangeScreen((WindowPage)pageAndArgument[0], ViewStates.ScanCategory.Overview, false, pageAndArgument[1], false);
            }
            else if (sender is ViewStates.ScanCategory)
            {
                // A result category opens the ScanResult page on that category, through
                // SectionClicked.
                this.SectionClicked((ViewStates.ScanCategory)sender, null);
            }
            else if (sender is ViewStates.ViewCommand)
            {
                // A view command only resets the bottom status to PopupContent.None.
                this.SetBottomStatus(cEnumsAll.PopupContent.None);
            }
            else if (sender is ViewStates.ScanCommand)
            {
                // The Scan page's stop (StopScan) is the one sender of a scan command.
                AppLogger.StopRequested = true;
            }
        }

        /// <summary>
        /// One handler of each scan pair takes the engine's events. Each part of the clean reaches the
        /// handlers whose bodies fit it: malware its own, registry the registry ones (the root\key path),
        /// junk/privacy and web HandleCleanStart and HandleCleanProgress, the web fixes' end HandleCleanCompleted.
        /// </summary>
        private void SubscribeEngine()
        {
            SecurityScanner security = this.ScanDataContext.SecurityScan;
            security.AddScanStarted(this.OnScanInitiated);
            security.AddScanTypeStarted(this.OnSectionScanChanged);
            security.AddItemScanning(this.OnScanProgress);
            security.AddScanTypeCompleted(this.HandleSectionScanChanged);
            security.AddResultFound(this.OnItemFound);
            security.AddScanCompleted(this.HandleMalwareScanCompleted);
            // Malware clean progress shares HandleCleanProgress with the junk/privacy and web
            // progress events.
            security.AddItemCleaned(this.HandleCleanProgress);
            security.AddCleanStarted(this.HandleCleanInitiated);
            security.AddCleanCompleted(this.HandleCleanCompleted);
            this.ScanDataContext.OnFix_RegList_Start += this.HandleRegCleanStart;
            // Registry clean progress uses HandleCleanProgress2, apart from the shared progress
            // handler.
            this.ScanDataContext.OnFix_RegList_Result += this.HandleCleanProgress2;
            this.ScanDataContext.OnFix_RegList_Finish += this.HandleRegCleanComplete;
            this.ScanDataContext.ScanCount += this.HandleScanCountKnown;
            this.ScanDataContext.ScanProgress += this.HandleScanProgress;
            this.ScanDataContext.ScanComplete += this.HandleScanComplete;
            this.ScanDataContext.RegScanInitiated += this.StartRegistryScan;
            this.ScanDataContext.CurrentPath += this.HandleRegistryPathScanned;
            this.ScanDataContext.MatchItem += this.HandleRegistryMatchFound;
            this.ScanDataContext.LabelChange += this.HandleRegistryLabelChanged;
            this.ScanDataContext.RegScanComplete += this.HandleRegistryScanCompleted;
            this.ScanDataContext.SubTypeChanged += this.HandleSubTypeChanged;
            this.ScanDataContext.JunkScan.JunkPrivScanInitiated += this.StartJunkScan;
            this.ScanDataContext.JunkScan.JunkPrivScanProgress += this.HandleJunkScanProgress;
            this.ScanDataContext.JunkScan.JunkPrivItemFound += this.HandleJunkItemFound;
            this.ScanDataContext.JunkScan.JunkPrivScanCompleted += this.HandleJunkScanCompleted;
            // Junk/privacy clean events reuse the shared clean handlers rather than junk-specific
            // ones.
            this.ScanDataContext.JunkScan.JunkPrivCleanInitiated += this.HandleCleanStart;
            this.ScanDataContext.JunkScan.JunkPrivItemCleaned += this.HandleCleanProgress;
            this.ScanDataContext.WebScan.AddSectionCountChanged(this.HandleWebScanInitiated);
            this.ScanDataContext.WebScan.AddResultAdded(this.HandleWebItemFound);
            this.ScanDataContext.WebScan.AddScanCompleted(this.HandleWebScanCompleted);
            // The web scanner's issue count, result index and status events feed the clean start,
            // progress and completed handlers.
            this.ScanDataContext.WebScan.AddIssueCounted(this.HandleCleanStart);
            this.ScanDataContext.WebScan.AddResultIndexed(this.HandleCleanProgress);
            this.ScanDataContext.WebScan.AddStatusChanged(this.HandleCleanCompleted);
        }

        /// <summary>
        /// Each read of a command property returns a new RelayCommand instance.
        /// </summary>
        public ICommand ShowScreenCommand { get { return new RelayCommand(this.ShowScreen); } }
        public ICommand MinimizeCommand { get { return new RelayCommand(this.Minimize); } }
        public ICommand MaximizeCommand { get { return new RelayCommand(this.ToggleMaximize); } }
        public ICommand CloseCommand { get { return new RelayCommand(this.Close); } }
        /// <summary>
        /// The command parameter is dropped; the general settings are always shown.
        /// </summary>
        public ICommand SettingsCommand { get { return new RelayCommand(parameter => this.ShowGeneralSettings()); } }
        public ICommand SaveSettingsCommand { get { return new RelayCommand(this.SaveSettings); } }
        public ICommand RecommendedCommand { get { return new RelayCommand(this.RecommendedClick); } }
        public ICommand StopScanCommand { get { return new RelayCommand(this.StopScan); } }
        public ICommand RemoveCommand { get { return new RelayCommand(this.RemoveItems); } }

        /// <summary>
        /// Only assigning a new list raises the change. Adding to the current list would not update
        /// the binding.
        /// </summary>
        public List<object> ShowUserControl
        {
            get { return this.showUserControl; }
            set { this.showUserControl = value; this.OnPropertyChanged("ShowUserControl"); }
        }

        public int MainMenuTabIndex
        {
            get { return this.mainMenuTabIndex; }
            set { this.mainMenuTabIndex = value; this.OnPropertyChanged("MainMenuTabIndex"); }
        }

        public bool IsSettingsVisible
        {
            get { return this.isSettingsVisible; }
            set { this.isSettingsVisible = value; this.OnPropertyChanged("IsSettingsVisible"); }
        }

        public Effect SettingsBlurEffect
        {
            get { return this.settingsBlurEffect; }
            set { this.settingsBlurEffect = value; this.OnPropertyChanged("SettingsBlurEffect"); }
        }

        /// <summary>
        /// IsBusy and BusyText are read-only. Only SetWaitStatus changes them.
        /// </summary>
        public bool IsBusy { get { return this.isBusy; } }

        public string BusyText { get { return this.busyText; } }

        /// <summary>
        /// The wait state (busy flag and text) the window shows over the pages.
        /// </summary>
        public void SetWaitStatus(bool busy, string text)
        {
            this.isBusy = busy;
            this.busyText = text;
            // Both fields are set before either notification, so a binding never reads a new flag
            // with the old text.
            this.OnPropertyChanged("IsBusy");
            this.OnPropertyChanged("BusyText");
        }

        private void SetBusy(bool busy)
        {
            this.SetWaitStatus(busy, string.Empty);
        }

        /// <summary>
        /// After a scan or a clean: the overview's status follows the stored last scan.
        /// </summary>
        private void UpdateSectionStates(bool isScan, bool refresh)
        {
            // The stored last scan is reloaded before the overview's status screen is updated from
            // it.
            this.LastScanSettings = AppLogger.Settings.GetLastScanSettings();
            this.overviewScreen.SetStatusScreen(isScan);
        }

        private void UpdateOverview()
        {
            this.overviewScreen.LoadSettings(null);
        }

        private void UpdateStatus()
        {
            this.SetBottomStatus(this.oOfferType);
        }

        private void SetCleanStage(CleanStage stage)
        {
            this.ScanProgressTracker.Stage = stage;
        }

        private void UpdateCleanButtons(bool enabled)
        {
            this.ScanProgressTracker.CanStop = enabled;
        }

        private void ShowCleanProgress()
        {
            // A new one-element list replaces the shown controls, so the setter raises the change.
            this.ShowUserControl = new List<object> { this.cleanPanel };
        }

        /// <summary>
        /// The tray shows the found count after a scan.
        /// </summary>
        public void SetTrayFoundCount(int errorCount, int webCount)
        {
            // For example, a product name "X" and an errorCount of 12 give the tray text "X - 12".
            this.SetNotifyTitle(string.Format("{0} - {1}", AppContext.GetProductName(), errorCount));
        }

        private void SetNotifyTitle(string text)
        {
            // NotifyIcon.Text takes at most 63 characters, and a longer value throws. A
            // 70-character text keeps only its first 63.
            this.trayIcon.Text = text.Length > 63 ? text.Substring(0, 63) : text;
        }

        /// <summary>
        /// A balloon from the tray icon.
        /// </summary>
        public void ShowTrayBalloon(int seconds, string title, string text, ToolTipIcon icon, string tip)
        {
            this.SetNotifyTitle(tip);
            // The tip becomes the tray text, and the seconds are turned into milliseconds: 5 gives
            // 5000.
            this.trayIcon.ShowBalloonTip(seconds * 1000, title, text, icon);
        }

        private void HideToTray(bool hide)
        {
            this.HideApplication(hide);
        }

        private void MinimizeMainWindow()
        {
            // Minimizing leaves the window shown. HideApplication(false) restores
            // initialWindowState from a minimized state.
            MainApplication.StartupWindow.WindowState = WindowState.Minimized;
        }

        private void CloseMainWindow()
        {
            // The tray icon is hidden before ShutDownApplication(0) is called.
            this.trayIcon.Visible = false;
            this.ShutDownApplication(0);
        }

        private void CloseMainWindowRegistered()
        {
            this.CloseMainWindow();
        }

        private void CloseMainWindowUnregistered()
        {
            this.CloseMainWindow();
        }

        private void CloseMainWindowWithSlider()
        {
            // The open slider is closed before the window is.
            this.CloseOpenSlider(false);
            this.CloseMainWindow();
        }

        private void ApplyActivationScreen()
        {
            // The slider is closed only when the registered status is being offered and the
            // activation panel is the current control.
            if (this.oOfferType == cEnumsAll.PopupContent.ShowRegisteredStatus && this.currentControl == this.activateNowView)
            {
                this.CloseOpenSlider(true);
            }
            // Whatever the case, the oOfferType change is raised so that bindings read it again.
            this.OnPropertyChanged("oOfferType");
        }

        private void BuyNowClicked(object parameter)
        {
            // A purchase opened with no key, no discount, an unknown source and no options.
            NotificationService.OpenPurchase(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
        }

        private void ShowCleaningNag()
        {
            this.ShowPlanPriceScreen();
        }

        private void HideSettingsOverlay()
        {
            this.IsSettingsVisible = false;
        }

        private void RefreshPendingState(object parameter)
        {
            // The flag is cleared before the last results are loaded again.
            this.refreshPending = false;
            this.LoadLastScanResults();
        }

        private void ResetScanResults()
        {
            this.ResetVars();
        }

        private void ResetScreens(bool scan)
        {
            this.CloseOpenSlider(false);
            this.ScanSummary.ResetSummary();
        }

        public void ResetData()
        {
            this.ChangeScreen(WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
        }

        public void ShowScanResults()
        {
            this.ChangeScreen(WindowPage.ScanResult, ViewStates.ScanCategory.Overview, false, null, false);
        }

        private void SectionClicked(ViewStates.ScanCategory category, object parameter)
        {
            this.ChangeScreen(WindowPage.ScanResult, category, false, parameter, false);
        }

        private void OnCleanupCommand(ViewStates.CleanupCommand command, object parameter)
        {
            switch (command)
            {
                // RemoveAll opens the Cleaning page with the parameter, and Activate opens the
                // ActivateNow page.
                case ViewStates.CleanupCommand.RemoveAll:
                    this.ChangeScreen(WindowPage.Cleaning, ViewStates.ScanCategory.Overview, false, parameter, false);
                    break;
                case ViewStates.CleanupCommand.Stop:
                    // Stop only raises the shared stop flag and leaves the screen as it is.
                    AppLogger.StopRequested = true;
                    break;
                case ViewStates.CleanupCommand.Activate:
                    this.ChangeScreen(WindowPage.ActivateNow, ViewStates.ScanCategory.Overview, false, parameter, false);
                    break;
                default:
                    // Any other command returns to the Overview page.
                    this.ChangeScreen(WindowPage.Overview, ViewStates.ScanCategory.Overview, false, parameter, false);
                    break;
            }
        }

        private bool ShouldSkipScan()
        {
            return AppLogger.IsBusy();
        }

        private bool ShouldSkipScanResult()
        {
            return AppContext.IsScanning();
        }

        private void StopRunningTasks()
        {
            // The stop flag is raised only while the recommend or update worker is busy. The
            // progress timer is stopped in every case.
            if (this.recommendWorker.IsBusy || this.updateWorker.IsBusy)
            {
                AppLogger.StopRequested = true;
            }
            this.progressTimer.Stop();
        }

        private void StartProgressTimer()
        {
            this.progressTimer.Start();
        }

        /// <summary>
        /// The end of a scan: the progress timer stops and the scan is no longer running.
        /// </summary>
        private void EndScanProgress()
        {
            this.progressTimer.Stop();
            // The scan flag is cleared and the menu is enabled again after the timer stops.
            AppLogger.ScanInProgress = false;
            ControlExtensions.SetMenuEnabled(true);
        }

        private bool IsSectionSelected(Scan_Type_Results result)
        {
            return result.SelectedState;
        }

        private bool IsCurrentLanguage(LanguageItem item)
        {
            return item.Lang == AppLogger.Settings.CurrentLanguage.Code;
        }

        /// <summary>
        /// The scan page shows the section that found something.
        /// </summary>
        private void ShowFoundItems()
        {
            this.scanController.AddStatusLabel(this.ScanSummary.ScanSectionText, this.ScanSummary.SuperSection);
        }

        private void ShowFirstSuspectItem()
        {
            this.scanController.SetSectionAnimations(this.ScanSummary.SuperSection);
        }

        private void ClearScanElements()
        {
            this.scanController.RemoveElementsNamed(null);
        }

        /// <summary>
        /// The junk scan starts on an empty temp folder of the program.
        /// </summary>
        private void DeleteTempFile(string path)
        {
            // File.Delete does not throw for a missing file. Any other failure is logged and not
            // rethrown, so the caller goes on.
            try
            {
                System.IO.File.Delete(path);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("MainWindowViewModel|DeleteTempFile|", ex);
            }
        }

        /// <summary>
        /// The settings dialog opens on the stored choices.
        /// </summary>
        private void PrepareSettingsScreen()
        {
            // The languages are reloaded first, so that the index lookup runs on the fresh list.
            // FindIndex gives -1 when the current language is not in it.
            this.oMainWindowModel.ReloadLanguages();
            this.currentLanguage = AppLogger.Settings.Language;
            this.oMainWindowModel.LangIndex = this.oMainWindowModel.LangCollection.FindIndex(this.IsCurrentLanguage);
            // closeonexit is stored as an int, and a missing value reads as 0, which is false.
            this.oMainWindowModel.CloseOnExit = Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0));
            // Each scan type's check box is set from its stored selected state.
            this.ScanDataContext.ScanTypes.ForEach(t => t.SelectedState = this.GetSubCategorySelectedState(t.SubCatagory));
        }

        /// <summary>
        /// The settings dialog's Save: scan types, close on exit, language and the timers.
        /// </summary>
        private void SaveSettings(object parameter)
        {
            try
            {
                // The scan types are saved as a copy of the list.
                AppLogger.Settings.SetScanTypes(new List<Scan_Type_Results>(this.ScanDataContext.ScanTypes));
                // The flag is written as DWord 1 or 0, the form PrepareSettingsScreen reads back.
                AppLogger.WriteSetting<int>("closeonexit", this.oMainWindowModel.CloseOnExit ? 1 : 0, Microsoft.Win32.RegistryValueKind.DWord);
                // ElementAtOrDefault gives null for an index of -1 or past the end, and the
                // language then stays as it is.
                LanguageItem chosen = this.oMainWindowModel.LangCollection.ElementAtOrDefault(this.oMainWindowModel.LangIndex);
                if (chosen != null && !this.IsCurrentLanguage(chosen))
                {
                    this.ChangeApplicationLanguage(chosen, true);
                }
                if (!AppLogger.IsActivated())
                {
                    // While the program is not activated, each save sets the next reminder to
                    // seven days from now.
                    AppLogger.Store.SetNextReminder(DateTime.Now.AddDays(7.0));
                }
                // A changed "progresstime" value takes effect here, without a restart.
                this.SetTimerInterval(ref this.progressTimer, "progresstime");
                this.CloseSettingsIfVisible();
                // The dialog is closed only if a view is found for the settings model.
                Window dialog = ControlExtensions.GetView(this.oMainWindowModel);
                if (dialog != null)
                {
                    dialog.Close();
                }
            }
            catch (Exception ex)
            {
                // A failing step skips the rest of the save, but the settings written before it
                // stay written.
                AppContext.Log.Write("MainWindowViewModel|SaveSettings|", ex);
            }
        }

        /// <summary>
        /// The recommendation: the recommended install that the offer service serves, if any.
        /// </summary>
        private void RunRecommendWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // If the fetch throws, e.Result stays null, and the completion handler then
                // returns at once.
                e.Result = NotificationService.FetchOffer();
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("MainWindowViewModel|RunRecommendWork|", ex);
            }
        }

        /// <summary>
        /// On the UI thread (the worker was started from it): the offer in its dialog. An accepted
        /// offer opens the product's website and the recommendation is done; a declined one changes
        /// nothing.
        /// </summary>
        private void OnRecommendWorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A null result or any result that is not a ProductInfo shows nothing.
            ProductInfo offer = e.Result as ProductInfo;
            if (offer == null)
            {
                return;
            }
            OfferAppDialogViewModel dialog = new OfferAppDialogViewModel();
            dialog.SetContent(offer);
            // ShowDialog blocks here until the user closes the modal offer dialog, which is owned
            // by the startup window.
            new OfferAppDialogWindow { DataContext = dialog, Owner = MainApplication.StartupWindow }.ShowDialog();
            if (dialog.IsAccepted)
            {
                // An offer without a website falls back to the product's website.
                AppContext.Utilities.StartProcess(string.IsNullOrEmpty(offer.SWebsite) ? AppContext.GetWebsiteUrl() : offer.SWebsite);
                // Only an accepted offer marks the recommendation completed and shows the
                // ShowRecommended status.
                AppContext.Optimizer.SetCompleted();
                this.SetBottomStatus(cEnumsAll.PopupContent.ShowRecommended);
            }
        }

        /// <summary>
        /// The database update: the served signature database replaces an older local one.
        /// </summary>
        private void RunUpdateWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The result of UpdateDatabase is logged as it is. On an exception nothing is set
                // in e.Result.
                e.Result = new ScanDatabaseLoader().UpdateDatabase();
                AppContext.Log.Write("MainWindowViewModel|RunUpdateWork|database replaced: {0}", e.Result);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("MainWindowViewModel|RunUpdateWork|", ex);
            }
        }
    }
}
