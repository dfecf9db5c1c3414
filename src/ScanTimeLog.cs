/// <summary>
/// The time each part of a scan took, as ScanStatusService sends it.
/// </summary>
public sealed class ScanTimeLog
{
    public long SecurityTime { get; set; }
    public long JunkTime { get; set; }
    public long RegistryTime { get; set; }
    public long WebProtectionTime { get; set; }
    public long TotalScanTime { get; set; }
}
