/*
 * Supplies the settings screen's display texts as bindable properties, together with the list of
 * selectable languages. The constructor first fills the labels through LoadLanguageStrings, which
 * looks up each one by resource key, and then builds LangCollection from the configured languages.
 * Every label setter raises a change notification through NotifyBase, which dispatches to the UI
 * thread, so calling ReloadLanguages pushes freshly looked-up texts to any bound view. Failures
 * are written to the application log rather than thrown, so a bad lookup leaves the labels partly
 * updated instead of breaking construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElraRo;

/// <summary>
/// Derives from NotifyBase so its setters can call RaisePropertyChanged; no member here uses the
/// inherited CanExecute flag or the state-change listeners.
/// </summary>
public sealed class SettingsModel : NotifyBase
{
    /// <summary>
    /// Backing value for LangIndex. It starts at 0 and changes only through the property.
    /// </summary>
    private int _langIndex;
    /// <summary>
    /// From here to _strPassword, each string field backs one label property. Field and property
    /// names do not always match: _strScanHead backs TitleHead, _strGeneralList backs
    /// GeneralSetting, _strScan backs ScanSetting and _strConfigureOn backs Configure_your, so
    /// follow the getter, not the name, when renaming or removing one.
    /// </summary>
    private string _strScanHead;
    private string _strScanDescription;
    private string _strGeneralList;
    private string _strStartup;
    private string _strCheckBoxStart_Window;
    private string _strCheckBoxCloseOnExit;
    private string _strCheckboxAutoLaunch;
    private string _strCustomizeScan;
    private string _strCheckboxCompressFile;
    private string _strCheckBoxFileTypeHelper;
    private string _strLanguage;
    private string _strSetSearchEngine;
    private string _strSave;
    private string _strScanArea;
    private string _strScan;
    private string _strPleaseSelectCategory;
    private string _strCheckBoxFileFolderCookies;
    private string _strCheckBoxRegistryThreat;
    private string _strCheckBoxSystemMemory;
    private string _strCheckBoxStartupThreat;
    private string _strCheckBoxWindowSetting;
    private string _strCheckBoxBrowserSecurity;
    private string _strSelectScanType;
    private string _strCheckBoxQuickScan;
    private string _strCheckDeepScan;
    private string _strCheckCustomScan;
    private string _strScanLocation;
    private string _strApply;
    private string _strBrowse;
    private string _strRemove;
    private string _strSchedule;
    private string _strSelectSchedule;
    private string _strScheduleType;
    private string _strRadioButtonRunOnce;
    private string _strRadioButtonDaily;
    private string _strRadioButtonWeekly;
    private string _strRadioButtonNone;
    private string _strCheckBoxMonday;
    private string _strCheckBoxTuesday;
    private string _strCheckBoxWednesday;
    private string _strCheckBoxThursday;
    private string _strCheckBoxFriday;
    private string _strCheckBoxSaturday;
    private string _strCheckBoxSunday;
    private string _strSelectTheDate;
    private string _strDateEnable;
    /// <summary>
    /// Of the 70 string fields, this one and the two behind TitleHead and TitleDescription are the
    /// only ones LoadLanguageStrings never fills, so they stay null until their properties are
    /// assigned.
    /// </summary>
    private string _strDateValue;
    private string _strTimeEnable;
    /// <summary>
    /// The only non-string value among the texts. It starts at default(DateTime), the minimum
    /// value, and LoadLanguageStrings leaves it there.
    /// </summary>
    private DateTime _timeValue;
    private string _strNextSchedule;
    private string _strNotScheduleSet;
    private string _strStartScan;
    private string _strSaveSchedule;
    private string _strLogSetting;
    private string _strScanDate;
    private string _strItemFound;
    private string _strItemCleaned;
    private string _strViewLog;
    private string _strDelete;
    private string _strUpdateSetting;
    private string _strConfigureOn;
    private string _strCheckBoxAutomaticUpdate;
    private string _strUpdateNow;
    private string _strInternetSetting;
    private string _strCheckBoxDetectInternetSetting;
    private string _strCheckBoxProxySetting;
    private string _strProxy;
    private string _strPort;
    private string _strAuthentication;
    private string _strUserName;
    private string _strPassword;
    /// <summary>
    /// A new empty list is assigned before the languages are enumerated, so after construction this
    /// is non-null unless it is replaced through the setter.
    /// </summary>
    private List<LanguageItem> _langCollection;
    /// <summary>
    /// Loads the labels first and the languages second. No handler can be attached to
    /// PropertyChanged while the constructor runs, so the 67 label assignments skip the dispatcher
    /// call and need no UI thread at this point.
    /// </summary>
    public SettingsModel()
    {
        // LoadLanguageStrings already catches and logs its own exceptions, so this handler only
        // sees what escapes that inner catch, such as a failure inside the logging call itself.
        try
        {
            LoadLanguageStrings();
        }
        catch (Exception ex)
        {
            // The log tag has the same class|method| layout as the one inside LoadLanguageStrings,
            // which keeps the two failure points apart in the log.
            AppContext.Log.Write("SettingsModel|SettingsModel|", ex);
        }
        // The language list is built outside the try block, so a failure while reading the
        // configured languages propagates out of the constructor instead of being logged.
        LangCollection = new List<LanguageItem>();
        // Enumerable.All serves as a loop here: it stops at the first false, so the lambda returns
        // true to visit every language, and its boolean result is discarded. With no configured
        // languages, All returns true at once and LangCollection stays empty.
        AppContext.Settings.Languages.All((ScanEntry lg) =>
        {
            // Each entry copies three values: the enum returned by GetLanguage, cast to its
            // integer value as LanguageId, plus Code as Lang and FullName as DisplayName. Entries
            // keep the order in which Languages yields them.
            LangCollection.Add(new LanguageItem()
            {
                LanguageId = (int)lg.GetLanguage(),
                Lang = lg.Code,
                DisplayName = lg.FullName,
            });
            // Returning false here would end the loop after the current language and leave the
            // remaining languages out of LangCollection.
            return true;
        });
    }

    /// <summary>
    /// Unlike every other property here, setting this raises no change notification. List&lt;T&gt;
    /// does not report additions either, so only a fresh read of the property shows a changed list.
    /// </summary>
    public List<LanguageItem> LangCollection
    {
        get { return _langCollection; }
        set { _langCollection = value; }
    }
    /// <summary>
    /// Every setter in this class assigns and notifies without comparing, so assigning the same
    /// value again still raises PropertyChanged and, while a handler is attached, performs a
    /// blocking UI-thread dispatch. NotifyBase.CanExecute, by contrast, compares before storing.
    /// </summary>
    public int LangIndex
    {
        get { return _langIndex; }
        // The string passed to RaisePropertyChanged must equal the property name exactly, because
        // bindings match on it. A mismatched literal leaves the view showing the old text, with no
        // error raised.
        set { _langIndex = value; RaisePropertyChanged("LangIndex"); }
    }
    /// <summary>
    /// TitleHead and TitleDescription have no lookup in LoadLanguageStrings, so a language reload
    /// leaves them unchanged.
    /// </summary>
    public string TitleHead
    {
        get { return _strScanHead; }
        set { _strScanHead = value; RaisePropertyChanged("TitleHead"); }
    }
    public string TitleDescription
    {
        get { return _strScanDescription; }
        set { _strScanDescription = value; RaisePropertyChanged("TitleDescription"); }
    }

    /// <summary>
    /// Filled from IDS_GENERAL_LIST. The notification carries the property name, not the name of
    /// the backing field.
    /// </summary>
    public string GeneralSetting
    {
        get { return _strGeneralList; }
        set { _strGeneralList = value; RaisePropertyChanged("GeneralSetting"); }
    }
    public string Startup
    {
        get { return _strStartup; }
        set { _strStartup = value; RaisePropertyChanged("Startup"); }
    }
    public string CheckBoxStart_Window
    {
        get { return _strCheckBoxStart_Window; }
        set { _strCheckBoxStart_Window = value; RaisePropertyChanged("CheckBoxStart_Window"); }
    }
    public string CheckBoxCloseOnExit
    {
        get { return _strCheckBoxCloseOnExit; }
        set { _strCheckBoxCloseOnExit = value; RaisePropertyChanged("CheckBoxCloseOnExit"); }
    }
    public string CheckBoxAutoLaunch
    {
        get { return _strCheckboxAutoLaunch; }
        set { _strCheckboxAutoLaunch = value; RaisePropertyChanged("CheckBoxAutoLaunch"); }
    }
    /// <summary>
    /// The property name differs in style from its field, _strCustomizeScan; the notification
    /// literal follows the property name, underscores included.
    /// </summary>
    public string Customize_Your
    {
        get { return _strCustomizeScan; }
        set { _strCustomizeScan = value; RaisePropertyChanged("Customize_Your"); }
    }
    public string CheckBoxScanCompressFile
    {
        get { return _strCheckboxCompressFile; }
        set { _strCheckboxCompressFile = value; RaisePropertyChanged("CheckBoxScanCompressFile"); }
    }
    public string CheckBoxFileTypeHelper
    {
        get { return _strCheckBoxFileTypeHelper; }
        set { _strCheckBoxFileTypeHelper = value; RaisePropertyChanged("CheckBoxFileTypeHelper"); }
    }
    public string Language
    {
        get { return _strLanguage; }
        set { _strLanguage = value; RaisePropertyChanged("Language"); }
    }
    public string Set_Search_Engine
    {
        get { return _strSetSearchEngine; }
        set { _strSetSearchEngine = value; RaisePropertyChanged("Set_Search_Engine"); }
    }
    public string Save
    {
        get { return _strSave; }
        set { _strSave = value; RaisePropertyChanged("Save"); }
    }
    public string ScanAreaSetting
    {
        get { return _strScanArea; }
        set { _strScanArea = value; RaisePropertyChanged("ScanAreaSetting"); }
    }
    public string ScanSetting
    {
        get { return _strScan; }
        set { _strScan = value; RaisePropertyChanged("ScanSetting"); }
    }
    public string PleaseSelect
    {
        get { return _strPleaseSelectCategory; }
        set { _strPleaseSelectCategory = value; RaisePropertyChanged("PleaseSelect"); }
    }
    public string CheckBoxFileFolderCookies
    {
        get { return _strCheckBoxFileFolderCookies; }
        set { _strCheckBoxFileFolderCookies = value; RaisePropertyChanged("CheckBoxFileFolderCookies"); }
    }
    public string CheckBoxRegistryThreat
    {
        get { return _strCheckBoxRegistryThreat; }
        set { _strCheckBoxRegistryThreat = value; RaisePropertyChanged("CheckBoxRegistryThreat"); }
    }
    public string CheckBoxSystemMemory
    {
        get { return _strCheckBoxSystemMemory; }
        set { _strCheckBoxSystemMemory = value; RaisePropertyChanged("CheckBoxSystemMemory"); }
    }
    public string CheckBoxStartupThreat
    {
        get { return _strCheckBoxStartupThreat; }
        set { _strCheckBoxStartupThreat = value; RaisePropertyChanged("CheckBoxStartupThreat"); }
    }
    public string CheckBoxWindowSetting
    {
        get { return _strCheckBoxWindowSetting; }
        set { _strCheckBoxWindowSetting = value; RaisePropertyChanged("CheckBoxWindowSetting"); }
    }
    public string CheckBoxBrowserSecurity
    {
        get { return _strCheckBoxBrowserSecurity; }
        set { _strCheckBoxBrowserSecurity = value; RaisePropertyChanged("CheckBoxBrowserSecurity"); }
    }
    public string SelectScan_Type
    {
        get { return _strSelectScanType; }
        set { _strSelectScanType = value; RaisePropertyChanged("SelectScan_Type"); }
    }
    public string CheckBoxQuickScan
    {
        get { return _strCheckBoxQuickScan; }
        set { _strCheckBoxQuickScan = value; RaisePropertyChanged("CheckBoxQuickScan"); }
    }
    public string CheckDeepScan
    {
        get { return _strCheckDeepScan; }
        set { _strCheckDeepScan = value; RaisePropertyChanged("CheckDeepScan"); }
    }
    public string CheckCustomScan
    {
        get { return _strCheckCustomScan; }
        set { _strCheckCustomScan = value; RaisePropertyChanged("CheckCustomScan"); }
    }
    /// <summary>
    /// Filled from the IDS_DRIVE key, whose name does not match this property's name; the pairing
    /// set in LoadLanguageStrings is what the view shows.
    /// </summary>
    public string ScanLocation
    {
        get { return _strScanLocation; }
        set { _strScanLocation = value; RaisePropertyChanged("ScanLocation"); }
    }
    public string Apply
    {
        get { return _strApply; }
        set { _strApply = value; RaisePropertyChanged("Apply"); }
    }
    public string Browse
    {
        get { return _strBrowse; }
        set { _strBrowse = value; RaisePropertyChanged("Browse"); }
    }
    public string Remove
    {
        get { return _strRemove; }
        set { _strRemove = value; RaisePropertyChanged("Remove"); }
    }
    public string ScheduleSetting
    {
        get { return _strSchedule; }
        set { _strSchedule = value; RaisePropertyChanged("ScheduleSetting"); }
    }
    public string SelectSchedule
    {
        get { return _strSelectSchedule; }
        set { _strSelectSchedule = value; RaisePropertyChanged("SelectSchedule"); }
    }
    public string ScheduleType
    {
        get { return _strScheduleType; }
        set { _strScheduleType = value; RaisePropertyChanged("ScheduleType"); }
    }
    public string RadioButtonRunOnce
    {
        get { return _strRadioButtonRunOnce; }
        set { _strRadioButtonRunOnce = value; RaisePropertyChanged("RadioButtonRunOnce"); }
    }
    public string RadioButtonDaily
    {
        get { return _strRadioButtonDaily; }
        set { _strRadioButtonDaily = value; RaisePropertyChanged("RadioButtonDaily"); }
    }
    public string RadioButtonWeekly
    {
        get { return _strRadioButtonWeekly; }
        set { _strRadioButtonWeekly = value; RaisePropertyChanged("RadioButtonWeekly"); }
    }
    public string RadioButtonNone
    {
        get { return _strRadioButtonNone; }
        set { _strRadioButtonNone = value; RaisePropertyChanged("RadioButtonNone"); }
    }
    /// <summary>
    /// The seven weekday labels are loaded in order from IDS_MONDAY through IDS_SUNDAY, each into
    /// its own property.
    /// </summary>
    public string CheckBoxMonday
    {
        get { return _strCheckBoxMonday; }
        set { _strCheckBoxMonday = value; RaisePropertyChanged("CheckBoxMonday"); }
    }
    public string CheckBoxTuesday
    {
        get { return _strCheckBoxTuesday; }
        set { _strCheckBoxTuesday = value; RaisePropertyChanged("CheckBoxTuesday"); }
    }
    public string CheckBoxWednesday
    {
        get { return _strCheckBoxWednesday; }
        set { _strCheckBoxWednesday = value; RaisePropertyChanged("CheckBoxWednesday"); }
    }
    public string CheckBoxThursday
    {
        get { return _strCheckBoxThursday; }
        set { _strCheckBoxThursday = value; RaisePropertyChanged("CheckBoxThursday"); }
    }
    public string CheckBoxFriday
    {
        get { return _strCheckBoxFriday; }
        set { _strCheckBoxFriday = value; RaisePropertyChanged("CheckBoxFriday"); }
    }
    public string CheckBoxSaturday
    {
        get { return _strCheckBoxSaturday; }
        set { _strCheckBoxSaturday = value; RaisePropertyChanged("CheckBoxSaturday"); }
    }
    public string CheckBoxSunday
    {
        get { return _strCheckBoxSunday; }
        set { _strCheckBoxSunday = value; RaisePropertyChanged("CheckBoxSunday"); }
    }
    public string SelectTheDate
    {
        get { return _strSelectTheDate; }
        set { _strSelectTheDate = value; RaisePropertyChanged("SelectTheDate"); }
    }
    public string DateEnable
    {
        get { return _strDateEnable; }
        set { _strDateEnable = value; RaisePropertyChanged("DateEnable"); }
    }
    /// <summary>
    /// Gets no lookup in LoadLanguageStrings, unlike DateEnable and TimeEnable around it, so it
    /// holds only what is assigned through this setter.
    /// </summary>
    public string DateValue
    {
        get { return _strDateValue; }
        set { _strDateValue = value; RaisePropertyChanged("DateValue"); }
    }
    public string TimeEnable
    {
        get { return _strTimeEnable; }
        set { _strTimeEnable = value; RaisePropertyChanged("TimeEnable"); }
    }
    /// <summary>
    /// A DateTime rather than a label string. It notifies like the other properties but is never
    /// assigned by this class.
    /// </summary>
    public DateTime TimeValue
    {
        get { return _timeValue; }
        set { _timeValue = value; RaisePropertyChanged("TimeValue"); }
    }
    public string NextSchedule
    {
        get { return _strNextSchedule; }
        set { _strNextSchedule = value; RaisePropertyChanged("NextSchedule"); }
    }
    public string NotScheduleSet
    {
        get { return _strNotScheduleSet; }
        set { _strNotScheduleSet = value; RaisePropertyChanged("NotScheduleSet"); }
    }
    /// <summary>
    /// Loaded between ScanLocation and Apply in LoadLanguageStrings rather than in property order.
    /// This does not matter, because each assignment stands alone.
    /// </summary>
    public string StartScan
    {
        get { return _strStartScan; }
        set { _strStartScan = value; RaisePropertyChanged("StartScan"); }
    }
    public string SaveSchedule
    {
        get { return _strSaveSchedule; }
        set { _strSaveSchedule = value; RaisePropertyChanged("SaveSchedule"); }
    }
    public string LogSetting
    {
        get { return _strLogSetting; }
        set { _strLogSetting = value; RaisePropertyChanged("LogSetting"); }
    }
    public string Scan_Date
    {
        get { return _strScanDate; }
        set { _strScanDate = value; RaisePropertyChanged("Scan_Date"); }
    }
    public string Item_Found
    {
        get { return _strItemFound; }
        set { _strItemFound = value; RaisePropertyChanged("Item_Found"); }
    }
    public string Item_Cleaned
    {
        get { return _strItemCleaned; }
        set { _strItemCleaned = value; RaisePropertyChanged("Item_Cleaned"); }
    }
    public string View_Log
    {
        get { return _strViewLog; }
        set { _strViewLog = value; RaisePropertyChanged("View_Log"); }
    }
    public string Delete
    {
        get { return _strDelete; }
        set { _strDelete = value; RaisePropertyChanged("Delete"); }
    }
    public string UpdateSetting
    {
        get { return _strUpdateSetting; }
        set { _strUpdateSetting = value; RaisePropertyChanged("UpdateSetting"); }
    }
    /// <summary>
    /// Backed by _strConfigureOn and filled from IDS_CONFIGURE_YOUR_AUTOMATIC.
    /// </summary>
    public string Configure_your
    {
        get { return _strConfigureOn; }
        set { _strConfigureOn = value; RaisePropertyChanged("Configure_your"); }
    }
    public string CheckBoxAutomaticUpdate
    {
        get { return _strCheckBoxAutomaticUpdate; }
        set { _strCheckBoxAutomaticUpdate = value; RaisePropertyChanged("CheckBoxAutomaticUpdate"); }
    }
    public string Update_Now
    {
        get { return _strUpdateNow; }
        set { _strUpdateNow = value; RaisePropertyChanged("Update_Now"); }
    }
    public string Internet_Setting
    {
        get { return _strInternetSetting; }
        set { _strInternetSetting = value; RaisePropertyChanged("Internet_Setting"); }
    }
    public string CheckBoxDetectInternetSetting
    {
        get { return _strCheckBoxDetectInternetSetting; }
        set { _strCheckBoxDetectInternetSetting = value; RaisePropertyChanged("CheckBoxDetectInternetSetting"); }
    }
    public string CheckBoxProxySetting
    {
        get { return _strCheckBoxProxySetting; }
        set { _strCheckBoxProxySetting = value; RaisePropertyChanged("CheckBoxProxySetting"); }
    }
    /// <summary>
    /// Proxy, Port, Authentication and UserName hold localized label texts from their resource
    /// keys, not connection values.
    /// </summary>
    public string Proxy
    {
        get { return _strProxy; }
        set { _strProxy = value; RaisePropertyChanged("Proxy"); }
    }
    public string Port
    {
        get { return _strPort; }
        set { _strPort = value; RaisePropertyChanged("Port"); }
    }
    public string Authentication
    {
        get { return _strAuthentication; }
        set { _strAuthentication = value; RaisePropertyChanged("Authentication"); }
    }
    public string UserName
    {
        get { return _strUserName; }
        set { _strUserName = value; RaisePropertyChanged("UserName"); }
    }
    /// <summary>
    /// Holds the label text looked up from IDS_PASSWORD_SETTING, not a credential; nothing in this
    /// class stores user input here.
    /// </summary>
    public string Password
    {
        get { return _strPassword; }
        set { _strPassword = value; RaisePropertyChanged("Password"); }
    }
    /// <summary>
    /// The settings dialog's "close on exit" choice (setting closeonexit).
    /// </summary>
    public bool CloseOnExit { get; set; }

    /// <summary>
    /// Re-runs the same lookups without rebuilding LangCollection. Once a handler is attached to
    /// PropertyChanged, each of the 67 assignments raises its own synchronous Dispatcher.Invoke, so
    /// a call from a worker thread waits for all of them in turn.
    /// </summary>
    internal void ReloadLanguages()
    {
        LoadLanguageStrings();
    }

    /// <summary>
    /// Looks up each label by resource key and assigns it through its property, so bound views are
    /// notified. All assignments run in sequence inside one try block: if the tenth lookup throws,
    /// the first nine labels hold new texts, the rest keep their previous values (null on the first
    /// load), and the exception is only logged.
    /// </summary>
    internal void LoadLanguageStrings()
    {
        // Catching here keeps a failed lookup from reaching the constructor or the caller of
        // ReloadLanguages. Any exception, including one thrown from a dispatched PropertyChanged
        // handler, is swallowed after logging.
        try
        {
            // The key-to-property pairing is fixed in this block. A new label needs a backing
            // field, a notifying property with a matching literal, and one line here.
            GeneralSetting = LocalizedStrings.GetLocalizedString("IDS_GENERAL_LIST");
            Startup = LocalizedStrings.GetLocalizedString("IDS_STARTUP");
            CheckBoxStart_Window = LocalizedStrings.GetLocalizedString("IDS_START_AT_WINDOWS");
            CheckBoxCloseOnExit = LocalizedStrings.GetLocalizedString("IDS_ON_CLOSE_BUTTON_EXIT");
            CheckBoxAutoLaunch = LocalizedStrings.GetLocalizedString("IDS_LAUNCH_AT_WINDOWS_STARTUP_AND");
            Customize_Your = LocalizedStrings.GetLocalizedString("IDS_CUSTOMIZE_YOUR_SCAN_SETTING");
            CheckBoxScanCompressFile = LocalizedStrings.GetLocalizedString("IDS_SCAN_IN_COMPRESSED");
            CheckBoxFileTypeHelper = LocalizedStrings.GetLocalizedString("IDS_USE_FILE_TYPE_HELPER");
            Language = LocalizedStrings.GetLocalizedString("IDS_LANGUAGE");
            Set_Search_Engine = LocalizedStrings.GetLocalizedString("IDS_SET_SEARCH_ENGINE_FOR");
            Save = LocalizedStrings.GetLocalizedString("IDS_SAVE");
            ScanAreaSetting = LocalizedStrings.GetLocalizedString("IDS_SCAN_AREA_LIST");
            ScanSetting = LocalizedStrings.GetLocalizedString("IDS_SCAN_SETTINGS");
            PleaseSelect = LocalizedStrings.GetLocalizedString("IDS_PLEASE_SELECT_THE_CATEGORY");
            CheckBoxFileFolderCookies = LocalizedStrings.GetLocalizedString("IDS_FILE_FOLDER_COOKIES");
            CheckBoxRegistryThreat = LocalizedStrings.GetLocalizedString("IDS_REGISTRY_THREATS");
            CheckBoxSystemMemory = LocalizedStrings.GetLocalizedString("IDS_SYSTEM_MEMORY");
            CheckBoxStartupThreat = LocalizedStrings.GetLocalizedString("IDS_STARTUP_THREATS");
            CheckBoxWindowSetting = LocalizedStrings.GetLocalizedString("IDS_INVALID_WINDOWS_SETTING");
            CheckBoxBrowserSecurity = LocalizedStrings.GetLocalizedString("IDS_BROWSER_THREATS");
            SelectScan_Type = LocalizedStrings.GetLocalizedString("IDS_SELECT_SCAN_TYPE");
            CheckBoxQuickScan = LocalizedStrings.GetLocalizedString("IDS_QUICK_SCAN");
            CheckDeepScan = LocalizedStrings.GetLocalizedString("IDS_DEEP_SCAN");
            CheckCustomScan = LocalizedStrings.GetLocalizedString("IDS_CUSTOME_SCAN");
            // StartScan is loaded next, although its property sits further down among the schedule
            // texts.
            ScanLocation = LocalizedStrings.GetLocalizedString("IDS_DRIVE");
            StartScan = LocalizedStrings.GetLocalizedString("IDS_START_SCAN");
            Apply = LocalizedStrings.GetLocalizedString("IDS_APPLY");
            Browse = LocalizedStrings.GetLocalizedString("IDS_BROWSE");
            Remove = LocalizedStrings.GetLocalizedString("IDS_REMOVE");
            ScheduleSetting = LocalizedStrings.GetLocalizedString("IDS_SCHEDULE_LIST");
            SelectSchedule = LocalizedStrings.GetLocalizedString("IDS_SELECT_SCHEDULER");
            ScheduleType = LocalizedStrings.GetLocalizedString("IDS_SCHEDULE_TYPE");
            RadioButtonRunOnce = LocalizedStrings.GetLocalizedString("IDS_RUN_ONCE");
            RadioButtonDaily = LocalizedStrings.GetLocalizedString("IDS_DAILY");
            RadioButtonWeekly = LocalizedStrings.GetLocalizedString("IDS_WEEKLY");
            RadioButtonNone = LocalizedStrings.GetLocalizedString("IDS_NONE");
            CheckBoxMonday = LocalizedStrings.GetLocalizedString("IDS_MONDAY");
            CheckBoxTuesday = LocalizedStrings.GetLocalizedString("IDS_TUESDAY");
            CheckBoxWednesday = LocalizedStrings.GetLocalizedString("IDS_WEDNESDAY");
            CheckBoxThursday = LocalizedStrings.GetLocalizedString("IDS_THURSDAY");
            CheckBoxFriday = LocalizedStrings.GetLocalizedString("IDS_FRIDAY");
            CheckBoxSaturday = LocalizedStrings.GetLocalizedString("IDS_SATURDAY");
            CheckBoxSunday = LocalizedStrings.GetLocalizedString("IDS_SUNDAY");
            SelectTheDate = LocalizedStrings.GetLocalizedString("IDS_SELECT_DATETIME");
            // DateEnable and TimeEnable receive IDS_SELECT_DATE and IDS_SELECT_TIME, while
            // DateValue and TimeValue have no line here.
            DateEnable = LocalizedStrings.GetLocalizedString("IDS_SELECT_DATE");
            TimeEnable = LocalizedStrings.GetLocalizedString("IDS_SELECT_TIME");
            NextSchedule = LocalizedStrings.GetLocalizedString("IDS_NEXT_SCHEDULE_RUN");
            NotScheduleSet = LocalizedStrings.GetLocalizedString("IDS_NOT_SCHEDULE_SET");
            SaveSchedule = LocalizedStrings.GetLocalizedString("IDS_SAVE_SCHEDULE");
            LogSetting = LocalizedStrings.GetLocalizedString("IDS_LOGS_LIST");
            Scan_Date = LocalizedStrings.GetLocalizedString("IDS_SCAN_DATE");
            Item_Found = LocalizedStrings.GetLocalizedString("IDS_ITEM_FOUND");
            Item_Cleaned = LocalizedStrings.GetLocalizedString("IDS_ITEM_CLEANED");
            View_Log = LocalizedStrings.GetLocalizedString("IDS_VIEW_LOG");
            Delete = LocalizedStrings.GetLocalizedString("IDS_DELETE");
            UpdateSetting = LocalizedStrings.GetLocalizedString("IDS_UPDATES_LIST");
            Configure_your = LocalizedStrings.GetLocalizedString("IDS_CONFIGURE_YOUR_AUTOMATIC");
            CheckBoxAutomaticUpdate = LocalizedStrings.GetLocalizedString("IDS_DOWNLOAD_UPDATES");
            Update_Now = LocalizedStrings.GetLocalizedString("IDS_UPDATE_NOW");
            Internet_Setting = LocalizedStrings.GetLocalizedString("IDS_INTERNET_SETTINGS");
            CheckBoxDetectInternetSetting = LocalizedStrings.GetLocalizedString("IDS_AUTOMATICALLY_DETECT");
            CheckBoxProxySetting = LocalizedStrings.GetLocalizedString("IDS_USE_SPECIFIED_PROXY");
            Proxy = LocalizedStrings.GetLocalizedString("IDS_HTTP_PROXY");
            Port = LocalizedStrings.GetLocalizedString("IDS_PORT");
            Authentication = LocalizedStrings.GetLocalizedString("IDS_AUTHENTICATION");
            UserName = LocalizedStrings.GetLocalizedString("IDS_USER_NAME");
            // The last lookup. If it throws, only Password keeps its previous value.
            Password = LocalizedStrings.GetLocalizedString("IDS_PASSWORD_SETTING");
        }
        catch (Exception ex)
        {
            // Uses the same class|method| tag layout as the constructor's log entry, and the
            // lookups that already succeeded are not rolled back.
            AppContext.Log.Write("SettingsModel|LoadLanguageStrings|", ex);
        }
    }
}
