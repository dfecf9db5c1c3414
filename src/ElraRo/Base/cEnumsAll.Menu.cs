namespace ElraRo.Base
{
    public sealed partial class cEnumsAll
    {
        /// <summary>
        /// The main menu's tabs (MainWindowViewModel.MainMenuTabIndex).
        /// </summary>
        public enum MainMenuTab
        {
            None,
            Overview,
            Scan,
            WebProtection,
            StartupManager,
            PsychicReadings
        }

        /// <summary>
        /// How a copy without a licence is led to purchase when it cleans.
        /// </summary>
        public enum ShowMode
        {
            Normal,
            Type_B,
            Type_C
        }

        /// <summary>
        /// The prompt after a silent launch's scan.
        /// </summary>
        public enum NagPopup
        {
            NeverShow,
            PPINag,
            OldPPINag
        }
    }
}
