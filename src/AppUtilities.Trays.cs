using System.Linq;
using System.Windows;

public partial class AppUtilities
{
    /// <summary>
    /// Closes the secondary tray windows: every open window of the application but the main window.
    /// Before the application is created (at the start) there are none.
    /// </summary>
    public void CloseTrayWindows(bool all)
    {
        Application application = Application.Current;
        if (application == null)
        {
            return;
        }
        foreach (Window window in application.Windows.Cast<Window>().Where(w => w != application.MainWindow).ToList())
        {
            window.Close();
        }
    }
}
