namespace App.Dashboard
{
    /// <summary>The offer dialog's links (OfferAppDialogViewModel2): the purchase opener's EULA and privacy pages.</summary>
    public static partial class NotificationService
    {
        public static void OpenEula()
        {
            PurchaseLauncher.OpenEula();
        }

        public static void OpenPrivacyPolicy()
        {
            PurchaseLauncher.OpenPrivacyPolicy();
        }
    }
}
