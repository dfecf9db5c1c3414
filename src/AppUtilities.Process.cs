/// <summary>
/// The process launcher under another name: Start hands on to Open (AppUtilities.cs).
/// </summary>
public partial class AppUtilities
{
    public bool Start(string fileName, string arguments, bool wait, bool useShellExecute, bool logErrors)
    {
        return Open(fileName, arguments, wait, useShellExecute, logErrors);
    }
}
