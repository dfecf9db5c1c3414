/*
 * Exercises the exclusion store reached through AppContext.Exclusions and the lists that
 * ExclusionCatalog loads. Each test points AppContext.DataFolder at a fresh temp folder, so what
 * it saves goes to its own location, and Dispose deletes that folder. The tests cover adding rules
 * and reloading them through a new catalog, matching scan results against a rule, and reading the
 * catalog's built-in registry lists.
 */
using System;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.SecBase;
using ElraRo.Settings;
using Xunit;

/// <summary>
/// The one exclusion store (AppContext.Exclusions), saved in the test's own data folder.
/// </summary>
public class ExclusionTests : IDisposable
{
    public ExclusionTests()
    {
        AppContext.DataFolder = Path.Combine(Path.GetTempPath(), "prd-excl-" + Guid.NewGuid().ToString("N"));
    }

    public void Dispose()
    {
        if (Directory.Exists(AppContext.DataFolder))
        {
            Directory.Delete(AppContext.DataFolder, true);
        }
    }

    /// <summary>
    /// Builds a manual HKCU rule of type KeyContains for the given key. The keys passed in are
    /// lowercase, yet the IsExcluded test expects them to match the mixed-case key
    /// Software\Foo\Sub.
    /// </summary>
    private static ExclusionItem Rule(string key)
    {
        return new ExclusionItem { RegHive = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, RegKey = key, isManual = true, ExclusionType = eExclusionType.KeyContains };
    }

    [Fact]
    public void RegistryExclusionIsAddedOnceAndKeptAcrossReload()
    {
        Assert.Equal(ExclusionResult.Added, AppContext.Exclusions.Add(Rule(@"software\foo")));
        // A second add with the same hive and key reports AlreadyExists instead of storing a
        // second copy.
        Assert.Equal(ExclusionResult.AlreadyExists, AppContext.Exclusions.Add(Rule(@"software\foo")));
        // Another key is a new exclusion, not a duplicate.
        Assert.Equal(ExclusionResult.Added, AppContext.Exclusions.Add(Rule(@"software\bar")));

        // A fresh catalog reads what was saved, so getting both keys back in the order they were
        // added shows the adds were persisted and not only held in memory.
        ExclusionCatalog reloaded = new ExclusionCatalog();
        Assert.Equal(new[] { @"software\foo", @"software\bar" }, reloaded.LoadSavedExclusions().Select(x => x.RegKey).ToArray());
        Assert.Equal(2, reloaded.GetSavedExclusions().Count);
    }

    [Fact]
    public void ExcludedItemsAreSkippedByTheCheck()
    {
        ScanResult underRule = new ScanResult { secScanType = eSecScanType.RegKeyVal, Root = cRegMainLight.ROOT_KEY.HKEY_CURRENT_USER, Key = @"Software\Foo\Sub", Value = "v" };
        ScanResult otherHive = new ScanResult { secScanType = eSecScanType.RegKeyVal, Root = cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE, Key = @"Software\Foo\Sub", Value = "v" };
        // An excluded scan result (Exclusions.AddExclusion) is skipped by the scan: ScanRunTests.ResultsExcludedFromTheResultPageAreSkippedByTheNextScan.
        AppContext.Exclusions.Add(Rule(@"software\foo"));

        Assert.True(AppContext.Exclusions.IsExcluded(underRule));
        // The same key under HKLM is not excluded, so the rule matches on the hive as well as on
        // the key containing software\foo.
        Assert.False(AppContext.Exclusions.IsExcluded(otherHive));
    }

    [Fact]
    public void CatalogListsLoadForTheRegistryScan()
    {
        ExclusionCatalog catalog = new ExclusionCatalog();
        // Nothing is added in this test, so these lists come from the catalog itself. Each entry
        // must carry the category its getter names, and the ClassesRoot list must include an HKLM
        // app paths entry.
        Assert.All(catalog.GetClassesRootExclusions(), x => Assert.Equal(eSubTypes.ClassesRoot, x.Category));
        Assert.Contains(catalog.GetClassesRootExclusions(), x => x.RegHive == cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE && x.RegKey.Contains(@"\app paths\"));
        Assert.All(catalog.GetBuiltInKeyExclusions(), x => Assert.True(x.Exclude));
        Assert.All(catalog.GetCurrentUserExclusions(), x => Assert.Equal(eSubTypes.CurrentUser, x.Category));
        Assert.NotEmpty(catalog.GetDeepScanExclusions());
    }
}
