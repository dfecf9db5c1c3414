/*
 * Backs a nag window that summarizes the last saved scan. LoadLastScanStatus reads the last-scan
 * settings once and pushes titles, per-category ScanLevel values and button text into bindable
 * properties, each of which raises change notification under its own name. StartCleanCommand runs
 * StartClean, which closes this window and brings up the main window. It then either resets the
 * main window's data or moves to the scan-result page, depending on IsOnlyWebSecCount. That flag
 * is only set by LoadLastScanStatus, so the load must run before the command is used; otherwise
 * the scan-result branch is always taken. Errors in both methods are caught and logged, not
 * rethrown.
 */
using System;
using System.Windows;
using ElraRo.Base;

namespace App.Dashboard
{

    public sealed class PpiNagViewModel : ViewModelBase
    {
        #region Constructor
        public PpiNagViewModel()
        {
            try
            {
                // Goes through the property, so a change notification is raised. The other
                // properties keep their default values until LoadLastScanStatus runs.
                bIsImgShield = false;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowPPINagViewModel|WindowPPINagViewModel()|", ex);
            }
        }
        #endregion

        #region Properties

        #region bIsFromCenterNag  
        /// <summary>
        /// Nothing in this class sets this to true: the constructor and every LoadLastScanStatus
        /// call set it to false.
        /// </summary>
        bool _bIsImgShield;
        public bool bIsImgShield
        {
            get
            {
                return _bIsImgShield;
            }
            set
            {
                _bIsImgShield = value;
                RaisePropertyChanged("bIsImgShield");
            }
        }

        #endregion
        #region LastScanResultData

        /// <summary>
        /// Assigned last in LoadLastScanStatus, after every derived property has been filled. If
        /// the load throws earlier, this keeps the object from the previous load.
        /// </summary>
        private ElraRo.Settings.cLastScanSettings _LastScanDetails;
        public ElraRo.Settings.cLastScanSettings LastScanDetails
        {
            get
            {
                return _LastScanDetails;
            }
            set
            {
                _LastScanDetails = value;
                RaisePropertyChanged("LastScanDetails");
            }
        }

        /// <summary>
        /// Cleared at the start of each load. It is true only when the product is not registered
        /// and every error is a web-security one. StartClean branches on it.
        /// </summary>
        bool _IsOnlyWebSecCount;
        public bool IsOnlyWebSecCount
        {
            get
            {
                return _IsOnlyWebSecCount;
            }
            set
            {
                _IsOnlyWebSecCount = value;
                RaisePropertyChanged("IsOnlyWebSecCount");
            }
        }
        #endregion

        #region LastScanStatusText

        private string _LastScanStatusText;
        public string LastScanStatusText
        {
            get
            {
                return _LastScanStatusText;
            }
            set
            {
                _LastScanStatusText = value;
                RaisePropertyChanged("LastScanStatusText");
            }
        }

        #endregion

        #region LastScanStatusDescription

        public string lastScanStatusDescription;
        /// <summary>
        /// On the web-only path of one load, this is set twice: first to the fix-the-problems text,
        /// then to the offer-scan text.
        /// </summary>
        public string LastScanStatusDescription
        {
            get
            {
                return lastScanStatusDescription;
            }
            set
            {
                lastScanStatusDescription = value;
                RaisePropertyChanged("LastScanStatusDescription");
            }
        }

        #endregion

        #region FixUpgradeNow

        /// <summary>
        /// Button text. It defaults to the fix-all text on each load and is replaced by the
        /// run-full-scan text only on the web-only path.
        /// </summary>
        private string _FixUpgradeNow;
        public string FixUpgradeNow
        {
            get
            {
                return _FixUpgradeNow;
            }
            set
            {
                _FixUpgradeNow = value;
                RaisePropertyChanged("FixUpgradeNow");
            }
        }

        #endregion

        #region TitleDescription

        /// <summary>
        /// Filled from TotalErrorCount; a total of exactly one picks the singular resource.
        /// </summary>
        private string _TitleDescription;
        public string TitleDescription
        {
            get
            {
                return _TitleDescription;
            }
            set
            {
                _TitleDescription = value;
                RaisePropertyChanged("TitleDescription");
            }
        }

        #endregion

        /// <summary>
        /// Unknown when TotalErrorCount is not above zero; otherwise it holds GetFinalLevel's
        /// result cast to ScanLevel.
        /// </summary>
        private ScanStates.ScanLevel _EFinalLevel;
        public ScanStates.ScanLevel EFinalLevel
        {
            get
            {
                return _EFinalLevel;
            }
            set
            {
                _EFinalLevel = value;
                RaisePropertyChanged("EFinalLevel");
            }
        }

        #region SecurityScanSettingsTitle

        /// <summary>
        /// Malware row title, formatted with SecCount.
        /// </summary>
        private string _MalwareTitle;
        public string MalwareTitle
        {
            get
            {
                return _MalwareTitle;
            }
            set
            {
                _MalwareTitle = value;
                RaisePropertyChanged("MalwareTitle");
            }
        }

        #endregion

        #region JunkPrivacyScanSettingsTitle

        /// <summary>
        /// Disk row title, formatted with JunkPrivSize passed through SizeFormatter.FormatSize.
        /// </summary>
        private string _DiscSpeedupTitle;
        public string DiscSpeedupTitle
        {
            get
            {
                return _DiscSpeedupTitle;
            }
            set
            {
                _DiscSpeedupTitle = value;
                RaisePropertyChanged("DiscSpeedupTitle");
            }
        }

        #endregion

        #region RegistryScanSettingsTitle

        /// <summary>
        /// Registry row title, formatted with RegCount.
        /// </summary>
        private string _SystemSpeedupTitle;
        public string SystemSpeedupTitle
        {
            get
            {
                return _SystemSpeedupTitle;
            }
            set
            {
                _SystemSpeedupTitle = value;
                RaisePropertyChanged("SystemSpeedupTitle");
            }
        }

        #endregion

        #region RegistryScanSettingsTitle

        /// <summary>
        /// Web row title, formatted with WebSecCount.
        /// </summary>
        private string _WebProtectionTitle;
        public string WebProtectionTitle
        {
            get
            {
                return _WebProtectionTitle;
            }
            set
            {
                _WebProtectionTitle = value;
                RaisePropertyChanged("WebProtectionTitle");
            }
        }

        #endregion

        /// <summary>
        /// Holds SecurityPercent cast to a level when SecCount is above zero, else Unknown.
        /// </summary>
        private ScanStates.ScanLevel _EMalwareLevel;
        public ScanStates.ScanLevel EMalwareLevel
        {
            get
            {
                return _EMalwareLevel;
            }
            set
            {
                _EMalwareLevel = value;
                RaisePropertyChanged("EMalwareLevel");
            }
        }

        /// <summary>
        /// Uses the same SecurityPercent level as EMalwareLevel, but it is gated by
        /// SecFileFolderCount instead.
        /// </summary>
        private ScanStates.ScanLevel _EMalwareLevel1;
        public ScanStates.ScanLevel EMalwareLevel1
        {
            get
            {
                return _EMalwareLevel1;
            }
            set
            {
                _EMalwareLevel1 = value;
                RaisePropertyChanged("EMalwareLevel1");
            }
        }

        /// <summary>
        /// Uses the same SecurityPercent level, gated by SecRegistryCount.
        /// </summary>
        private ScanStates.ScanLevel _EMalwareLevel2;
        public ScanStates.ScanLevel EMalwareLevel2
        {
            get
            {
                return _EMalwareLevel2;
            }
            set
            {
                _EMalwareLevel2 = value;
                RaisePropertyChanged("EMalwareLevel2");
            }
        }
        #region EDiscSpeedupLevel

        /// <summary>
        /// Holds JunkPercent as a level when JunkPrivCount is above zero, else Unknown.
        /// </summary>
        private ScanStates.ScanLevel _EDiscSpeedupLevel;
        public ScanStates.ScanLevel EDiscSpeedupLevel
        {
            get
            {
                return _EDiscSpeedupLevel;
            }
            set
            {
                _EDiscSpeedupLevel = value;
                RaisePropertyChanged("EDiscSpeedupLevel");
            }
        }

        #endregion
        #region ESystemSpeedupLevel

        /// <summary>
        /// Holds RegPercent as a level when RegCount is above zero, else Unknown.
        /// </summary>
        private ScanStates.ScanLevel _ESystemSpeedupLevel;
        public ScanStates.ScanLevel ESystemSpeedupLevel
        {
            get
            {
                return _ESystemSpeedupLevel;
            }
            set
            {
                _ESystemSpeedupLevel = value;
                RaisePropertyChanged("ESystemSpeedupLevel");
            }
        }
        #endregion
        #region ESystemSpeedupLevel

        /// <summary>
        /// Uses the same RegPercent level, gated by RegOnlyCount.
        /// </summary>
        private ScanStates.ScanLevel _ESystemSpeedupLevel1;
        public ScanStates.ScanLevel ESystemSpeedupLevel1
        {
            get
            {
                return _ESystemSpeedupLevel1;
            }
            set
            {
                _ESystemSpeedupLevel1 = value;      
                RaisePropertyChanged("ESystemSpeedupLevel1");
            }
        }
        #endregion

        #region ESystemSpeedupLevel

        /// <summary>
        /// Uses the same RegPercent level, gated by RegStartupDisplayCount.
        /// </summary>
        private ScanStates.ScanLevel _ESystemSpeedupLevel2;
        public ScanStates.ScanLevel ESystemSpeedupLevel2
        {
            get
            {
                return _ESystemSpeedupLevel2;
            }
            set
            {
                _ESystemSpeedupLevel2 = value;
                RaisePropertyChanged("ESystemSpeedupLevel2");
            }
        }
        #endregion

        #region EWebProtectionLevel

        /// <summary>
        /// Holds WebPercent as a level when WebSecCount is above zero, else Unknown.
        /// </summary>
        private ScanStates.ScanLevel _EWebProtectionLevel;
        public ScanStates.ScanLevel EWebProtectionLevel
        {
            get
            {
                return _EWebProtectionLevel;
            }
            set
            {
                _EWebProtectionLevel = value;
                RaisePropertyChanged("EWebProtectionLevel");
            }
        }
        #endregion

        #endregion 

        #region Commands
        /// <summary>
        /// Each read builds a new RelayCommand that wraps StartClean.
        /// </summary>
        public System.Windows.Input.ICommand StartCleanCommand
        {
            get
            {
                return new RelayCommand(StartClean);
            }
        }


        #endregion

        #region Methods
        /// <summary>
        /// The parameter is not used. The nag source is recorded first, then the window is closed,
        /// then the main window is activated, and only after that does the next step run.
        /// </summary>
        private void StartClean(object parameter)
        {
            try
            {
                // Stored before the window closes, so code reacting to the close or the page
                // change can read where the user came from.
                AppContext.CurrentNagSource = cEnumsAll.NagSource.From_CenterPPINag;
                // The window to close is found by the Name of this view model's view. If the
                // lookup or the FrameworkElement cast throws, the catch logs it and the remaining
                // steps are skipped.
                ControlExtensions.CloseWindow(((FrameworkElement)ControlExtensions.GetView(this)).Name);
                ControlExtensions.ActivateMainWindow();
                // The web-only case skips the scan-result page and resets the main window instead.
                if (IsOnlyWebSecCount == true)
                {
                    // ResetData on the main window's view model is handed to the application
                    // Dispatcher through DoInvokeAction.
                    Application.Current.Dispatcher.DoInvokeAction(delegate
                    {
                        ((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ResetData();
                    });
                }
                else
                {
                    // Asks the base class to switch to the ScanResult page, passing no extra data.
                    base.OnStateChanged(cEnumsAll.WindowPage.ScanResult, null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowPPINagViewModel|StartScan|", ex);
            }
        }

        /// <summary>
        /// Reads the settings object once and derives every display property from it. It writes
        /// defaults first, then overrides the status text, description and button text according to
        /// registration and the web-only test.
        /// </summary>
        internal void LoadLastScanStatus()
        {
            ElraRo.Settings.cLastScanSettings oLastScanSettings = null;
            try
            {
                // Both flags are cleared so that a repeated load does not keep the state from an
                // earlier call.
                IsOnlyWebSecCount = false;
                bIsImgShield = false;
                // If this returns null, the TitleDescription line below throws. The catch then
                // logs it, so only the two flags and the two default texts are updated by this
                // call.
                oLastScanSettings = AppContext.Settings.GetLastScanSettings();
                // Default button and description text, which the unregistered web-only branch
                // replaces.
                FixUpgradeNow = LocalizedStrings.GetLocalizedString("IDS_FIX_ALL_ISSU");
                LastScanStatusDescription = LocalizedStrings.GetLocalizedString("IDS_FIX_THE_PROBLEMS");
                // A total of one uses the _ONE string; any other total uses the other.
                TitleDescription = (oLastScanSettings.TotalErrorCount != 1) ? String.Format(LocalizedStrings.GetLocalizedString("IDS_CLOSE_TITLE_DESCRIPTION"), oLastScanSettings.TotalErrorCount) : String.Format(LocalizedStrings.GetLocalizedString("IDS_CLOSE_TITLE_DESCRIPTION_ONE"), oLastScanSettings.TotalErrorCount);
                MalwareTitle = String.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTION_FOUND"), oLastScanSettings.SecCount);
                // The integer is cast without any check against ScanLevel's defined members.
                // Example: TotalErrorCount 0 gives Unknown whatever GetFinalLevel returns; a total
                // of 3 gives the cast result.
                EFinalLevel = oLastScanSettings.TotalErrorCount > 0 ? (ScanStates.ScanLevel)oLastScanSettings.GetFinalLevel() : ScanStates.ScanLevel.Unknown;
                // The three malware levels share the same SecurityPercent value and differ only in
                // which count turns them on. Example: SecCount 2, SecFileFolderCount 0,
                // SecRegistryCount 2 sets EMalwareLevel and EMalwareLevel2, and EMalwareLevel1
                // stays Unknown.
                EMalwareLevel = oLastScanSettings.SecCount > 0 ? (ScanStates.ScanLevel)oLastScanSettings.SecurityPercent : ScanStates.ScanLevel.Unknown;
                // A count of zero leaves this row Unknown even when SecCount is positive.
                EMalwareLevel1 = oLastScanSettings.SecFileFolderCount >= 1 ? (ScanStates.ScanLevel)oLastScanSettings.SecurityPercent : ScanStates.ScanLevel.Unknown;
                EMalwareLevel2 = oLastScanSettings.SecRegistryCount >= 1 ? (ScanStates.ScanLevel)oLastScanSettings.SecurityPercent : ScanStates.ScanLevel.Unknown;
                DiscSpeedupTitle = String.Format(LocalizedStrings.GetLocalizedString("IDS_SPACE_RECOVER"), SizeFormatter.FormatSize(oLastScanSettings.JunkPrivSize));
                // Same rule as the malware levels, using JunkPrivCount and JunkPercent.
                EDiscSpeedupLevel = oLastScanSettings.JunkPrivCount > 0 ? (ScanStates.ScanLevel)oLastScanSettings.JunkPercent : ScanStates.ScanLevel.Unknown;
                SystemSpeedupTitle = String.Format(LocalizedStrings.GetLocalizedString("IDS_ITEM_FOUND"), oLastScanSettings.RegCount);
                // The three registry levels share RegPercent and are gated by RegCount,
                // RegOnlyCount and RegStartupDisplayCount respectively.
                ESystemSpeedupLevel = oLastScanSettings.RegCount > 0 ? (ScanStates.ScanLevel)oLastScanSettings.RegPercent : ScanStates.ScanLevel.Unknown;
                // Example: RegCount 5 with RegOnlyCount 0 sets ESystemSpeedupLevel but leaves this
                // one Unknown.
                ESystemSpeedupLevel1 = oLastScanSettings.RegOnlyCount >= 1 ? (ScanStates.ScanLevel)oLastScanSettings.RegPercent : ScanStates.ScanLevel.Unknown;
                ESystemSpeedupLevel2 = oLastScanSettings.RegStartupDisplayCount >= 1 ? (ScanStates.ScanLevel)oLastScanSettings.RegPercent : ScanStates.ScanLevel.Unknown;
                WebProtectionTitle = String.Format(LocalizedStrings.GetLocalizedString("IDS_ACT_REQUIRED"), oLastScanSettings.WebSecCount);
                // WebPercent is used only when WebSecCount is positive.
                EWebProtectionLevel = oLastScanSettings.WebSecCount > 0 ? (ScanStates.ScanLevel)oLastScanSettings.WebPercent : ScanStates.ScanLevel.Unknown;
                // A registered product always gets the plain subhead with the total count, even if
                // every error is web-security.
                if (AppContext.Registration.GetRegistrationStatus().GetStatus() == eRegStats.Registered)
                {
                    LastScanStatusText = String.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD1"), oLastScanSettings.TotalErrorCount);
                }
                else if (oLastScanSettings.TotalErrorCount == oLastScanSettings.WebSecCount)
                {
                    // Reached when the product is unregistered and TotalErrorCount equals
                    // WebSecCount. Example: 4 and 4 takes this branch, 5 and 4 does not. Two zero
                    // counts are also equal, so they take this branch too.
                    IsOnlyWebSecCount = true;
                    LastScanStatusText = String.Format(LocalizedStrings.GetLocalizedString("IDS_TRAY_WEB_PROTECTION_TITLE"), oLastScanSettings.TotalErrorCount);
                    // Replaces both defaults set at the top of the method.
                    LastScanStatusDescription = LocalizedStrings.GetLocalizedString("IDS_OFFER_SCAN_DESC");
                    FixUpgradeNow = LocalizedStrings.GetLocalizedString("IDS_RUN_FULL_SCAN");
                }
                else
                {
                    // Same text as the registered case; only the web-only test separates the
                    // unregistered paths.
                    LastScanStatusText = String.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD1"), oLastScanSettings.TotalErrorCount);
                }
                // Set after every derived value, so bindings to the raw details see them together
                // with the filled properties.
                LastScanDetails = oLastScanSettings;

            }
            catch (Exception ex)
            {
                AppContext.Log.LogTheError("WindowPPINagViewModel|SetLastScanStatus()|", ex);
            }

        }
        #endregion

    }//Class
}//NameSpace
