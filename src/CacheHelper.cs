using System;

/// <summary>
/// Gives back the memory of lists loaded for a scan.
/// </summary>
public static class CacheHelper
{
    public static void ReleaseMemory()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
    }
}
