/// <summary>
/// The process launcher's other names: ProcessLauncher.Start and ProcessManager.Execute hand on to
/// fde.fsv (AppUtilities.cs), as ProcessHelper.StartProcessExecution does.
/// </summary>
public partial class AppUtilities
{
    public bool Start(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser)
    {
        return fsv(fileName, arguments, wait, useShellExecute, asUser);
    }

    public bool Execute(string fileName)
    {
        return fsv(fileName);
    }

    public bool Execute(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser)
    {
        return fsv(fileName, arguments, wait, useShellExecute, asUser);
    }
}

public static partial class AppContext
{
    public static AppUtilities ProcessLauncher { get { return fde; } }
    public static AppUtilities ProcessManager { get { return fde; } }
}
