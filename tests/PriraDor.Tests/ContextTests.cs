/*
 * Tests of the shared context and of the runtime-parameter loader. Each class points the static
 * AppContext.DataFolder and AppContext.SettingsKey at a fresh temp folder and a fresh HKCU key in
 * its constructor, and deletes both in Dispose. Both classes join the "AppContext" collection,
 * which xUnit runs one test at a time and not in parallel. That matters because those static
 * settings are shared by every test that runs.
 */
using System;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.Settings;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The shared context (AppContext / AppLogger): settings store, last-scan store, UI text table
/// and languages, each reached under the names the program's files use, with a
/// temp data folder and a registry key of the test's own.
/// </summary>
[Collection("AppContext")]
public sealed class ContextTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "PriraDorTests" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own GUID-named key and
    /// folder and starts with no stored settings.
    /// </summary>
    private readonly string keyPath = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");

    public ContextTests()
    {
        Directory.CreateDirectory(this.folder);
        AppContext.DataFolder = this.folder;
        AppContext.SettingsKey = this.keyPath;
    }

    public void Dispose()
    {
        // With false, DeleteSubKeyTree does not throw when the key was never created. The parent
        // Software\PriraDorTests key is left in place.
        Registry.CurrentUser.DeleteSubKeyTree(this.keyPath, false);
        Directory.Delete(this.folder, true);
    }

    [Fact]
    public void MissingOrUnreadableSettingGivesTheDefault()
    {
        // "tcfl" was never written under this test's key, so the test expects the given default,
        // 7.
        Assert.Equal(7, AppContext.GetSetting<int>("tcfl", 7));
        AppContext.SetRegistryValue<string>("ppid", "not a number", RegistryValueKind.String);
        // A text value that cannot be read as an int is expected to give the default 113 rather
        // than throw.
        Assert.Equal(113, AppContext.GetRegistryValue<int>("ppid", 113));
        // A URL setting falls back to the shipped default, which points at this machine.
        Assert.StartsWith("http://127.0.0.1", AppContext.GetWebsiteUrl());
        Assert.StartsWith("http://127.0.0.1", AppContext.GetKeyValue<string>("userserive"));
        // A stored websiteurl is expected to take precedence over the shipped default.
        AppContext.SetRegistryValue<string>("websiteurl", "http://127.0.0.1:9/x", RegistryValueKind.String);
        Assert.Equal("http://127.0.0.1:9/x", AppContext.GetWebsiteUrl());
    }

    [Fact]
    public void UnreadableLastScanFileGivesNewSettings()
    {
        // The file is malformed XML, so loading is expected to fall back to fresh settings:
        // NotScanned with 0 errors.
        File.WriteAllText(Path.Combine(this.folder, "LastScan.xml"), "<not-closed");
        Assert.Equal(cEnumsAll.eCleanStatus.NotScanned, AppContext.LastScanStore.LoadLastScanSettings().CleanStatus);
        Assert.Equal(0, AppContext.LastScanStore.LoadLastScanSettings().TotalErrorCount);
    }

    [Fact]
    public void UiStringsComeFromTheShippedTable()
    {
        Assert.Equal("{0} issues found on your PC", LocalizedStrings.GetLocalizedString("IDS_SCAN_TRAY_MESSAGE"));
        // A key that is not in the table is expected to give the text "N-A" rather than null or
        // the key.
        Assert.Equal("N-A", LocalizedStrings.GetLocalizedString("IDS_NO_SUCH_KEY"));
        Assert.Equal(AppContext.GetProductName(), LocalizedStrings.GetLocalizedString("IDS_APPNAME"));
        // A token inside a text is replaced by its value.
        string text = LocalizedStrings.GetLocalizedString("IDS_REG_FAILED_MAIL");
        Assert.DoesNotContain("IDS_SUPPORT_MAIL", text);
        Assert.Contains(AppContext.GetSupportMail(), text);
    }

    [Fact]
    public void LanguagesComeFromTheShippedList()
    {
        SettingsModel model = new SettingsModel();

        // Single throws unless exactly one language has the code "en", so this also checks that
        // the list holds no duplicate.
        LanguageItem english = model.LangCollection.Single(l => l.Lang == "en");
        Assert.Equal((int)cEnumsAll.Language.English, english.LanguageId);
        Assert.Equal("en", AppLogger.Settings.Language.GetCode());
        Assert.Equal(cEnumsAll.Language.English, AppLogger.Settings.CurrentLanguage.GetLanguage());
    }

    [Fact]
    public void PathsAndKeysUnderTheProgramLocationsBelongToInstalledSoftware()
    {
        AppLocationUtils locations = new AppLocationUtils();

        // The path is appended with no separator, so the test expects GetProgramFilesPath to end
        // in a backslash. The upper-casing means the check must accept an upper-case path.
        Assert.True(locations.IsApplicationPath(AppContext.GetProgramFilesPath().ToUpper() + @"Vendor\App"));
        Assert.False(locations.IsApplicationPath(@"C:\Users\me"));
        // A subkey of the Active Setup key counts as installed software, while a plain vendor key
        // under SOFTWARE does not.
        Assert.True(locations.IsApplicationRegistry(AppContext.S_SOFTWARE_MICROSOFT_ACTIVESETUP + @"\Installed Components"));
        Assert.False(locations.IsApplicationRegistry(@"SOFTWARE\Vendor"));
    }

    [Fact]
    public void StackFramesOfAGlobalTypeFollowTheMessage()
    {
        Exception thrown = null;
        try
        {
            throw new InvalidOperationException("stopped");
        }
        catch (Exception ex)
        {
            thrown = ex;
        }

        // This test class, like the program's classes, is in the global namespace.
        string[] frames = StackTraceHelper.GetStackFrames(this, thrown);
        // The first entry is expected to be the exception message, with the frames after it.
        Assert.Equal("stopped", frames[0]);
        Assert.Contains(frames, f => f.Contains(nameof(StackFramesOfAGlobalTypeFollowTheMessage)));
    }
}

/// <summary>
/// Runtime parameters: RuntimeParamsLoader reads this machine's address and its parameter
/// file through the URL settings, which the test points at files in its own folder.
/// </summary>
[Collection("AppContext")]
public sealed class RuntimeParamsTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "PriraDorTests" + Guid.NewGuid().ToString("N"));
    private readonly string keyPath = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");

    public RuntimeParamsTests()
    {
        Directory.CreateDirectory(Path.Combine(this.folder, "ip"));
        AppContext.DataFolder = this.folder;
        AppContext.SettingsKey = this.keyPath;
        // The country file holds "GB" in quotes. The test later expects "uk" in "cd" and the
        // support phone from PhNo_uk, so the loader is expected to map GB to uk.
        File.WriteAllText(Path.Combine(this.folder, "country.txt"), "\"GB\"");
        File.WriteAllText(Path.Combine(this.folder, "addr.txt"), "10.0.0.7");
        AppContext.SetRegistryValue("countrycodeurl", new Uri(Path.Combine(this.folder, "country.txt")).AbsoluteUri, RegistryValueKind.String);
        AppContext.SetRegistryValue("iplookupurl", new Uri(Path.Combine(this.folder, "addr.txt")).AbsoluteUri, RegistryValueKind.String);
        // The trailing slash makes the base a folder, so the parameter file name resolves inside
        // "ip".
        AppContext.SetRegistryValue("webipbaseurl", new Uri(Path.Combine(this.folder, "ip")).AbsoluteUri + "/", RegistryValueKind.String);
        AppContext.SetRegistryValue("PhNo_uk", "0123", RegistryValueKind.String);
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(this.keyPath, false);
        Directory.Delete(this.folder, true);
    }

    [Fact]
    public void ParameterFileIsWrittenIntoTheSettings()
    {
        File.WriteAllText(Path.Combine(this.folder, "ip", "10_0_0_7.txt"),
            "[page]\nutm_medium=mail\nppid=5\nshwtutrl=2\n[more]\nUTM_MEDIUM=post\nUTM_CAMPAIGN=spring\n");
        AppContext.SetRegistryValue("runcam", 1, RegistryValueKind.DWord);

        new RuntimeParamsLoader().DownloadAllRuntimeParams();

        Assert.Equal("uk", AppContext.GetSetting("cd", ""));
        Assert.Equal("0123", AppContext.GetSupportPhone());
        Assert.Equal("mail", AppContext.GetSetting("utm_medium", ""));
        Assert.Equal("spring", AppContext.GetSetting("utm_campaign", ""));
        Assert.Equal(5, AppContext.GetSetting("ppid", 0));
        Assert.Equal(2, AppContext.GetSetting("shwtutrl", 0));
        Assert.Equal("10_0_0_7", AppContext.GetSetting("xip", ""));
        // With runcam set to 1 before loading, ftc is expected to be "1". The test without a
        // parameter file and without runcam expects "0".
        Assert.Equal("1", AppContext.GetSetting("ftc", ""));
    }

    [Fact]
    public void MissingParameterFileLeavesTheDefaults()
    {
        // No file is written under "ip", so the address lookup finds no parameter file. UTM
        // source, hdinstpg and ftc are expected to keep their defaults.
        new RuntimeParamsLoader().DownloadAllRuntimeParams();

        Assert.Equal("0", AppContext.GetSetting("ftc", ""));
        Assert.Equal(AppContext.GetDefaultUtmSource(), AppContext.GetSetting("utm_source", "none"));
        Assert.Equal(0, AppContext.GetSetting("hdinstpg", -1));
    }
}
