/*
 * Runs the engine's full scan and clean against planted data. The constructor redirects TEMP,
 * LOCALAPPDATA and XDG_DATA_HOME into a per-test folder, plants a junk temp file and a Chrome
 * cache file, and turns on the scan parts the dashboard uses. Tests may plant more with Plant (a
 * security, startup and registry finding), then call Scan, which starts the scan and waits for
 * ScanComplete, and then inspect engine.Data or call PrepareForClean and CleanCategories. Dispose
 * restores the saved environment variables and deletes the Run values carrying the test's name,
 * the settings key and the folder. xUnit builds one instance per test, so the engine and the event
 * are never shared between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App.Dashboard;
using ElraRo.Base;
using ElraRo.Base.SecScanner;
using ElraRo.Base.StartupManager;
using ElraRo.SecBase;
using ElraRo.Settings;
using ElraRo.WebBase;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The whole scan run through the engine as the dashboard makes it (new RegistryCleaner(), its switches,
/// StartScan, CleanCategories), with the data folder, settings key, %TEMP% and %LOCALAPPDATA% of the test's own.
/// The CurrentUser section sweeps HKCU\Software\*\* (the test's own key among them); the Startup section reads
/// the Run key, where the planted values carry names of the test's own.
/// </summary>
public sealed class ScanRunTests : IDisposable
{
    private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
    /// <summary>
    /// Root for every planted file and redirected folder. Its last path segment, joined with a file
    /// name, is how Plant lists files in the signature database.
    /// </summary>
    private readonly string folder = Path.Combine(Path.GetTempPath(), "prd-scan-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Unique prefix for planted Run values, so Dispose deletes only the values this test added and
    /// leaves the shared Run key's other entries alone.
    /// </summary>
    private readonly string name = "prd-" + Guid.NewGuid().ToString("N");
    private readonly string temp;
    private readonly string local;
    // Mono takes LocalApplicationData (where PathHelper.GetChromeProfileFolders finds Chrome's profiles) from XDG_DATA_HOME.
    private static readonly string[] Variables = { "TEMP", "LOCALAPPDATA", "XDG_DATA_HOME" };
    /// <summary>
    /// Values captured before the constructor overwrites them, kept in the order of Variables and
    /// restored by index in Dispose.
    /// </summary>
    private readonly string[] environment = Variables.Select(Environment.GetEnvironmentVariable).ToArray();
    private readonly RegistryCleaner engine = new RegistryCleaner();
    /// <summary>
    /// Signalled from the ScanComplete handler. Scan resets it before each start, so a second scan
    /// in the same test waits for its own completion.
    /// </summary>
    private readonly ManualResetEvent completed = new ManualResetEvent(false);

    public ScanRunTests()
    {
        AppContext.DataFolder = this.folder;
        AppContext.SettingsKey = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");
        // temp and local sit inside folder, so the single recursive delete in Dispose removes them
        // too.
        this.temp = Directory.CreateDirectory(Path.Combine(this.folder, "temp")).FullName;
        this.local = Directory.CreateDirectory(Path.Combine(this.folder, "local")).FullName;
        Environment.SetEnvironmentVariable("TEMP", this.temp);
        Environment.SetEnvironmentVariable("LOCALAPPDATA", this.local);
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", this.local);
        File.WriteAllText(Path.Combine(this.temp, "junk.tmp"), "12345");
        // Chrome's Default profile cache under the redirected local data folder. The 3-byte data_0
        // is the privacy trace that later tests find by FileSize == 3 or by FileName.
        string cache = Directory.CreateDirectory(Path.Combine(this.local, "Google", "Chrome", "User Data", "Default", "Cache")).FullName;
        File.WriteAllText(Path.Combine(cache, "data_0"), "123");
        this.engine.ScanComplete += () => this.completed.Set();
        // The dashboard's choice: files, two registry sections, temp files and Chrome traces.
        this.engine.SecurityScan.SetFileScan(true);
        // Of the security parts only the file scan is on. Software files, registry values,
        // registry and startup stay off unless a test turns one on (StartupScan, FolderScan).
        this.engine.SecurityScan.SetSoftwareFileScan(false);
        this.engine.SecurityScan.SetRegistryValueScan(false);
        this.engine.SecurityScan.RegistryScan(false);
        this.engine.SecurityScan.StartupScan(false);
        // Turns on the registry scan itself, then its Startup and CurrentUser sections.
        this.engine.SetScanEnabled(true);
        this.engine.SetStartupScan(true);
        this.engine.SetCurrentUserScan(true);
        this.engine.DiskScan.SetTempFiles(true);
        this.engine.DiskScan.SetChromeTrace(true);
    }

    public void Dispose()
    {
        AppContext.StopRequested = false;
        for (int i = 0; i < Variables.Length; i++)
        {
            Environment.SetEnvironmentVariable(Variables[i], this.environment[i]);
        }
        // CreateSubKey opens the Run key even when nothing was planted. ToList copies the matching
        // names before any of them is deleted.
        foreach (string key in new[] { RunKey })
        {
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key))
            {
                k.GetValueNames().Where(v => v.Contains(this.name)).ToList().ForEach(v => k.DeleteValue(v));
            }
        }
        // Passing false tolerates a settings key that was never written.
        Registry.CurrentUser.DeleteSubKeyTree(AppContext.SettingsKey, false);
        Directory.Delete(this.folder, true);
    }

    private void Scan()
    {
        this.completed.Reset();
        this.engine.StartScan();
        // The 60-second bound makes a scan that never completes fail the test instead of hanging
        // it.
        Assert.True(this.completed.WaitOne(60000));
    }

    // A listed file (security) beside a listed one that is missing, two startup entries to missing files and one to a present file, and a
    // value under the test's own key naming a missing file (registry); junk.tmp and Chrome's data_0 are planted above.
    private void Plant()
    {
        File.WriteAllText(Path.Combine(this.folder, "sig.exe"), "x");
        // The files table lists sig.exe and missing.exe by the folder's own name plus the file
        // name. Only sig.exe exists, so the scan yields exactly one security finding.
        SecurityScannerTests.CreateDatabase(7, "files", Path.Combine(Path.GetFileName(this.folder), "sig.exe"), Path.Combine(Path.GetFileName(this.folder), "missing.exe"));
        string gone = Path.Combine(this.folder, "gone.exe");
        using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            // Two Run values point at the missing gone.exe, one of them with an argument, and one
            // points at the existing sig.exe. The tests below expect only the first two as startup
            // findings.
            run.SetValue(this.name, "\"" + gone + "\" /start");
            run.SetValue(this.name + "-kept", "\"" + gone + "\"");
            run.SetValue(this.name + "-present", "\"" + Path.Combine(this.folder, "sig.exe") + "\"");
        }
        using (RegistryKey own = Registry.CurrentUser.CreateSubKey(AppContext.SettingsKey))
        {
            // A value under the settings key naming tool.exe, which is never created; the
            // CurrentUser sweep reports it as a registry finding.
            own.SetValue("tool", Path.Combine(this.folder, "tool.exe"));
        }
    }

    [Fact]
    public void FullScanFindsEachPlantedItemAndCleanRemovesThem()
    {
        this.Plant();
        int total = 0, security = 0, junk = 0, registry = 0;
        // Each hook counts one kind of finding as it is reported, and ScanCount reports the total
        // at the end.
        this.engine.ScanCount += count => total = count;
        this.engine.SecurityScan.AddResultFound(type => security++);
        this.engine.DiskScan.JunkPrivItemFound += result => junk++;
        this.engine.MatchItem += (root, key, value, data, type) => registry++;
        // A web status: Chrome's profile without the program's extension.
        AppContext.SetRegistryValue("extensionid", "prdext", RegistryValueKind.String);
        this.engine.WebScan.SetChromeAddons(true);

        this.Scan();

        // 6 = 1 security (sig.exe) + 2 junk (junk.tmp, data_0) + 3 registry (the two Run values
        // and tool). The web result sits in Data but is not part of this total.
        Assert.Equal(6, total);
        Assert.Equal(1, this.engine.ScanMode);
        Assert.Equal(new[] { 1, 2, 3 }, new[] { security, junk, registry });
        Assert.Equal(1, this.engine.SecurityScan.GetFoundCount());
        Assert.Equal(2, this.engine.JunkScan.GetFoundCount());
        Assert.Equal(3, this.engine.GetRegistryFoundCount());
        // The Run value with the bare name is tagged as a Startup result with the Startup strategy
        // id, and tool is the single CurrentUser result.
        ScanResult startup = this.engine.Data.Single(r => r.Value == this.name);
        Assert.Equal(new object[] { eSubTypes.Startup, (int)REG_RESULT_TYPE.Startup }, new object[] { startup.SubCategory, startup.Id });
        ScanResult user = this.engine.Data.Single(r => r.SubCategory == eSubTypes.CurrentUser);
        Assert.Equal((int)REG_RESULT_TYPE.User, user.Id);
        Assert.Single(this.engine.Data, r => r.PrivacyFoundItem != null && r.PrivacyFoundItem.FileSize == 3);
        // SaveLastScanResults' figures after a scan, with its own conditions: RegCount (the three registry
        // entries, not junk.tmp), SecCount, SetJunkCount, SetPrivCount and WebSecCount.
        List<ScanResult> data = this.engine.Data;
        // Filters as written, in order: registry and antivirus items with CleanCount 0, remaining
        // file counts of junk and of unused-registry items with CleanCount above 0, and web
        // default-homepage items. The expected figures are 3, 1, 1, 1, 1.
        int[] found =
        {
            data.Count(x => ScanResultExtensions.IsRegistryEx(x) && x.CleanCount == 0),
            data.Count(x => ScanResultExtensions.IsAntivirusEx(x) && x.CleanCount == 0),
            (int)data.Where(x => x.TypeEx == eScanResultType.Temporary && x.SubTypeEx != eScanResultSubType.Unused && x.CleanCount > 0).Sum(x => x.RemainingFileCountEx),
            (int)data.Where(x => x.TypeEx == eScanResultType.Registry && x.SubTypeEx == eScanResultSubType.Unused && x.CleanCount > 0).Sum(x => x.RemainingFileCountEx),
            data.Count(x => x.TypeEx == eScanResultType.WebPrivacy && x.SubTypeEx == eScanResultSubType.WebDefaultHomepage)
        };
        Assert.Equal(new[] { 3, 1, 1, 1, 1 }, found);

        this.engine.PrepareForClean();
        // Everything except WebProtection is cleaned, so the web item stays and the last clean
        // figure below is 0.
        this.engine.CleanCategories(cEnumsAll.ScanCategories.All & ~cEnumsAll.ScanCategories.WebProtection);

        Assert.False(File.Exists(Path.Combine(this.temp, "junk.tmp")));
        Assert.False(File.Exists(Path.Combine(this.folder, "sig.exe")));
        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
        {
            Assert.Null(run.GetValue(this.name));
            Assert.Null(run.GetValue(this.name + "-kept"));
        }
        // The found counts drop to zero, while Data still holds the results with CleanCount
        // raised; the filters below read exactly that.
        Assert.Equal(new[] { 0, 0, 0 }, new[] { this.engine.SecurityScan.GetFoundCount(), this.engine.JunkScan.GetFoundCount(), this.engine.GetRegistryFoundCount() });
        // The clean's figures: CleanRegCount, CleanSecCount, SetCleanJunkCount, SetCleanPrivCount and CleanWebCount (the browser was not fixed).
        int[] cleaned =
        {
            data.Count(x => ScanResultExtensions.IsRegistryEx(x) && x.CleanCount > 0),
            data.Count(x => ScanResultExtensions.IsAntivirusEx(x) && x.CleanCount > 0),
            data.Where(x => ScanResultExtensions.IsJunkEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx),
            data.Where(x => ScanResultExtensions.IsPrivacyEx(x) && x.CleanCount > 0).Sum(x => x.CleanedFileCountEx),
            data.Count(x => ScanResultExtensions.IsWebEx(x) && x.CleanCount > 0)
        };
        Assert.Equal(new[] { 3, 1, 1, 1, 0 }, cleaned);
    }

    [Fact]
    public void RunKeyMalwareNamesItsOwnKeyAndCleanRemovesIt()
    {
        using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            // The Run value is named by the unique name and points at an existing directory. The
            // tasks table lists that name, so the startup-tasks part flags it.
            run.SetValue(this.name, Path.Combine(this.folder, "local"));
        }
        SecurityScannerTests.CreateDatabase(7, "tasks", this.name);
        // Turns on only the security startup part; the other security switches stay as the
        // constructor set them.
        this.engine.SecurityScan.StartupScan(true);

        this.Scan();

        ScanResult malware = this.Found(r => r.secScanType == eSecScanType.Startuptasks);
        // The malware list's location, and the key that Open in regedit gives regedit (Root + "\" + Key).
        Assert.Equal(@"HKEY_CURRENT_USER\" + RunKey + @"\" + this.name, malware.oSecurityScanResult.sDisplayLocation);
        // Root and Key together give the Run key itself, while the display location also appends
        // the value name.
        Assert.Equal(@"HKEY_CURRENT_USER\" + RunKey, malware.Root + @"\" + malware.Key);

        // Cleaning the Security category alone removes the flagged Run value.
        this.engine.CleanCategories(cEnumsAll.ScanCategories.Security);

        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
        {
            Assert.Null(run.GetValue(this.name));
        }
    }

    [Fact]
    public void JunkCleanReportsEachRemovedItemWithTheCountSoFar()
    {
        int total = -1;
        List<string> removed = new List<string>();
        this.engine.JunkScan.JunkPrivCleanInitiated += count => total = count;
        // count is the running number of removed items, so the list pins both the count and the
        // order: junk.tmp, then data_0.
        this.engine.JunkScan.JunkPrivItemCleaned += (count, result) => removed.Add(count + " " + result.FileName);
        this.Scan();

        this.engine.PrepareForClean();
        this.engine.CleanCategories(cEnumsAll.ScanCategories.DiskSpeedup);

        // Two items, junk.tmp and data_0, both planted by the constructor; this test does not call
        // Plant.
        Assert.Equal(2, total);
        Assert.Equal(new[] { "1 junk.tmp", "2 data_0" }, removed);
    }

    [Fact]
    public void StopAtTheFirstSecurityItemEndsTheRunBeforeTheOtherParts()
    {
        this.Plant();
        List<eSecScanType> parts = new List<eSecScanType>();
        // FolderScan is turned on so that a second security part would be reported if the stop did
        // not end the run.
        this.engine.SecurityScan.FolderScan(true);
        this.engine.SecurityScan.AddScanTypeStarted(parts.Add);
        // The first security finding sets StopRequested. After that only the Files part has
        // started, and Data holds just that one result.
        this.engine.SecurityScan.AddResultFound(type => AppContext.StopRequested = true);

        this.Scan();

        Assert.Equal(new[] { eSecScanType.Files }, parts.ToArray());
        Assert.Single(this.engine.Data);
        Assert.True(File.Exists(Path.Combine(this.temp, "junk.tmp")));
    }

    [Fact]
    public void SectionRulesAndSuperSections()
    {
        Assert.Equal(new[] { eSuperSections.Security, eSuperSections.DiskSpeedup, eSuperSections.SystemSpeedup, eSuperSections.WebProtection, eSuperSections.None },
            new[] { eSubTypes.Sec_Registry, eSubTypes.Disk_CGTrace, eSubTypes.SoundStart, eSubTypes.Web_Firewall, eSubTypes.MRU }.Select(this.engine.GetSuperSection).ToArray());
        Assert.Equal(eBaseSections.Disk_Privacy_Cleaner, this.engine.GetCategory(eSubTypes.Disk_System));
    }

    [Fact]
    public void ResultsLandInTheirDashboardCategoriesAndTheLogExportKeepsThem()
    {
        this.Plant();

        this.Scan();

        ScanResult[] found = { this.Found(r => r.FileName == "junk.tmp"), this.Found(r => r.FileName == "data_0"), this.Found(r => r.Value == this.name),
            this.Found(r => r.SubCategory == eSubTypes.CurrentUser), this.Found(r => r.secScanType == eSecScanType.Files) };
        Assert.Equal(new[] { ViewStates.ScanCategory.Cleaners, ViewStates.ScanCategory.Privacy, ViewStates.ScanCategory.Registry, ViewStates.ScanCategory.Registry, ViewStates.ScanCategory.Scanners },
            found.Select(r => r.MainCategory).ToArray());
        // The clean counts' predicates: junk, privacy trace, startup entry, other registry entry, malware.
        Func<ScanResult, bool>[] rules = { r => r.IsJunkEx(), r => r.IsPrivacyEx(), r => r.IsStartupEx(), r => r.IsRegistryEx(), r => r.IsMalwareEx() };
        // Each string is one result's answers to the five predicates in order. The startup entry
        // counts as both startup and registry, and the CurrentUser entry as registry only.
        Assert.Equal(new[] { "10000", "01000", "00110", "00010", "00001" }, found.Select(r => string.Concat(rules.Select(rule => rule(r) ? 1 : 0))).ToArray());
        // The malware list's entry of the listed file; OpenFolder's path (Value when it holds one, else Directory).
        cSecurityScanResult malware = found[4].oSecurityScanResult;
        // The listed file's malware entry carries the Files type, the Sec_File_Folders subtype,
        // the result's full path and malware id 1.
        Assert.Equal(new object[] { eSecScanType.Files, eSubTypes.Sec_File_Folders, found[4].FullPath, 1 }, new object[] { malware.oSecScanType, malware.oSubTypes, malware.sItemLocation, malware.nMalwareId });
        // For the OpenFolder rule, junk.tmp's result has an empty Value and resolves to its
        // Directory (temp), and the malware result resolves to folder.
        Assert.Equal(new[] { this.temp, this.folder }, new[] { found[0], found[4] }.Select(r => r.Value.Length == 0 ? r.Directory : r.Value));
        // The result pages find the row the user chose by its sGuid (IssueItem.Matches).
        Assert.Equal(this.engine.Data.Count, this.engine.Data.Select(r => r.sGuid).Distinct().Count());

        string log = Path.Combine(this.folder, "log.xml");
        // Saves Data to XML and reads it back. The same key, category and remaining count for
        // every row, in the same order, show the export keeps them.
        Assert.True(AppContext.Serializer.SaveToFile(this.engine.Data, log, true));
        Assert.Equal(this.engine.Data.Select(r => r.uniqueKey + r.MainCategory + r.RemainingFileCountEx), AppContext.Serializer.Deserialize<ScanResult>(log).Select(r => r.uniqueKey + r.MainCategory + r.RemainingFileCountEx));
    }

    [Fact]
    public void ResultsExcludedFromTheResultPageAreSkippedByTheNextScan()
    {
        this.Plant();
        this.Scan();
        // ViewResultViewModel2.AddToExclusion: each result that is not a quick-scan one goes to Exclusions.AddExclusion.
        foreach (ScanResult result in new[] { this.Found(r => r.FileName == "junk.tmp"), this.Found(r => r.Value == this.name), this.Found(r => r.secScanType == eSecScanType.Files) })
        {
            // AddExclusion turns each chosen scan result into a stored exclusion: the junk file,
            // the bare-name Run value and the security file.
            AppContext.Exclusions.AddExclusion(result);
        }

        this.Scan();

        // The second scan finds only what is left, sorted ordinally: data_0, the -kept Run value
        // and tool. Registry results have a null FileName here, so their Value names them.
        Assert.Equal(new[] { "data_0", this.name + "-kept", "tool" }, this.engine.Data.Select(r => r.FileName ?? r.Value).OrderBy(n => n, StringComparer.Ordinal).ToArray());
    }

    [Fact]
    public void StartupManagerListsARunEntryAndRemovesIt()
    {
        using (RegistryKey run = Registry.CurrentUser.CreateSubKey(RunKey))
        {
            run.SetValue(this.name, Path.Combine(this.folder, "tool.exe"));
        }
        StartupManager2 manager = new StartupManager2(true);
        // StartupManager2 works apart from the scan engine. It loads its own list, and
        // RemoveStartupItem both drops the entry from StartupItems and deletes the Run value.
        manager.LoadStartupItems(true, false);
        cStartupItem item = manager.StartupItems.Single(i => i.DisplayName == this.name);

        Assert.True(manager.RemoveStartupItem(item, false, true));

        Assert.DoesNotContain(manager.StartupItems, i => i.DisplayName == this.name);
        using (RegistryKey run = Registry.CurrentUser.OpenSubKey(RunKey))
        {
            Assert.Null(run.GetValue(this.name));
        }
    }

    [Fact]
    public void ExtensionStatusPerBrowserComesFromItsProfile()
    {
        AppContext.SetRegistryValue("extensionid", "prdext", RegistryValueKind.String);
        // Three states come from the profile folders: without Extensions\prdext the status is
        // NotInstalled, with it InstalledEnable, and once the Google folder is gone the browser
        // itself reads as not installed.
        Assert.Equal(eExtensionStatus.NotInstalled, this.engine.WebScan.GetSingleExtensionStatus(eBrowserType.GoogleChrome));
        Directory.CreateDirectory(Path.Combine(this.local, "Google", "Chrome", "User Data", "Default", "Extensions", "prdext"));
        Assert.Equal(eExtensionStatus.InstalledEnable, this.engine.WebScan.GetSingleExtensionStatus(eBrowserType.GoogleChrome));
        Directory.Delete(Path.Combine(this.local, "Google"), true);
        Assert.Equal(eExtensionStatus.BrowserNotInstalled, this.engine.WebScan.GetSingleExtensionStatus(eBrowserType.GoogleChrome));
    }

    private ScanResult Found(Func<ScanResult, bool> match)
    {
        // Single throws when no result or several results match, so every lookup also asserts that
        // exactly one exists.
        return this.engine.Data.Single(match);
    }
}
