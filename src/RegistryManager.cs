using Microsoft.Win32;

/// <summary>
/// The settings store under another name: hands on to AppContext's store.
/// </summary>
public static class RegistryManager
{
    public static bool SetValue<T>(string name, T value, RegistryValueKind kind)
    {
        return AppContext.SetRegistryValue(name, value, kind);
    }
}

/// <summary>
/// Names of settings written through RegistryManager.
/// </summary>
public static class ApplicationRegistry
{
    public const string ScanResult_TotalErrorCount = "ScanResult_TotalErrorCount";
}
