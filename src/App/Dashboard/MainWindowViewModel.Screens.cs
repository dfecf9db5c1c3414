/*
 * Part of the main window's view model that switches screens and slide-in panels, handles the
 * window's close, minimize and maximize commands, applies language and theme changes, and prepares
 * and follows a system scan. The open slide-in panel is kept in currentControl, which ShowSlider
 * sets and which ToggleMaximize, CloseOpenSlider and ShowScreen read. A scan runs in a fixed
 * order: StartSystemScan clears state through ResetVars, copies the user's category choices into
 * the scanner through SetScanParams, then starts the scan. The scanner's callbacks then update
 * ScanSummary and refresh the view, with progressTicks throttling path updates.
 */
namespace App.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using ElraRo.Base;
    using ElraRo.SecBase;
    using ElraRo.Settings;
    using ElraRo.Upgrader;
    using DialogAction = App.Dashboard.DialogHelper.DialogAction;
    using Language = ElraRo.Base.cEnumsAll.Language;
    using MainWindowModel = global::SettingsModel;
    using NagSource = ElraRo.Base.cEnumsAll.NagSource;
    using WindowPage = ElraRo.Base.cEnumsAll.WindowPage;

    public sealed partial class MainWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Maps a step to its slider view, resets that view's model, and picks the slide direction:
        /// activation and purchase nags slide up, the rest slide down. Unknown, TrialFinish,
        /// CloseWithPlan, Tutorial, PsychicReadings and FinishWithPlan assign no view, so they
        /// reach the DialogHelper call with a null control and action None. Trial_Finish keeps
        /// action None with animation on. Only an unlisted value takes the default branch, which
        /// returns before the slider call and before the menu is re-enabled.
        /// </summary>
        private void ShowSlider(CleanSteps step)
        {
            // Cleared first so that a step assigning no view, or a failure inside the switch,
            // leaves no earlier slider recorded as open.
            this.currentControl = null;
            try
            {
                DialogHelper.DialogAction action = DialogHelper.DialogAction.None;
                bool animate = true;
                switch (step)
                {
                    case CleanSteps.ActivateNow:
                        action = DialogHelper.DialogAction.AnimationUp;
                        this.currentControl = this.activateNowView;
                        break;

                    case CleanSteps.AboutUs:
                        this.currentControl = this.aboutUsView;
                        this.aboutUsModel.oAboutUsModel.Refresh();
                        action = DialogHelper.DialogAction.AnimationDown;
                        break;

                    case CleanSteps.Finish:
                        this.currentControl = this.finishView;
                        this.finishModel.Reset();
                        action = DialogHelper.DialogAction.AnimationDown;
                        break;

                    case CleanSteps.ToolBox:
                        this.currentControl = this.toolBoxView;
                        this.toolBoxModel.OnReset();
                        action = DialogHelper.DialogAction.AnimationDown;
                        break;

                    case CleanSteps.StartupManager:
                        this.currentControl = this.startupManagerView;
                        this.startupManagerModel.OnReset(true);
                        action = DialogHelper.DialogAction.AnimationDown;
                        break;

                    case CleanSteps.ScanResult:
                        action = DialogHelper.DialogAction.AnimationDown;
                        this.currentControl = this.scanResultView;
                        break;

                    case CleanSteps.PurchaseNag:
                        this.currentControl = this.purchaseNagView;
                        action = DialogHelper.DialogAction.AnimationUp;
                        // The nag model is reloaded with the current plan before it is shown; both
                        // nag steps set animate to false, so they appear without the slide
                        // animation.
                        this.purchaseNagModel.ResetData(this.CurrentPlan);
                        animate = false;
                        break;

                    case CleanSteps.FinishWithPlan:
                        // Opens the purchase page with empty and unknown arguments; no view is
                        // assigned for this step.
                        PurchaseLauncher.OpenPurchasePage("", DiscountKind.Unknown, ActionSource.Unknown, OfferTier.None);
                        break;

                    case CleanSteps.WebProtection:
                        this.currentControl = this.webProtectionView;
                        this.webProtectionModel.LoadWebResults();
                        action = DialogHelper.DialogAction.AnimationDown;
                        break;

                    case CleanSteps.InAppPurchaseNag:
                        this.currentControl = this.instantActivationNagView;
                        action = DialogHelper.DialogAction.AnimationUp;
                        this.inAppPurchaseModel.ResetData(this.CurrentPlan);
                        animate = false;
                        break;

                    case CleanSteps.Trial_Finish:
                        this.currentControl = this.trialFinishView;
                        this.trialFinishModel.Reset();
                        break;

                    case CleanSteps.Unknown:
                    case CleanSteps.TrialFinish:
                    case CleanSteps.CloseWithPlan:
                    case CleanSteps.Tutorial:
                    case CleanSteps.PsychicReadings:
                        break;

                    default:
                        return;
                }
                // The second argument is false here, while CloseOpenSlider passes true for the
                // same control when it closes the panel.
                DialogHelper.ShowSlider(this.currentControl, false, action, null, animate);
                ControlExtensions.SetMenuEnabled(true);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|ShowSliderNags|", exception);
            }
        }

        /// <summary>
        /// Chooses the first screen from the stored last scan: a TotalErrorCount above zero opens
        /// the scan results, otherwise the overview opens and shows that last scan. A null settings
        /// object fails on the count check and is only logged, so no screen is changed.
        /// </summary>
        private void LoadInitialScreen()
        {
            cLastScanSettings lastScanSettings = null;
            try
            {
                lastScanSettings = AppLogger.Settings.GetLastScanSettings();
                if (lastScanSettings.TotalErrorCount > 0)
                {
                    this.ChangeScreen(WindowPage.ScanResult, ViewStates.ScanCategory.Overview, false, null, false);
                }
                else
                {
                    this.ChangeScreen(WindowPage.Overview, ViewStates.ScanCategory.Overview, false, null, false);
                    this.overviewScreen.ShowLastScan(lastScanSettings);
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|LoadInitialScreen|", exception);
            }
        }

        /// <summary>
        /// Reads a minute count from the named setting and turns it into milliseconds, e.g. 5
        /// minutes gives 60000 * 5 = 300000. A value of zero or less keeps the timer's current
        /// interval.
        /// </summary>
        private void SetTimerInterval(ref System.Windows.Forms.Timer timer, string settingName)
        {
            try
            {
                int minutes = PurchaseLauncher.ReadValue<int>(settingName);
                if (minutes > 0)
                {
                    timer.Interval = 60000 * minutes;
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|SetTimersRuntime|", exception);
            }
        }

        /// <summary>
        /// Runs the check object's Check over every install location of the notifier; each call may
        /// add entries to check.Results. With CheckAllPath set, the notifier counts as installed
        /// unless the result count equals the location count: 3 locations and 2 results give true,
        /// 3 and 3 give false. Without it, installed means no results at all, so a single result
        /// gives false. A null notifier returns false, and so does any exception.
        /// </summary>
        public bool IsNotificationInstalled(Notifier notifier)
        {
            bool result;
            try
            {
                NotificationCheck check = new NotificationCheck();
                if (notifier == null)
                {
                    return false;
                }
                List<cPathItem> installLocations = notifier.NotifierInstallLocation;
                bool installed = false;
                bool checkAllPath = notifier.CheckAllPath;
                check.Results = new List<bool>();
                installLocations.ForEach(new Action<cPathItem>(check.Check));
                if (checkAllPath)
                {
                    installed = !(check.Results.Count == installLocations.Count);
                }
                else
                {
                    installed = check.Results.Count <= 0;
                }
                check.Results = null;
                installLocations = null;
                result = installed;
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|CheckIfNotificationInstalled|", exception);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Hands ApplyActivationScreen to DispatcherHelper together with the WPF application's
        /// dispatcher instead of calling it directly.
        /// </summary>
        public void SetScreenAccordingToActivationStatus()
        {
            try
            {
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(this.ApplyActivationScreen));
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|SetScreenAccordingToActivationStatus|", exception);
            }
        }

        /// <summary>
        /// Requests a WPF shutdown and then ends the process with the same exit code. If Shutdown
        /// throws, Environment.Exit is skipped and the failure is only logged.
        /// </summary>
        private void ShutDownApplication(int exitCode)
        {
            try
            {
                Application.Current.Shutdown(exitCode);
                Environment.Exit(exitCode);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write(string.Format("MainWindowViewModel|ShutDownApplication|", new object[0]), exception);
            }
        }

        /// <summary>
        /// Forwards a CustomScan state change to the base class with a null argument; the command
        /// parameter is not read.
        /// </summary>
        private void StopScan(object parameter)
        {
            try
            {
                base.OnStateChanged(ViewStates.ScanCommand.CustomScan, null);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|StopScan|", exception);
            }
        }

        /// <summary>
        /// Forwards a RemoveAll cleanup command with no extra data.
        /// </summary>
        private void RemoveItems(object parameter)
        {
            try
            {
                this.OnCleanupCommand(ViewStates.CleanupCommand.RemoveAll, null);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|Remove|", exception);
            }
        }

        /// <summary>
        /// Any state other than Maximized, including Minimized, goes to Maximized; only Maximized
        /// goes back to Normal. The new state is also stored in MainApplication.initialWindowState.
        /// </summary>
        private void ToggleMaximize(object parameter)
        {
            try
            {
                if (this.windowState == WindowState.Maximized)
                {
                    this.windowState = WindowState.Normal;
                    MainApplication.initialWindowState = WindowState.Normal;
                }
                else
                {
                    this.windowState = WindowState.Maximized;
                    MainApplication.initialWindowState = WindowState.Maximized;
                }
                // An open slider is shown again through DialogHelper's one-argument overload once
                // the window state has flipped.
                if (this.currentControl != null)
                {
                    DialogHelper.ShowSlider(this.currentControl);
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|Maximize", exception);
            }
        }

        private void Minimize(object parameter)
        {
            try
            {
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(MinimizeMainWindow));
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|Minimize", exception);
            }
        }

        /// <summary>
        /// Tests in a fixed order: busy, then a Registered licence, then an open slider, then
        /// everything else. In each case the "closeonexit" setting, read as an int with default 0
        /// where any non-zero value means true, chooses between closing and hiding to the tray.
        /// With the setting at 0, every case hides to the tray. Example: setting 1, not busy,
        /// unregistered, slider open gives CloseMainWindowWithSlider.
        /// </summary>
        private void Close(object parameter)
        {
            try
            {
                if (AppLogger.IsBusy())
                {
                    // While busy, closeonexit only brings up a message box; the window stays open
                    // and is not hidden either.
                    if (Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0)))
                    {
                        MessageBoxService.Show(AppLogger.GetOwnerWindow(), Localizer.GetLocalizedString("IDS_CLOSEAPPBUSY"), MessageButtons.OK, null);
                    }
                    else
                    {
                        this.HideToTray(true);
                    }
                }
                else if (AppLogger.Registration.GetLicense().GetStatus() == eRegStats.Registered)
                {
                    if (Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0)))
                    {
                        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(CloseMainWindowRegistered));
                    }
                    else
                    {
                        this.HideToTray(true);
                    }
                }
                else if (DialogHelper.IsSliderOpen)
                {
                    if (Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0)))
                    {
                        DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(CloseMainWindowWithSlider));
                    }
                    else
                    {
                        this.HideToTray(true);
                    }
                }
                else if (Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0)))
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(CloseMainWindowUnregistered));
                }
                else
                {
                    this.HideToTray(true);
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|Close|", exception);
            }
        }

        /// <summary>
        /// Unlike Close, it checks neither the busy state nor the licence. When hiding to the tray,
        /// an open slider is first closed without animation so it is gone when the window returns.
        /// </summary>
        internal void CloseApp()
        {
            try
            {
                if (Convert.ToBoolean(AppLogger.ReadSetting<int>("closeonexit", 0)))
                {
                    DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(CloseMainWindow));
                }
                else
                {
                    if (DialogHelper.IsSliderOpen)
                    {
                        this.CloseOpenSlider(false);
                    }
                    this.HideToTray(true);
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|CloseApp|", exception);
            }
        }

        /// <summary>
        /// The parameter is converted to a string and parsed as a WindowPage. Scan either shows the
        /// stored results or starts a scan, Help does nothing, ShowCart starts a purchase, and
        /// every other page goes straight to ChangeScreen.
        /// </summary>
        public void ShowScreen(object parameter)
        {
            try
            {
                WindowPage page = EnumerableExtensions.ParseEnum<WindowPage>(Convert.ToString(parameter));
                if (page == WindowPage.Scan)
                {
                    cLastScanSettings lastScanSettings = null;
                    // Inner handler so that a failure while reading the last scan or starting the
                    // scan is logged under ShowScreen and the outer handler is not reached.
                    try
                    {
                        lastScanSettings = AppLogger.Settings.GetLastScanSettings();
                        // A last scan with errors shows its results instead of starting a new
                        // scan; only when there are none is the menu disabled and the scan
                        // started.
                        if (lastScanSettings.TotalErrorCount > 0)
                        {
                            this.ChangeScreen(WindowPage.ScanResult, ViewStates.ScanCategory.Overview, false, null, false);
                        }
                        else
                        {
                            ControlExtensions.SetMenuEnabled(false);
                            this.ChangeScreen(WindowPage.Scan, ViewStates.ScanCategory.Overview, false, null, false);
                            this.ScanDataContext.StartScan();
                        }
                    }
                    catch (Exception exception)
                    {
                        AppLogger.Log.Write("MainWindowViewModel|ShowScreen|", exception);
                    }
                }
                else if (page != WindowPage.Help)
                {
                    if (page == WindowPage.ShowCart)
                    {
                        // The nag source is written only while it is Unknown, so a source set
                        // earlier is kept and the cart icon is recorded only as a fallback.
                        if (AppLogger.CurrentNagSource == NagSource.Unknown)
                        {
                            AppLogger.CurrentNagSource = NagSource.From_MainWindowCartIcon;
                        }
                        // When the instant-activation nag is the open slider and its model exists,
                        // that nag's activation command runs instead of the generic cart.
                        if ((this.currentControl is InstantActivationNagView) && (this.inAppPurchaseModel != null))
                        {
                            this.inAppPurchaseModel.InstantActivationCommand.Execute(null);
                        }
                        else
                        {
                            PurchaseLauncher.OpenCart("", DiscountKind.Unknown, ActionSource.Unknown, OfferTier.None);
                        }
                    }
                    else
                    {
                        this.ChangeScreen(page, ViewStates.ScanCategory.Overview, false, null, false);
                    }
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|Scan|", exception);
            }
        }

        /// <summary>
        /// Prepares the settings screen first, so ChangeScreen is reached only after that
        /// preparation has run without throwing.
        /// </summary>
        public void ShowGeneralSettings()
        {
            try
            {
                this.PrepareSettingsScreen();
                this.ChangeScreen(WindowPage.Settings, ViewStates.ScanCategory.Overview, false, null, false);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|ShowGeneralSettings|", exception);
            }
        }

        /// <summary>
        /// With confirm set, a Yes/No prompt decides: Yes applies the language and returns true, No
        /// changes nothing and returns false. Without confirm, the language is stored in
        /// currentLanguage and applied, but the method still returns false, so the result reports
        /// only a confirmed change. changed is set before the settings are written, so a failure
        /// while applying after a Yes still returns true.
        /// </summary>
        private bool ChangeApplicationLanguage(LanguageItem language, bool confirm)
        {
            // Holds the chosen language for the Matches predicate used in the settings lookup
            // below.
            LanguageChange change = new LanguageChange();
            change.Language = language;
            bool changed = false;
            try
            {
                bool apply = false;
                if (confirm)
                {
                    DialogChoice choice = MessageBoxService.Show(AppLogger.GetOwnerWindow(), Localizer.GetLocalizedString("IDS_CHANGELANG"), MessageButtons.YesNo, null);
                    if (choice == DialogChoice.Yes)
                    {
                        changed = true;
                        apply = true;
                    }
                }
                else
                {
                    this.currentLanguage = change.Language;
                    apply = true;
                }
                if (apply)
                {
                    // Writes the language code, then stores the first settings language that
                    // change.Matches accepts (null if none does), saves the settings, and sets the
                    // "langreset" DWORD value to 1. ChangeTheme reads Settings.CurrentLanguage, so
                    // the assignment has to come before it, and LoadLanguageStrings then reloads
                    // text for the new choice.
                    AppLogger.Settings.LanguageCode = change.Language.GetCode();
                    AppLogger.Settings.CurrentLanguage = AppLogger.Settings.Languages.FirstOrDefault<ScanEntry>(new Func<ScanEntry, bool>(change.Matches));
                    AppLogger.Settings.Save();
                    AppLogger.WriteSetting<int>("langreset", 1, Microsoft.Win32.RegistryValueKind.DWord);
                    this.ChangeTheme();
                    this.LoadLanguageStrings();
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|ChangeApplicationLanguage|", exception);
            }
            return changed;
        }

        /// <summary>
        /// Reloads localized strings and the language list, then points LangIndex at the one entry
        /// that IsCurrentLanguage accepts. Single throws when no entry or more than one entry
        /// matches; that is logged and the screen refresh after it is skipped.
        /// </summary>
        private void LoadLanguageStrings()
        {
            try
            {
                Localizer localizer = new Localizer();
                localizer.Load();
                this.oMainWindowModel.ReloadLanguages();
                MainWindowModel model = this.oMainWindowModel;
                model.LangIndex = model.LangCollection.IndexOf(this.oMainWindowModel.LangCollection.Single<LanguageItem>(new Func<LanguageItem, bool>(this.IsCurrentLanguage)));
                // Only the Overview screen has its status view rebuilt here; on other screens
                // nothing more is done.
                switch (this.currentScreen)
                {
                    case WindowPage.Overview:
                        this.overviewScreen.SetStatusScreen(false);
                        break;
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|LoadLanguageStrings|", exception);
            }
        }

        /// <summary>
        /// Maps the current settings language to a theme dictionary. Chinese (PRC and Hong Kong
        /// SAR), Korean, Polish and any unlisted language use the English theme, and each pair of
        /// regional variants shares one file. Each call adds another merged dictionary instead of
        /// replacing one; WPF looks up merged dictionaries from the last added backwards, so the
        /// newest theme's keys take precedence.
        /// </summary>
        internal void ChangeTheme()
        {
            ResourceDictionary dictionary = null;
            try
            {
                dictionary = new ResourceDictionary();
                string themePath;
                switch (AppLogger.Settings.CurrentLanguage.GetLanguage())
                {
                    case Language.Chinese_PRC:
                    case Language.Chinese_Hong_Kong_SAR:
                    case Language.English:
                    case Language.Korean:
                    case Language.Polish:
                        themePath = "/Views/Themes/English.xaml";
                        break;

                    case Language.Danish:
                        themePath = "/Views/Themes/Danish.xaml";
                        break;

                    case Language.Dutch_Standard:
                        themePath = "/Views/Themes/Dutch.xaml";
                        break;

                    case Language.Finnish:
                        themePath = "/Views/Themes/Finnish.xaml";
                        break;

                    case Language.French_Standard:
                        themePath = "/Views/Themes/French.xaml";
                        break;

                    case Language.German_Standard:
                        themePath = "/Views/Themes/German.xaml";
                        break;

                    case Language.Italian_Standard:
                        themePath = "/Views/Themes/Italian.xaml";
                        break;

                    case Language.Japanese:
                        themePath = "/Views/Themes/Japanese.xaml";
                        break;

                    case Language.Norwegian_Nynorsk:
                    case Language.Norwegian_Bokmal:
                        themePath = "/Views/Themes/Norwegian.xaml";
                        break;

                    case Language.Portuguese_Portugal:
                    case Language.Portuguese_Brazil:
                        themePath = "/Views/Themes/Portuguese.xaml";
                        break;

                    case Language.Russian:
                        themePath = "/Views/Themes/Russian.xaml";
                        break;

                    case Language.Spanish_Spain:
                        themePath = "/Views/Themes/Spanish.xaml";
                        break;

                    case Language.Swedish:
                    case Language.Swedish_Finland:
                        themePath = "/Views/Themes/Swedish.xaml";
                        break;

                    default:
                        themePath = "/Views/Themes/English.xaml";
                        break;
                }
                dictionary.Source = new Uri(themePath, UriKind.Relative);
                Application.Current.Resources.MergedDictionaries.Add(dictionary);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|ChangeThemeAccordingToLanguage|", exception);
            }
        }

        /// <summary>
        /// Does nothing when no slider is recorded. It passes true as the second argument with
        /// action None to DialogHelper, then clears currentControl; if that call throws,
        /// currentControl stays set.
        /// </summary>
        internal void CloseOpenSlider(bool animate)
        {
            try
            {
                if (this.currentControl != null)
                {
                    DialogHelper.ShowSlider(this.currentControl, true, DialogHelper.DialogAction.None, null, animate);
                    this.currentControl = null;
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|CloseOpenSlider|", exception);
            }
        }

        /// <summary>
        /// Copies each sub-category's stored selection into the scanner's registry, security, disk
        /// and web settings. Several security choices drive two setters each, e.g. Sec_File_Folders
        /// drives both the file and the folder scan. Every lookup goes through
        /// GetSubCategorySelectedState, so a missing entry switches its part off.
        /// </summary>
        public void SetScanParams()
        {
            try
            {
                this.ScanDataContext.SetControlScan(this.GetSubCategorySelectedState(eSubTypes.Control));
                this.ScanDataContext.SetCurrentUserScan(this.GetSubCategorySelectedState(eSubTypes.CurrentUser));
                this.ScanDataContext.SetFileTypeScan(this.GetSubCategorySelectedState(eSubTypes.FileType_SoftwarePath));
                this.ScanDataContext.SetFontScan(this.GetSubCategorySelectedState(eSubTypes.Font));
                this.ScanDataContext.SetHelpScan(this.GetSubCategorySelectedState(eSubTypes.Help));
                this.ScanDataContext.SetSharedScan(this.GetSubCategorySelectedState(eSubTypes.Shared));
                this.ScanDataContext.SetStartupScan(this.GetSubCategorySelectedState(eSubTypes.Startup));
                this.ScanDataContext.SetUninstallScan(this.GetSubCategorySelectedState(eSubTypes.Uninstall));
                this.ScanDataContext.SetVirtualDeviceScan(this.GetSubCategorySelectedState(eSubTypes.VirtualDev));
                this.ScanDataContext.SetShortcutScan(this.GetSubCategorySelectedState(eSubTypes.StartMenu_Shortcuts));
                this.ScanDataContext.SetDeepScan(this.GetSubCategorySelectedState(eSubTypes.DeepScan));
                this.ScanDataContext.SetSoundScan(this.GetSubCategorySelectedState(eSubTypes.SoundStart));
                this.ScanDataContext.SetScanEnabled(true);
                bool fileFolders = this.GetSubCategorySelectedState(eSubTypes.Sec_File_Folders);
                this.ScanDataContext.SecurityScan.SetFileScan(fileFolders);
                this.ScanDataContext.SecurityScan.FolderScan(fileFolders);
                this.ScanDataContext.SecurityScan.ServiceScan(this.GetSubCategorySelectedState(eSubTypes.Sec_Services));
                bool softwares = this.GetSubCategorySelectedState(eSubTypes.Sec_Softwares);
                this.ScanDataContext.SecurityScan.SetSoftwareFileScan(softwares);
                this.ScanDataContext.SecurityScan.SoftwareScan(softwares);
                bool registry = this.GetSubCategorySelectedState(eSubTypes.Sec_Registry);
                this.ScanDataContext.SecurityScan.SetRegistryValueScan(registry);
                this.ScanDataContext.SecurityScan.RegistryScan(registry);
                this.ScanDataContext.SecurityScan.StartupScan(this.GetSubCategorySelectedState(eSubTypes.Sec_Startup));
                bool firefox = this.GetSubCategorySelectedState(eSubTypes.Sec_FF);
                this.ScanDataContext.SecurityScan.SetFirefoxProfileScan(firefox);
                this.ScanDataContext.SecurityScan.FirefoxScan(firefox);
                bool chrome = this.GetSubCategorySelectedState(eSubTypes.Sec_GC);
                this.ScanDataContext.SecurityScan.SetChromeProfileScan(chrome);
                this.ScanDataContext.SecurityScan.ChromeScan(chrome);
                this.ScanDataContext.SecurityScan.InternetExplorerScan(this.GetSubCategorySelectedState(eSubTypes.Sec_IE));
                // The security options are read back through the getter overloads of the same scan
                // methods, so they hold whatever the scanner accepted above.
                this.ScanDataContext.SecurityOptions.FileFolders = this.ScanDataContext.SecurityScan.FolderScan();
                this.ScanDataContext.SecurityOptions.Registry = this.ScanDataContext.SecurityScan.RegistryScan();
                this.ScanDataContext.SecurityOptions.Softwares = this.ScanDataContext.SecurityScan.SoftwareScan();
                this.ScanDataContext.SecurityOptions.Services = this.ScanDataContext.SecurityScan.ServiceScan();
                this.ScanDataContext.SecurityOptions.Startup = this.ScanDataContext.SecurityScan.StartupScan();
                this.ScanDataContext.SecurityOptions.InternetExplorer = this.ScanDataContext.SecurityScan.InternetExplorerScan();
                this.ScanDataContext.SecurityOptions.Chrome = this.ScanDataContext.SecurityScan.ChromeScan();
                this.ScanDataContext.SecurityOptions.Firefox = this.ScanDataContext.SecurityScan.FirefoxScan();
                // Browsers is set true when any one of the three browser options is on; when none
                // is, this code leaves it as it was.
                if ((this.ScanDataContext.SecurityOptions.InternetExplorer || this.ScanDataContext.SecurityOptions.Chrome) || this.ScanDataContext.SecurityOptions.Firefox)
                {
                    this.ScanDataContext.SecurityOptions.Browsers = true;
                }
                this.ScanDataContext.DiskScan.SetIETrace(this.GetSubCategorySelectedState(eSubTypes.Disk_IETrace));
                this.ScanDataContext.DiskScan.SetFirefoxTrace(this.GetSubCategorySelectedState(eSubTypes.Disk_FFTrace));
                this.ScanDataContext.DiskScan.SetChromeTrace(this.GetSubCategorySelectedState(eSubTypes.Disk_CGTrace));
                this.ScanDataContext.DiskScan.SetSystemFiles(this.GetSubCategorySelectedState(eSubTypes.Disk_System));
                this.ScanDataContext.DiskScan.SetTempFiles(this.GetSubCategorySelectedState(eSubTypes.Disk_TempFiles));
                this.ScanDataContext.DiskScan.SetLogFiles(this.GetSubCategorySelectedState(eSubTypes.Disk_LogFilesActivityTrace));
                this.ScanDataContext.DiskScan.SetFontCache(this.GetSubCategorySelectedState(eSubTypes.Disk_WPFFont));
                this.ScanDataContext.DiskScan.SetThumbCache(this.GetSubCategorySelectedState(eSubTypes.Disk_ThumbCache));
                this.ScanDataContext.WebScan.SetIEAddons(this.GetSubCategorySelectedState(eSubTypes.Web_AddonIE));
                this.ScanDataContext.WebScan.SetFirefoxAddons(this.GetSubCategorySelectedState(eSubTypes.Web_AddonFF));
                this.ScanDataContext.WebScan.SetChromeAddons(this.GetSubCategorySelectedState(eSubTypes.Web_AddonGC));
                this.ScanDataContext.WebScan.SetFirewall(this.GetSubCategorySelectedState(eSubTypes.Web_Firewall));
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|SetScanParms", exception);
            }
        }

        /// <summary>
        /// Returns the SelectedState of the first stored scan type whose sub-category matches; a
        /// sub-type with no entry gives false. If an exception occurs, the initial true is
        /// returned, so a failure counts as selected.
        /// </summary>
        internal bool GetSubCategorySelectedState(eSubTypes subType)
        {
            ScanTypeFilter filter = new ScanTypeFilter();
            filter.SubCategory = subType;
            bool selected = true;
            try
            {
                // An empty or missing list in the settings is seeded from a copy of the scanner's
                // own scan types, so the first lookup also fills the settings.
                if ((AppLogger.Settings.GetScanTypes() == null) || (AppLogger.Settings.GetScanTypes().Count == 0))
                {
                    AppLogger.Settings.SetScanTypes(new List<Scan_Type_Results>(this.ScanDataContext.ScanTypes));
                }
                Scan_Type_Results result = AppLogger.Settings.GetScanTypes().FirstOrDefault<Scan_Type_Results>(new Func<Scan_Type_Results, bool>(filter.Matches));
                selected = result != null ? result.SelectedState : false;
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|GetSubCategorySelectedState", exception);
            }
            return selected;
        }

        /// <summary>
        /// Empties the scanner's result data and web items when they exist, and resets
        /// progressTicks to 0 so OnScanProgress starts counting toward its first update again.
        /// </summary>
        public void ResetVars()
        {
            try
            {
                if (this.ScanDataContext.Data != null)
                {
                    this.ScanDataContext.Data.Clear();
                }
                if (this.ScanDataContext.WebScan != null)
                {
                    this.ScanDataContext.WebScan.Items.Clear();
                }
                this.progressTicks = 0;
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|ResetVars", exception);
            }
        }

        /// <summary>
        /// Order matters. Running tasks are stopped and StopRequested is cleared first, so an
        /// earlier stop request cannot end the new scan. Screens, history and counters are reset,
        /// then SetScanParams loads the category choices, and only after that does StartScan run,
        /// reading them. When the product is not activated, the next reminder is set seven days
        /// from now.
        /// </summary>
        private void StartSystemScan(bool started)
        {
            try
            {
                this.StopRunningTasks();
                if (this.ScanDataContext == null)
                {
                    // A scanner is created only when none exists, so an existing one is kept along
                    // with its ScanTypes, which SetScanParams and the scan callbacks read.
                    this.ScanDataContext = new RegistryCleaner();
                }
                AppLogger.StopRequested = false;
                this.ResetScreens(true);
                ScanHistory.Clear();
                ControlExtensions.SetMenuEnabled(false);
                this.systemScanStarted = started;
                AppLogger.ScanInProgress = true;
                this.SetNotifyTitle(Localizer.GetLocalizedString("IDS_NOTIFY_TITLE2"));
                this.ResetVars();
                this.SetScanParams();
                this.scanController.RemoveElementsNamed(null);
                this.StartProgressTimer();
                if (!AppLogger.IsActivated())
                {
                    AppLogger.Store.SetNextReminder(DateTime.Now.AddDays(7.0));
                }
                this.ScanDataContext.StartScan();
                AppLogger.Log.Write("StartCompleteScan inside", new object[0]);
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|StartSystemScan|", exception);
            }
        }

        /// <summary>
        /// Puts the localized initial texts into both summary labels before any section has been
        /// reported.
        /// </summary>
        private void SetInitialScanText()
        {
            this.ScanSummary.ScanSectionText = Localizer.GetLocalizedString("IDS_INITIAL_SCANSEC");
            this.ScanSummary.CurrentScanPath = Localizer.GetLocalizedString("IDS_INITIAL_SCAN");
        }

        /// <summary>
        /// Takes the first scan type that IsSectionSelected accepts and shows its main category and
        /// localized sub-category as the current section. If no type matches, results is null and
        /// the failure is only logged. The path label gets the initial section text, and the first
        /// suspect item is shown through the dispatcher before the view is refreshed.
        /// </summary>
        private void OnScanInitiated(int itemCount)
        {
            try
            {
                Scan_Type_Results results = this.ScanDataContext.ScanTypes.FirstOrDefault<Scan_Type_Results>(new Func<Scan_Type_Results, bool>(IsSectionSelected));
                this.ScanSummary.MainScanSection = results.MainCatagory;
                this.ScanSummary.eSecurityScanStatus = ScanStates.SecurityScanStatus.ScanStarted;
                this.ScanSummary.ScanSectionText = Localizer.GetLocalizedString(EnumKeyResolver.GetKey(results.SubCatagory));
                this.ScanSummary.CurrentScanPath = Localizer.GetLocalizedString("IDS_INITIAL_SCANSEC");
                this.ScanSummary.ScanSubSection = results.SubCatagory;
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(this.ShowFirstSuspectItem));
                this.RefreshView();
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|oSecurityScanner_ScanInitiated", exception);
            }
        }

        /// <summary>
        /// Counts every progress callback but updates the shown path and refreshes the view only on
        /// each 250th, e.g. ticks 250 and 500, which limits refreshes during a scan. The scan type
        /// is not used.
        /// </summary>
        private void OnScanProgress(string path, eSecScanType scanType)
        {
            try
            {
                this.progressTicks++;
                if ((this.progressTicks % 250) == 0)
                {
                    this.ScanSummary.CurrentScanPath = path;
                    this.RefreshView();
                }
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|oSecurityScanner_ScanProgress", exception);
            }
        }

        /// <summary>
        /// Finds the scan type that SectionFilter matches for the reported section and shows its
        /// main category and localized sub-category; if none matches, the null result is caught and
        /// logged.
        /// </summary>
        private void OnSectionScanChanged(eSecScanType scanType)
        {
            SectionFilter filter = new SectionFilter();
            filter.ScanType = scanType;
            try
            {
                Scan_Type_Results results = this.ScanDataContext.ScanTypes.FirstOrDefault<Scan_Type_Results>(new Func<Scan_Type_Results, bool>(filter.Matches));
                this.ScanSummary.MainScanSection = results.MainCatagory;
                this.ScanSummary.ScanSectionText = Localizer.GetLocalizedString(EnumKeyResolver.GetKey(results.SubCatagory));
                this.ScanSummary.ScanSubSection = results.SubCatagory;
                this.RefreshView();
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("MainWindowViewModel|oSecurityScanner_SectionScanChanged", exception);
            }
        }

        /// <summary>
        /// Adds one to the progress value for each finished item and refreshes the view; there is
        /// no handler here, so a failure reaches the caller.
        /// </summary>
        private void OnScanItemCompleted(eSecScanType scanType)
        {
            this.ScanSummary.CurrentProgressValue += 1L;
            this.RefreshView();
        }

        /// <summary>
        /// Adds one to the found-item total and then shows the found items through the dispatcher;
        /// the log entry includes the scan type.
        /// </summary>
        private void OnItemFound(eSecScanType scanType)
        {
            try
            {
                this.ScanSummary.SecurityTotalValue += 1;
                DispatcherHelper.Invoke(Application.Current.Dispatcher, new Action(this.ShowFoundItems));
            }
            catch (Exception exception)
            {
                AppLogger.Log.Write("oSecurityScanner_ItemFound " + scanType, exception);
            }
        }
    }
}
