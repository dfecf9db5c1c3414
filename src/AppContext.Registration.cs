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

    public static bool IsFullVersion { get { return fdc.kug().kjf() == eRegStats.Registered; } }
}
