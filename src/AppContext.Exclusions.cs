/// <summary>
/// The exclusion store under each name its callers use: one ExclusionCatalog instance.
/// </summary>
public static partial class AppContext
{
    public static readonly ExclusionCatalog fdm = new ExclusionCatalog();

    public static ExclusionCatalog fdk { get { return fdm; } }

    public static ExclusionCatalog RegistryExclusions { get { return fdm; } }

    public static ExclusionCatalog PrivacyLogUpdater { get { return fdm; } }
}
