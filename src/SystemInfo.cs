using System;
using Microsoft.Win32;

/// <summary>
/// What the program shows of the system (AppContext.WinInfo).
/// </summary>
public sealed class SystemInfo
{
    private string os;

    /// <summary>
    /// The Windows product name; null when it cannot be read (the text table's IDS_OSNAME stands in).
    /// </summary>
    public string OS
    {
        get
        {
            if (os == null)
            {
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                    {
                        os = key == null ? null : key.GetValue("ProductName") as string;
                    }
                }
                catch (Exception ex)
                {
                    AppContext.Log.Write("SystemInfo|OS|", ex);
                }
            }
            return os;
        }
    }

    /// <summary>
    /// The product name shown in "... for Windows".
    /// </summary>
    public string GetProductSmallName()
    {
        return AppContext.GetProductName();
    }
}
