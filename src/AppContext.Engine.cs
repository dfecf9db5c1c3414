public static partial class AppContext
{
    public static readonly AppUtilities fde = new AppUtilities();

    public static AppUtilities RegistryUtil
    {
        get { return fde; }
    }

    /// <summary>Whether the last clean was cancelled, as the clean-completed event reports it.</summary>
    public static bool fef;
}
