/*
 * Plain holders of the tray notifier's theme: ThemeSettings carries a dark flag and colour strings
 * for the notifier's parts, without change notification, and ThemeKind names its two themes.
 */
namespace App.Dashboard
{
    /// <summary>
    /// The tray notifier's colours (TrayNotifierViewModel.SetThemeColor fills them).
    /// </summary>
    public sealed class ThemeSettings
    {
        public bool IsDarkTheme { get; set; }
        public string BackColor { get; set; }
        public string TopBackColor { get; set; }
        public string ItemBackColor { get; set; }
        public string TimerCountColor { get; set; }
        public string TextColor { get; set; }
        public string TimeLeftTextColor { get; set; }
        public string CountBackColor { get; set; }
    }

    public enum ThemeKind
    {
        Light,
        Dark
    }
}
