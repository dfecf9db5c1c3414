using System.Collections.Generic;

/// <summary>
/// The registry keys that the security scan looks listed entries up under.
/// </summary>
public static class RegistryLocations
{
    /// <summary>
    /// CLSIDs, current user.
    /// </summary>
    public static List<string> ClsidKeysCurrentUser = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// CLSIDs, local machine.
    /// </summary>
    public static List<string> ClsidKeysLocalMachine = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// CLSIDs, local machine, 32-bit view.
    /// </summary>
    public static List<string> ClsidKeysLocalMachine32 = new List<string> { @"Software\Classes\CLSID" };

    /// <summary>
    /// Installed products, local machine.
    /// </summary>
    public static List<string> ProductKeysLocalMachine = new List<string> { @"Software\Classes\Installer\Products", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Installed products, local machine, 32-bit view.
    /// </summary>
    public static List<string> ProductKeysLocalMachine32 = new List<string> { @"Software\Classes\Installer\Products", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, current user.
    /// </summary>
    public static List<string> SoftwareKeysCurrentUser = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, local machine.
    /// </summary>
    public static List<string> SoftwareKeysLocalMachine = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Software keys, local machine, 32-bit view.
    /// </summary>
    public static List<string> SoftwareKeysLocalMachine32 = new List<string> { @"Software", @"Software\Microsoft\Windows\CurrentVersion\Uninstall" };

    /// <summary>
    /// Internet Explorer start and search pages, current user.
    /// </summary>
    public static List<string> IePageKeysCurrentUser = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };

    /// <summary>
    /// Internet Explorer start and search pages, local machine.
    /// </summary>
    public static List<string> IePageKeysLocalMachine = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };

    /// <summary>
    /// Internet Explorer start and search pages, local machine, 32-bit view.
    /// </summary>
    public static List<string> IePageKeysLocalMachine32 = new List<string> { @"Software\Microsoft\Internet Explorer\Main", @"Software\Microsoft\Internet Explorer\Search" };
}
