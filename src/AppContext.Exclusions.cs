/// <summary>
/// The exclusion store under each name its callers use: one ExclusionCatalog instance.
/// </summary>
public static partial class AppContext
{
    public static readonly ExclusionCatalog Exclusions = new ExclusionCatalog();

    public static ExclusionCatalog RegistryExclusions { get { return Exclusions; } }

    public static ExclusionCatalog PrivacyLogUpdater { get { return Exclusions; } }
}
