namespace App.Dashboard
{
    /// <summary>
    /// The form a pending notice (PendingItem) is shown by: TrayNotifier.Show's three forms.
    /// </summary>
    public enum NotifyType
    {
        Notifier,
        RepairItem,
        Mode
    }
}
