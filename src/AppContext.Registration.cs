using System.Linq;
using ElraRo.Base;
using ElraRo.Settings;

/// <summary>
/// The registration state under the names its callers use; all hand on to the one cRegDetails.
/// </summary>
public static partial class AppContext
{
    public static readonly cRegDetails fdc = new cRegDetails();
    public static readonly cRegDetails Registration = fdc;
    public static readonly cRegDetails RegManager = fdc;
    public static readonly cRegDetails om_cRegDetails = fdc;

    public static cEnumsAll.LicenseType CurrentLicense { get { return fdc.kug().License; } }

    public static cEnumsAll.LicenseType fer { get { return CurrentLicense; } }

    /// <summary>
    /// Days left until the stored licence's date (lyy); none with nothing stored.
    /// </summary>
    public static int GetRemainingTrialDays()
    {
        return (fdc.kug().lyy() - System.DateTime.Today).Days;
    }

    public static bool IsFullVersion { get { return fdc.kug().kjf() == eRegStats.Registered; } }

    /// <summary>
    /// The launch arguments (GetLaunchArguments()): those this copy was started with, or those a later launch
    /// handed over to it (MainWindowViewModel.ApplyExternalCommandLine).
    /// </summary>
    public static string LaunchArguments = string.Join(" ", System.Environment.GetCommandLineArgs().Skip(1));
}

public static partial class AppLogger
{
    public static cRegDetails Registration { get { return AppContext.fdc; } }

    public static bool IsActivated()
    {
        return AppContext.IsFullVersion;
    }
}
