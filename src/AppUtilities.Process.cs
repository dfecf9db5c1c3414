using System.Diagnostics;

/// <summary>
/// The process launcher, under the names its callers use: fde.fsv, ProcessLauncher.Start,
/// ProcessManager.Execute, ProcessHelper.StartProcessExecution.
/// </summary>
public partial class AppUtilities
{
    public bool fsv(string fileName)
    {
        return fsv(fileName, "", false, true, true);
    }

    /// <summary>
    /// Starts fileName with arguments; waits for it to end when wait is set. asUser is kept for
    /// the callers (the process runs with the program's own rights).
    /// </summary>
    public bool fsv(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser)
    {
        try
        {
            Process process = Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = useShellExecute });
            if (wait && process != null) process.WaitForExit();
            return process != null;
        }
        catch (System.Exception ex)
        {
            AppContext.fda.emu("AppUtilities|fsv|" + fileName, ex);
            return false;
        }
    }

    public bool Start(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser) { return fsv(fileName, arguments, wait, useShellExecute, asUser); }

    public bool Execute(string fileName) { return fsv(fileName); }

    public bool Execute(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser) { return fsv(fileName, arguments, wait, useShellExecute, asUser); }

    public bool StartProcessExecution(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser) { return fsv(fileName, arguments, wait, useShellExecute, asUser); }
}

public static partial class AppContext
{
    public static AppUtilities ProcessLauncher { get { return fde; } }
    public static AppUtilities ProcessManager { get { return fde; } }
    public static AppUtilities ProcessHelper { get { return fde; } }
}
