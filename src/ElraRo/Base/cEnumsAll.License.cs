namespace ElraRo.Base
{
    public sealed partial class cEnumsAll
    {
        /// <summary>
        /// The kind of licence a copy runs under (AppContext.CurrentLicense); it picks the start page and
        /// the purchase surface. A copy with no licence stored is Union_NotRegistered.
        /// </summary>
        public enum LicenseType
        {
            Union_NotRegistered = 0,
            Union_Registered_No_Plan = 1,
            Union_Plan_Expired = 2,
            Continental_Norm = 3,
            Continental_Off = 4,
            Startup = 5,
        }
    }
}
