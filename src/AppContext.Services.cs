using System;
using System.IO;

/// <summary>
/// The identity the web services send (product id, source, install date) and the activation message choice.
/// </summary>
public static partial class AppContext
{
    /// <summary>
    /// The product id sent to the web services: the activation's product.
    /// </summary>
    public const int IS_PRODUCT_SUITE_PERSONAL = (int)App.Dashboard.acb.WinGuardian;

    /// <summary>
    /// The source the program was installed from (setting "utm_source").
    /// </summary>
    public static string ProductSource { get { return Store.GetString("utm_source"); } }

    /// <summary>
    /// True: the activation failed at the licence server (IDS_REG_FAILED); false: it was not reached (IDS_REG_FAILED_MAIL).
    /// </summary>
    public static bool ljs()
    {
        return App.Dashboard.NotificationService.dik.Reached;
    }

    /// <summary>
    /// The installation: the time the program's files were put in place.
    /// </summary>
    public sealed class InstallSettings
    {
        public DateTime lastInstallDateTime = File.GetCreationTime(typeof(AppContext).Assembly.Location);

        public static InstallSettings GetInstance()
        {
            return new InstallSettings();
        }
    }
}
