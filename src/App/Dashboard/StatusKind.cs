namespace App.Dashboard
{
    /// <summary>
    /// The kind of a status line on the splash window (SplashWindow.SetStatusText).
    /// </summary>
    public enum StatusKind
    {
        Normal,
        Error,
    }
}
