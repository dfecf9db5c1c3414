/*
 * View model for a tray pop-up that shows either the last scan's remaining issues or the results
 * of a trial clean, as a plain or discount upgrade offer. The constructor fills fixed header
 * texts, applies a dark or light palette based on the Windows theme, and sets a placeholder
 * countdown. ResetData chooses the texts and counts from the last-scan or trial-clean data,
 * remembers the discount kind, and starts a new CountdownTimer whose ticks update TimeLeft and
 * whose end closes the pop-up. AcceptCommand and Accept_Upgrade_Command both close the pop-up
 * first and then branch on IsDiscountNag and IsCleanNag as left by the latest ResetData. Errors
 * are logged, not rethrown.
 */
using System;
using System.Windows;
using ElraRo.Base;

namespace App.Dashboard
{
    public sealed class TrayNotifierViewModel : NotifierViewModel
    {
        #region Constructor
        public TrayNotifierViewModel()
        {
            try
            {
                // The four row headers are fixed resource texts; ResetData only changes the counts
                // beside them.
                MalwareItem = LocalizedStrings.GetLocalizedString("IDS_HEADER1");
                JunkPrivacyItem = LocalizedStrings.GetLocalizedString("IDS_HEADER2");
                RegistryItem = LocalizedStrings.GetLocalizedString("IDS_HEADER3");
                WebItem = LocalizedStrings.GetLocalizedString("IDS_HEADER4");

                // Placeholder text with both arguments empty. ResetData replaces it on every path,
                // except when reading the trial stats fails.
                Description = String.Format(LocalizedStrings.GetLocalizedString("IDS_DISCOUNT_FIX_TEXT"), "", "");

                // Must be created before SetThemeColor below writes into it.
                TrayNotifierTheme = new ThemeSettings();

                // Passes a ThemeKind, so the palette overload runs and not the command handler
                // that takes an object.
                SetThemeColor(AppContext.IsWinThemeBlack() == true ? ThemeKind.Dark : ThemeKind.Light);
                // The heading inserts the product's short name from WinInfo.
                Heading = String.Format(LocalizedStrings.GetLocalizedString("IDS_APP_FOR_WIN"), AppContext.WinInfo.GetProductSmallName());

                // This text is shown until the first TimerElapsedEvent tick overwrites TimeLeft.
                TimeLeft = "00:59:59";
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|WindowTrayNotifierNewViewModel|", ex);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Set by ResetData. It is passed on as the activation source only when the pop-up is a
        /// discount offer.
        /// </summary>
        private DiscountKind compleTrayType;
        /// <summary>
        /// Null until the first ResetData; each ResetData replaces it. CloseThis checks it for null
        /// before use.
        /// </summary>
        private CountdownTimer oCountdownTimer;

        /// <summary>
        /// ResetData sets this on the clean, non-discount path and back to false on every other
        /// call.
        /// </summary>
        public bool IsCleanNag { get; set; }
        /// <summary>
        /// Set from the isDiscount argument of ResetData. Both command handlers branch on it first.
        /// </summary>
        private bool _isDiscountNag;
        public bool IsDiscountNag
        {
            get
            {
                return _isDiscountNag;
            }
            set
            {
                _isDiscountNag = value;
                RaisePropertyChanged("IsDiscountNag");
            }
        }

        #region TrayNotifierTheme

        private ThemeSettings _trayNotifierTheme;
        public ThemeSettings TrayNotifierTheme
        {
            get { return _trayNotifierTheme; }
            set { _trayNotifierTheme = value; RaisePropertyChanged("TrayNotifierTheme"); }
        }

        #endregion


        #region Heading
        private string _heading;
        public string Heading
        {
            get { return _heading; }
            set { _heading = value; RaisePropertyChanged("Heading"); }
        }
        #endregion

        #region Title
        private string _title;
        public string Title
        {
            get { return _title; }
            set { _title = value; RaisePropertyChanged("Title"); }
        }
        #endregion

        #region Description
        private string _description;
        public string Description
        {
            get { return _description; }
            set { _description = value; RaisePropertyChanged("Description"); }
        }
        #endregion

        #region MalwareItem
        private string _malwareItem;
        public string MalwareItem
        {
            get { return _malwareItem; }
            set { _malwareItem = value; RaisePropertyChanged("MalwareItem"); }
        }
        #endregion

        #region JunkPrivacyItem
        private string _junkPrivacyItem;
        public string JunkPrivacyItem
        {
            get { return _junkPrivacyItem; }
            set { _junkPrivacyItem = value; RaisePropertyChanged("JunkPrivacyItem"); }
        }
        #endregion

        #region RegistryItem
        private string _registryItem;
        public string RegistryItem
        {
            get { return _registryItem; }
            set { _registryItem = value; RaisePropertyChanged("RegistryItem"); }
        }
        #endregion

        #region WebItem
        private string _webItem;
        public string WebItem
        {
            get { return _webItem; }
            set { _webItem = value; RaisePropertyChanged("WebItem"); }
        }
        #endregion

        #region LimitedTimeLeft
        /// <summary>
        /// Set only on discount paths; a later non-discount ResetData leaves the earlier text in
        /// place.
        /// </summary>
        private string _limitedTimeLeft;
        public string LimitedTimeLeft
        {
            get { return _limitedTimeLeft; }
            set { _limitedTimeLeft = value; RaisePropertyChanged("LimitedTimeLeft"); }
        }
        #endregion

        #region TimeLeft
        private string _timeLeft;
        public string TimeLeft
        {
            get { return _timeLeft; }
            set { _timeLeft = value; RaisePropertyChanged("TimeLeft"); }
        }
        #endregion

        #region FixAllIssue
        private string _fixAllIssue;
        public string FixAllIssue
        {
            get { return _fixAllIssue; }
            set { _fixAllIssue = value; RaisePropertyChanged("FixAllIssue"); }
        }
        #endregion

        #region IsCleanCompleted
        /// <summary>
        /// False when the last scan still has errors and true on the trial-clean path.
        /// </summary>
        private bool _isCleanCompleted;
        public bool IsCleanCompleted
        {
            get { return _isCleanCompleted; }
            set { _isCleanCompleted = value; RaisePropertyChanged("IsCleanCompleted"); }
        }
        #endregion

        #region SecurityCount
        /// <summary>
        /// Taken from the last-scan settings when errors remain, otherwise from the trial-clean
        /// totals; the same applies to the other three counts.
        /// </summary>
        private int _securityCount;
        public int SecurityCount
        {
            get { return _securityCount; }
            set { _securityCount = value; RaisePropertyChanged("SecurityCount"); }
        }
        #endregion

        #region JunkPrivacyCount
        private int _junkPrivacyCount;
        public int JunkPrivacyCount
        {
            get { return _junkPrivacyCount; }
            set { _junkPrivacyCount = value; RaisePropertyChanged("JunkPrivacyCount"); }
        }
        #endregion

        #region RegistryCount
        private int _registryCount;
        public int RegistryCount
        {
            get { return _registryCount; }
            set { _registryCount = value; RaisePropertyChanged("RegistryCount"); }
        }
        #endregion

        #region WebSecurityCount
        private int _webSecurityCount;
        public int WebSecurityCount
        {
            get { return _webSecurityCount; }
            set { _webSecurityCount = value; RaisePropertyChanged("WebSecurityCount"); }
        }
        #endregion

        #endregion

        #region Commands
        /// <summary>
        /// Each read builds a new RelayCommand around AcceptClicked.
        /// </summary>
        public System.Windows.Input.ICommand AcceptCommand => new RelayCommand(AcceptClicked);

        /// <summary>
        /// Each read builds a new RelayCommand around SetThemeColor.
        /// </summary>
        public System.Windows.Input.ICommand Accept_Upgrade_Command
        {
            get
            {
                return new RelayCommand(SetThemeColor);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Despite its name, this handler closes the pop-up and launches a purchase on every
        /// branch. Unlike AcceptClicked, it sets the upgraded nag source for both non-discount
        /// cases. When the pop-up is not the clean nag, it also resets the main window before
        /// launching the purchase.
        /// </summary>
        private void SetThemeColor(object parameter)
        {
            try
            {
                // Closing first stops the countdown, so its end event cannot close the pop-up a
                // second time.
                CloseThis(parameter);
                if (IsDiscountNag == true)
                {
                    AppContext.CurrentNagSource = cEnumsAll.NagSource.From_TrayNotifierDiscountNag;
                    // The discount kind is stored on MainApplication and then read back as the
                    // argument to the purchase launch.
                    MainApplication.activationSource = compleTrayType;
                    PurchaseLauncher.LaunchPurchase("", MainApplication.activationSource, ActionSource.Unknown, ActionOptions.None);
                }
                else
                {
                    AppContext.CurrentNagSource = cEnumsAll.NagSource.From_TrayNotifierUpgraded;
                    if (IsCleanNag == false)
                    {
                        // The main window's data is reset through the application Dispatcher, and
                        // then the purchase launch is called.
                        Application.Current.Dispatcher.DoInvokeAction(delegate
                        {
                            ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ResetData();
                        });
                        PurchaseLauncher.LaunchPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                    }
                    else
                    {
                        PurchaseLauncher.LaunchPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|AcceptClicked|", ex);
            }

        }

        /// <summary>
        /// Has three outcomes. A discount pop-up buys with the remembered discount kind. A pop-up
        /// that is not the clean nag resets the main window without a purchase. The clean nag buys
        /// with DiscountKind.Unknown.
        /// </summary>
        private void AcceptClicked(object parameter)
        {
            try
            {
                // Closed first for the same reason as in SetThemeColor: it stops the countdown.
                CloseThis(parameter);
                if (IsDiscountNag == true)
                {
                    AppContext.CurrentNagSource = cEnumsAll.NagSource.From_TrayNotifierDiscountNag;
                    MainApplication.activationSource = compleTrayType;
                    PurchaseLauncher.LaunchPurchase("", MainApplication.activationSource, ActionSource.Unknown, ActionOptions.None);
                }
                else if (IsCleanNag == false)
                {
                    AppContext.CurrentNagSource = cEnumsAll.NagSource.From_TrayNotifierUpgraded;
                    Application.Current.Dispatcher.DoInvokeAction(delegate
                    {
                        ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ResetData();
                    });
                }
                else
                {
                    // The nag source is not updated on this branch, so it keeps whatever value was
                    // set earlier.
                    PurchaseLauncher.LaunchPurchase("", DiscountKind.Unknown, ActionSource.Unknown, ActionOptions.None);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|AcceptClicked|", ex);
            }

        }

        /// <summary>
        /// Stops the countdown, then closes the pop-up by the Name of its view, on the UI
        /// dispatcher, so it can be called from timer or command threads.
        /// </summary>
        private void CloseThis(object parameter)
        {
            try
            {
                // Null before the first ResetData.
                if (oCountdownTimer != null)
                {
                    oCountdownTimer.CloseThis();
                }
                Application.Current.Dispatcher.DoInvokeAction(delegate
                {
                    // The window to close is found by the Name of this view model's view.
                    ControlExtensions.CloseWindow(((FrameworkElement)ControlExtensions.GetView(this)).Name);

                });
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|CloseThis|", ex);
            }

        }
        #endregion

        #region Events
        /// <summary>
        /// Flags are written first and IsCleanNag is cleared, so only the non-discount clean path
        /// turns it back on. After the texts, any earlier timer is torn down and a new one is
        /// started. The EnumTrayType value goes into the discount texts as its numeric value
        /// converted to text.
        /// </summary>
        internal void ResetData(bool isDiscount, DiscountKind EnumTrayType)
        {
            try
            {
                IsDiscountNag = isDiscount;
                IsCleanNag = false;
                compleTrayType = EnumTrayType;
                // Must run before LastScanSettings is read below.
                LoadLastScanSettings();
                // Set from GetFinalLevel even when the error total is zero.
                EFinalLevel = (ScanStates.ScanLevel)LastScanSettings.GetFinalLevel();
                // A positive total shows the remaining issues; otherwise the trial-clean totals
                // are shown instead.
                if (LastScanSettings.TotalErrorCount > 0)
                {
                    // Overwritten in both sub-branches. In the end a discount shows the upgrade
                    // text and a non-discount shows the fix-all text.
                    FixAllIssue = LocalizedStrings.GetLocalizedString("IDS_UPGRADE_NOW");
                    SecurityCount = LastScanSettings.SecCount;
                    JunkPrivacyCount = LastScanSettings.JunkPrivCount;
                    RegistryCount = LastScanSettings.RegCount;
                    WebSecurityCount = LastScanSettings.WebSecCount;
                    IsCleanCompleted = false;
                    if (isDiscount == true)
                    {
                        FixAllIssue = LocalizedStrings.GetLocalizedString("IDS_UPGRADE_NOW");
                        Title = String.Format(LocalizedStrings.GetLocalizedString("IDS_ADDITIONAL_DISCOUNT"), ((int)EnumTrayType).ToString());
                        LimitedTimeLeft = LocalizedStrings.GetLocalizedString("IDS_LIMITED_OFFER");
                        // The web-only test compares the two totals for equality. Example: 3 and 3
                        // picks the web discount text; 5 and 3 picks the scan discount text with
                        // the total 5.
                        if (LastScanSettings.TotalErrorCount == LastScanSettings.WebSecCount)
                        {
                            Description = String.Format(LocalizedStrings.GetLocalizedString("IDS_WEB_OFFER_DISCOUNT_DESC"), ((int)EnumTrayType).ToString());
                        }
                        else
                        {
                            Description = String.Format(LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DISCOUNT_DESC"), LastScanSettings.TotalErrorCount, ((int)EnumTrayType).ToString());
                        }

                    }
                    else
                    {
                        FixAllIssue = LocalizedStrings.GetLocalizedString("IDS_FIX_ALL_ISSU");
                        Description = LocalizedStrings.GetLocalizedString("IDS_SECURITYN_NAG_DESCRIPTION");
                        // The web-only title is checked first. Example: a total of 2 with
                        // WebSecCount 2 gets the web title. Otherwise a total of 1 uses the _1
                        // resource and a total of 3 uses the plural one.
                        if (LastScanSettings.TotalErrorCount == LastScanSettings.WebSecCount)
                        {
                            Title = String.Format(LocalizedStrings.GetLocalizedString("IDS_TRAY_WEB_PROTECTION_TITLE"), LastScanSettings.TotalErrorCount);
                        }
                        else
                        {
                            Title = String.Format(LastScanSettings.TotalErrorCount > 1 ? LocalizedStrings.GetLocalizedString("IDS_REG_ERR_FOUND") : LocalizedStrings.GetLocalizedString("IDS_REG_ERR_FOUND_1"), LastScanSettings.TotalErrorCount);
                        }


                    }

                }
                else
                {
                    // Reached when TotalErrorCount is zero or less; the texts come from the
                    // trial-clean stats instead.
                    ElraRo.Settings.cTrialCleanStats trialCleanStats = null;

                    // A failure here is logged on its own, and the outer code still continues to
                    // restart the countdown with the earlier texts left in place.
                    try
                    {
                        // If this returns null, the next call that uses it throws into the inner
                        // catch, and none of the counts or texts below are updated.
                        trialCleanStats = AppContext.Settings.GetTrialCleanConfigStats();

                        FixAllIssue = LocalizedStrings.GetLocalizedString("IDS_UPGRADE_NOW");
                        IsCleanCompleted = true;
                        SecurityCount = trialCleanStats.GetTotalSecurity();
                        JunkPrivacyCount = trialCleanStats.GetTotalJunkPrivacy();
                        RegistryCount = trialCleanStats.GetTotalRegistry();
                        WebSecurityCount = trialCleanStats.GetTotalWebSecurity();
                        if (isDiscount == true)
                        {
                            Title = String.Format(LocalizedStrings.GetLocalizedString("IDS_ADDITIONAL_DISCOUNT"), ((int)EnumTrayType).ToString());
                            Description = String.Format(LocalizedStrings.GetLocalizedString("IDS_OFFER_DISCOUNT_DESC"), trialCleanStats.GetTotalErrorString(), ((int)EnumTrayType).ToString());
                            LimitedTimeLeft = LocalizedStrings.GetLocalizedString("IDS_LIMITED_OFFER");
                        }
                        else
                        {
                            // The only place IsCleanNag becomes true: the trial-clean path without
                            // a discount.
                            IsCleanNag = true;
                            FixAllIssue = LocalizedStrings.GetLocalizedString("IDS_UPGRADE_NOW");
                            Title = String.Format(LocalizedStrings.GetLocalizedString("IDS_JUNK_PRIVACY_NAG_CLEAN_TITLE"), trialCleanStats.GetTotalErrorString());
                            Description = String.Format(LocalizedStrings.GetLocalizedString("IDS_OFFER_DESC"), trialCleanStats.GetTotalErrorString());
                        }

                    }
                    catch (Exception ex)
                    {
                        AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|ResetData|TrialCleanStats|", ex);
                    }

                }

                // The previous timer's tick handler is detached before it is stopped, so it can no
                // longer write TimeLeft alongside the new timer.
                if (oCountdownTimer != null)
                {
                    oCountdownTimer.TimerElapsedEvent -= ResetCountdownTime;
                    oCountdownTimer.CloseThis();
                    oCountdownTimer = null;
                }
                // A fresh timer is started for each ResetData; PerformAction is called only after
                // both handlers are attached.
                oCountdownTimer = new CountdownTimer();
                oCountdownTimer.TimerElapsedEvent += ResetCountdownTime;
                oCountdownTimer.CountdownElapsedEvent += oCountdownTimer_CloseThis;
                oCountdownTimer.PerformAction();
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|ResetData|", ex);
            }
        }

        /// <summary>
        /// Runs when the countdown ends. It stops the timer and, unlike CloseThis, calls
        /// CloseWindow directly instead of going through the Dispatcher.
        /// </summary>
        private void oCountdownTimer_CloseThis()
        {
            try
            {
                oCountdownTimer.CloseThis();
                ControlExtensions.CloseWindow(((FrameworkElement)ControlExtensions.GetView(this)).Name);
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|oCountdownTimer_CloseThis|", ex);
            }

        }

        /// <summary>
        /// Copies each tick's text into TimeLeft, replacing the constructor's placeholder.
        /// </summary>
        private void ResetCountdownTime(string timeLeft)
        {
            try
            {
                TimeLeft = timeLeft;

            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|ResetCountdownTime|", ex);
            }

        }

        /// <summary>
        /// Fills TrayNotifierTheme for the given kind.
        /// </summary>
        private void SetThemeColor(ThemeKind themeType)
        {
            try
            {

                ThemeKind lothemeType = themeType;
                // The Dark case sets the dark palette, with black TextColor and white
                // TimerCountColor. The default case repeats the Light values exactly, so any other
                // ThemeKind gets the light palette.
                switch (lothemeType)
                {
                    case ThemeKind.Dark:
                        {
                            TrayNotifierTheme.IsDarkTheme = true;
                            TrayNotifierTheme.BackColor = "#1A1A1A";
                            TrayNotifierTheme.TopBackColor = "#262626";
                            TrayNotifierTheme.ItemBackColor = "#444444";
                            TrayNotifierTheme.TimerCountColor = "#FFFFFF";
                            TrayNotifierTheme.TextColor = "#000000";
                            TrayNotifierTheme.TimeLeftTextColor = "#8A8A8A";
                            TrayNotifierTheme.CountBackColor = "#DC3115";
                        }
                        break;
                    case ThemeKind.Light:
                        {
                            TrayNotifierTheme.IsDarkTheme = false;
                            TrayNotifierTheme.BackColor = "#FFFFFF";
                            TrayNotifierTheme.TopBackColor = "#0177D7";
                            TrayNotifierTheme.ItemBackColor = "#015DA8";
                            TrayNotifierTheme.TimerCountColor = "#ED6300";
                            TrayNotifierTheme.TextColor = "#FFFFFF";
                            TrayNotifierTheme.TimeLeftTextColor = "#000000";
                            TrayNotifierTheme.CountBackColor = "#ED6300";
                        }
                        break;
                    default:
                        {
                            TrayNotifierTheme.IsDarkTheme = false;
                            TrayNotifierTheme.BackColor = "#FFFFFF";
                            TrayNotifierTheme.TopBackColor = "#0177D7";
                            TrayNotifierTheme.ItemBackColor = "#015DA8";
                            TrayNotifierTheme.TimerCountColor = "#ED6300";
                            TrayNotifierTheme.TextColor = "#FFFFFF";
                            TrayNotifierTheme.TimeLeftTextColor = "#000000";
                            TrayNotifierTheme.CountBackColor = "#ED6300";
                        }
                        break;
                }

            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowTrayNotifierNewViewModel|SetThemeColor|", ex);
            }
        }
        #endregion
    }
}
