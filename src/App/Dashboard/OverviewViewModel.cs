/*
 * Drives the dashboard's overview screen. It reads the last scan's issue counts from
 * AppContext.LastScanStore, combines them with the registration status, and turns them into
 * localized titles, texts and the rescan and upgrade flags that the view binds to. SetStatusScreen
 * is the main refresh path: it replaces oOverviewModel and its LastScanDetails, and the tooltip
 * handlers later read those same details while the click handlers reread the store. Hovering a
 * tile sets CustomToolTipSection, whose setter fills the tooltip fields. The tooltip button then
 * either opens that tile's category or starts a scan, depending on whether errors remain.
 * Navigation goes through the base class's OnSetCurrentView.
 */
using System;
using System.Windows.Input;
using static ElraRo.Base.cEnumsAll;
using System.Windows;
using ElraRo.Settings;
using ElraRo.Base;

namespace App.Dashboard
{
    public sealed class OverviewViewModel : ViewModelBase
    {
        /// <summary>
        /// Raw level compared with LastScanDetails.GetScanCleanFinalLevel() in the CleanComplete
        /// branch for registered users. A match shows the trial status title instead of the
        /// good-clean title.
        /// </summary>
        private const int TrialScannedLevel = 7;

        private string _webProtDescription;
        private bool _IsRegisterVersion;

        private bool _IsShowRescanNow;
        private bool _IsShowUpgradeNow;
        private bool _bIsScanComplete;
        private string _Sampletext;
        private OverviewModel _oOverviewModel;
        private cHardwareDetails _ocHardwareDetails;

        private bool _bIsImgShield;

        private bool _IsFullPCScan;

        private string _sToolTipFont;
        private string _sToolTipTitle;
        private string _sToolTipDesc;
        private string _sToolTipButton;
        private bool _isShowToolTipButton;

        // Property member
        private OverviewTile _CustomToolTipSection;

        #region "CONSTRUCTOR"
        public OverviewViewModel()
        {
            try
            {
                // oOverviewModel is assigned first, so it is already set even if the description
                // lookup throws. Any failure in this body is only logged, so the instance is still
                // created with whatever was assigned before the throw.
                oOverviewModel = new OverviewModel();
                bIsImgShield = false;
                // The description depends on AppContext.IsChromeExtensionSupported(), choosing
                // between two localized resource keys.
                WebProtDescription = AppContext.IsChromeExtensionSupported() ? LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION") : LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION_NEW");
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|OverviewViewModel|", ex);
            }
        }
        #endregion

        #region "PROPERTY"
        public string WebProtDescription
        {
            get { return _webProtDescription; }
            // Raises the notification with an empty name rather than this property's name. If the
            // base forwards that name to PropertyChanged, WPF bindings treat it as a change to
            // every property of the view model.
            set { _webProtDescription = value; OnPropertyChanged(""); }
        }
        public bool IsRegisterVersion
        {
            get { return _IsRegisterVersion; }
            set { _IsRegisterVersion = value; OnPropertyChanged("IsRegisterVersion"); }
        }

        public bool IsShowRescanNow
        {
            get { return _IsShowRescanNow; }
            set { _IsShowRescanNow = value; OnPropertyChanged("IsShowRescanNow"); }
        }
        public bool IsShowUpgradeNow
        {
            get { return _IsShowUpgradeNow; }
            set { _IsShowUpgradeNow = value; OnPropertyChanged("IsShowUpgradeNow"); }
        }
        public bool bIsScanComplete
        {
            get { return _bIsScanComplete; }
            set { _bIsScanComplete = value; OnPropertyChanged("bIsScanComplete"); }
        }

        public string Sampletext
        {
            get { return _Sampletext; }
            set { _Sampletext = value; OnPropertyChanged("Sampletext"); }
        }

        public OverviewModel oOverviewModel
        {
            get { return _oOverviewModel; }
            set { _oOverviewModel = value; OnPropertyChanged("oOverviewModel"); }
        }
        public cHardwareDetails ocHardwareDetails
        {
            get { return _ocHardwareDetails; }
            set { _ocHardwareDetails = value; OnPropertyChanged("ocHardwareDetails"); }
        }

        public bool bIsImgShield
        {
            get { return _bIsImgShield; }
            set { _bIsImgShield = value; OnPropertyChanged("bIsImgShield"); }
        }

        public bool IsFullPCScan
        {
            get { return _IsFullPCScan; }
            set { _IsFullPCScan = value; OnPropertyChanged("IsFullPCScan"); }
        }

        public string sToolTipFont
        {
            get { return _sToolTipFont; }
            set { _sToolTipFont = value; OnPropertyChanged("sToolTipFont"); }
        }
        public string sToolTipTitle
        {
            get { return _sToolTipTitle; }
            set { _sToolTipTitle = value; OnPropertyChanged("sToolTipTitle"); }
        }
        public string sToolTipDesc
        {
            get { return _sToolTipDesc; }
            set { _sToolTipDesc = value; OnPropertyChanged("sToolTipDesc"); }
        }
        public string sToolTipButton
        {
            get { return _sToolTipButton; }
            set { _sToolTipButton = value; OnPropertyChanged("sToolTipButton"); }
        }
        public bool IsShowToolTipButton
        {
            get { return _isShowToolTipButton; }
            set { _isShowToolTipButton = value; OnPropertyChanged("IsShowToolTipButton"); }
        }

        public OverviewTile CustomToolTipSection
        {
            get { return _CustomToolTipSection; }
            // Every assignment, even of the same tile, raises the change notification and then
            // rebuilds all tooltip texts through the parameterless ToolTipButton overload.
            set { _CustomToolTipSection = value; OnPropertyChanged("CustomToolTipSection");ToolTipButton();}
        }
        #endregion

        #region "COMMANDS"
        /// <summary>
        /// Each command getter builds a new RelayCommand on every read. Most commands here are
        /// gated by the base class's CanExecute flag, but CustomScanCommand and
        /// LoadLastScanResultCommand have no predicate and are always executable.
        /// </summary>
        public ICommand StartScanCommand { get { return new RelayCommand(RunDeepCheck, CanExecuteCanStartScanCommand); } }
        public ICommand CustomScanCommand { get { return new RelayCommand(OpenOnDemand); } }
        public ICommand LoadLastScanResultCommand { get { return new RelayCommand(GotoLastScanTab); } }
        /// <summary>
        /// The command parameter from the view is passed unchanged as the navigation target.
        /// </summary>
        public ICommand ScanResultTabItemCommand { get { return new RelayCommand(this.GotoTreatment, CanExecuteCommands); } }
        public ICommand CircleClickCommand { get { return new RelayCommand(this.CircleClick, CanExecuteCommands); } }
        public ICommand MainTitleClickCommand { get { return new RelayCommand(this.MainTitleClick, CanExecuteCommands); } }
        public ICommand FinishCommand { get { return new RelayCommand(this.Finish, CanExecuteCommands); } }
        public ICommand CleanNowCommand { get { return new RelayCommand(this.OnCleanIssues, CanExecuteCommands); } }
        public ICommand UpgradeNowCommand { get { return new RelayCommand(this.UpgradeNow, CanExecuteCommands); } }
        public ICommand MouseHoverOnMalwareCommand { get { return new RelayCommand(this.MouseHoverOnMalware, CanExecuteCommands); } }
        public ICommand MouseHoverOnDiskCommand { get { return new RelayCommand(this.MouseHoverOnDisk, CanExecuteCommands); } }
        public ICommand MouseHoverOnSystemCommand { get { return new RelayCommand(this.MouseHoverOnSystem, CanExecuteCommands); } }
        public ICommand MouseHoverOnWebCommand { get { return new RelayCommand(this.MouseHoverOnWeb, CanExecuteCommands); } }
        public ICommand ToolTipButtonCommand { get { return new RelayCommand(this.ToolTipButton, CanExecuteCommands); } }
        #endregion

        #region "PRIVATE METHODS"
        /// <summary>
        /// Returns the stored counts with the percent of every empty category replaced by -1. If
        /// ReadIssuesCounts throws, the empty instance created just before is returned. If it
        /// returns null, the first count check throws, the exception is logged, and null is
        /// returned.
        /// </summary>
        private cLastScanSettings GetLastSetting()
        {
            cLastScanSettings lastScanSettings = null;
            try
            {
                lastScanSettings = new cLastScanSettings();
                lastScanSettings = AppContext.LastScanStore.ReadIssuesCounts();
                // Example: SecCount 0 turns SecurityPercent into -1, while a nonzero count keeps
                // the stored percent. Each of the four categories is checked independently.
                if (lastScanSettings.SecCount == 0) { lastScanSettings.SecurityPercent = -1; }
                if (lastScanSettings.RegCount == 0) { lastScanSettings.RegPercent = -1; }
                if (lastScanSettings.JunkPrivCount == 0) { lastScanSettings.JunkPercent = -1; }
                if (lastScanSettings.WebSecCount == 0) { lastScanSettings.WebPercent = -1; }      
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|GetLastSetting", ex);
            }
            return lastScanSettings;
        }

        /// <summary>
        /// Rebuilds the overview from the store and sets every status text according to
        /// CleanStatus, registration and severity. isScanFinished only affects bIsScanComplete and
        /// the NoTracesFound branch.
        /// </summary>
        internal void SetStatusScreen(bool isScanFinished)
        {
            try
            {
                // The upgrade button is hidden up front. Only the unregistered branches below can
                // turn it back on.
                IsShowUpgradeNow = false;
                bool isFixAllIssues = false;
                // The model is rebuilt through the application dispatcher. The loader also
                // reports, through isFixAllIssues, whether the CompletePending branch should show
                // the fix-all text instead of the counted one.
                DispatcherHelper.Invoke(Application.Current.Dispatcher, () => { oOverviewModel = OverviewModelLoader.GetOverviewModel(out isFixAllIssues); });
                base.Execute_DashRiskGraph(null);
                this.IsFullPCScan = false;
                this.bIsScanComplete = isScanFinished;
                // The details are cleared and then replaced by a fresh read of the store.
                // Everything below works from these stored counts rather than whatever the loader
                // attached.
                this.oOverviewModel.LastScanDetails = null;
                this.oOverviewModel.LastScanDetails = AppContext.LastScanStore.ReadIssuesCounts();              
                // When CleanStatus is its enum default, the level falls back to ScanLevel's
                // default. Otherwise GetFinalLevel's integer is cast directly into ScanLevel, so
                // it must be one of that enum's values.
                this.oOverviewModel.EFinalLevel = this.oOverviewModel.LastScanDetails.CleanStatus == default(eCleanStatus) ? default(ScanStates.ScanLevel) : (ScanStates.ScanLevel)this.oOverviewModel.LastScanDetails.GetFinalLevel();
                this.oOverviewModel.ScanCleanFinalLevel = (ScanStates.ScanCleanStage)this.oOverviewModel.LastScanDetails.GetScanCleanFinalLevel();
                // Rescan is shown only while a clean is pending. The unregistered NoTracesFound
                // path can also turn it on later.
                this.IsShowRescanNow = this.oOverviewModel.LastScanDetails.CleanStatus == eCleanStatus.CompletePending;
                this.oOverviewModel.PCHealth = LocalizedStrings.GetLocalizedString("IDS_SYSTEMSTATUS");
                // Only four statuses are handled here. Any other CleanStatus leaves the texts the
                // loader produced.
                switch (this.oOverviewModel.LastScanDetails.CleanStatus)
                {
                    case eCleanStatus.NotScanned:
                        oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMEND_ACT");
                        oOverviewModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_RUN_SYSTEM_SCAN_NOW");
                        oOverviewModel.LastScanStatusTitle = LocalizedStrings.GetLocalizedString("IDS_NOTSCANNED_TITLE");
                        oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_NOTSCANNED_TITLE");
                        break;
                    case eCleanStatus.CleanComplete:
                        oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMEND_ACT");
                        oOverviewModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_CLEANED_DESC");
                        oOverviewModel.LastScanStatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEWHEAD1_GOOD_CL");
                        // Registered users get either the trial status or the good-clean title,
                        // depending on TrialScannedLevel. Unregistered users always get the
                        // trial-clean title, plus the upgrade button when IsTrialCleanCompleted
                        // holds.
                        if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                        {
                            if (this.oOverviewModel.LastScanDetails.GetScanCleanFinalLevel() == TrialScannedLevel)
                            {
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_STATUS"); 
                            }
                            else
                            {
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEWHEAD1_GOOD_CL");  
                            }
                        }
                        else
                        {
                            oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_CLEAN_STATUS"); 
                            // IsTrialCleanCompleted rereads the store and requires a zero total
                            // count, so the button appears only when nothing is left to fix.
                            this.IsShowUpgradeNow = IsTrialCleanCompleted();                            
                        }
                        break;
                    case eCleanStatus.CompletePending:
                        oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMEND_ACT");
                        // For registered users, the loader's isFixAllIssues flag decides between
                        // the generic fix-all text and the counted fix-now text.
                        if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                        {
                            if (isFixAllIssues)
                            {
                                oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMEND_ACT");
                                oOverviewModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_FIX_ALL_ISSU");
                            }
                            else
                            {
                                // TotalErrorCount fills the placeholder in the fix-now pattern;
                                // for example, 12 remaining errors are substituted as 12.
                                oOverviewModel.LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_FIX_PROBLEM_NOW"), this.oOverviewModel.LastScanDetails.TotalErrorCount);
                            }
                        }
                        else
                        {
                            oOverviewModel.LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_FIX_PROBLEM_NOW"), this.oOverviewModel.LastScanDetails.TotalErrorCount);
                            this.IsShowUpgradeNow = IsTrialCleanCompleted();
                        }
                        // The titles follow the final severity. Moderate, High and Severe share
                        // the same remaining-count and result-title text. Low switches to the
                        // good-status text when nothing remains. Any level outside these cases
                        // keeps the titles already set.
                        switch (this.oOverviewModel.EFinalLevel)
                        {
                            case ScanStates.ScanLevel.None:
                                // The None level has no count in its title; the resource key comes
                                // from EnumExtensions.GetCustomValue for the level.
                                oOverviewModel.LastScanStatusTitle = LocalizedStrings.GetLocalizedString(EnumExtensions.GetCustomValue(this.oOverviewModel.EFinalLevel));
                                oOverviewModel.StatusTitle = GetResultTitleText(this.oOverviewModel.LastScanDetails);
                                break;
                            case ScanStates.ScanLevel.Low:
                                // Example: TotalErrorCount 3 gives the remaining text with 3 and
                                // the computed result headline. A count of 0 gives
                                // IDS_OVERVIEWHEAD1_GOOD_1 for both titles.
                                oOverviewModel.LastScanStatusTitle = this.oOverviewModel.LastScanDetails.TotalErrorCount > 0 ? string.Format(LocalizedStrings.GetLocalizedString("IDS_REMAINING"), this.oOverviewModel.LastScanDetails.TotalErrorCount) : LocalizedStrings.GetLocalizedString("IDS_OVERVIEWHEAD1_GOOD_1");
                                oOverviewModel.StatusTitle = this.oOverviewModel.LastScanDetails.TotalErrorCount > 0 ? GetResultTitleText(this.oOverviewModel.LastScanDetails) : LocalizedStrings.GetLocalizedString("IDS_OVERVIEWHEAD1_GOOD_1");
                                break;
                            case ScanStates.ScanLevel.Moderate:
                                oOverviewModel.LastScanStatusTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_REMAINING"), this.oOverviewModel.LastScanDetails.TotalErrorCount);
                                oOverviewModel.StatusTitle = GetResultTitleText(this.oOverviewModel.LastScanDetails);
                                break;
                            case ScanStates.ScanLevel.Severe:
                            case ScanStates.ScanLevel.High:
                                oOverviewModel.LastScanStatusTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_REMAINING"), this.oOverviewModel.LastScanDetails.TotalErrorCount);
                                oOverviewModel.StatusTitle = GetResultTitleText(this.oOverviewModel.LastScanDetails);
                                break;
                        }
                        break;
                    case eCleanStatus.NoTracesFound:
                        // A just-finished scan whose level is still the default is raised to Low.
                        // Apart from that, the finished flag only changes the top recommendation
                        // text.
                        if (isScanFinished)
                        {
                            if (oOverviewModel.EFinalLevel == default(ScanStates.ScanLevel))
                            {
                                this.oOverviewModel.EFinalLevel = ScanStates.ScanLevel.Low;
                            }
                            oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMEND_ACT");
                            oOverviewModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_RUN_SYSTEM_SCAN_NOW");
                            oOverviewModel.LastScanStatusTitle = LocalizedStrings.GetLocalizedString("IDS_REG_NO_ERR_FOUND");
                        }
                        else
                        {
                            oOverviewModel.LastScanText = LocalizedStrings.GetLocalizedString("IDS_RECOMENDEDTEXT");
                            oOverviewModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_RUN_SYSTEM_SCAN_NOW");
                            oOverviewModel.LastScanStatusTitle = LocalizedStrings.GetLocalizedString("IDS_REG_NO_ERR_FOUND");
                        }
                        if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                        {
                            // A registered product still at a trial scan or trial clean stage
                            // keeps the trial title. Otherwise it shows the no-errors title.
                            if (this.oOverviewModel.ScanCleanFinalLevel == ScanStates.ScanCleanStage.TrialCleanCompleted || this.oOverviewModel.ScanCleanFinalLevel == ScanStates.ScanCleanStage.TrialScanned)
                            {
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_STATUS");                                
                            }
                            else
                            {
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_REG_NO_ERR_FOUND");
                            }
                        }
                        else
                        {
                            // For an unregistered product whose trial clean freed space, both the
                            // rescan and upgrade buttons become visible alongside the trial-clean
                            // title.
                            if (IsTrialCleanCompleted())
                            {
                                if (this.IsShowRescanNow == false)
                                {
                                    this.IsShowRescanNow = true;
                                }
                                this.IsShowUpgradeNow = true;
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_CLEAN_STATUS");
                            }
                            else
                            {
                                oOverviewModel.StatusTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_STATUS"); 
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|SetStatusScreen", ex);
            }
        }

        /// <summary>
        /// Shows the saved last scan's status (the settings are read again from the store).
        /// </summary>
        internal void ShowLastScan(cLastScanSettings lastScanSettings)
        {
            SetStatusScreen(false);
        }

        /// <summary>
        /// True only when the stored total count is zero, the product is not registered, the trial
        /// clean stats report a finished clean, and that clean's total size is above zero. For
        /// example, zero count, unregistered, clean done and size 0 gives false. Any exception
        /// gives false.
        /// </summary>
        private bool IsTrialCleanCompleted()
        {
            bool b = false;
            cLastScanSettings lastScanSettings = null;
            cTrialCleanStats trialCleanStats = null;
            try
            {
                lastScanSettings = AppContext.LastScanStore.ReadIssuesCounts();
                if (lastScanSettings.TotalTotalCount == 0 && AppContext.om_cRegDetails.GetRegistration().GetRegStatus() != eRegStats.Registered)
                {
                    trialCleanStats = AppContext.LastScanStore.ReadTrialCleanStats();
                    if (trialCleanStats.IsCleanDone())
                    {
                        if (trialCleanStats.GetTotalSize() > 0)
                        {
                            b = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|IsTrialCleanCompleted", ex);
            }
            finally
            {
                lastScanSettings = null;
                trialCleanStats = null;
            }
            return b;
        }

        /// <summary>
        /// Picks a headline from the counts using a fixed order of checks, where the first match
        /// wins. If no branch matches, the generic subhead with TotalErrorCount stays. If an
        /// exception occurs, whatever was assigned so far is returned, possibly the empty string.
        /// </summary>
        private string GetResultTitleText(cLastScanSettings lastScanSettings)
        {
            string sResultTitle = "";
            try
            {
                sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD1"), lastScanSettings.TotalErrorCount);
                // When every error is malware, the malware headline is used. A total of 0 with
                // SecCount 0 also lands here and shows the malware headline with 0.
                if (lastScanSettings.TotalErrorCount == lastScanSettings.SecCount)
                {
                    sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_MALWARE"), lastScanSettings.TotalErrorCount);
                }
                else if (lastScanSettings.TotalErrorCount == lastScanSettings.RegCount)
                {
                    // Every error is a registry item.
                    sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ITEM"), lastScanSettings.TotalErrorCount);
                }
                else if (lastScanSettings.SecCount == 0 && lastScanSettings.JunkPrivSize > 0)
                {
                    // No malware but a positive junk size: the junk size goes through
                    // SizeFormatter.FormatSize and appears beside the total.
                    sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ITEM_JUNK"), lastScanSettings.TotalErrorCount, SizeFormatter.FormatSize(lastScanSettings.JunkPrivSize));
                }
                else if (lastScanSettings.SecCount > 0 && lastScanSettings.JunkPrivSize == 0)
                {
                    // Example: SecCount 2, TotalErrorCount 5 and JunkPrivSize 0 give 2 malware
                    // items and 5 - 2 = 3 other items.
                    sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_MALWARE_ITEM"), lastScanSettings.SecCount, lastScanSettings.TotalErrorCount - lastScanSettings.SecCount);
                }
                else if (lastScanSettings.SecCount > 0 && lastScanSettings.JunkPrivSize > 0)
                {
                    // Example: SecCount 1, TotalErrorCount 4 and a positive junk size give 1
                    // malware item, 3 other items and the formatted size.
                    sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ALL"), lastScanSettings.SecCount, lastScanSettings.TotalErrorCount - lastScanSettings.SecCount, SizeFormatter.FormatSize(lastScanSettings.JunkPrivSize));
                }
                else if (lastScanSettings.TotalErrorCount == lastScanSettings.WebSecCount)
                {
                    // Reached only when none of the malware or junk branches matched, for example
                    // SecCount 0 and JunkPrivSize 0 with every error counted as a web item.
                    if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                    {
                        sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_WEB_PROTECTION"), lastScanSettings.TotalErrorCount);
                    }
                    else
                    {
                        // Unregistered users whose registration reports IsTrailClean get the
                        // trial-clean title without a count. The rest get the web-protection
                        // headline.
                        if (AppContext.om_cRegDetails.GetRegistration().IsTrailClean)
                        {
                            sResultTitle = LocalizedStrings.GetLocalizedString("IDS_OVERVIEW_TRIAL_CLEAN_STATUS");
                        }
                        else
                        {
                            sResultTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_WEB_PROTECTION"), lastScanSettings.TotalErrorCount);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|GetResultTitleText", ex);
            }
            return sResultTitle;
        }

        /// <summary>
        /// Only records the hovered tile; the CustomToolTipSection setter does the tooltip work.
        /// The sender is ignored.
        /// </summary>
        private void MouseHoverOnMalware(object sender)
        {
            try
            {
                CustomToolTipSection = OverviewTile.MalwareProtection;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|MouseHoverOnMalware|", ex);
            }
        }

        private void MouseHoverOnDisk(object sender)
        {
            try
            {
                CustomToolTipSection = OverviewTile.DiskSpeedup;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|MouseHoverOnDisk|", ex);
            }
        }

        private void MouseHoverOnSystem(object sender)
        {
            try
            {
                CustomToolTipSection = OverviewTile.SystemBoost;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|MouseHoverOnSystem|", ex);
            }
        }

        private void MouseHoverOnWeb(object sender)
        {
            try
            {
                CustomToolTipSection = OverviewTile.WebProtection;
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|MouseHoverOnSystem|", ex);
            }
        }

        /// <summary>
        /// With remaining errors, opens the scan category of the hovered tile, and the None tile
        /// does nothing. Without errors, starts a scan. This matches the label chosen by the
        /// parameterless overload.
        /// </summary>
        private void ToolTipButton(object sender)
        {
            try
            {
                // Reads the model's LastScanDetails, not the store, so the decision reflects the
                // last SetStatusScreen refresh.
                if (oOverviewModel.LastScanDetails.TotalErrorCount > 0)
                {
                    switch (this.CustomToolTipSection)
                    {
                        case OverviewTile.None:
                            break;

                        case OverviewTile.MalwareProtection:
                            base.OnSetCurrentView(ViewStates.ScanCategory.Malware, null);
                            break;

                        case OverviewTile.DiskSpeedup:
                            base.OnSetCurrentView(ViewStates.ScanCategory.DiskSpeedup, null);
                            break;

                        case OverviewTile.SystemBoost:
                            base.OnSetCurrentView(ViewStates.ScanCategory.SystemSpeedup, null);
                            break;

                        case OverviewTile.WebProtection:
                            base.OnSetCurrentView(ViewStates.ScanCategory.WebProtection, null);
                            break;

                        default:
                            break;
                    }
                }
                else
                {
                    RunDeepCheck(null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|ToolTipButton|", ex);
            }
        }

        /// <summary>
        /// Fills every tooltip field for the current tile and makes the button visible. It runs on
        /// each CustomToolTipSection assignment.
        /// </summary>
        private void ToolTipButton()
        {
            try
            {
                // Picks a glyph string per tile. None and MalwareProtection share the same glyph,
                // and a tile value not listed keeps the previous glyph.
                switch (this.CustomToolTipSection)
                {
                    case OverviewTile.None:
                        this.sToolTipFont = "w";
                        break;

                    case OverviewTile.MalwareProtection:
                        this.sToolTipFont = "w";
                        break;

                    case OverviewTile.DiskSpeedup:
                        this.sToolTipFont = "v";
                        break;

                    case OverviewTile.SystemBoost:
                        this.sToolTipFont = "t";
                        break;

                    case OverviewTile.WebProtection:
                        this.sToolTipFont = "a";
                        break;
                }
                this.IsShowToolTipButton = true;
                // The title and description resource keys for the tile come from EnumKeyResolver.
                this.sToolTipTitle = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(this.CustomToolTipSection));
                this.sToolTipDesc = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetDetailKey(this.CustomToolTipSection));
                // The label uses the same TotalErrorCount > 0 test as the tooltip button command.
                // If LastScanDetails is null, this line throws after the title and description are
                // set, and the exception is only logged.
                this.sToolTipButton = LocalizedStrings.GetLocalizedString(this.oOverviewModel.LastScanDetails.TotalErrorCount > 0 ? "IDS_FIX_PROBLEMS" : "IDS_SCAN_NOW");

            }
            catch (Exception ex)
            {
                AppContext.Log.Write("CustomToolTipViewModel|ToolTipButton|", ex);
            }
        }

        /// <summary>
        /// Returns to the overview page. Failures are logged and do not propagate.
        /// </summary>
        private void Finish(object sender)
        {
            try
            {
                base.OnSetCurrentView(WindowPage.Overview, null);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|Finish", ex);
            }
        }

        /// <summary>
        /// The command parameter is forwarded as the navigation target without a type check.
        /// </summary>
        private void GotoTreatment(object sender)
        {
            base.OnSetCurrentView(sender, null);
        }

        /// <summary>
        /// Navigates to the clicked category. The delegate ignores the count it receives, so every
        /// branch of the switch opens the same view. A sender that is not a ScanCategory does
        /// nothing. A failed store read is logged, and no navigation happens.
        /// </summary>
        private void CircleClick(object sender)
        {
            cLastScanSettings lastScanSettings = null;
            try
            {
                lastScanSettings = AppContext.LastScanStore.ReadIssuesCounts();
                Action<int> action = delegate (int errorCount)
                {
                    base.OnSetCurrentView(sender, null);
                };
                if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                {
                    if (sender is ViewStates.ScanCategory)
                        action(lastScanSettings.TotalErrorCount);
                }
                else
                {
                    if (sender is ViewStates.ScanCategory)
                    {
                        switch ((ViewStates.ScanCategory)sender)
                        {
                            case ViewStates.ScanCategory.Overview:
                            case ViewStates.ScanCategory.WebProtection:
                                action(lastScanSettings.TotalErrorCount);
                                break;

                            case ViewStates.ScanCategory.Malware:
                                action(lastScanSettings.SecCount);
                                break;

                            case ViewStates.ScanCategory.DiskSpeedup:
                                action(lastScanSettings.JunkPrivCount);
                                break;

                            case ViewStates.ScanCategory.SystemSpeedup:
                                action(lastScanSettings.RegCount);
                                break;

                            default:
                                action(lastScanSettings.TotalErrorCount);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|CircleClick", ex);
            }
            finally
            {
                lastScanSettings = null;
            }
        }

        /// <summary>
        /// Follows the same steps as CircleClick: it rereads the store, and for any ScanCategory
        /// sender it navigates to that sender regardless of the per-category count.
        /// </summary>
        private void MainTitleClick(object sender)
        {
            cLastScanSettings lastScanSettings = null;
            try
            {
                lastScanSettings = AppContext.LastScanStore.ReadIssuesCounts();
                Action<int> action = delegate (int errorCount)
                {
                    base.OnSetCurrentView(sender, null);
                };
                if (AppContext.om_cRegDetails.GetRegistration().GetRegStatus() == eRegStats.Registered)
                {
                    if (sender is ViewStates.ScanCategory)
                        action(lastScanSettings.TotalErrorCount);
                }
                else
                {
                    if (sender is ViewStates.ScanCategory)
                    {
                        switch ((ViewStates.ScanCategory)sender)
                        {
                            case ViewStates.ScanCategory.Overview:
                            case ViewStates.ScanCategory.WebProtection:
                                action(lastScanSettings.TotalErrorCount);
                                break;

                            case ViewStates.ScanCategory.Malware:
                                action(lastScanSettings.SecCount);
                                break;

                            case ViewStates.ScanCategory.DiskSpeedup:
                                action(lastScanSettings.JunkPrivCount);
                                break;

                            case ViewStates.ScanCategory.SystemSpeedup:
                                action(lastScanSettings.RegCount);
                                break;

                            default:
                                action(lastScanSettings.TotalErrorCount);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|CircleClick", ex);
            }
            finally
            {
                lastScanSettings = null;
            }
        }

        /// <summary>
        /// Navigates to the given category only when the parameter is a ScanCategory and the store
        /// still reports errors. Otherwise the click does nothing.
        /// </summary>
        private void OnCleanIssues(object parameter)
        {
            try
            {
                if (parameter is ViewStates.ScanCategory && AppContext.LastScanStore.ReadIssuesCounts().TotalErrorCount > 0)
                {
                    base.OnSetCurrentView(parameter, null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel|CleanNow", ex);
            }
        }

        private void UpgradeNow(object parameter)
        {
            try
            {
                // Keeps a nag source that is already set; only the default value is replaced
                // before the base BuyNowCommand runs.
                if (AppContext.CurrentNagSource == default(NagSource))
                {
                    AppContext.CurrentNagSource = NagSource.From_OverviewUpgardeNow;
                }
                this.BuyNowCommand.Execute(null);
            }
            catch (Exception ex)
            {
                AppContext.Log.Write("OverviewViewModel| UpgradeNow", ex);
            }
        }

        /// <summary>
        /// Opens the results page when the store reports errors and starts a scan otherwise. There
        /// is no try block here, so a store exception escapes to the command's caller.
        /// </summary>
        private void GotoLastScanTab(object sender)
        {
            if (AppContext.LastScanStore.ReadIssuesCounts().TotalErrorCount > 0)
            {
                base.OnSetCurrentView(WindowPage.ScanResult, null);
            }
            else
                RunDeepCheck(null);
        }

        /// <summary>
        /// Both scan commands open the same Scan page, and the sender is unused.
        /// </summary>
        private void RunDeepCheck(object sender)
        {
            base.OnSetCurrentView(WindowPage.Scan, null);
        }

        private void OpenOnDemand(object sender)
        {
            base.OnSetCurrentView(WindowPage.Scan, null);
        }
        /// <summary>
        /// Both predicates return the base CanExecute flag regardless of the parameter.
        /// </summary>
        private bool CanExecuteCanStartScanCommand(object parameter)
        {
            return CanExecute;
        }

        private bool CanExecuteCommands(object parameter)
        {
            return CanExecute;
        }

        /// <summary>
        /// Has an event-handler signature and forwards both the sender and the event args to
        /// OnSetCurrentView.
        /// </summary>
        void p_Finish(object sender, EventArgs e)
        {
            base.OnSetCurrentView(sender, e);
        }
        #endregion       
    }
}
