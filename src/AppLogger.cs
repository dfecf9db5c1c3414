/*
 * Forwards every call and property to AppContext at the moment of use, so nothing is cached here
 * and reads and writes through either class see the same state. GetOwnerWindow is the one member
 * that reads the WPF application instead.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

/// <summary>
/// The shared context under another name: every member hands on to the same instance or value as
/// the AppContext member of that concept.
/// </summary>
public static partial class AppLogger
{
    public static AppLog Log { get { return AppContext.Log; } }

    public static XmlStore Serializer { get { return AppContext.Serializer; } }

    public static ElraRo.Settings.LastScanStore LastScanStore { get { return AppContext.LastScanStore; } }

    public static ProgramSettings Settings { get { return AppContext.Settings; } }

    public static RegistrySettingsStore Store { get { return AppContext.Store; } }

    public static T GetSetting<T>(string name, T def)
    {
        return AppContext.GetSetting(name, def);
    }

    /// <summary>
    /// ReadSetting and GetSetting reach the same AppContext.GetSetting, just as WriteSetting and
    /// SetRegistryValue reach the same AppContext.SetRegistryValue.
    /// </summary>
    public static T ReadSetting<T>(string name, T def)
    {
        return AppContext.GetSetting(name, def);
    }

    public static bool WriteSetting<T>(string name, T value, RegistryValueKind kind)
    {
        // The kind argument picks the registry value type written, such as RegistryValueKind.DWord
        // for an int flag. The bool returned is AppContext's result.
        return AppContext.SetRegistryValue(name, value, kind);
    }

    public static bool SetRegistryValue<T>(string name, T value, RegistryValueKind kind)
    {
        return AppContext.SetRegistryValue(name, value, kind);
    }

    public static string GetScanResultsFilePath()
    {
        return AppContext.GetScanResultsFilePath();
    }

    public static string GetBuyUrl()
    {
        return AppContext.GetBuyUrl();
    }

    public static ElraRo.Base.cEnumsAll.NagSource CurrentNagSource
    {
        get { return AppContext.CurrentNagSource; }
        set { AppContext.CurrentNagSource = value; }
    }

    public static bool ScanInProgress { get { return AppContext.ScanInProgress; } set { AppContext.ScanInProgress = value; } }

    public static bool IsCleaning { get { return AppContext.IsCleaning; } set { AppContext.IsCleaning = value; } }

    /// <summary>
    /// This writes through to AppContext.StopRequested, which CleanerBase.StopApp reads, so setting
    /// it true here ends a running scan at its next IsStopped check.
    /// </summary>
    public static bool StopRequested { get { return AppContext.StopRequested; } set { AppContext.StopRequested = value; } }

    public static bool IsBusy()
    {
        return AppContext.IsBusy();
    }

    public static DateTime GetLastCleanDate()
    {
        return AppContext.GetLastCleanDate();
    }

    public static List<string> MarqueeItems { get { return AppContext.MarqueeItems; } }

    public static void ReleaseObject(object obj)
    {
        AppContext.ReleaseObject(obj);
    }

    /// <summary>
    /// The main window, owner of the program's message boxes.
    /// </summary>
    public static System.Windows.Window GetOwnerWindow()
    {
        // Application.Current is null until the WPF application exists, so a call made that early
        // throws a NullReferenceException.
        return System.Windows.Application.Current.MainWindow;
    }
}
