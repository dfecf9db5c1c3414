using Microsoft.Win32;

/// <summary>
/// Program-wide helpers reached through AppContext.fde (AppContext.RegistryUtil): the hive and
/// base key of a registry root. Other helpers of AppContext.fde sit in other partial files.
/// </summary>
public partial class AppUtilities
{
    public RegistryHive lkt(cRegMainLight.ROOT_KEY root)
    {
        switch (root)
        {
            case cRegMainLight.ROOT_KEY.HKEY_CLASSES_ROOT:
                return RegistryHive.ClassesRoot;
            case cRegMainLight.ROOT_KEY.HKEY_LOCAL_MACHINE:
                return RegistryHive.LocalMachine;
            default:
                return RegistryHive.CurrentUser;
        }
    }

    public RegistryKey fsv(cRegMainLight.ROOT_KEY root)
    {
        return RegistryHelper.cci(this.lkt(root), RegistryHelper.RegistryViewKind.Default);
    }

    public RegistryKey GetRealRegKeyFromMainRoot(cRegMainLight.ROOT_KEY root)
    {
        return this.fsv(root);
    }
}
