namespace ElraRo.Settings
{
    /// <summary>
    /// Holds the registration state of this copy. AppContext.fdc, Registration, RegManager and
    /// om_cRegDetails are this one instance; kuh() loads the state at the start and every getter
    /// returns it.
    /// </summary>
    public sealed class cRegDetails
    {
        private cRegModel registration;

        /// <summary>
        /// Creates the registration state at the start (see cRegModel).
        /// </summary>
        public void kuh()
        {
            registration = new cRegModel();
        }

        public cRegModel kug()
        {
            return registration;
        }

        public cRegModel GetLicense()
        {
            return kug();
        }

        public cRegModel GetLicenseInfo()
        {
            return kug();
        }

        public cRegModel GetRegistrationStatus()
        {
            return kug();
        }

        public cRegModel GetRegModel()
        {
            return kug();
        }

        public cRegModel GetRegistration()
        {
            return kug();
        }
    }
}
