/*
 * Drives RegistryCleaner.CleanCategories over hand-built registry scan results that all point
 * under a per-test HKCU key, then checks the registry and files afterwards. The constructor sets
 * AppContext.DataFolder and SettingsKey to fresh names and keeps the key as root; the helpers
 * create keys and build results under it. Each test sets Data, hooks the fix callbacks, calls
 * PrepareForClean and then CleanCategories. Dispose clears StopRequested before removing the key
 * tree and the folder, so a stop set by one test does not carry into the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ElraRo.Base;
using Microsoft.Win32;
using Xunit;
using static ElraRo.Base.cEnumsAll;

/// <summary>
/// The registry clean through the engine's clean entry (RegistryCleaner.CleanCategories), on
/// Mono's file-backed registry under a key of the test's own.
/// </summary>
public class RegistryCleanTests : IDisposable
{
    /// <summary>
    /// Path of the test's own key below HKCU, equal to AppContext.SettingsKey; every key the
    /// results name lies beneath it.
    /// </summary>
    private readonly string root;

    public RegistryCleanTests()
    {
        AppContext.DataFolder = Path.Combine(Path.GetTempPath(), "prd-clean-" + Guid.NewGuid().ToString("N"));
        AppContext.SettingsKey = @"Software\PriraDorTests\" + Guid.NewGuid().ToString("N");
        // The folder is created up front because the first test writes a shortcut and an
        // executable into it; Dispose deletes it without checking that it exists.
        Directory.CreateDirectory(AppContext.DataFolder);
        root = AppContext.SettingsKey;
    }

    public void Dispose()
    {
        AppContext.StopRequested = false;
        // Passing false means no exception is raised when the key tree was never created or was
        // already removed.
        Registry.CurrentUser.DeleteSubKeyTree(root, false);
        Directory.Delete(AppContext.DataFolder, true);
    }

    private RegistryKey Key(string sub)
    {
        // CreateSubKey also opens a key that already exists, and it creates any missing parent
        // keys such as default and tree.
        return Registry.CurrentUser.CreateSubKey(root + "\\" + sub);
    }

    private bool Exists(string sub)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "\\" + sub)) return key != null;
    }

    /// <summary>
    /// The fix strategy travels in Id as the REG_RESULT_TYPE value. Every result built here is an
    /// HKCU registry result in the Control subcategory with empty Data.
    /// </summary>
    private ScanResult Reg(REG_RESULT_TYPE type, string sub, string value)
    {
        return new ScanResult { Id = (int)type, secScanType = ElraRo.SecBase.eSecScanType.Registry, SubCategory = eSubTypes.Control, Root = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, Key = root + "\\" + sub, Value = value, Data = "" };
    }

    [Fact]
    public void CleanCategoriesFixesEachRegistryStrategy()
    {
        using (RegistryKey key = Key("value")) { key.SetValue("bad", "x"); key.SetValue("keep", "y"); }
        Key(@"default\child").Close();
        Key(@"tree\sub").Close();
        using (RegistryKey key = Key("vdf")) key.SetValue("dev", "1");
        string link = Path.Combine(AppContext.DataFolder, "gone.lnk");
        File.WriteAllText(link, "");
        string malware = Path.Combine(AppContext.DataFolder, "found.exe");
        File.WriteAllText(malware, "");

        RegistryCleaner engine = new RegistryCleaner();
        // Seven results: six registry ones (a value, a key given by its default value, a whole
        // tree, a Vdf value, a shortcut file and a value under an absent key) plus one security
        // file.
        engine.Data = new List<ScanResult>
        {
            Reg(REG_RESULT_TYPE.ControlAppID, "value", "bad"),
            Reg(REG_RESULT_TYPE.FullClsid, "default", RegistryCleaner.winDefault),
            Reg(REG_RESULT_TYPE.AppPaths, "tree", ""),
            Reg(REG_RESULT_TYPE.Vdf, "vdf", "dev"),
            new ScanResult { Id = (int)REG_RESULT_TYPE.FileSystemShortcuts, secScanType = ElraRo.SecBase.eSecScanType.Registry, SubCategory = eSubTypes.StartMenu_Shortcuts, Key = link },
            // A value whose key is gone cannot be removed, and stays found.
            Reg(REG_RESULT_TYPE.Mru, "absent", "bad"),
            // A security result is left alone when only the registry category is cleaned.
            new ScanResult { secScanType = ElraRo.SecBase.eSecScanType.Files, SubCategory = eSubTypes.Sec_File_Folders, Directory = AppContext.DataFolder, FileName = "found.exe" },
        };
        List<int> reported = new List<int>();
        int started = -1;
        bool finished = false;
        // Start receives the number of registry items to fix, which is 6 here because the security
        // file is not counted. Result receives the running index 1 to 6 for every item, including
        // the one that cannot be fixed.
        engine.OnFix_RegList_Start = n => started = n;
        engine.OnFix_RegList_Result = (n, r) => reported.Add(n);
        engine.OnFix_RegList_Finish = b => finished = true;

        engine.PrepareForClean();
        // SystemSpeedup selects the registry results only, so the security result is skipped and
        // found.exe stays on disk.
        engine.CleanCategories(ScanCategories.SystemSpeedup);

        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "\\value"))
        {
            Assert.Null(key.GetValue("bad"));
            Assert.Equal("y", key.GetValue("keep"));
        }
        // The FullClsid result names the default value (winDefault), and the whole default key
        // goes, child included. The AppPaths result with an empty value removes the tree key.
        Assert.False(Exists("default"));
        Assert.False(Exists("tree"));
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "\\vdf"))
        {
            Assert.Null(key.GetValue("dev"));
            // The Vdf strategy removes the named value and leaves an empty VDD value in the key.
            Assert.Equal("", key.GetValue("VDD"));
        }
        Assert.False(File.Exists(link));
        Assert.True(File.Exists(malware));
        Assert.Equal(6, started);
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, reported);
        Assert.True(finished);
        // Only the Mru item under the absent key still counts as found; the five fixed items and
        // the security result are not counted.
        Assert.Equal(1, engine.GetRegistryFoundCount());
    }

    [Fact]
    public void StopRequestHaltsTheFixLoop()
    {
        // Three values in one key, each its own Mru result, so a stop between items is visible in
        // which values survive.
        using (RegistryKey key = Key("stop")) { key.SetValue("a", "1"); key.SetValue("b", "2"); key.SetValue("c", "3"); }
        RegistryCleaner engine = new RegistryCleaner();
        engine.Data = new List<ScanResult> { Reg(REG_RESULT_TYPE.Mru, "stop", "a"), Reg(REG_RESULT_TYPE.Mru, "stop", "b"), Reg(REG_RESULT_TYPE.Mru, "stop", "c") };
        bool finished = false;
        // The user stops the clean while the first item is reported.
        engine.OnFix_RegList_Result = (n, r) => AppContext.StopRequested = true;
        engine.OnFix_RegList_Finish = b => finished = true;

        engine.PrepareForClean();
        // All categories are selected, so only the stop flag, not the category filter, can account
        // for b and c being left.
        engine.CleanCategories(ScanCategories.All);

        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(root + "\\stop"))
        {
            Assert.Null(key.GetValue("a"));
            Assert.Equal("2", key.GetValue("b"));
            Assert.Equal("3", key.GetValue("c"));
        }
        Assert.True(finished);
    }
}
