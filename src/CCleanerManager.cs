using ElraRo.Settings;

/// <summary>
/// The scan summary saved after a scan: in the last-scan store and at the notification service.
/// </summary>
public static class CCleanerManager
{
    public static bool SaveLastScanResult(cLastScanSettings settings)
    {
        AppContext.LastScanStore.SaveLastScanSettings(settings);
        return new ScanStatusService().SaveScanStatus(settings, settings.TotalErrorCount > 0, new ScanTimeLog());
    }
}
