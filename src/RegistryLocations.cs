using System.Collections.Generic;

/// <summary>
/// The registry keys that the security scan looks listed entries up under.
/// </summary>
public static class RegistryLocations
{
    /// <summary>
    /// CLSIDs, current user.
    /// </summary>
    public static List<string> dbv = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// CLSIDs, local machine.
    /// </summary>
    public static List<string> dbu = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// CLSIDs, local machine, 32-bit view.
    /// </summary>
    public static List<string> dbw = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// Installed products, local machine.
    /// </summary>
    public static List<string> dby = new List<string> { @"Software\Classes\Installer\Products", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Installed products, local machine, 32-bit view.
    /// </summary>
    public static List<string> dbz = new List<string> { @"Software\Classes\Installer\Products", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, current user.
    /// </summary>
    public static List<string> dca = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, local machine.
    /// </summary>
    public static List<string> dcb = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, local machine, 32-bit view.
    /// </summary>
    public static List<string> dcd = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Internet Explorer start and search pages, current user.
    /// </summary>
    public static List<string> dce = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };

    /// <summary>
    /// Internet Explorer start and search pages, local machine.
    /// </summary>
    public static List<string> dcf = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };

    /// <summary>
    /// Internet Explorer start and search pages, local machine, 32-bit view.
    /// </summary>
    public static List<string> dcg = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };
}
