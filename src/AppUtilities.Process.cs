/// <summary>
/// The process launcher's other names: Start and Execute hand on to Open (AppUtilities.cs), as
/// StartProcessExecution does.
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
