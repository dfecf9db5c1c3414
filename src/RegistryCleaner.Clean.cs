using System;
using System.Collections.Generic;
using System.Linq;
using ElraRo.Base;
using ElraRo.SecBase;

/// <summary>
/// The engine's clean entry (MainWindowViewModel.RunCleanWork): the chosen categories of Data are
/// cleaned, the registry results through FixAllRegistryIssues, the security results through
/// SecurityScanner.CleanFoundMalwares, the junk and privacy files through JunkScanner and the web ones through WebScanner.
/// </summary>
public sealed partial class RegistryCleaner
{
    /// <summary>
    /// The name the registry scan lists a key's default (unnamed) value under.
    /// </summary>
    public const string winDefault = "(Default)";

    /// <summary>
    /// Called with the number of registry items before the registry fix starts.
    /// </summary>
    public Action<int> OnFix_RegList_Start;

    /// <summary>
    /// Called after each registry item with the running count and the item.
    /// </summary>
    public Action<int, ScanResult> OnFix_RegList_Result;

    /// <summary>
    /// Called when the registry fix loop ends.
    /// </summary>
    public Action<bool> OnFix_RegList_Finish;

    /// <summary>
    /// The results of the last scan (the engine's data that the screens show and clean).
    /// </summary>
    public List<ScanResult> Data { get; set; } = new List<ScanResult>();

    /// <summary>
    /// The security (malware) scanner and cleaner of the engine.
    /// </summary>
    public SecurityScanner SecurityScan { get; } = new SecurityScanner();

    /// <summary>
    /// Clears the pause and stop state left from an earlier scan or clean.
    /// </summary>
    public void PrepareForClean()
    {
        this.ResetPause();
        this.SecurityScan.SetPaused(false);
        this.SecurityScan.SetCleanCancelled(false);
    }

    public void CleanCategories(cEnumsAll.ScanCategories categories)
    {
        try
        {
            if ((categories & cEnumsAll.ScanCategories.Security) != 0 && !this.StopApp())
            {
                int count = 0;
                this.SecurityScan.CleanFoundMalwares(this.ResultsOf(r => r.secScanType != eSecScanType.None && r.secScanType != eSecScanType.Registry), ref count);
            }
            if ((categories & cEnumsAll.ScanCategories.SystemSpeedup) != 0 && !this.StopApp())
            {
                List<ScanResult> registry = this.ResultsOf(r => r.secScanType == eSecScanType.Registry);
                int done = 0;
                bool finished = false;
                this.FixAllRegistryIssues(ref registry, ref done, ref finished);
            }
            if ((categories & cEnumsAll.ScanCategories.DiskSpeedup) != 0 && !this.StopApp())
            {
                this.DiskScan.CleanFoundItems(this.ResultsOf(r => r.JunkFoundItem != null || r.PrivacyFoundItem != null));
            }
            if ((categories & cEnumsAll.ScanCategories.WebProtection) != 0 && !this.StopApp())
            {
                List<ScanResult> web = this.ResultsOf(r => r.WebResults != null && r.WebResults.IsActionRequired);
                int fixedCount = 0;
                this.WebScan.FixAllExtensionIssues(ref web, ref fixedCount);
            }
        }
        catch (Exception ex)
        {
            AppContext.Log.Write("RegScanner|CleanCategories", ex);
        }
    }

    // Registry results carry secScanType Registry; security results the scan type that found them.
    private List<ScanResult> ResultsOf(Func<ScanResult, bool> inCategory)
    {
        return (this.Data ?? new List<ScanResult>()).Where(inCategory).ToList();
    }
}
