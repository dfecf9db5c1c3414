/*
 * Runs the whole scan on a background worker and collects its findings in Data. StartScan clears
 * the pause and starts the worker. RunScan picks the registry rows the setters chose, sets
 * ScanMode, replaces Data and fills it with security, junk, registry and web results in that
 * order, skipping each remaining part once StopApp returns true. For the registry part, KeysOf
 * expands each Sections row into concrete keys, ScanKey reads the values the row names, and
 * IsMissing decides whether the file or folder a value points to is gone; each such value that no
 * exclusion rule matches becomes a result and raises MatchItem. ScanComplete is raised when the
 * worker finishes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using ElraRo.Base;
using ElraRo.Base.SecScanner;
using ElraRo.SecBase;
using ROOT = cRegMainLight.ROOT_KEY;

/// <summary>
/// The scan run (MainWindowViewModel.ScanDataContext.StartScan): security, junk and privacy, registry by
/// section, then web, on a background worker; the results fill Data. Each registry section looks at its
/// own locations for entries naming a file or folder that no longer exists.
/// </summary>
public sealed partial class RegistryCleaner
{
    // Section, fix, root, key ('*' = every subkey), value: null = value names are the paths,
    // "*" = every value's data, else that value's data ("" = the default value).
    private static readonly Tuple<eSubTypes, REG_RESULT_TYPE, ROOT, string, string>[] Sections =
    {
        Tuple.Create(eSubTypes.Control, REG_RESULT_TYPE.ControlProcServer, ROOT.HKEY_CLASSES_ROOT, @"CLSID\*\InprocServer32", ""),
        Tuple.Create(eSubTypes.CurrentUser, REG_RESULT_TYPE.User, ROOT.HKEY_CURRENT_USER, @"Software\*\*", "*"),
        Tuple.Create(eSubTypes.FileType_SoftwarePath, REG_RESULT_TYPE.AppPaths, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\*", ""),
        Tuple.Create(eSubTypes.Font, REG_RESULT_TYPE.Font, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\Fonts", "*"),
        Tuple.Create(eSubTypes.Help, REG_RESULT_TYPE.Help, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\Help", "*"),
        Tuple.Create(eSubTypes.Shared, REG_RESULT_TYPE.Shared, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\SharedDLLs", (string)null),
        Tuple.Create(eSubTypes.Startup, REG_RESULT_TYPE.Startup, ROOT.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Run", "*"),
        Tuple.Create(eSubTypes.Startup, REG_RESULT_TYPE.Startup, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run", "*"),
        Tuple.Create(eSubTypes.Uninstall, REG_RESULT_TYPE.Uninstall, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\*", "UninstallString"),
        Tuple.Create(eSubTypes.VirtualDev, REG_RESULT_TYPE.Vdf, ROOT.HKEY_LOCAL_MACHINE, @"SYSTEM\CurrentControlSet\Control\VirtualDeviceDrivers", "*"),
        Tuple.Create(eSubTypes.StartMenu_Shortcuts, REG_RESULT_TYPE.HistoryStart, ROOT.HKEY_CURRENT_USER, @"Software\Microsoft\Windows\CurrentVersion\Explorer\RunMRU", "*"),
        Tuple.Create(eSubTypes.DeepScan, REG_RESULT_TYPE.DeepMs, ROOT.HKEY_LOCAL_MACHINE, @"SOFTWARE\Microsoft\Windows\CurrentVersion\Installer\Folders", (string)null),
        Tuple.Create(eSubTypes.SoundStart, REG_RESULT_TYPE.SoundStart, ROOT.HKEY_CURRENT_USER, @"AppEvents\Schemes\Apps\*\*\.Current", "")
    };

    // The scan's parts in run order, with their section.
    private static readonly Tuple<eSubTypes, eBaseSections>[] Parts =
    {
        Tuple.Create(eSubTypes.Sec_File_Folders, eBaseSections.Security_Filefolder), Tuple.Create(eSubTypes.Sec_Softwares, eBaseSections.Security_Filefolder),
        Tuple.Create(eSubTypes.Sec_Registry, eBaseSections.Security_Registry), Tuple.Create(eSubTypes.Sec_Startup, eBaseSections.Security_Startup),
        Tuple.Create(eSubTypes.Sec_Services, eBaseSections.Security_Services), Tuple.Create(eSubTypes.Sec_IE, eBaseSections.Security_Browsers),
        Tuple.Create(eSubTypes.Sec_FF, eBaseSections.Security_Browsers), Tuple.Create(eSubTypes.Sec_GC, eBaseSections.Security_Browsers),
        Tuple.Create(eSubTypes.Disk_TempFiles, eBaseSections.Disk_Junk_Cleaner), Tuple.Create(eSubTypes.Disk_LogFilesActivityTrace, eBaseSections.Disk_Junk_Cleaner),
        Tuple.Create(eSubTypes.Disk_WPFFont, eBaseSections.Disk_Junk_Cleaner), Tuple.Create(eSubTypes.Disk_ThumbCache, eBaseSections.Disk_Junk_Cleaner),
        Tuple.Create(eSubTypes.Disk_IETrace, eBaseSections.Disk_Privacy_Cleaner), Tuple.Create(eSubTypes.Disk_FFTrace, eBaseSections.Disk_Privacy_Cleaner),
        Tuple.Create(eSubTypes.Disk_CGTrace, eBaseSections.Disk_Privacy_Cleaner), Tuple.Create(eSubTypes.Disk_System, eBaseSections.Disk_Privacy_Cleaner),
        Tuple.Create(eSubTypes.Control, eBaseSections.Reg_System), Tuple.Create(eSubTypes.Font, eBaseSections.Reg_System),
        Tuple.Create(eSubTypes.Help, eBaseSections.Reg_System), Tuple.Create(eSubTypes.Shared, eBaseSections.Reg_System),
        Tuple.Create(eSubTypes.VirtualDev, eBaseSections.Reg_System), Tuple.Create(eSubTypes.DeepScan, eBaseSections.Reg_System),
        Tuple.Create(eSubTypes.CurrentUser, eBaseSections.Reg_Software_FileHistory), Tuple.Create(eSubTypes.FileType_SoftwarePath, eBaseSections.Reg_Software_FileHistory),
        Tuple.Create(eSubTypes.StartMenu_Shortcuts, eBaseSections.Reg_Software_FileHistory), Tuple.Create(eSubTypes.Startup, eBaseSections.Reg_Start_uninstall),
        Tuple.Create(eSubTypes.Uninstall, eBaseSections.Reg_Start_uninstall), Tuple.Create(eSubTypes.SoundStart, eBaseSections.Reg_Start_uninstall),
        Tuple.Create(eSubTypes.Web_AddonIE, eBaseSections.Web_Protection_Addn), Tuple.Create(eSubTypes.Web_AddonFF, eBaseSections.Web_Protection_Addn),
        Tuple.Create(eSubTypes.Web_AddonGC, eBaseSections.Web_Protection_Addn), Tuple.Create(eSubTypes.Web_Firewall, eBaseSections.Web_Protection_Firewall)
    };

    /// <summary>
    /// Filled by the Set...Scan methods below; one sub-type can stand for several rows, as Startup
    /// covers both Run rows.
    /// </summary>
    private readonly HashSet<eSubTypes> registrySections = new HashSet<eSubTypes>();

    /// <summary>
    /// The security signatures found so far, in order (an nMalwareId is a place in it, from 1).
    /// </summary>
    private readonly List<string> signatures = new List<string>();

    /// <summary>
    /// Stays false until SetScanEnabled(true) is called, and while false no registry row runs,
    /// however many sections are chosen.
    /// </summary>
    private bool registryScanEnabled;

    /// <summary>
    /// The one scan worker: a second StartScan while it runs is refused (RunWorkerAsync throws).
    /// </summary>
    private readonly BackgroundWorker scanWorker = new BackgroundWorker { WorkerSupportsCancellation = true };

    public RegistryCleaner()
    {
        // DoWork runs on a thread-pool thread, so every event RunScan raises, from ScanCount to
        // MatchItem, reaches its handlers off the thread that called StartScan.
        this.scanWorker.DoWork += (sender, e) => this.RunScan(this.scanWorker);
        // RunScan catches its own exceptions, so ScanComplete follows a failed or stopped scan as
        // well as a finished one.
        this.scanWorker.RunWorkerCompleted += (sender, e) =>
        {
            if (this.ScanComplete != null)
            {
                this.ScanComplete();
            }
        };
        // The security scan checks only its worker's cancellation: a stop cancels it after the part that is running.
        this.SecurityScan.AddScanTypeCompleted(part =>
        {
            if (this.StopApp())
            {
                // CancelAsync only sets CancellationPending; RunScan's later parts are then
                // skipped by their own StopApp checks.
                this.scanWorker.CancelAsync();
            }
        });
        // Creates one entry per Parts row, with Index equal to its place in Parts and every entry
        // selected.
        this.ScanTypes = Parts.Select((p, i) => new Scan_Type_Results { Index = i, SubCatagory = p.Item1, MainCatagory = p.Item2, SuperCatagory = SuperOf(p.Item2), SelectedState = true }).ToList();
        this.WebScan = new WebScanner();
        this.DiskScan = new JunkScanner();
    }

    /// <summary>
    /// Every part of the scan (all chosen by default: the dashboard's saved choice starts from it).
    /// </summary>
    public List<Scan_Type_Results> ScanTypes { get; private set; }

    public SecurityOptions SecurityOptions { get; } = new SecurityOptions();

    public JunkScanner DiskScan { get; private set; }

    /// <summary>
    /// Returns the same instance as DiskScan, just as ScanEngine does for WebScan.
    /// </summary>
    public JunkScanner JunkScan { get { return this.DiskScan; } }

    public WebScanner WebScan { get; private set; }

    public WebScanner ScanEngine { get { return this.WebScan; } }

    /// <summary>
    /// 1 when the last scan left a part of the registry or junk scan out (a quick scan), else 0.
    /// </summary>
    public int ScanMode { get; private set; }

    public bool IsQuickScan()
    {
        return this.ScanMode == 1;
    }

    public event Action<int> ScanCount;
    public event Action<string> ScanProgress;
    public event Action RegScanInitiated;
    public event Action<string, string> CurrentPath;
    public event Action<ROOT, string, string, string, REG_RESULT_TYPE> MatchItem;
    public event Action<string, string, eSubTypes, REG_RESULT_TYPE> LabelChange;
    public event Action<eSubTypes> SubTypeChanged;
    public event Action RegScanComplete;
    public event Action ScanComplete;

    public void SetScanEnabled(bool on)
    {
        this.registryScanEnabled = on;
    }

    public void SetControlScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Control, on);
    }

    public void SetCurrentUserScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.CurrentUser, on);
    }

    public void SetFileTypeScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.FileType_SoftwarePath, on);
    }

    public void SetFontScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Font, on);
    }

    public void SetHelpScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Help, on);
    }

    public void SetSharedScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Shared, on);
    }

    public void SetStartupScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Startup, on);
    }

    public void SetUninstallScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.Uninstall, on);
    }

    public void SetVirtualDeviceScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.VirtualDev, on);
    }

    public void SetShortcutScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.StartMenu_Shortcuts, on);
    }

    public void SetDeepScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.DeepScan, on);
    }

    public void SetSoundScan(bool on)
    {
        JunkScanner.Choose(this.registrySections, eSubTypes.SoundStart, on);
    }

    public static eSuperSections SuperOf(eBaseSections section)
    {
        // The comparisons require eBaseSections to be declared with the security members first,
        // then the registry ones up to Reg_Start_uninstall, then the disk ones up to
        // Disk_Junk_Cleaner, then the web ones; a member placed out of that order lands in the
        // wrong group.
        return section == eBaseSections.None ? eSuperSections.None : section <= eBaseSections.Security_Services ? eSuperSections.Security : section <= eBaseSections.Reg_Start_uninstall ? eSuperSections.SystemSpeedup : section <= eBaseSections.Disk_Junk_Cleaner ? eSuperSections.DiskSpeedup : eSuperSections.WebProtection;
    }

    public eBaseSections GetCategory(eSubTypes subType)
    {
        // Each sub-type appears once in Parts, so this returns its section; a sub-type not in
        // Parts gives None, which SuperOf maps to None.
        Scan_Type_Results part = this.ScanTypes.FirstOrDefault(p => p.SubCatagory == subType);
        return part == null ? eBaseSections.None : part.MainCatagory;
    }

    public eSuperSections GetSuperSection(eSubTypes subType)
    {
        return SuperOf(this.GetCategory(subType));
    }

    public eSuperSections GetSuperSections(eSubTypes subType)
    {
        return this.GetSuperSection(subType);
    }

    public string GetSubCategoryName(eSubTypes subType)
    {
        return LocalizedStrings.GetLocalizedString(EnumKeyResolver.GetKey(subType));
    }

    public int GetRegistryFoundCount()
    {
        // Counts registry results not yet cleaned; Data also holds security, junk and web results,
        // which the filter leaves out.
        return this.Data.Count(r => r.secScanType == eSecScanType.Registry && r.Cleaned == 0);
    }

    public void StartScan()
    {
        this.ResetPause();
        this.scanWorker.RunWorkerAsync();
    }

    private void RunScan(BackgroundWorker worker)
    {
        try
        {
            // Empty when registry scanning is off; otherwise every row whose sub-type is chosen,
            // so choosing Startup yields two rows.
            List<Tuple<eSubTypes, REG_RESULT_TYPE, ROOT, string, string>> sections = Sections.Where(s => this.registryScanEnabled && this.registrySections.Contains(s.Item1)).ToList();
            // Sections has 13 rows but 12 distinct sub-types, so 11 chosen sections give 11 < 12
            // and ScanMode 1; with all 12 sections and all junk parts chosen it is 0.
            // registryScanEnabled plays no part here.
            this.ScanMode = this.registrySections.Count < Sections.Select(s => s.Item1).Distinct().Count() || !this.DiskScan.AllChosen() ? 1 : 0;
            // Replaced before any part runs, so a scan stopped midway leaves only the results
            // gathered until then.
            this.Data = new List<ScanResult>();
            if (this.ScanCount != null)
            {
                // Counts registry rows, not sub-types: with registry scanning on and all eight
                // junk parts and all sections chosen, junk and registry add 8 + 13 = 21 to the
                // security count.
                this.ScanCount(this.SecurityScan.CountEnabledScans() + this.DiskScan.CountEnabledScans() + sections.Count);
            }
            if (!this.StopApp())
            {
                this.SecurityScan.StartSecurityScan(ref worker);
                // Each security result gets its cSecurityScanResult before it enters Data.
                this.Data.AddRange(this.SecurityScan.Results.Select(this.WithSecurityResult));
            }
            if (!this.StopApp())
            {
                // ReportProgress serves as partDone, so each junk folder scanned is reported
                // through ScanProgress.
                this.DiskScan.StartJunkScan(this.ReportProgress);
                this.Data.AddRange(this.DiskScan.Results);
            }
            if (!this.StopApp() && sections.Count > 0)
            {
                this.ScanRegistry(sections);
            }
            if (!this.StopApp())
            {
                this.WebScan.StartWebScan(ref worker, true, true);
                // Web results come last, after the registry results that ScanKey adds to Data
                // directly.
                this.Data.AddRange(this.WebScan.ScanResults);
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("RegScanner|StartScan", ex);
        }
    }

    /// <summary>
    /// Gives a security result its cSecurityScanResult from what the scan knows; the results of one signature
    /// (scan type and listed name) share an nMalwareId, which the malware list groups by.
    /// </summary>
    private ScanResult WithSecurityResult(ScanResult result)
    {
        // Because + binds tighter than ??, the key is the scan type, '|', and the first of
        // FileName, StartupName or Key\Value that is not null; a result with FileName a.exe gets
        // its type followed by |a.exe.
        string signature = result.secScanType + "|" + (result.FileName ?? result.StartupName ?? result.Key + "\\" + result.Value);
        // A signature seen before keeps its first place: the first signature gets id 1, a new one
        // gets id 2, and a repeat of the first gets id 1 again.
        if (!this.signatures.Contains(signature))
        {
            this.signatures.Add(signature);
        }
        result.oSecurityScanResult = new cSecurityScanResult
        {
            oSecScanType = result.secScanType,
            oSubTypes = result.SubCategory,
            oBaseSections = this.GetCategory(result.SubCategory),
            StartupType = result.StartupType,
            sMalwareName = result.DisplayName ?? result.StartupName ?? result.FileName ?? result.Value,
            sDisplayLocation = result.FullPath,
            sItemLocation = result.FullPath,
            nMalwareId = this.signatures.IndexOf(signature) + 1
        };
        return result;
    }

    private void ReportProgress(string path)
    {
        if (this.ScanProgress != null)
        {
            this.ScanProgress(path);
        }
    }

    private void ScanRegistry(List<Tuple<eSubTypes, REG_RESULT_TYPE, ROOT, string, string>> sections)
    {
        if (this.RegScanInitiated != null)
        {
            this.RegScanInitiated();
        }
        // Reads the exclusion list once for the whole registry part and passes it to every ScanKey
        // call.
        List<ElraRo.Settings.ExclusionItem> rules = AppContext.Exclusions.AllExclusionLists();
        foreach (Tuple<eSubTypes, REG_RESULT_TYPE, ROOT, string, string> section in sections)
        {
            // Stops are checked before each row and each key; after a stop inside a row, that
            // row's ReportProgress still runs, then RegScanComplete.
            if (this.IsStopped(true))
            {
                break;
            }
            if (this.SubTypeChanged != null)
            {
                this.SubTypeChanged(section.Item1);
            }
            if (this.LabelChange != null)
            {
                this.LabelChange(section.Item4, "start", section.Item1, section.Item2);
            }
            RegistryKey hive = AppContext.Utilities.OpenRootKey(section.Item3);
            // KeysOf returns the complete list of keys before the first one is scanned; the keys
            // it names need not exist, and ScanKey handles those that do not.
            foreach (string key in KeysOf(hive, section.Item4))
            {
                if (this.IsStopped(true))
                {
                    break;
                }
                this.ScanKey(section, hive, key, rules);
            }
            this.ReportProgress(section.Item4);
        }
        if (this.RegScanComplete != null)
        {
            this.RegScanComplete();
        }
    }

    private void ScanKey(Tuple<eSubTypes, REG_RESULT_TYPE, ROOT, string, string> section, RegistryKey hive, string key, List<ElraRo.Settings.ExclusionItem> rules)
    {
        try
        {
            // OpenSubKey opens the key read-only and returns null for a missing key, which then
            // yields no value names.
            using (RegistryKey subKey = hive.OpenSubKey(key))
            {
                string spec = section.Item5;
                // A null or '*' spec reads every value name of the key; any other spec reads only
                // that value, with '' meaning the default value.
                foreach (string name in subKey == null ? new string[0] : spec == null || spec == "*" ? subKey.GetValueNames() : new[] { spec })
                {
                    object raw = subKey.GetValue(name);
                    // A multi-string value uses its first entry, or null when it has none; data of
                    // any non-string kind becomes null here.
                    string data = raw is string[] ? ((string[])raw).FirstOrDefault() : raw as string;
                    if (this.CurrentPath != null)
                    {
                        this.CurrentPath(section.Item3 + "\\" + key, name);
                    }
                    // Skips absent values; rows with a null spec test the value name as the path
                    // and the others test the data, so a non-string value under those others tests
                    // null and never counts as missing.
                    if (raw == null || !IsMissing(spec == null ? name : data))
                    {
                        continue;
                    }
                    // Stores the default value as (Default) and non-string data as '', and Id
                    // keeps the row's fix kind as its int.
                    ScanResult result = new ScanResult { secScanType = eSecScanType.Registry, SubCategory = section.Item1, Root = section.Item3, Key = key, Value = name == "" ? winDefault : name, Data = data ?? "", Id = (int)section.Item2 };
                    if (!AppContext.Exclusions.IsExcluded(result, rules))
                    {
                        this.Data.Add(result);
                        if (this.MatchItem != null)
                        {
                            this.MatchItem(result.Root, key, result.Value, result.Data, section.Item2);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // A key that cannot be read, such as one whose access is denied, is logged and
            // skipped, and the scan moves on to the next key.
            AppContext.Log.Write("RegScanner|ScanKey|" + key, ex);
        }
    }

    /// <summary>
    /// The keys a location names, each '*' standing for every subkey at that level.
    /// </summary>
    private static IEnumerable<string> KeysOf(RegistryKey hive, string pattern)
    {
        // Splits at the first '*': CLSID\*\InprocServer32 becomes CLSID\<each
        // subkey>\InprocServer32, and a pattern with two stars such as Software\*\* recurses once
        // per level to reach every key two levels below Software.
        int star = pattern.IndexOf('*');
        if (star < 0)
        {
            // No star is left, so the key is returned without checking that it exists.
            return new[] { pattern };
        }
        string parent = pattern.Substring(0, star).TrimEnd('\\');
        using (RegistryKey parentKey = hive.OpenSubKey(parent))
        {
            string[] names = parentKey == null ? new string[0] : parentKey.GetSubKeyNames();
            // ToList makes the whole walk happen during this call instead of when the caller
            // enumerates.
            return names.SelectMany(n => KeysOf(hive, parent + "\\" + n + pattern.Substring(star + 1))).ToList();
        }
    }

    /// <summary>
    /// True when the text names a full path (quoted, with arguments or an icon index) that no longer exists.
    /// </summary>
    public static bool IsMissing(string text)
    {
        string path = Environment.ExpandEnvironmentVariables(text ?? "").Trim();
        if (path.StartsWith("\""))
        {
            // A quoted path keeps only what lies between the quotes: "C:\App\a.exe" /run becomes
            // C:\App\a.exe.
            path = path.Substring(1).Split('"')[0];
        }
        int exe = path.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
        // Text after .exe is dropped as arguments; without .exe the text is cut at the first
        // comma, so C:\x\y.dll,-101 becomes C:\x\y.dll.
        path = (exe > 0 ? path.Substring(0, exe + 4) : path.Split(',')[0]).Trim();
        // Counts as missing only a rooted path longer than three characters with no invalid path
        // characters, so empty text, a drive root such as C:\ and a bare name like notepad.exe all
        // give false.
        return path.Length > 3 && path.IndexOfAny(Path.GetInvalidPathChars()) < 0 && Path.IsPathRooted(path) && !File.Exists(path) && !Directory.Exists(path);
    }
}
