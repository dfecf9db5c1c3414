/// <summary>
/// The registry view a scan location is read in.
/// </summary>
public static class RegistryFlagsHolder
{
    public enum RegistryFlags
    {
        KEY_WOW64_64KEY,
        KEY_WOW64_32KEY
    }
}
