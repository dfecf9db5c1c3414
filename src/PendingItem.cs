/// <summary>
/// Groups a notification type, an arbitrary payload object and a schedule handler into one
/// value-type record.
/// </summary>
internal struct PendingItem 
{
    internal App.Dashboard.NotifyType key;
    internal object payload;
    internal AppNotifySchedule handler;

    internal PendingItem(App.Dashboard.NotifyType type, object nagObject, AppNotifySchedule nag)
    {
        key = type;
        payload = nagObject;
        handler = nag;
    }
}
