using System;
using ElraRo.Base;

/// <summary>
/// System facts used by the scans.
/// </summary>
public static partial class SizeFormatter
{
    /// <summary>
    /// The Windows architecture (X64 on a 64-bit system).
    /// </summary>
    public static cEnumsAll.ProcessorArchitecture GetWindowsArchitecture()
    {
        return Environment.Is64BitOperatingSystem ? cEnumsAll.ProcessorArchitecture.X64 : cEnumsAll.ProcessorArchitecture.X86;
    }

    /// <summary>
    /// Whether a network connection is up (the recommendation needs the internet).
    /// </summary>
    public static bool IsInternetAvailable()
    {
        return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
    }
}
