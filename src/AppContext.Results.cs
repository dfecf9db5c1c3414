using System.Collections.Generic;
using ElraRo.Base;
using ElraRo.Settings;

/// <summary>
/// What SaveLastScanResults hands on after a scan or a clean.
/// </summary>
public static partial class AppContext
{
    /// <summary>
    /// Saves the scan results where the next start reads them (GetScanResultsFilePath(), cRegModel.lyt()).
    /// </summary>
    public static bool SaveScanResults(List<ScanResult> results)
    {
        return Serializer.SaveToFile(results, GetScanResultsFilePath(), true);
    }

    /// <summary>
    /// Saves the last-scan summary and sends its statistics to the notification service.
    /// </summary>
    public static bool SaveLastScanSummary(cLastScanSettings settings)
    {
        return CCleanerManager.SaveLastScanResult(settings);
    }
}
