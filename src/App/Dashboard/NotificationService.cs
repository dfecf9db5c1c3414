namespace App.Dashboard
{
    using ElraRo.Settings;

    /// <summary>
    /// The notification, purchase and licence services of the dashboard. Each service's members sit
    /// in a partial file of its own.
    /// </summary>
    public static partial class NotificationService
    {
        /// <summary>
        /// The licence client.
        /// </summary>
        public static readonly LicenseClient dik = new LicenseClient();
    }

    /// <summary>
    /// The licence client: it holds the registration state it is given at the start and hands it
    /// back to the activation screen.
    /// </summary>
    public sealed partial class LicenseClient
    {
        private cRegModel registration;

        public void ela(cRegModel registration)
        {
            this.registration = registration;
        }

        public cRegModel ela()
        {
            return registration;
        }
    }
}
