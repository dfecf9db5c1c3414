public static partial class AppContext
{
    public static readonly AppUtilities fde = new AppUtilities();

    public static AppUtilities RegistryUtil
    {
        get { return fde; }
    }

    public static AppUtilities ProcessHelper
    {
        get { return fde; }
    }
}
