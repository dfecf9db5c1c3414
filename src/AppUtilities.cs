using Microsoft.Win32;

/// <summary>
/// Program-wide helpers reached through AppContext.Utilities: the hive and
/// base key of a registry root. Other helpers of AppContext.Utilities sit in other partial files.
/// </summary>
public partial class AppUtilities
{
    public RegistryHive GetHive(cRegMainLight.ROOT_KEY root)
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

    public RegistryKey OpenRootKey(cRegMainLight.ROOT_KEY root)
    {
        return RegistryHelper.OpenHive(this.GetHive(root), RegistryHelper.RegistryViewKind.Default);
    }

    /// <summary>
    /// The process launcher: starts file with arguments, waiting when asked.
    /// </summary>
    public bool StartProcess(string file, string arguments = "", bool waitForExit = false, bool useShellExecute = true, bool logErrors = true)
    {
        try
        {
            using (System.Diagnostics.Process process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(file, arguments) { UseShellExecute = useShellExecute }))
            {
                if (waitForExit && process != null)
                {
                    process.WaitForExit();
                }
            }
            return true;
        }
        catch (System.Exception ex)
        {
            if (logErrors)
            {
                AppContext.Log.Write("AppUtilities|StartProcess|" + file, ex);
            }
            return false;
        }
    }
}
