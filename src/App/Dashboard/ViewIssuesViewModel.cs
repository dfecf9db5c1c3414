/*
 * Fills the issue lists for one scan section and handles the per-item actions on them. LoadResults
 * records the section, takes the main window's view model and starts a background load. The worker
 * filters the main scan data by section and feeds matching results into observable collections
 * through the UI dispatcher. When the section changes during a load, the completion handler starts
 * another load instead of hiding the loader. The load, export and exclusion paths all read scan
 * data through the main view model, so LoadResults has to run before them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using ElraRo.Base;
using ElraRo.JunkBase;
using ElraRo.Settings;
using StartupManager = ElraRo.Base.StartupManager;

namespace App.Dashboard {
    public sealed partial class ViewIssuesViewModel : ViewModelBase {
        /// <summary>
        /// Set on every LoadResults call and cleared only when a load completes with no newer
        /// section waiting to be loaded.
        /// </summary>
        private bool isVisibleLoader;
        /// <summary>
        /// Security and SystemSpeedup share this one collection, and each load of either section
        /// replaces it before any item is added.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult> scanData;
        /// <summary>
        /// Replaced when a DiskSpeedup load starts; AddToExclusion removes from it while that
        /// section is selected.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult> junkPrivScanData;
        private System.Collections.ObjectModel.ObservableCollection<ScanResultNode> junkPrivScanDataTree;
        /// <summary>
        /// The section the view is showing; a load captures it when it starts and compares it again
        /// when it ends.
        /// </summary>
        private ElraRo.Base.eSuperSections currentSelection;
        /// <summary>
        /// One worker serves every load, so loads never overlap. LoadResults starts it only when it
        /// is idle, and the completion handler restarts it only once the previous run has finished.
        /// </summary>
        private System.ComponentModel.BackgroundWorker loadWorker;
        /// <summary>
        /// Set by LoadResults from the startup window's data context; the filters, the export and
        /// the exclusion code all depend on LoadResults having run first.
        /// </summary>
        private MainWindowViewModel mainViewModel;
        /// <summary>
        /// Holds the filtered list only while a load is running; DoWork clears it after handing it
        /// on.
        /// </summary>
        private System.Collections.Generic.List<ElraRo.Base.ScanResult> filteredResults;
        /// <summary>
        /// The worker is created and wired once here and reused for every load.
        /// </summary>
        public ViewIssuesViewModel() {
            try {
                this.loadWorker = new System.ComponentModel.BackgroundWorker();
                this.IsVisibleLoader = false;
                this.loadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(LoadWorker_DoWork);
                this.loadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(LoadWorker_RunWorkerCompleted);
            } catch (System.Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|ViewIssuesViewModel" , xcp);
            }
        }
        public bool IsVisibleLoader {
            get {
                return this.isVisibleLoader;
            }
            set {
                this.isVisibleLoader = value;
                this.OnPropertyChanged("IsVisibleLoader");
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult> LsScandata {
            get {
                return this.scanData;
            }
            set {
                this.scanData = value;
                this.OnPropertyChanged("LsScandata");
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult> LsJunkPrivScandata {
            get {
                return this.junkPrivScanData;
            }
            set {
                this.junkPrivScanData = value;
                this.OnPropertyChanged("LsJunkPrivScandata");
            }
        }
        public System.Collections.ObjectModel.ObservableCollection<ScanResultNode> LsJunkPrivScandataTree {
            get {
                return this.junkPrivScanDataTree;
            }
            set {
                this.junkPrivScanDataTree = value;
                this.OnPropertyChanged("LsJunkPrivScandataTree");
            }
        }
        public ElraRo.Base.eSuperSections CurrentSelection {
            get {
                return this.currentSelection;
            }
            set {
                this.currentSelection = value;
                this.OnPropertyChanged("CurrentSelection");
            }
        }
        /// <summary>
        /// Each getter builds a new RelayCommand on every read; LoadResultsCommand has no
        /// can-execute test, and the others defer to the base CanExecute.
        /// </summary>
        public ICommand GoToKeyCommand {
            get {
                return new RelayCommand(new Action<object>(GoToKey), new Predicate<object>(CanGoToKey));
            }
        }
        public ICommand GoToFolderCommand {
            get {
                return new RelayCommand(new Action<object>(GoToFolder), new Predicate<object>(CanGoToFolder));
            }
        }
        public ICommand AddToExclusionCommand {
            get {
                return new RelayCommand(new Action<object>(AddToExclusion), new Predicate<object>(CanAddToExclusion));
            }
        }
        public ICommand ExportCommand {
            get {
                return new RelayCommand(new Action<object>(ExportLog), new Predicate<object>(CanExport));
            }
        }
        public ICommand LoadResultsCommand {
            get {
                return new RelayCommand(new Action<object>(LoadResults));
            }
        }
        /// <summary>
        /// Loads again when the section was switched during the load; otherwise hides the loader
        /// whether the load finished, failed or was cancelled.
        /// </summary>
        private void LoadWorker_RunWorkerCompleted(object sender , RunWorkerCompletedEventArgs e) {
            try {
                // e.Result is the section DoWork captured when it started. Example: a Security
                // load is running when LoadResults switches to DiskSpeedup; the finished load
                // reports Security, which differs, so the worker runs again for DiskSpeedup and
                // the loader stays visible.
                if (e.Error == null && !e.Cancelled && (ElraRo.Base.eSuperSections) e.Result != this.CurrentSelection) {
                    this.loadWorker.RunWorkerAsync();
                    return;
                }
                this.IsVisibleLoader = false;
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|bgLoaddata_RunWorkerCompleted" , xcp);
            }
        }
        private void LoadWorker_DoWork(object sender , DoWorkEventArgs e) {
            try {
                // Captured before anything else so the completion handler can tell whether the
                // selection moved on while this load ran.
                e.Result = this.CurrentSelection;
                // Filtering runs over the main scan data list on the worker thread.
                var data = this.mainViewModel.ScanDataContext.Data;
                System.Threading.Thread.Sleep(100);
                switch ((ElraRo.Base.eSuperSections) e.Result) {
                    case ElraRo.Base.eSuperSections.Security:
                        // The collection is replaced here on the worker thread before any item is
                        // added; LoadResultDetails then adds into the new one through the
                        // dispatcher.
                        this.LsScandata = new System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult>();
                        // Example: with results spread over three sections, only those whose
                        // subcategory GetSuperSection maps to Security are copied into the list
                        // handed on.
                        this.filteredResults = new System.Collections.Generic.List<ElraRo.Base.ScanResult>(System.Linq.Enumerable.Where<ElraRo.Base.ScanResult>(data , IsSecurityResult));
                        this.LoadResultDetails(ref this.filteredResults);
                        this.filteredResults = null;
                        break;
                    case ElraRo.Base.eSuperSections.DiskSpeedup:
                        // DiskSpeedup replaces both junk collections, and its results are
                        // displayed through DetailContext calls rather than added here.
                        this.LsJunkPrivScandata = new System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult>();
                        this.LsJunkPrivScandataTree = new System.Collections.ObjectModel.ObservableCollection<ScanResultNode>();
                        this.filteredResults = new System.Collections.Generic.List<ElraRo.Base.ScanResult>(System.Linq.Enumerable.Where<ElraRo.Base.ScanResult>(data , IsDiskResult));
                        this.LoadJunkPrivacyDetails(ref this.filteredResults);
                        this.filteredResults = null;
                        break;
                    case ElraRo.Base.eSuperSections.SystemSpeedup:
                        this.LsScandata = new System.Collections.ObjectModel.ObservableCollection<ElraRo.Base.ScanResult>();
                        this.filteredResults = new System.Collections.Generic.List<ElraRo.Base.ScanResult>(System.Linq.Enumerable.Where<ElraRo.Base.ScanResult>(data , IsSystemResult));
                        this.LoadResultDetails(ref this.filteredResults);
                        this.filteredResults = null;
                        break;
                    // WebProtection loads nothing, so the collections keep whatever they held
                    // before.
                    case ElraRo.Base.eSuperSections.WebProtection:
                        break;
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|bgLoaddata_DoWork" , xcp);
            }
        }

        /// <summary>
        /// Exports the results of the selected section, filtered by the same section tests as the
        /// load, with WebProtection included even though the load skips it; None and any other
        /// value export nothing.
        /// </summary>
        private void ExportLog(object window) {
            List<ScanResult> scanResultsF = null;
            try {
                var data = this.mainViewModel.ScanDataContext.Data;
                scanResultsF = new List<ScanResult>();
                switch (this.CurrentSelection) {
                    case eSuperSections.Security:
                        scanResultsF.AddRange(data.Where(MatchesSecurity));
                        break;
                    case eSuperSections.DiskSpeedup:
                        scanResultsF.AddRange(data.Where(MatchesDisk));
                        break;
                    case eSuperSections.SystemSpeedup:
                        scanResultsF.AddRange(data.Where(MatchesSystem));
                        break;
                    case eSuperSections.WebProtection:
                        scanResultsF.AddRange(data.Where(MatchesWeb));
                        break;
                    case eSuperSections.None:
                        break;
                    default:
                        break;
                }

                // Only clears the local reference; the main scan data list is untouched.
                data = null;

                // An empty selection opens no dialog at all.
                if (scanResultsF.Count > 0) {
                    SaveLog(scanResultsF);
                }
            } catch (Exception exc) {
                AppContext.Log.Log("ViewIssuesViewModel|ExportLog|" , exc);
            }
        }
        /// <summary>
        /// The selection is reset to Security first, so a null section always means Security; a
        /// non-null value is converted to a string and parsed as a section name.
        /// </summary>
        public void LoadResults(object section) {
            try {
                this.IsVisibleLoader = true;
                this.CurrentSelection = ElraRo.Base.eSuperSections.Security;
                if (section != null) {
                    this.CurrentSelection = EnumerableExtensions.ParseEnum<ElraRo.Base.eSuperSections>(Convert.ToString(section));
                }
                // Read again on every call, so the startup window's current data context is used.
                this.mainViewModel = (MainWindowViewModel) MainApplication.StartupWindow.DataContext;
                // While a load is running, the new selection is loaded when that load finishes.
                if (!this.loadWorker.IsBusy) {
                    this.loadWorker.RunWorkerAsync();
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|LoadResults|" , xcp);
            }
        }
        /// <summary>
        /// Runs on the worker thread for DiskSpeedup. The labels are fetched once and shared by
        /// every DetailContext built in the loop. Each result also gets RootString and
        /// SubCategoryString written onto it, so the shared scan data changes as a side effect.
        /// </summary>
        private void LoadJunkPrivacyDetails(ref System.Collections.Generic.List<ElraRo.Base.ScanResult> scanResults)  {
            try {
                AppContext.Log.Log("inr view details before loop");
                var headers = new DetailHeaders();
                headers.RootKeyLabel = LocalizedStrings.GetLocalizedString("IDS_ROOTKEY");
                var IDS_KEY = LocalizedStrings.GetLocalizedString("IDS_KEY");
                var IDS_VALUE = LocalizedStrings.GetLocalizedString("IDS_VALUE");
                headers.DataLabel = LocalizedStrings.GetLocalizedString("IDS_DATA");
                headers.SeverityLabel = LocalizedStrings.GetLocalizedString("IDS_SEVERITY");
                headers.ScanPhaseLabel = LocalizedStrings.GetLocalizedString("IDS_SCAN_PHASE");
                headers.PathLabel = LocalizedStrings.GetLocalizedString("IDS_PATH");
                headers.DetectedLabel = LocalizedStrings.GetLocalizedString("IDS_DETCTED");
                // Each iteration builds its own DetailContext, so the displays of different
                // results never share one.
                foreach (var scanResult in scanResults) {
                    var context = new DetailContext();
                    context.Labels = headers;
                    context.Owner = this;
                    context.Result = scanResult;
                    scanResult.RootString = scanResult.Root + "";
                    scanResult.SubCategoryString = LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(scanResult.SubCategory));
                    // Privacy subcategories read PrivacyFoundItem and junk subcategories read
                    // JunkFoundItem; any other subcategory, a null found item or any other path
                    // type shows nothing for that result.
                    switch (scanResult.SubCategory) {
                        case eSubTypes.Disk_IETrace:
                        case eSubTypes.Disk_FFTrace:
                        case eSubTypes.Disk_CGTrace:
                        case eSubTypes.Disk_System:
                            if (scanResult.PrivacyFoundItem != null) {
                                switch (scanResult.PrivacyFoundItem.PathType) {
                                    case ePathType.File:
                                    case ePathType.FileStartsWith:
                                        // A file match is shown once through the dispatcher, so it
                                        // runs on the UI thread while the worker waits for it.
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(context.ShowPrivacyItem));
                                        break;
                                    case ePathType.Folder:
                                        // A folder match stores its file list serialized in
                                        // FileDetails; each deserialized path gets its own
                                        // ShowPrivacyItem call, made directly on the worker thread
                                        // rather than through the dispatcher.
                                        var privacyFiles = AppContext.Serializer.Deserialize<string>(scanResult.PrivacyFoundItem.FileDetails).ToList();
                                        privacyFiles.ForEach(context.ShowPrivacyItem);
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
                            if (scanResult.JunkFoundItem != null) {
                                switch (scanResult.JunkFoundItem.PathType) {
                                    case ePathType.File:
                                    case ePathType.FileStartsWith:
                                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(context.ShowJunkItem));
                                        break;
                                    case ePathType.Folder:
                                        // Same folder handling as for privacy items, with one
                                        // ShowJunkItem call per deserialized path.
                                        var junkFiles = AppContext.Serializer.Deserialize<string>(scanResult.JunkFoundItem.FileDetails).ToList();
                                        junkFiles.ForEach(context.ShowJunkItem);
                                        break;
                                }
                            }
                            break;
                    }
                }
                AppContext.Log.Log("inr view details completed loop");
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|LoadResultDetails|" , xcp);
            }
        }
        /// <summary>
        /// Runs on the worker thread for Security and SystemSpeedup. Each result is added to
        /// LsScandata through a synchronous dispatcher call, so items appear in the order of the
        /// filtered list and the worker waits for each add.
        /// </summary>
        private void LoadResultDetails(ref System.Collections.Generic.List<ElraRo.Base.ScanResult> scanResults)  {
            try {
                AppContext.Log.Log("inr view details before loop");
                var lsKeyToBeExportedRootKey = LocalizedStrings.GetLocalizedString("IDS_ROOTKEY");
                var IDS_KEY = LocalizedStrings.GetLocalizedString("IDS_KEY");
                var IDS_VALUE = LocalizedStrings.GetLocalizedString("IDS_VALUE");
                var lsKeyToBeExportedDATA = LocalizedStrings.GetLocalizedString("IDS_DATA");
                var lsKeyToBeExportedSeverity = LocalizedStrings.GetLocalizedString("IDS_SEVERITY");
                var lsKeyToBeExportedScanPhase = LocalizedStrings.GetLocalizedString("IDS_SCAN_PHASE");
                var lsKeyToBeExportedPath = LocalizedStrings.GetLocalizedString("IDS_PATH");
                var lsKeyToBeExportedDetected = LocalizedStrings.GetLocalizedString("IDS_DETCTED");
                foreach (var scanResult in scanResults) {
                    switch (scanResult.SubCategory) {
                        case eSubTypes.Sec_File_Folders:
                        case eSubTypes.Sec_Services:
                        case eSubTypes.Sec_FF:
                        case eSubTypes.Sec_GC:
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(delegate {
                                this.LsScandata.Add(scanResult);
                            }));
                            break;
                        // A startup result is added only for the four startup types listed; any
                        // other startup type leaves it out of the list.
                        case eSubTypes.Sec_Startup:
                            switch (scanResult.StartupType) {
                                case StartupManager.eStartupType.RegistryDefault_64_32_view:
                                case StartupManager.eStartupType.Registry32View:
                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(delegate {
                                        this.LsScandata.Add(scanResult);
                                    }));
                                    break;
                                case StartupManager.eStartupType.TaskSchedule:
                                case StartupManager.eStartupType.StartupFolder:
                                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(delegate {
                                        this.LsScandata.Add(scanResult);
                                    }));
                                    break;
                            }
                            break;
                        // Every other subcategory is added unconditionally.
                        default:
                            Application.Current.Dispatcher.Invoke(DispatcherPriority.Background , new Action(delegate {
                                this.LsScandata.Add(scanResult);
                            }));
                            break;
                    }
                }
                AppContext.Log.Log("inr view details completed loop");
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|LoadResultDetails|" , xcp);
            }
        }
        /// <summary>
        /// A parameter that is not a ScanResult is ignored, and the same holds for GoToFolder and
        /// AddToExclusion.
        /// </summary>
        private void GoToKey(object parameter) {
            try {
                if (parameter is ScanResult) {
                    this.OpenKey((ScanResult) parameter);
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|GoToKey" , xcp);
            }
        }
        private void GoToFolder(object parameter) {
            try {
                if (parameter is ScanResult) {
                    this.OpenFolder((ScanResult) parameter);
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|GoToFolder" , xcp);
            }
        }
        private void AddToExclusion(object parameter) {
            try {
                if (parameter is ScanResult) {
                    var scanResultDi = (ScanResult) parameter;
                    // The displayed item is matched in the main data by scan type and unique key,
                    // and the first hit is taken; if nothing matches, nothing is removed, excluded
                    // or saved.
                    var scanResultF = this.mainViewModel.ScanDataContext.Data.Where(item => item.secScanType == scanResultDi.secScanType && item.uniqueKey == scanResultDi.uniqueKey).FirstOrDefault();
                    if (scanResultF != null) {
                        // Removing the item from the main data first means later loads of any
                        // section no longer list it.
                        this.mainViewModel.ScanDataContext.Data.Remove(scanResultF);
                        // A non-registry result is excluded as it is; a registry result becomes a
                        // manual KeyContains rule on its hive and its lower-cased key.
                        if (scanResultDi.secScanType != ElraRo.SecBase.eSecScanType.Registry) {
                            AppContext.Exclusions.AddExclusion(scanResultF);
                        } else {
                            var objEx = new ExclusionItem();
                            objEx.RegHive = scanResultDi.Root;
                            objEx.RegKey = scanResultDi.Key.ToLower();
                            objEx.isManual = true;
                            objEx.ExclusionType = eExclusionType.KeyContains;
                            AppContext.Exclusions.Add(objEx);
                        }

                        // The item removed from view is the parameter instance itself, taken from
                        // the list that belongs to the current section.
                        if (this.CurrentSelection == eSuperSections.DiskSpeedup) {
                            this.LsJunkPrivScandata.Remove(scanResultDi);
                        } else {
                            this.LsScandata.Remove(scanResultDi);
                        }
                        this.mainViewModel.SaveLastScanResults(true , false , false);
                    }
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("ViewIssuesViewModel|AddToExclustion" , xcp);
            }
        }

        /// <summary>
        /// Example: a product name of App suggests App_Log.xml on the desktop. The file is written
        /// only when the user confirms the dialog, so cancelling leaves nothing on disk.
        /// </summary>
        private void SaveLog(List<ElraRo.Base.ScanResult> scanResults) {
            try {
                System.Windows.Forms.SaveFileDialog objFileDialog = new System.Windows.Forms.SaveFileDialog();
                objFileDialog.Reset();
                objFileDialog.Title = LocalizedStrings.GetLocalizedString("IDS_EXPORT_LOG");
                objFileDialog.Filter = "XML file (.xml)|*.xml";
                objFileDialog.FileName = String.Format("{0}_Log.xml" , AppContext.GetProductName());
                objFileDialog.DefaultExt = ".xml";
                objFileDialog.OverwritePrompt = true;
                objFileDialog.InitialDirectory = Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
                if (objFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                    AppContext.Serializer.SaveToFile(scanResults , objFileDialog.FileName , true);
                }
                objFileDialog.Dispose();
            } catch (Exception exc) {
                AppContext.Log.Log("ViewIssuesViewModel|ExportLog|" , exc);
            }
        }
        /// <summary>
        /// An empty Key opens nothing. Otherwise Root and Key are joined with a backslash; for
        /// example, a Root of HKEY_CURRENT_USER and a Key of Software\Run give
        /// HKEY_CURRENT_USER\Software\Run. A 32-bit-view startup entry starts regedit from the
        /// SystemX86 folder, and every other result opens regedit through the shell. Both happen
        /// only when SetLastKey returns true.
        /// </summary>
        private void OpenKey(ScanResult scanResult) {
            try {
                var keyValue = scanResult.Key;
                if (keyValue.Length > 0) {
                    keyValue = scanResult.Root + "\\" + scanResult.Key;

                    var regLight = new cRegMainLight();
                    if (scanResult.SubCategory == eSubTypes.Sec_Startup && scanResult.StartupType == StartupManager.eStartupType.Registry32View) {
                        if (regLight.SetLastKey(keyValue)) {
                            var regeditPath = System.IO.Path.Combine(SizeFormatter.GetSpecialFolder(cEnumsAll.FolderType.SystemX86) , "regedit.exe");
                            AppContext.Utilities.StartProcess(regeditPath , "" , false , true , false);
                        }
                    } else if (regLight.SetLastKey(keyValue)) {
                        regLight.OpenWithShell("regedit" , cRegMainLight.OpenMode.e_Reg_Default_OpenKeyDisp);
                    }
                }
            } catch (Exception xcp) {
                AppContext.Log.Log("OpenKey" , xcp);
            }
        }
        /// <summary>
        /// Has no catch of its own, so its exceptions reach the one in GoToFolder.
        /// </summary>
        private void OpenFolder(ScanResult scanResult) {
            // Value is never null (a ScanResult starts with "").
            var path = scanResult.Value;

            // Falls back to Directory when Value is empty or has no drive separator. Example: a
            // Value of "abc" with a Directory of "C:\Temp" opens C:\Temp; with a null Directory
            // the path becomes empty and nothing opens.
            if (path.Length == 0 || !path.Contains(":\\" )) {
                path = scanResult.Directory ?? "";
            }

            if (path.Length > 0 && path.Contains(":\\")) {
                var regLight = new cRegMainLight();
                regLight.OpenWithShell(path , cRegMainLight.OpenMode.e_Reg_Default_OpenKeyDisp);
            }
        }
        /// <summary>
        /// All four can-execute tests return the base class CanExecute and ignore their argument.
        /// </summary>
        private bool CanGoToKey(object arg) {
            return this.CanExecute;
        }
        private bool CanGoToFolder(object arg) {
            return this.CanExecute;
        }
        private bool CanAddToExclusion(object arg) {
            return this.CanExecute;
        }
        private bool CanExport(object arg) {
            return this.CanExecute;
        }
        /// <summary>
        /// The Is filters feed the background load and the Matches filters feed the export; each
        /// pair compares the section GetSuperSection gives for a result's subcategory against the
        /// same section.
        /// </summary>
        private bool IsSecurityResult(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.Security;
        }
        private bool IsDiskResult(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.DiskSpeedup;
        }
        private bool IsSystemResult(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.SystemSpeedup;
        }
        private bool MatchesSecurity(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.Security;
        }
        private bool MatchesDisk(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.DiskSpeedup;
        }
        private bool MatchesSystem(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.SystemSpeedup;
        }
        private bool MatchesWeb(ElraRo.Base.ScanResult scanResult) {
            return this.mainViewModel.ScanDataContext.GetSuperSection(scanResult.SubCategory) == ElraRo.Base.eSuperSections.WebProtection;
        }

        /// <summary>
        /// Localized column labels, built once per DiskSpeedup load and shared by every
        /// DetailContext of that load.
        /// </summary>
        private sealed class DetailHeaders {
            public string RootKeyLabel;
            public string DataLabel;
            public string SeverityLabel;
            public string ScanPhaseLabel;
            public string PathLabel;
            public string DetectedLabel;
        }

        private sealed partial class DetailContext {
            /// <summary>
            /// Bundles one result with the shared labels and this view model for the item display
            /// calls in LoadJunkPrivacyDetails.
            /// </summary>
            public DetailHeaders Labels;
            public ElraRo.Base.ScanResult Result;
            public ViewIssuesViewModel Owner;
        }
    }

}
