public static partial class AppContext
{
    public static readonly AppUtilities fde = new AppUtilities();

    public static AppUtilities RegistryUtil
    {
        get { return fde; }
    }

    /// <summary>
    /// The scan's folder list, null while no scan is limited to folders.
    /// </summary>
    public static ScanPathList fek;

    public static AppUtilities ProcessHelper
    {
        get { return fde; }
    }
}

/// <summary>
/// The folders a scan is limited to (AppContext.fek); no start sets one, so scans take their usual places.
/// </summary>
public sealed class ScanPathList
{
    public readonly System.Collections.Generic.List<string> Paths = new System.Collections.Generic.List<string>();

    public System.Collections.Generic.List<string> fca()
    {
        return Paths;
    }
}
