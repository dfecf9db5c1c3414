/// <summary>
/// The process launcher's other names: ProcessLauncher.Start and ProcessManager.Execute hand on to
/// Utilities.Open (AppUtilities.cs), as ProcessHelper.StartProcessExecution does.
/// </summary>
public partial class AppUtilities
{
    public bool Start(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser)
    {
        return Open(fileName, arguments, wait, useShellExecute, asUser);
    }

    public bool Execute(string fileName)
    {
        return Open(fileName);
    }

    public bool Execute(string fileName, string arguments, bool wait, bool useShellExecute, bool asUser)
    {
        return Open(fileName, arguments, wait, useShellExecute, asUser);
    }
}

public static partial class AppContext
{
    public static AppUtilities ProcessLauncher { get { return Utilities; } }
    public static AppUtilities ProcessManager { get { return Utilities; } }
}
