/*
 * Drives the scan-result dashboard. It turns the last scan's stored counts into summary titles and
 * levels on a ScanResultModel, and hosts a per-category result slider whose kind depends on
 * registration state. Commands bound from the view start cleaning, export the scan list to XML,
 * open web protection or load the slider. The slider's close, refresh and finish events come back
 * into this class, which then refreshes the summary or navigates. ViewAndClean and the category
 * predicates read the main window view model from a field that the slider loaders set first.
 * Cleaning done in the modal view-and-clean window raises ScanCompleted, refreshes the summary and
 * reloads the slider for the same category.
 */
using System;
using System.Collections.Generic;
using ElraRo.Base;
using ElraRo.Settings;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ElraRo.WebBase;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace App.Dashboard
{
    public sealed partial class ScanResultViewModel : ViewModelBase
    {
        #region Private members

        /// <summary>
        /// The main window's view model, read again from the startup window's DataContext on every
        /// slider load. The category predicates and ViewAndClean read the scan data through it, so
        /// they depend on a slider load having run first.
        /// </summary>
        private MainWindowViewModel mainWindowViewModel = null;
        /// <summary>
        /// Public view model of the latest registered slider. It is replaced by a fresh instance on
        /// every registered load, together with registeredSliderView.
        /// </summary>
        public RegisteredSliderViewModel registeredSliderModel = null;
        private RegisteredSliderView registeredSliderView = null;
        /// <summary>
        /// Public view model of the latest trial slider. scanTrialViewModel_FinishEvent reads its
        /// IsProblemFound to choose where to navigate.
        /// </summary>
        public SliderViewModel sliderModel = null;
        private TrialResultView sliderView = null;
        private string webProtDescription = null;
        /// <summary>
        /// Backing field for SliderResult, the control currently hosted as the slider. It is null
        /// after the slider is closed.
        /// </summary>
        private UserControl sliderResult = null;
        private bool bImgShield = false;
        private ScanResultModel oResultModel = null;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the ScanResultViewModel class.
        /// </summary>
        public ScanResultViewModel()
        {
            // A failure in any step is logged rather than thrown, so the object is still built and
            // the fields not yet reached keep their defaults.
            try
            {
                oScanResultModel = new ScanResultModel();
                bIsImgShield = false;
                // Picks one of two localized descriptions depending on whether AppContext reports
                // Chrome extension support. The text goes through the setter so that its
                // notification is raised.
                WebProtDescription = AppContext.IsChromeExtensionSupported() ?
                                        LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION") :
                                        LocalizedStrings.GetLocalizedString("IDS_WEB_PROTECTION_DECRIPTION_NEW");
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|ScanResultViewModel|", ex);
            }
        }

        #endregion

        #region Events

        public delegate void ScanCompletedHandler();
        /// <summary>
        /// The event is private, so outside code can attach only through the Add and Remove
        /// methods. Adding the same delegate twice makes it run twice per raise, which is normal
        /// multicast delegate behavior. It is raised after a clean finishes in the view-and-clean
        /// window.
        /// </summary>
        private event ScanCompletedHandler ScanCompleted;

        public void AddScanCompletedHandler(ScanCompletedHandler handler)
        {
            ScanCompleted += handler;
        }

        public void RemoveScanCompletedHandler(ScanCompletedHandler handler)
        {
            ScanCompleted -= handler;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Unlike the other properties here, the setter raises no change notification.
        /// SetStatusScreen updates properties of the existing model instead of replacing it.
        /// </summary>
        public ScanResultModel oScanResultModel
        {
            get { return oResultModel; }
            set
            {
                oResultModel = value;
            }
        }

        public string WebProtDescription
        {
            get { return webProtDescription; }
            set
            {
                webProtDescription = value;
                // Passes an empty property name. If ViewModelBase forwards it to PropertyChanged,
                // WPF bindings treat an empty name as "every property may have changed".
                OnPropertyChanged("");
            }
        }

        /// <summary>
        /// Set only after the chosen slider has been initialized. The close handler sets it to
        /// null, which removes the hosted view.
        /// </summary>
        public UserControl SliderResult
        {
            get { return sliderResult; }
            set
            {
                sliderResult = value;
                OnPropertyChanged("SliderResult");
            }
        }

        public Boolean bIsImgShield
        {
            get { return bImgShield; }
            set
            {
                bImgShield = value;
                OnPropertyChanged("bIsImgShield");
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each getter builds a new RelayCommand, so every read returns a fresh command object.
        /// This command has no can-execute predicate, while the other three defer to the base class
        /// CanExecute.
        /// </summary>
        public ICommand StartCleanCommand
        {
            get { return new RelayCommand(StartScan); }
        }

        public ICommand ExportLogCommand
        {
            get { return new RelayCommand(ExportLog, CanLogExport); }
        }

        public ICommand EnableProtectionCommand
        {
            get { return new RelayCommand(EnableProtection, CanEnableProtection); }
        }

        public ICommand LoadSliderResultCommand
        {
            get { return new RelayCommand(LoadSliderResult, CanLoadSliderResult); }
        }

        #endregion

        #region Delegate command events

        /// <summary>
        /// Start Cleaning
        /// </summary>
        /// <param name="param">Param</param>
        private void StartScan(object param)
        {
            // Decides what "start cleaning" does from the stored last-scan counts and the
            // registration state. It either navigates to cleaning or the overview, or shows a
            // prompt first.
            cLastScanSettings oLastScanSettings = null;
            try
            {
                oLastScanSettings = AppContext.LastScanStore.GetLastScanSettings();

                // A positive TotalTotalCount means there is something to act on. Otherwise the
                // user is sent back to the overview page.
                if (oLastScanSettings.TotalTotalCount > 0)
                {
                    // An existing nag source is kept. From_ResultWindow is filled in only when the
                    // source is still Unknown, so a source chosen earlier in the flow survives.
                    AppContext.CurrentNagSource = (AppContext.CurrentNagSource == cEnumsAll.NagSource.Unknown) ? cEnumsAll.NagSource.From_ResultWindow : AppContext.CurrentNagSource;

                    if (AppContext.RegManager.GetRegModel().GetRegStat() == eRegStats.Registered)
                    {
                        // The parameter is turned into a string and parsed as an eSuperSections
                        // name. For example, "Security" gives eSuperSections.Security, and the
                        // navigation list becomes [Cleaning, Security]. A null parameter becomes
                        // an empty string through Convert.ToString, and Enum.Parse throws on empty
                        // or unknown names. That lands in the catch block, and no navigation
                        // happens.
                        eSuperSections sName = (eSuperSections)Enum.Parse(typeof(eSuperSections), Convert.ToString(param));
                        List<object> list = new List<object> { cEnumsAll.WindowPage.Cleaning, sName };
                        Navigate(list, null);
                    }
                    else
                    {
                        // Unregistered case. When every error is a web-protection item (for
                        // example TotalErrorCount 2 and WebSecCount 2), only a yes/no prompt is
                        // shown, and Yes leads to the web-protection page. Any other mix shows the
                        // clean-steps nag instead.
                        if (oLastScanSettings.TotalErrorCount == oLastScanSettings.WebSecCount)
                        {
                            if (MessageBoxService.Show(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString("IDS_MANUAL_REMOVE_MGS"), MessageButtons.YesNo, null) == DialogChoice.Yes)
                            {
                                Navigate(ViewStates.ScanCategory.WebProtection, null);
                            }
                        }
                        else
                        {
                            NagState userRes = MessageBoxService.Show(CleanSteps.OneToOneCleanSteps, true, null);
                            if (userRes == NagState.OK)
                            {
                                // Runs only when the nag returns OK. The launcher receives an
                                // empty string and the Unknown/None kinds.
                                PurchaseLauncher.Open(string.Empty, DiscountKind.Unknown, ActionSource.Unknown, OfferTier.None);
                            }
                        }
                    }
                }
                else
                {
                    Navigate(cEnumsAll.WindowPage.Overview, null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|StartScan|", ex);
            }
            finally
            {
                oLastScanSettings = null;
            }
        }

        /// <summary>
        /// Exports the log.
        /// </summary>
        /// <param name="param">The param.</param>
        private void ExportLog(object param)
        {
            try
            {
                // Exports the full, unfiltered Data list of the main window view model. If the
                // startup window's DataContext is not a MainWindowViewModel, the cast throws
                // InvalidCastException, which is caught and logged.
                LogExportManage(((MainWindowViewModel)MainApplication.StartupWindow.DataContext).ScanDataContext.Data);
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|ExportLog|", ex);
            }
        }

        /// <summary>
        /// Enables the Protection
        /// </summary>
        /// <param name="param">param</param>
        private void EnableProtection(object param)
        {
            try
            {
                Navigate(cEnumsAll.WindowPage.WebProtection, null);
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|EnableProtection|", ex);
            }
        }

        /// <summary>
        /// Exports the log.
        /// </summary>
        /// <param name="oLogList"></param>
        private void LogExportManage(List<ScanResult> oLogList)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
                // Resets the dialog before any property is set, so the values below are the only
                // ones in effect.
                dialog.Reset();
                dialog.Title = LocalizedStrings.GetLocalizedString("IDS_EXPORT_LOG");
                dialog.Filter = "XML file (.xml)|*.xml";
                // The default file name is the product name plus a suffix. A product name of Foo
                // gives Foo_Log.xml, offered in the desktop folder.
                dialog.FileName = string.Format("{0}_Log.xml", AppContext.GetProductName());
                dialog.DefaultExt = ".xml";
                dialog.OverwritePrompt = true;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

                // Cancelling writes nothing. On OK, the list is serialized to the chosen path, and
                // OverwritePrompt has already asked about replacing an existing file.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    AppContext.Serializer.SaveToFile(oLogList, dialog.FileName, true);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ViewIssuesViewModel|ExportLog|", ex);
            }
        }

        private bool CanLogExport(object parameter)
        {
            // All three can-execute predicates ignore their parameter and return the base class
            // CanExecute, so they enable and disable together.
            return this.CanExecute;
        }

        private bool CanEnableProtection(object parameter)
        {
            return this.CanExecute;
        }

        /// <summary>
        /// Canload results
        /// </summary>
        /// <param name="obj">Parameter</param>
        /// <returns>true/false</returns>
        private Boolean CanLoadSliderResult(object obj)
        {
            return this.CanExecute;
        }

        /// <summary>
        /// Load 注册后 or 未注册 二压滑块
        /// </summary>
        /// <param name="obj">Parameter</param>
        private void LoadSliderResult(object obj)
        {
            try
            {
                // The registration state chooses the slider flavour. Each load builds a new view
                // and view model and wires its events afresh.
                if (AppContext.RegManager.GetRegModel().GetRegStat() == eRegStats.Registered)
                {
                    LoadSliderResultRegister(obj);
                }
                else
                {
                    LoadSliderResultTrial(obj);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|InstallExtension|", ex);
            }
        }

        /// <summary>
        /// Load 未注册 二压滑块
        /// </summary>
        /// <param name="obj">Parameter</param>
        private void LoadSliderResultTrial(object obj)
        {
            List<ScanResult> scanResult = null;
            ViewStates.ScanCategory slideHandType = ViewStates.ScanCategory.Malware;
            try
            {
                // Stores the main window view model in a field before filtering, because the Is*
                // predicates and the later ViewAndClean read the scan data through it.
                mainWindowViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;

                // Set result page
                sliderView = new TrialResultView();
                // The slider's view model is taken from the newly created view's DataContext. A
                // different type there throws at the cast and is logged.
                sliderModel = (SliderViewModel)sliderView.DataContext;

                // Hook up the slider model's events
                sliderModel.FinishCleaning += new EventHandler(scanTrialViewModel_CloseEvent);
                // Both FinishCleaning and CloseEvent go to the close handler. Both refresh events
                // go to the summary refresh, and both finish events go to the navigation handler.
                sliderModel.CloseEvent += new EventHandler(scanTrialViewModel_CloseEvent);
                sliderModel.FinishRefreshScanResultEvent += new EventHandler(scanTrialViewModel_RefreshScanResult);
                sliderModel.FinishCleanRefreshScanResultEvent += new EventHandler(scanTrialViewModel_RefreshScanResult);
                sliderModel.FinishEvent += new SliderViewModel.FinishedHandler(scanTrialViewModel_FinishEvent);
                sliderModel.FinishCleanEvent += new SliderViewModel.FinishedHandler(scanTrialViewModel_FinishEvent);
                // A view request from the result panel opens the modal view-and-clean window for
                // that category.
                sliderModel.ResultPanel.AddViewHandler(ViewAndClean);

                // Param check
                if (obj is ViewStates.ScanCategory)
                {
                    // A null or non-category argument keeps the Malware default. For example,
                    // LoadSliderResult("x") loads the security items.
                    slideHandType = (ViewStates.ScanCategory)obj;
                }

                // Each category keeps only the items whose SubCategory maps to the matching super
                // section. Overview keeps everything. For example, with 3 items of which 1 maps to
                // DiskSpeedup, the DiskSpeedup case yields a list of 1 item.
                switch (slideHandType)
                {
                    case ViewStates.ScanCategory.Malware:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsSecurity).ToList();
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsJunkClean).ToList();
                        break;

                    case ViewStates.ScanCategory.SystemSpeedup:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsSysOp).ToList();
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsWebProtection).ToList();
                        break;
                    case ViewStates.ScanCategory.Overview:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.ToList();
                        break;
                }

                // IsProblemFound is true for any non-empty list. scanTrialViewModel_FinishEvent
                // later reads it.
                sliderModel.IsProblemFound = scanResult.Count > 0;

                sliderModel.ScanTrialInit(slideHandType, scanResult);
                // Published last, so the view shows only after ScanTrialInit. An exception earlier
                // in the method leaves the previous SliderResult in place.
                SliderResult = sliderView;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|LoadSliderResultTrial|", ex);
            }
            finally
            {
                scanResult = null;
            }
        }

        /// <summary>
        /// Load 注册后 二压滑块
        /// </summary>
        /// <param name="obj">Parameter</param>
        private void LoadSliderResultRegister(object obj)
        {
            List<ScanResult> scanResult = null;
            ViewStates.ScanCategory slideHandType = ViewStates.ScanCategory.Malware;
            try
            {
                mainWindowViewModel = (MainWindowViewModel)MainApplication.StartupWindow.DataContext;

                // Set result page
                registeredSliderView = new RegisteredSliderView();
                // Same construction as the trial path, but with the registered view, and its
                // DataContext must be a RegisteredSliderViewModel.
                registeredSliderModel = (RegisteredSliderViewModel)registeredSliderView.DataContext;

                // Hook up the slider model's events
                registeredSliderModel.FinishCleaning += new EventHandler(scanTrialViewModel_CloseEvent);
                // The registered slider wires the close and refresh events and the panel's view
                // handler. It does not wire the two finish events that the trial slider wires.
                registeredSliderModel.CloseEvent += new EventHandler(scanTrialViewModel_CloseEvent);
                registeredSliderModel.FinishRefreshScanResultEvent += new EventHandler(scanTrialViewModel_RefreshScanResult);
                registeredSliderModel.FinishCleanRefreshScanResultEvent += new EventHandler(scanTrialViewModel_RefreshScanResult);
                registeredSliderModel.ResultPanel.AddViewHandler(ViewAndClean);

                // Param check
                if (obj is ViewStates.ScanCategory)
                {
                    slideHandType = (ViewStates.ScanCategory)obj;
                }

                // Same category filtering as the trial path. The Register predicates have the same
                // bodies as the trial ones.
                switch (slideHandType)
                {
                    case ViewStates.ScanCategory.Malware:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsSecurityRegister).ToList();
                        break;
                    case ViewStates.ScanCategory.DiskSpeedup:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsJunkCleanRegister).ToList();
                        break;
                    case ViewStates.ScanCategory.SystemSpeedup:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsSysOpRegister).ToList();
                        break;
                    case ViewStates.ScanCategory.WebProtection:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.Where(IsWebProtectionRegister).ToList();
                        break;
                    case ViewStates.ScanCategory.Overview:
                        scanResult = mainWindowViewModel.ScanDataContext.Data.ToList();
                        break;
                }

                registeredSliderModel.IsProblemFound = scanResult.Count > 0;

                // Initialized with ScanRegisterInit rather than ScanTrialInit, and published only
                // afterwards.
                registeredSliderModel.ScanRegisterInit(slideHandType, scanResult);
                SliderResult = registeredSliderView;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|LoadSliderResultRegister|", ex);
            }
            finally
            {
                scanResult = null;
            }
        }

        void scanTrialViewModel_CloseEvent(object sender, EventArgs e)
        {
            try
            {
                // Clears the slider before reading the scan store, so the slider is removed even
                // if that read throws.
                SliderResult = null;
                // While errors remain, the user stays on the result page. With zero (or negative)
                // errors, the user goes to the overview.
                if (AppContext.LastScanStore.GetLastScanSettings().TotalErrorCount <= 0)
                {
                    Navigate(cEnumsAll.WindowPage.Overview, null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|oViewResultViewModel_CloseResultWindow", ex);
            }
        }

        void scanTrialViewModel_RefreshScanResult(object sender, EventArgs e)
        {
            try
            {
                // The Action constructor binds to the parameterless overload, because Action takes
                // no arguments. That overload calls SetStatusScreen(true). The call is handed to
                // DispatcherHelper.BeginInvoke together with the application dispatcher.
                DispatcherHelper.BeginInvoke(Application.Current.Dispatcher, new Action(scanTrialViewModel_RefreshScanResult));
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|oViewResultViewModel_RefreshScanResult|", ex);
            }
        }

        private void ViewAndClean(ViewStates.ScanCategory eSteps, CleanOptions options)
        {
            ViewAndCleanWindow trialResultView = null;
            ViewAndCleanViewModel viewResultViewModel = null;
            try
            {
                // Set Blur
                Application.Current.MainWindow.Effect = new BlurEffect();

                // Set Result View Trail
                trialResultView = new ViewAndCleanWindow();
                // Owning the dialog by the main window keeps it above that window.
                trialResultView.Owner = Application.Current.MainWindow;

                viewResultViewModel = (ViewAndCleanViewModel)trialResultView.DataContext;

                // Set Event
                viewResultViewModel.FinishCleaning += new ViewAndCleanViewModel.FinishedHandler(scanTrialViewModel_FinishEvent);
                // Finish and close both go to the navigation handler. FinishClean and CloseTab go
                // to the handler that raises ScanCompleted and reloads the slider for the reported
                // category.
                viewResultViewModel.CloseEvent += new ViewAndCleanViewModel.FinishedHandler(scanTrialViewModel_FinishEvent);
                viewResultViewModel.FinishCleanEvent += new ViewAndCleanViewModel.FinishCleanEventHandler(viewResultViewModel_FinishCleanEvent);
                viewResultViewModel.CloseTabEvent += new ViewAndCleanViewModel.FinishCleanEventHandler(viewResultViewModel_FinishCleanEvent);

                // Init View
                viewResultViewModel.ScanTrialInit(eSteps, options, mainWindowViewModel.ScanDataContext.Data);
                // Initialized with the full, unfiltered Data list and the requested category and
                // options. ShowDialog blocks until the window closes, and the handlers above can
                // run meanwhile, including replacing SliderResult while the dialog is still open.
                trialResultView.ShowDialog();

                // Clear effect
                Application.Current.MainWindow.Effect = null;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|oViewResultViewModelTrail_eViewAndClean|", ex);
            }
            finally
            {
                trialResultView = null;
                viewResultViewModel = null;
            }
        }

        void scanTrialViewModel_FinishEvent()
        {
            try
            {
                // In the full version, the outcome depends on the remaining errors. Without the
                // full version, the user always goes to the Trial_Finish page.
                if (AppContext.IsFullVersion)
                {
                    if (AppContext.LastScanStore.GetLastScanSettings().TotalErrorCount > 0)
                    {
                        // Errors remain, but the trial slider's category has none left, so the
                        // result page is loaded again. If the slider still shows problems, nothing
                        // navigates.
                        if (!sliderModel.IsProblemFound)
                        {
                            Navigate(cEnumsAll.WindowPage.ScanResult, null);
                        }
                    }
                    else
                    {
                        Navigate(cEnumsAll.WindowPage.Overview, null);
                    }
                }
                else
                {
                    Navigate(cEnumsAll.WindowPage.Trial_Finish, null);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|oWOneToOneCleanViewModel_eCleanCompleted|", ex);
            }
        }

        /// <summary>
        /// viewResult view and clean
        /// </summary>
        /// <param name="category">category</param>
        void viewResultViewModel_FinishCleanEvent(ViewStates.ScanCategory category)
        {
            try
            {
                // Raised only when a subscriber exists. Subscribers run in the order they were
                // added, before the summary refresh.
                if (ScanCompleted != null) { ScanCompleted(); }

                // Refreshes the summary, then rebuilds the slider for the same category so that it
                // reflects the data after the clean.
                SetStatusScreen(true);
                LoadSliderResult(category);
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("GeneralSettingsViewModel|oWOneToOneCleanViewModel_eCleanCompleted|", ex);
            }
        }

        #endregion

        #region Functions

        public void SetErrorDetails(ViewStates.ScanCategory slideHandType)
        {
            // The context carries this view model and a settings snapshot to the dispatched
            // RefreshScanStatus. The snapshot is read inside the try block, so a failing read
            // leaves it null and is logged.
            ErrorDetailsContext context = new ErrorDetailsContext();
            context.owner = this;
            context.settingsSnapshot = null;
            try
            {
                context.settingsSnapshot = AppContext.LastScanStore.GetLastScanSettings();

                // Queues the context's refresh through DispatcherHelper.BeginInvoke before the
                // summary and slider are updated here.
                DispatcherHelper.BeginInvoke(Application.Current.Dispatcher, new Action(context.RefreshScanStatus));

                SetStatusScreen(true);
                // Overview only refreshes the summary. Every other category also loads its slider.
                if (slideHandType != ViewStates.ScanCategory.Overview)
                {
                    LoadSliderResult(slideHandType);
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|SetErrorDetails|", ex);
            }
        }

        /// <summary>
        /// Builds a stand-alone ScanResult describing one browser add-on entry. The browser type
        /// sets the SubCategory, and the flag sets the status.
        /// </summary>
        private ScanResult SetBrowserStatus(eBrowserType eType, Boolean bStatus)
        {
            ScanResult browserItem = null;
            try
            {
                browserItem = new ScanResult();

                switch (eType)
                {
                    case eBrowserType.Unknown:
                        browserItem.SubCategory = eSubTypes.None;
                        break;
                    case eBrowserType.InternetExplorer:
                        browserItem.SubCategory = eSubTypes.Web_AddonIE;
                        break;
                    case eBrowserType.Firefox:
                        browserItem.SubCategory = eSubTypes.Web_AddonFF;
                        break;
                    case eBrowserType.GoogleChrome:
                        browserItem.SubCategory = eSubTypes.Web_AddonGC;
                        break;
                    // Browser types not listed leave SubCategory at whatever a new ScanResult
                    // holds.
                    default:
                        break;
                }
                browserItem.WebResults = new cWebItem();
                browserItem.WebResults.ExtensionType = eType;
                browserItem.WebResults.BrowserStatus = bStatus;
                // For example, (Firefox, false) gives SubCategory Web_AddonFF, BrowserStatus false
                // and Status InstalledDisable.
                browserItem.WebResults.Status = bStatus == true ?
                                                  eExtensionStatus.InstalledEnable :
                                                  eExtensionStatus.InstalledDisable;
                browserItem.WebResults.BtnStatus = null;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|SetBrowserStatus|", ex);
            }
            // Even after an exception the item is returned, possibly partly filled. It is null
            // only if the ScanResult constructor itself throws.
            return browserItem;
        }

        /// <summary>
        /// Refreshes the summary (MainWindowViewModel calls it after a trial clean).
        /// </summary>
        internal void SetStatusScreen(Boolean bFlag)
        {
            cLastScanSettings oLastScanSettings = null;

            try
            {
                // Rebuilds the summary on oScanResultModel from the stored last-scan settings. The
                // overall level, the status text and optionally the per-category lines are all
                // derived from these counts.
                oLastScanSettings = AppContext.LastScanStore.GetLastScanSettings();

                // With errors, the level is GetProblemLevel. Without errors, -1 is cast to
                // ScanLevel and stands for the no-problem level.
                oScanResultModel.EFinalLevel = (ScanStates.ScanLevel)(oLastScanSettings.TotalErrorCount > 0 ?
                                                        oLastScanSettings.GetProblemLevel() :
                                                        -1);

                // Reset before the switch because GetResultTitleText overwrites this description
                // in the web-only case. Without the reset, that text would remain after a later
                // scan of a different kind.
                oScanResultModel.LastScanStatusDescription = LocalizedStrings.GetLocalizedString("IDS_FIX_THE_PROBLEMS");
                // Clean statuses other than these four leave LastScanStatusText unchanged from the
                // previous refresh.
                switch (oLastScanSettings.CleanStatus)
                {
                    case cEnumsAll.eCleanStatus.NotScanned:
                        oScanResultModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_NOTSCANNED_DESC");
                        break;
                    case cEnumsAll.eCleanStatus.CleanComplete:
                        oScanResultModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_REG_NO_ERR_FOUND");
                        break;
                    case cEnumsAll.eCleanStatus.CompletePending:
                        oScanResultModel.LastScanStatusText = GetResultTitleText(oLastScanSettings);
                        break;
                    case cEnumsAll.eCleanStatus.NoTracesFound:
                        oScanResultModel.LastScanStatusText = LocalizedStrings.GetLocalizedString("IDS_REG_NO_ERR_FOUND");
                        break;
                }

                // False skips the per-category lines. Every caller in this class passes true.
                if (bFlag)
                {
                    oScanResultModel.MalwareTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_INFECTION_FOUND"), oLastScanSettings.SecCount);
                    // Each level is the category's percent when its count is at least 1, and -1
                    // otherwise. For example, SecCount 0 gives (ScanLevel)(-1), while
                    // SecFileFolderCount 2 with SecurityPercent 3 gives EMalwareLevel1 =
                    // (ScanLevel)3.
                    oScanResultModel.EMalwareLevel = (ScanStates.ScanLevel)(oLastScanSettings.SecCount >= 1 ? oLastScanSettings.SecurityPercent : -1);
                    oScanResultModel.EMalwareLevel1 = (ScanStates.ScanLevel)(oLastScanSettings.SecFileFolderCount >= 1 ? oLastScanSettings.SecurityPercent : -1);
                    oScanResultModel.EMalwareLevel2 = (ScanStates.ScanLevel)(oLastScanSettings.SecRegistryCount >= 1 ? oLastScanSettings.SecurityPercent : -1);

                    // The disk title shows the recoverable junk size formatted by SizeFormatter.
                    // Its level is keyed on JunkPrivCount, not on the size.
                    oScanResultModel.DiscSpeedupTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_SPACE_RECOVER"), SizeFormatter.FormatSize(oLastScanSettings.JunkPrivSize));
                    oScanResultModel.EDiscSpeedupLevel = (ScanStates.ScanLevel)(oLastScanSettings.JunkPrivCount >= 1 ? oLastScanSettings.JunkPercent : -1);

                    oScanResultModel.SystemSpeedupTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ITEM_FOUND"), oLastScanSettings.RegCount);
                    oScanResultModel.ESystemSpeedupLevel = (ScanStates.ScanLevel)(oLastScanSettings.RegCount >= 1 ? oLastScanSettings.RegPercent : -1);
                    oScanResultModel.ESystemSpeedupLevel1 = (ScanStates.ScanLevel)(oLastScanSettings.RegOnlyCount >= 1 ? oLastScanSettings.RegPercent : -1);
                    oScanResultModel.ESystemSpeedupLevel2 = (ScanStates.ScanLevel)(oLastScanSettings.RegStartupDisplayCount >= 1 ? oLastScanSettings.RegPercent : -1);

                    oScanResultModel.WebProtectionTitle = string.Format(LocalizedStrings.GetLocalizedString("IDS_ACT_REQUIRED"), oLastScanSettings.WebSecCount);
                    oScanResultModel.EWebProtectionLevel = (ScanStates.ScanLevel)(oLastScanSettings.WebSecCount >= 1 ? oLastScanSettings.WebPercent : -1);
                }

                // Assigned last, after the derived fields, so the full settings object is stored
                // once the summary fields are set.
                oScanResultModel.LastScanDetails = oLastScanSettings;
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|SetStatusScreen", ex);
            }
        }

        /// <summary>
        /// Get Last scan result count text
        /// </summary>
        /// <returns>Title</returns>
        private string GetResultTitleText(cLastScanSettings oLastScanSettings)
        {
            // Starts from the generic count text. The first matching branch below overrides it,
            // and if none matches, the generic text is returned.
            string LastScanStatusText = "";
            try
            {
                LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_OVERVIEWSUBHEAD1"),
                                                     (oLastScanSettings.TotalErrorCount));
                // Order decides the result. For example, with TotalErrorCount 5, SecCount 2,
                // RegCount 3 and JunkPrivSize 0, the first two checks fail, the junk check fails,
                // and the malware-item text gets 2 and 5 - 2 = 3.
                if (oLastScanSettings.TotalErrorCount == oLastScanSettings.SecCount)
                {
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_MALWARE"),
                                                     (oLastScanSettings.TotalErrorCount));
                }
                else if (oLastScanSettings.TotalErrorCount == oLastScanSettings.RegCount)
                {
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ITEM"),
                                                         (oLastScanSettings.TotalErrorCount));
                }
                else if (oLastScanSettings.SecCount == 0 && oLastScanSettings.JunkPrivSize > 0)
                {
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ITEM_JUNK"),
                                                       (oLastScanSettings.TotalErrorCount),
                                                       SizeFormatter.FormatSize(oLastScanSettings.JunkPrivSize));
                }
                else if (oLastScanSettings.SecCount > 0 && oLastScanSettings.JunkPrivSize == 0)
                {
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_MALWARE_ITEM"),
                                                     (oLastScanSettings.SecCount),
                                                     oLastScanSettings.TotalErrorCount - oLastScanSettings.SecCount);
                }
                else if (oLastScanSettings.SecCount > 0 && oLastScanSettings.JunkPrivSize > 0)
                {
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_ALL"),
                                                       (oLastScanSettings.SecCount),
                                                       oLastScanSettings.TotalErrorCount - oLastScanSettings.SecCount,
                                                       SizeFormatter.FormatSize(oLastScanSettings.JunkPrivSize));
                }
                else if (oLastScanSettings.TotalErrorCount == oLastScanSettings.WebSecCount)
                {
                    // For non-negative counts, this branch is reached only when SecCount and
                    // JunkPrivSize are both 0. It also replaces the status description, which
                    // SetStatusScreen resets before calling here.
                    LastScanStatusText = string.Format(LocalizedStrings.GetLocalizedString("IDS_ATTENTION_WEB_PROTECTION"),
                                                     (oLastScanSettings.TotalErrorCount));
                    oScanResultModel.LastScanStatusDescription = LocalizedStrings.GetLocalizedString("IDS_SCAN_ONLY_WEB_PROTECTION_DESC");
                }
            }
            catch (Exception ex)
            {
                AppContext.Log.LogException("ScanResultViewModel|GetResultTitleText", ex);
            }
            return LastScanStatusText;
        }

        void scanTrialViewModel_RefreshScanResult()
        {
            // Parameterless target for the dispatched refresh.
            SetStatusScreen(true);
        }

        /// <summary>
        /// Maps the item's SubCategory to a super section through the scan data context. It reads
        /// the mainWindowViewModel field, which the slider loaders set just before filtering.
        /// </summary>
        Boolean IsSecurity(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.Security;
        }

        Boolean IsJunkClean(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.DiskSpeedup;
        }

        Boolean IsSysOp(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.SystemSpeedup;
        }

        Boolean IsWebProtection(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.WebProtection;
        }

        /// <summary>
        /// Used by the registered loader. The body is the same as IsSecurity, and likewise for the
        /// three Register predicates below.
        /// </summary>
        Boolean IsSecurityRegister(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.Security;
        }

        Boolean IsJunkCleanRegister(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.DiskSpeedup;
        }

        Boolean IsSysOpRegister(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.SystemSpeedup;
        }

        Boolean IsWebProtectionRegister(ScanResult scanResult)
        {
            return mainWindowViewModel.ScanDataContext.GetSuperSections(scanResult.SubCategory) == eSuperSections.WebProtection;
        }

        #endregion Functions

        private sealed partial class ErrorDetailsContext
        {
            /// <summary>
            /// Settings captured by SetErrorDetails at the moment of the call, together with the
            /// owning view model, for the dispatched RefreshScanStatus.
            /// </summary>
            public cLastScanSettings settingsSnapshot;
            public ScanResultViewModel owner;
        }
    }
}
