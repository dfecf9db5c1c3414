/// <summary>
/// The schedule a pending notice (PendingItem) is handed to. Nothing in the program queues notices, so
/// it holds no members.
/// </summary>
internal sealed class AppNotifySchedule
{
}
