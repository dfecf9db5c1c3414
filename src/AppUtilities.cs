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
        return RegistryHelper.OpenHive(this.lkt(root), RegistryHelper.RegistryViewKind.Default);
    }

    public RegistryKey GetRealRegKeyFromMainRoot(cRegMainLight.ROOT_KEY root)
    {
        return this.fsv(root);
    }

    /// <summary>
    /// The process launcher (ProcessHelper.StartProcessExecution): starts file with arguments, waiting when asked.
    /// </summary>
    public bool fsv(string file, string arguments = "", bool waitForExit = false, bool useShellExecute = true, bool logErrors = true)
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
                AppContext.fda.emu("AppUtilities|StartProcess|" + file, ex);
            }
            return false;
        }
    }

    public bool StartProcessExecution(string file, string arguments, bool waitForExit, bool useShellExecute, bool logErrors)
    {
        return this.fsv(file, arguments, waitForExit, useShellExecute, logErrors);
    }
}
