using Microsoft.Win32;

/// <summary>
/// Opens a registry hive in a chosen view (32-bit, 64-bit or the process default).
/// </summary>
public static class RegistryHelper
{
    public enum RegistryViewKind
    {
        Registry32,
        Registry64,
        Default
    }

    public static RegistryKey OpenHive(RegistryHive hive, RegistryViewKind view)
    {
        RegistryView registryView = (view == RegistryViewKind.Registry32) ? RegistryView.Registry32 : ((view == RegistryViewKind.Registry64) ? RegistryView.Registry64 : RegistryView.Default);
        return RegistryKey.OpenBaseKey(hive, registryView);
    }
}
