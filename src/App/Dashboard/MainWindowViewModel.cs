/*
 * Decides which page and slider the dashboard window shows, from licence state, scan results and
 * user navigation. ChangeScreen is the hub that start-up, menu clicks and scan outcomes route
 * through. It first closes overlays and stray sliders, records the page in currentScreen and moves
 * the menu tab through GetMainMenuIndex. It then builds the page or hands off to a slider, message
 * box, purchase dialog or background worker. Licence type and registration status are read from
 * AppContext on each call and decide whether cleaning runs or a purchase or trial prompt appears
 * instead. Each handler logs and swallows its own exceptions, so a failure leaves the window
 * partly switched rather than crashing.
 */
namespace App.Dashboard {
    using System;
    using AppContext = global::AppContext;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Effects;
    using System.Collections.Generic;
    using ElraRo.Base;

    public sealed partial class MainWindowViewModel : ViewModelBase {
        /// <summary>
        /// Chooses the first screen and purchase prompt from the licence type, then may show a run
        /// of notifiers. The argument b is not read. Each stage sits in its own try, so a notifier
        /// failure is logged separately and does not undo the screen already chosen.
        /// </summary>
        private void ApplyStartupState(object b) {
            try {
                // The nag source is filled in only while it is still 0, so a source set earlier by
                // another entry point is kept for later purchase prompts.
                if (AppContext.CurrentNagSource == 0) {
                    AppContext.CurrentNagSource = ElraRo.Base.cEnumsAll.NagSource.From_MainWindow;
                }
                // Trace: Union_Registered_No_Plan goes to OverviewWithPurchaseNag, where
                // ChangeScreen then shows the in-app purchase slider for that licence.
                // Continental_Norm goes to the same page, but ChangeScreen takes its plans branch
                // instead. Expired, off and unrecognised licences get only the purchase prompt,
                // with no screen change.
                switch (AppContext.CurrentLicense) {
                    case ElraRo.Base.cEnumsAll.LicenseType.Union_NotRegistered:
                        // An unregistered user first gets the activation slider, then the purchase
                        // prompt, so the purchase window is opened last.
                        this.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.ActivateNow, ViewStates.ScanCategory.Overview, false, (object)null, false);
                        NotificationService.OpenPurchase(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        break;
                    case ElraRo.Base.cEnumsAll.LicenseType.Union_Registered_No_Plan:
                        this.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.OverviewWithPurchaseNag, ViewStates.ScanCategory.Overview, false, (object)null, false);
                        break;
                    case ElraRo.Base.cEnumsAll.LicenseType.Continental_Norm:
                        this.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.OverviewWithPurchaseNag, ViewStates.ScanCategory.Overview, false, (object)null, false);
                        break;
                    case ElraRo.Base.cEnumsAll.LicenseType.Union_Plan_Expired:
                        NotificationService.OpenPurchase(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        break;
                    case ElraRo.Base.cEnumsAll.LicenseType.Continental_Off:
                        NotificationService.OpenPurchase(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        break;
                    default:
                        NotificationService.OpenPurchase(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        break;
                }
                try {
                    // Only when the tempoff setting is exactly 1 are the notifier kinds below
                    // shown one after another; any other value, including the default 0, skips the
                    // whole block.
                    if (AppContext.GetSetting<int>("tempoff", 0) == 1) {
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierSTPostReg, DiscountKind.Unknown, null, false);
                        // The same name and path feed both the startup entry notifier and the
                        // startup toaster payload, so the two displays describe one entry.
                        ElraRo.Base.StartupManager.cStartupItem startupItem = new ElraRo.Base.StartupManager.cStartupItem();
                        startupItem.DisplayName = "Sample Guard_Logon";
                        startupItem.Company = "sampleguard.example";
                        startupItem.Location = "C:\\Program Files\\Sample Guard\\sgd.exe";
                        NotificationService.Notifier.Show(ElraRo.Base.cEnumsAll.RepairItemType.StartupEntry, startupItem, false);
                        NotificationPayload payload = new NotificationPayload();
                        payload.SetName("Sample Guard_Logon");
                        payload.SetPath("C:\\Program Files\\Sample Guard\\sgd.exe");
                        NotificationService.Notifier.Show(ElraRo.Base.cEnumsAll.RepairItemType.StartupToaster, payload, false);
                        ScheduledNotification schedule = new ScheduledNotification();
                        schedule.SetDelay(500L);
                        schedule.SetTime(2542154564L);
                        NotificationService.Notifier.Show(ElraRo.Base.cEnumsAll.RepairItemType.ScheduledToaster, schedule, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifier, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.StartupToaster2, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierNew, DiscountKind.Unknown, null, false);
                        // Only the two discount notifiers carry Dis_60; every other call in this
                        // block passes DiscountKind.Unknown.
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierDis, DiscountKind.Dis_60, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierDiscountNew, DiscountKind.Dis_60, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierMalware, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.TrayNotifierJunkPrivacy, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.PPINag, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.CenterNotifierUpgrade, DiscountKind.Unknown, null, false);
                        NotificationService.Notifier.Show(TrayNotifier.NotifierKind.CenterNotifierUpgradeInfo, DiscountKind.Unknown, null, false);
                    }
                } catch (Exception e) {
                    AppContext.Log.Error("MainWindowViewModel|ShowSettings| in temoffshow|", e);
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|ShowSettings|", e);
            }
        }

        /// <summary>
        /// Dismisses the settings overlay from elsewhere and does nothing when it is not visible.
        /// Because ShowSettingsDispatched only queues the work, IsSettingsVisible can still read
        /// true right after this returns.
        /// </summary>
        internal void CloseSettingsIfVisible() {
            if (this.IsSettingsVisible) {
                this.ShowSettingsDispatched(null);
            }
        }

        /// <summary>
        /// Wraps the state and this view model in a SettingsCloseContext and queues its Run on the
        /// application dispatcher without waiting. Run therefore executes later on the UI thread,
        /// whatever thread calls this. Only a failure to queue is caught here; exceptions inside
        /// Run happen later, outside this try.
        /// </summary>
        private void ShowSettingsDispatched(object parameter) {
            Action toggleSettingsAction = null;
            SettingsCloseContext context = new SettingsCloseContext();
            context.State = parameter;
            context.Owner = this;
            try {
                // The delegate is a local that starts null, so a new one bound to this call's
                // context is created on every call.
                if (toggleSettingsAction == null) {
                    toggleSettingsAction = new Action(context.Run);
                }
                DispatcherHelper.BeginInvoke(System.Windows.Application.Current.Dispatcher, toggleSettingsAction);
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|ShowSettings|outer|", e);
            }
        }

        /// <summary>
        /// Starts the recommendation work only when no scan is running and the worker is idle;
        /// clicks at other times are ignored silently. A completed optimisation refreshes the
        /// bottom status instead. Without internet, the main window is brought forward before the
        /// localized error box so the message appears over it.
        /// </summary>
        private void RecommendedClick(object parameter) {
            try {
                // The IsBusy check also keeps RunWorkerAsync from being called while the worker
                // runs, which BackgroundWorker rejects with an InvalidOperationException.
                if (!AppContext.IsScanning() && !this.recommendWorker.IsBusy) {
                    if (AppContext.Optimizer.IsCompleted()) {
                        this.SetBottomStatus(ElraRo.Base.cEnumsAll.PopupContent.None);
                    } else if (SizeFormatter.IsInternetAvailable()) {
                        this.recommendWorker.RunWorkerAsync();
                    } else {
                        ControlExtensions.ActivateWindow("MainWindowWindow", true);
                        MessageBoxService.Show(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString("IDS_INTERNET_ERROR"), MessageButtons.OK, null);
                    }
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|RecommendedClick|", e);
            }
        }

        /// <summary>
        /// The argument is not read. The offer type comes only from the licence status:
        /// ShowRegisteredStatus when Registered and ShowActivateNow for any other status.
        /// SetScreenAccordingToActivationStatus runs after oOfferType is set.
        /// </summary>
        internal void SetBottomStatus(ElraRo.Base.cEnumsAll.PopupContent b) {
            try {
                if (AppContext.Registration.GetLicense().GetStatus() == ElraRo.Base.eRegStats.Registered) {
                    this.oOfferType = ElraRo.Base.cEnumsAll.PopupContent.ShowRegisteredStatus;
                } else {
                    this.oOfferType = ElraRo.Base.cEnumsAll.PopupContent.ShowActivateNow;
                }
                this.SetScreenAccordingToActivationStatus();
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|SetBottomStatus|", e);
            }
        }

        /// <summary>
        /// Hands the URL from AppContext to the shell, which opens it with the default handler for
        /// its scheme. The parameter is not read, and a failure to launch is only logged.
        /// </summary>
        private void WebSiteClicked(object parameter) {
            try { System.Diagnostics.Process.Start(AppContext.GetWebsiteUrl()); } catch (Exception e) { AppContext.Log.Error("MainWindowViewModel|WebSiteClicked", e); }
        }

        /// <summary>
        /// Same pattern as WebSiteClicked, with the FAQ address.
        /// </summary>
        private void FaqsClicked(object parameter) {
            try { System.Diagnostics.Process.Start(AppContext.GetFaqUrl()); } catch (Exception e) { AppContext.Log.Error("MainWindowViewModel|WebSiteClicked", e); }
        }

        /// <summary>
        /// Same pattern as WebSiteClicked, with the support address.
        /// </summary>
        private void TechnicalSupportClicked(object parameter) {
            try { System.Diagnostics.Process.Start(AppContext.GetSupportUrl()); } catch (Exception e) { AppContext.Log.Error("MainWindowViewModel|WebSiteClicked", e); }
        }

        /// <summary>
        /// Ignored while updateWorker is busy. updateRequested is set before the worker starts, so
        /// it is already true when the work begins. The parameter, CleanSteps.CheckForUpdate when
        /// called from ChangeScreen, is not read.
        /// </summary>
        private void UpdateDatabase(object parameter) {
            try {
                if (!this.updateWorker.IsBusy) {
                    this.updateRequested = true;
                    this.updateWorker.RunWorkerAsync();
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|UpdateDatabase", e);
            }
        }

        /// <summary>
        /// Pages listed here are treated as overlays on the current page: ChangeScreen leaves an
        /// open slider in place when switching to one of them. Any other page, including Unknown,
        /// returns false.
        /// </summary>
        public bool IsDialogScreen(ElraRo.Base.cEnumsAll.WindowPage page) {
            bool isDialog = false;
            switch (page) {
                case ElraRo.Base.cEnumsAll.WindowPage.MessageDialog:
                case ElraRo.Base.cEnumsAll.WindowPage.Settings:
                case ElraRo.Base.cEnumsAll.WindowPage.FeedBack:
                case ElraRo.Base.cEnumsAll.WindowPage.CheckForUpdate:
                case ElraRo.Base.cEnumsAll.WindowPage.ViewIssuess:
                case ElraRo.Base.cEnumsAll.WindowPage.BuyNowSlider:
                case ElraRo.Base.cEnumsAll.WindowPage.AddExclusion:
                    isDialog = true;
                    break;
                default:
                    isDialog = false;
                    break;
            }
            return isDialog;
        }

        /// <summary>
        /// Central screen switch. Before the target page is built, it closes any registered slider
        /// and settings overlay, reconciles the tracked slider control and records the page as
        /// current. It also moves the menu tab, so every page change keeps the tab in step. unusedFlag is
        /// never read here. parameter is used only for the Tutorial page. isScanFinished is passed to SetStatusScreen.
        /// Any exception is logged and swallowed, so a failed switch can leave currentScreen
        /// already updated.
        /// </summary>
        internal void ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage page, ViewStates.ScanCategory category, bool unusedFlag, object parameter, bool isScanFinished) {
            PaddleDialog dialog;
            Action cleaningNagAction = null;
            new TileMenuItem(false, false);
            try {
                // Any slider registered with the section navigator is closed first, before any
                // other state is touched.
                if (this.SectionNavigator.registeredSliderModel != null) {
                    this.SectionNavigator.registeredSliderModel.CloseSlider();
                }
                // When an overlay is open, the window is activated, the settings blur removed and
                // the menu and title re-enabled before the overlay is hidden. Invoke waits for
                // HideSettingsOverlay to finish, unlike the BeginInvoke in ShowSettingsDispatched,
                // so the overlay is gone before the new page is built.
                if (ControlExtensions.IsOverlayOpen()) {
                    ControlExtensions.ActivateWindow("MainWindowWindow", true);
                    if (this.SettingsBlurEffect != null) {
                        this.SettingsBlurEffect = null;
                    }
                    ControlExtensions.SetMenuEnabled(true);
                    ControlExtensions.SetTitleEnabled(true);
                    // deferredAction is a field, so the delegate is created on the first overlay
                    // close and reused afterwards.
                    if (deferredAction == null) {
                        deferredAction = new Action(HideSettingsOverlay);
                    }
                    DispatcherHelper.Invoke(System.Windows.Application.Current.Dispatcher, deferredAction);
                }
                // While no slider is opening or closing, the slider DialogHelper reports as open
                // is adopted into currentControl, and currentControl is written back. If none is
                // reported, the previous currentControl is written back unchanged, so the two stay
                // in step.
                if (!DialogHelper.IsSliderOpen && !DialogHelper.IsSliderClosing) {
                    UserControl openSlider;
                    openSlider = DialogHelper.GetOpenSlider();
                    if (openSlider != null) {
                        ControlExtensions.SetMenuEnabled(true);
                        this.currentControl = openSlider;
                    }
                    DialogHelper.SetOpenSlider(this.currentControl);
                }
                // An open slider is closed for every target except Cleaning and dialog pages.
                // Example: with a slider open, moving to Settings keeps it, while moving to Help
                // closes it.
                if (DialogHelper.IsSliderOpen && this.currentControl != null && page != ElraRo.Base.cEnumsAll.WindowPage.Cleaning && !this.IsDialogScreen(page)) {
                    this.CloseOpenSlider(true);
                }
                // The overview and scan pages close any slider DialogHelper still reports, even
                // when IsSliderOpen was false and the check above did nothing.
                if (page == ElraRo.Base.cEnumsAll.WindowPage.Overview || page == ElraRo.Base.cEnumsAll.WindowPage.Scan || page == ElraRo.Base.cEnumsAll.WindowPage.OverviewWithPurchaseNag) {
                    UserControl openSlider;
                    openSlider = DialogHelper.GetOpenSlider();
                    if (openSlider != null && page != ElraRo.Base.cEnumsAll.WindowPage.Cleaning && !this.IsDialogScreen(page)) {
                        this.currentControl = openSlider;
                        this.CloseOpenSlider(true);
                    }
                }
                // Pending refresh work runs before the page changes.
                if (this.refreshPending) {
                    this.RefreshPendingState(null);
                }
                // Checked before currentScreen is overwritten, so the finish model is reset only
                // when leaving the Finish page. Below the assignment it would instead reset when
                // entering Finish.
                if (this.currentScreen == ElraRo.Base.cEnumsAll.WindowPage.Finish) {
                    this.finishModel.Reset();
                }
                // Set before the page is built, so a nested ChangeScreen, or anything the page
                // reads during setup, already sees the new page.
                this.currentScreen = page;
                // Moves the menu tab to match the page; GetMainMenuIndex leaves the tab alone for
                // link and settings pages.
                this.GetMainMenuIndex(page);
                // Full pages set oLeftMenuMainScreen and replace ShowUserControl with a new
                // one-item list. Slider pages leave the underlying panel in place and only open a
                // slider.
                switch (page) {
                    case ElraRo.Base.cEnumsAll.WindowPage.Unknown:
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Unknown;
                        this.ShowUserControl = new List<object> {
                            this.overviewPanel
                        };
                        // Unknown shows the overview panel and loads only its settings, without
                        // refreshing status or scan results.
                        this.overviewScreen.LoadSettings(null);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Overview:
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Overview;
                        this.ShowUserControl = new List<object> {
                            this.overviewPanel
                        };
                        // Status and last results are reloaded before SetStatusScreen, so the
                        // overview shows current data; isScanFinished is passed through from the
                        // caller.
                        this.UpdateStatus();
                        this.LoadLastScanResults();
                        this.overviewScreen.SetStatusScreen(isScanFinished);
                        this.ShowSlider(CleanSteps.Overview);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Scan:
                        // A skipped scan leaves currentScreen and the tab already set to Scan
                        // while the displayed panel stays as it was.
                        if (this.ShouldSkipScan()) {
                            break;
                        }
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Scan;
                        this.ShowUserControl = new List<object> {
                            this.scanController
                        };
                        // The summary is cleared before the scan starts, so no figures from a
                        // previous scan remain; its settings load after the scan is started.
                        this.ScanSummary.ResetSummary();
                        this.StartSystemScan(false);
                        this.ScanSummary.LoadSettings(null);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.ScanResult:
                        if (this.ShouldSkipScanResult()) {
                            break;
                        }
                        ElraRo.Base.cEnumsAll.eCleanStatus cleanStatus;
                        // The status of the last scan picks what the result page shows; any status
                        // not listed here leaves the display unchanged.
                        cleanStatus = this.LoadLastScanResults();
                        switch (cleanStatus) {
                            case ElraRo.Base.cEnumsAll.eCleanStatus.NotScanned:
                            case ElraRo.Base.cEnumsAll.eCleanStatus.CleanComplete:
                                // With nothing left to clean, the window falls back to the
                                // overview through a full nested ChangeScreen, which reruns the
                                // slider and overlay handling and sets currentScreen to Overview.
                                this.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
                                break;
                            case ElraRo.Base.cEnumsAll.eCleanStatus.CompletePending:
                                // Results are waiting to be cleaned, so the result slider opens
                                // over the overview panel with error details for the chosen
                                // category.
                                this.ShowSlider(CleanSteps.ScanResult);
                                this.SectionNavigator.SetErrorDetails(category);
                                this.ShowUserControl = new List<object> {
                                    this.overviewPanel
                                };
                                this.UpdateStatus();
                                this.LoadLastScanResults();
                                this.overviewScreen.SetStatusScreen(isScanFinished);
                                break;
                            case ElraRo.Base.cEnumsAll.eCleanStatus.NoTracesFound:
                                // With isScanFinished set, a scan that found nothing shows the plain overview
                                // status instead of the result slider.
                                if (isScanFinished) {
                                    this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Overview;
                                    this.ShowUserControl = new List<object> {
                                        this.overviewPanel
                                    };
                                    this.UpdateStatus();
                                    this.LoadLastScanResults();
                                    this.overviewScreen.SetStatusScreen(isScanFinished);
                                    break;
                                }
                                // Otherwise the status is refreshed and the result slider opens
                                // over whatever panel is current.
                                this.UpdateStatus();
                                this.SectionNavigator.SetErrorDetails(category);
                                this.ShowSlider(CleanSteps.ScanResult);
                                break;
                        }
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Cleaning:
                        // Registered users either clean or are steered to manual removal. Everyone
                        // else gets a nag, the trial flow or a purchase slider instead of
                        // cleaning.
                        if (AppContext.Registration.GetLicense().GetStatus() == ElraRo.Base.eRegStats.Registered) {
                            // Only the web protection category has errors when the total equals
                            // its count, and cleaning cannot remove those. The user is then
                            // offered the manual removal screen instead. Example: 5 total with 5
                            // web protection goes to the manual prompt; 7 total with 5 web
                            // protection shows the clean nag; 0 total with 0 web protection shows
                            // neither.
                            if (AppContext.LastScanStore.GetTotals().TotalErrorCount > AppContext.GetCategoryErrorCount(ElraRo.Base.cEnumsAll.ScanCategories.WebProtection)) {
                                // Cleaning starts only when the user picks CleanNow in the nag. It
                                // closes the slider, shows the clean panel and runs the worker
                                // over All categories, not only the selected ones.
                                CleanAction cleanNagChoice = MessageBoxService.Show(CleanSteps.CleanNag, true, null);
                                if (cleanNagChoice == CleanAction.CleanNow) {
                                    this.CloseOpenSlider(true);
                                    this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Cleaning;
                                    this.ShowUserControl = new List<object> {
                                        this.cleanPanel
                                    };
                                    this.UpdateStatus();
                                    this.ScanProgressTracker.LoadSettings(null);
                                    this.cleanWorker.RunWorkerAsync(ElraRo.Base.cEnumsAll.ScanCategories.All);
                                }
                            } else if (AppContext.GetCategoryErrorCount(ElraRo.Base.cEnumsAll.ScanCategories.WebProtection) > 0) {
                                DialogChoice choice = MessageBoxService.Show(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString("IDS_MANUAL_REMOVE_MGS"), MessageButtons.YesNo, null);
                                if (choice == DialogChoice.Yes) {
                                    this.SectionClicked(ViewStates.ScanCategory.WebProtection, null);
                                }
                            }
                        } else {
                            // With no categories selected, the no-problem notifier is shown and
                            // nothing else happens.
                            if (AppContext.GetSelectedCategories() == 0) {
                                NotificationService.Notifier.Show(TrayNotifier.NotifierMode.NoDiskProblemAvailable);
                            } else {
                                // Union_NotRegistered, Union_Registered_No_Plan, Continental_Off
                                // and Union_Plan_Expired go to the cleaning nag or, in Type_C
                                // mode, to the trial flow. Continental_Norm gets the purchase
                                // slider, and a licence type without a case here does nothing.
                                switch (AppContext.CurrentLicense) {
                                    case ElraRo.Base.cEnumsAll.LicenseType.Union_NotRegistered:
                                    case ElraRo.Base.cEnumsAll.LicenseType.Union_Registered_No_Plan:
                                    case ElraRo.Base.cEnumsAll.LicenseType.Continental_Off:
                                    case ElraRo.Base.cEnumsAll.LicenseType.Union_Plan_Expired:
                                        if (cleaningNagAction == null) {
                                            cleaningNagAction = new Action(this.ShowCleaningNag);
                                        }
                                        // Type_B and every unlisted show mode call
                                        // ShowCleaningNag; only Type_C takes the trial path.
                                        switch (AppContext.CurrentShowMode) {
                                            case ElraRo.Base.cEnumsAll.ShowMode.Type_B:
                                                cleaningNagAction();
                                                break;
                                            case ElraRo.Base.cEnumsAll.ShowMode.Type_C:
                                                this.HandleTrialCleaning();
                                                break;
                                            default:
                                                cleaningNagAction();
                                                break;
                                        }
                                        break;
                                    case ElraRo.Base.cEnumsAll.LicenseType.Continental_Norm:
                                        this.ShowSlider(CleanSteps.PurchaseNag);
                                        break;
                                }
                            }
                        }
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.PurchaseNag:
                        // Reaching PurchaseNag as a page starts cleaning at once, with only the
                        // selected categories, while the registered Cleaning path passes All. The
                        // slider is closed first so the clean panel is visible.
                        this.CloseOpenSlider(true);
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Cleaning;
                        this.ShowUserControl = new List<object> {
                            this.cleanPanel
                        };
                        this.UpdateStatus();
                        this.ScanProgressTracker.LoadSettings(null);
                        this.cleanWorker.RunWorkerAsync(AppContext.GetSelectedCategories());
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.CloseNag:
                        // The isclcomponcecng setting, false by default, picks between the two
                        // close sliders.
                        if (AppContext.GetSetting<bool>("isclcomponcecng", false)) {
                            this.ShowSlider(CleanSteps.CloseNag);
                        } else {
                            this.ShowSlider(CleanSteps.CloseWithPlan);
                        }
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Finish:
                        this.ShowSlider(CleanSteps.Finish);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.TrialFinish:
                        this.ShowSlider(CleanSteps.TrialFinish);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Trial_Finish:
                        this.ShowSlider(CleanSteps.Trial_Finish);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.FinishWithPlan:
                        // FinishWithPlan opens the plans window rather than a slider; the tab
                        // still moves to Scan.
                        NotificationService.OpenPlans(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.ActivateNow:
                        // The licence key box is cleared before the slider opens, so a key typed
                        // earlier is not shown again.
                        this.activateNowView.LicenseKeyBox.Text = string.Empty;
                        this.ShowSlider(CleanSteps.ActivateNow);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.ToolBox:
                        this.ShowSlider(CleanSteps.ToolBox);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.StartupManager:
                        this.ShowSlider(CleanSteps.StartupManager);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Help:
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Help;
                        this.ShowUserControl = new List<object> {
                            this.overviewPanel
                        };
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.AboutUs:
                        this.ShowSlider(CleanSteps.AboutUs);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.ViewIssuess:
                        // ViewIssuess and Settings are shown through MessageBoxService, and their
                        // return values are discarded.
                        MessageBoxService.Show(CleanSteps.ViewIssuess, true, null);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Settings:
                        MessageBoxService.Show(CleanSteps.Settings, true, null);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.CheckForUpdate:
                        // These pages reuse the click handlers, which ignore the CleanSteps
                        // argument; CheckForUpdate does nothing while the update worker is busy.
                        this.UpdateDatabase(CleanSteps.CheckForUpdate);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.TechnicalSuport:
                        this.TechnicalSupportClicked(CleanSteps.TechnicalSuport);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.FAQs:
                        this.FaqsClicked(CleanSteps.FAQs);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.WebSite:
                        this.WebSiteClicked(CleanSteps.WebSite);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.BuyNowSlider:
                    case ElraRo.Base.cEnumsAll.WindowPage.BuyNow:
                        // Both buy pages go through BuyNowClicked.
                        this.BuyNowClicked(CleanSteps.BuyNow);
                        break;
                    // Builds the same overview as the Overview page, without the overview slider,
                    // then adds a prompt by licence. Union_Registered_No_Plan gets the in-app
                    // purchase slider, Union_Plan_Expired and Continental_Off get a PaddleDialog,
                    // and any other type, such as Continental_Norm, gets the plans window.
                    case ElraRo.Base.cEnumsAll.WindowPage.OverviewWithPurchaseNag:
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Overview;
                        this.ShowUserControl = new List<object> {
                            this.overviewPanel
                        };
                        this.UpdateStatus();
                        this.LoadLastScanResults();
                        this.overviewScreen.SetStatusScreen(isScanFinished);
                        if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Union_Registered_No_Plan) {
                            this.ShowSlider(CleanSteps.InAppPurchaseNag);
                        } else if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Union_Plan_Expired) {
                            dialog = null;
                            // The dialog has its own try, so a failure to open it is logged under
                            // its own tag and ReleaseMemory still runs.
                            try {
                                dialog = new PaddleDialog();
                                dialog.Open(DiscountKind.Unknown);
                            } catch (Exception e2) {
                                AppContext.Log.Error("MainWindowViewModel|ChangeScreen| in open Paddle dialog|", e2);
                            }
                        } else if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Continental_Off) {
                            dialog = null;
                            try {
                                dialog = new PaddleDialog();
                                dialog.Open(DiscountKind.Unknown);
                            } catch (Exception e2) {
                                AppContext.Log.Error("MainWindowViewModel|ChangeScreen| in open Paddle dialog|", e2);
                            }
                        } else {
                            NotificationService.OpenPlans(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                        }
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.WebProtection:
                        this.ShowSlider(CleanSteps.WebProtection);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Tutorial:
                        // Tutorial is the only page that uses the parameter argument, passing it
                        // on to the message box.
                        MessageBoxService.Show(CleanSteps.Tutorial, true, parameter);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.PsychicReadings:
                        this.ShowSlider(CleanSteps.PsychicReadings);
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.FeedBack:
                        // FeedBack runs only the common steps above: sliders closed, currentScreen
                        // set and the tab moved to None by the default mapping.
                        break;
                    default:
                        // Pages without a case, such as MessageDialog or EnterLicense, fall back
                        // to the overview panel without reloading status.
                        this.oLeftMenuMainScreen = ElraRo.Base.cEnumsAll.WindowPage.Overview;
                        this.ShowUserControl = new List<object> {
                            this.overviewPanel
                        };
                        break;
                }
                // Runs after every switch that finishes without an exception; a throw skips it.
                CacheHelper.ReleaseMemory();
            } catch (Exception ex) {
                AppContext.Log.Error("MainWindowViewModel|ChangeScreen|", ex);
            }
        }

        /// <summary>
        /// Used when a non-registered user cleans in Type_C mode. With trial days left, the trial
        /// nag is shown, and error details return to the overview category whatever the choice.
        /// With 0 or fewer days, the plan price screen shows at once. Example: 3 days left shows
        /// the nag, 0 days skips it.
        /// </summary>
        private void HandleTrialCleaning() {
            try {
                if (AppContext.GetRemainingTrialDays() > 0) {
                    CleanAction trialNagChoice;
                    trialNagChoice = MessageBoxService.Show(CleanSteps.TrialNag, true, null);
                    this.SectionNavigator.SetErrorDetails(ViewStates.ScanCategory.Overview);
                    if (trialNagChoice == CleanAction.CleanNow) {
                        try {
                            // With no errors left, the window returns to the overview. The
                            // remaining days are then read again, so a trial that ran out during
                            // the dialog moves on to the plan price screen.
                            if (AppContext.LastScanStore.GetTotals().TotalErrorCount == 0) {
                                this.ChangeScreen(ElraRo.Base.cEnumsAll.WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
                            }
                            if (AppContext.GetRemainingTrialDays() == 0) {
                                this.ShowPlanPriceScreen();
                            }
                        } catch (Exception e) {
                            AppContext.Log.Error("MainWindowViewModel|TrialCleaningStatus|", e);
                        }
                    }
                } else {
                    this.ShowPlanPriceScreen();
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|TrialCleaningStatus|", e);
            }
        }

        /// <summary>
        /// Chooses the prompt by licence type. Union_Registered_No_Plan gets the in-app purchase
        /// slider, and Union_Plan_Expired and Continental_Off get a PaddleDialog. Other types get
        /// the purchase slider only when at least one category is selected. Only this last branch
        /// differs from the end of the OverviewWithPurchaseNag case, which opens the plans window
        /// there.
        /// </summary>
        private void ShowPlanPriceScreen() {
            try {
                if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Union_Registered_No_Plan) {
                    this.ShowSlider(CleanSteps.InAppPurchaseNag);
                } else if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Union_Plan_Expired) {
                    PaddleDialog dialog = null;
                    try {
                        dialog = new PaddleDialog();
                        dialog.Open(DiscountKind.Unknown);
                    } catch (Exception e) {
                        AppContext.Log.Error("MainWindowViewModel|ShowPlanPriceScreen| in open Paddle dialog|", e);
                    }
                } else if (AppContext.CurrentLicense == ElraRo.Base.cEnumsAll.LicenseType.Continental_Off) {
                    PaddleDialog dialog = null;
                    try {
                        dialog = new PaddleDialog();
                        dialog.Open(DiscountKind.Unknown);
                    } catch (Exception e) {
                        AppContext.Log.Error("MainWindowViewModel|ShowPlanPriceScreen| in open Paddle dialog|", e);
                    }
                } else {
                    if (AppContext.GetSelectedCategories() != 0) {
                        this.ShowSlider(CleanSteps.PurchaseNag);
                    }
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|ShowPlanPriceScreen|", e);
            }
        }

        /// <summary>
        /// Maps a page to a main menu tab and stores it in MainMenuTabIndex and menuTabState.
        /// Example: Scan, ScanResult and every finish or purchase page map to the Scan tab.
        /// Settings leaves the tab where it was, and FeedBack falls to the default, which clears it
        /// to None.
        /// </summary>
        private void GetMainMenuIndex(ElraRo.Base.cEnumsAll.WindowPage page) {
            try {
                bool changesTab = true;
                // The current index is cast to the tab enum. It survives only for the pages that
                // do not change the tab, since every other case overwrites it.
                ElraRo.Base.cEnumsAll.MainMenuTab tabIndex = (ElraRo.Base.cEnumsAll.MainMenuTab)this.MainMenuTabIndex;
                switch (page) {
                    case ElraRo.Base.cEnumsAll.WindowPage.Unknown:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.None;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Overview:
                    case ElraRo.Base.cEnumsAll.WindowPage.OverviewWithPurchaseNag:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.Overview;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Scan:
                    case ElraRo.Base.cEnumsAll.WindowPage.ScanResult:
                    case ElraRo.Base.cEnumsAll.WindowPage.Finish:
                    case ElraRo.Base.cEnumsAll.WindowPage.Cleaning:
                    case ElraRo.Base.cEnumsAll.WindowPage.PurchaseNag:
                    case ElraRo.Base.cEnumsAll.WindowPage.TrialFinish:
                    case ElraRo.Base.cEnumsAll.WindowPage.FinishWithPlan:
                    case ElraRo.Base.cEnumsAll.WindowPage.Trial_Finish:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.Scan;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.WebProtection:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.WebProtection;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.ActivateNow:
                    case ElraRo.Base.cEnumsAll.WindowPage.Help:
                    case ElraRo.Base.cEnumsAll.WindowPage.EnterLicense:
                    case ElraRo.Base.cEnumsAll.WindowPage.AboutUs:
                    case ElraRo.Base.cEnumsAll.WindowPage.ToolBox:
                    case ElraRo.Base.cEnumsAll.WindowPage.BuyNowSlider:
                    case ElraRo.Base.cEnumsAll.WindowPage.CloseNag:
                    case ElraRo.Base.cEnumsAll.WindowPage.TrialNag:
                    case ElraRo.Base.cEnumsAll.WindowPage.LoveAstro:
                    case ElraRo.Base.cEnumsAll.WindowPage.LoveHoro:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.None;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.StartupManager:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.StartupManager;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.PsychicReadings:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.PsychicReadings;
                        break;
                    case ElraRo.Base.cEnumsAll.WindowPage.Settings:
                    case ElraRo.Base.cEnumsAll.WindowPage.Tutorial:
                    case ElraRo.Base.cEnumsAll.WindowPage.CheckForUpdate:
                    case ElraRo.Base.cEnumsAll.WindowPage.TechnicalSuport:
                    case ElraRo.Base.cEnumsAll.WindowPage.FAQs:
                    case ElraRo.Base.cEnumsAll.WindowPage.WebSite:
                        changesTab = false;
                        break;
                    default:
                        tabIndex = ElraRo.Base.cEnumsAll.MainMenuTab.None;
                        break;
                }
                // MainMenuTabIndex is assigned only when the value differs, while menuTabState is
                // written for every tab-changing page, even when unchanged.
                if (changesTab) {
                    if ((int)tabIndex != this.MainMenuTabIndex) {
                        this.MainMenuTabIndex = (int)tabIndex;
                    }
                    this.menuTabState = tabIndex;
                }
            } catch (Exception e) {
                AppContext.Log.Error("MainWindowViewModel|GetMainMenuIndex|", e);
            }
        }
    }
}
