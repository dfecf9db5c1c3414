namespace App.Dashboard
{
    /// <summary>
    /// What the user chose on a nag or notifier; the view model keeps it for whoever showed the window.
    /// </summary>
    public enum NagState
    {
        None,
        OK,
        Accepted,
        Cancelled,
        Closed,
        Dismissed,
        AlreadyPurchased
    }
}
