using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ElraRo.Base;
using ElraRo.Settings;

/// <summary>
/// The one exclusion store: the user's exclusions (registry rules from Exclusions.Add and excluded
/// scan results from Exclusions.AddExclusion) saved through AppContext.Serializer at AppContext.GetExclusionsFilePath(), and the
/// is-excluded check Exclusions.IsExcluded that the scans call.
/// </summary>
public sealed partial class ExclusionCatalog
{
    // Lists 2 and 3 have no built-in entries.
    private List<ExclusionItem> BuildExclusionList2()
    {
        return new List<ExclusionItem>();
    }

    private List<ExclusionItem> BuildExclusionList3()
    {
        return new List<ExclusionItem>();
    }

    public List<ExclusionItem> LoadSavedExclusions()
    {
        string path = AppContext.GetExclusionsFilePath();
        if (!File.Exists(path))
        {
            return new List<ExclusionItem>();
        }
        return (AppContext.Serializer.Deserialize<ExclusionItem>(path) ?? Enumerable.Empty<ExclusionItem>()).ToList();
    }

    /// <summary>
    /// The program's own HKEY_LOCAL_MACHINE keys, which the registry scan must never report.
    /// </summary>
    private List<string> OwnMachineKeys()
    {
        string exe = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
        return new List<string> { @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exe };
    }

    /// <summary>
    /// Saves a registry rule (hive, key, match type); the result views call it through AppContext.Exclusions.
    /// </summary>
    public ExclusionResult Add(ExclusionItem item)
    {
        if (item.extension == null)
        {
            item.extension = string.Join("|", item.RegHive, item.RegKey, item.ValueName, item.ValueData, item.ExclusionType);
        }
        return TryAddExclusion(item);
    }

    /// <summary>
    /// Saves a found item so later scans skip it; the result views call it through AppContext.Exclusions.
    /// </summary>
    public ExclusionResult AddExclusion(ScanResult result)
    {
        return TryAddExclusion(new ExclusionItem
        {
            RegHive = result.Root,
            RegKey = result.Key == null ? null : result.Key.ToLower(),
            ValueName = result.Value == null ? null : result.Value.ToLower(),
            ValueData = result.Data,
            Category = result.SubCategory,
            ExclusionType = eExclusionType.KeyExact,
            Exclude = true,
            isManual = true,
            extension = ResultKey(result)
        });
    }

    /// <summary>
    /// True when a saved exclusion covers the result: the same excluded item, or a
    /// registry rule whose key equals (KeyExact, with its value name when it names one) or is
    /// contained in (KeyContains) the result's key.
    /// </summary>
    public bool IsExcluded(ScanResult result)
    {
        return this.IsExcluded(result, LoadSavedExclusions());
    }

    /// <summary>
    /// Every exclusion list (the user's saved exclusions first), as the registry scan checks them.
    /// </summary>
    public List<ExclusionItem> AllExclusionLists()
    {
        return GetSavedExclusions().Concat(GetExclusionList2()).Concat(GetExclusionList3()).Concat(GetClassesRootExclusions())
            .Concat(GetCurrentUserExclusions()).Concat(GetDeepScanExclusions()).Concat(GetBuiltInKeyExclusions()).Concat(GetExclusionList8()).ToList();
    }

    public bool IsExcluded(ScanResult result, IEnumerable<ExclusionItem> rules)
    {
        try
        {
            string id = ResultKey(result);
            string key = result.Key == null ? null : result.Key.ToLower();
            string value = (result.Value ?? "").ToLower();
            return rules.Any(x => x.extension == id ||
                (key != null && !string.IsNullOrEmpty(x.RegKey) && x.RegHive == result.Root &&
                 (x.ExclusionType == eExclusionType.KeyContains ? key.Contains(x.RegKey) :
                  x.ExclusionType == eExclusionType.KeyExact && key == x.RegKey &&
                  (string.IsNullOrEmpty(x.ValueName) || x.ValueName == value))));
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("cRegExclusion|IsExcluded|", ex);
            return false;
        }
    }

    private static string ResultKey(ScanResult result)
    {
        return string.Join("|", result.secScanType, result.SubCategory, result.Root, result.Key, result.Value, result.Directory, result.FileName, result.StartupName);
    }
}
