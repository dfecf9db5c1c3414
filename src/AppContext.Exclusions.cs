/// <summary>
/// The exclusion store: one ExclusionCatalog instance.
/// </summary>
public static partial class AppContext
{
    public static readonly ExclusionCatalog Exclusions = new ExclusionCatalog();
}
