public static partial class AppContext
{
    public static readonly AppUtilities Utilities = new AppUtilities();

    /// <summary>
    /// The scan's folder list, null while no scan is limited to folders.
    /// </summary>
    public static ScanPathList ScanPaths;
}

/// <summary>
/// The folders a scan is limited to (AppContext.ScanPaths); no start sets one, so scans take their usual places.
/// </summary>
public sealed class ScanPathList
{
    public readonly System.Collections.Generic.List<string> Paths = new System.Collections.Generic.List<string>();

    public System.Collections.Generic.List<string> GetPaths()
    {
        return Paths;
    }
}
