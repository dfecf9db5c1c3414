namespace ElraRo.WebBase
{
    /// <summary>
    /// Broswer addon states
    /// </summary>
    public enum eExtensionStatus : int
    {
        /// <summary>
        /// None
        /// </summary>
        [ValueAttribute("IDS_NONE")]
        [EnumSchemaFile("IDS_NONE")]
        None = 1,

        /// <summary>
        /// NOT INSTALLED
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS2")]
        [EnumSchemaFile("IDS_EXTDESC_NOTINS")]
        NotInstalled,

        /// <summary>
        /// INSTALLED (ENABLE)
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS1")]
        [EnumSchemaFile("IDS_EXTDESC_INSEN")]
        InstalledEnable,

        /// <summary>
        /// INSTALLED (DISABLE)
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS2")]
        [EnumSchemaFile("IDS_ENABLE_NOW")]
        InstalledDisable,

        /// <summary>
        /// INSTALLED (NOT CONFIGURED)
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS1")]
        [EnumSchemaFile("IDS_ACTION_REQUIRED")]
        InstalledNotConfigured,

        /// <summary>
        /// BROWSER NOT INSTALLED
        /// </summary>
        [ValueAttribute("IDS_EXTDESC_NOTINS")]
        [EnumSchemaFile("IDS_EXTDESC_NOBROWSER")]
        BrowserNotInstalled,

        /// <summary>
        /// INSTALLED (ENABLED) Location: Group Policy
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS1")]
        [EnumSchemaFile("IDS_EXTDESC_INSEN")]
        InstalledEnableGPO,

        /// <summary>
        /// BROWSER COMPATIBLE
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS4")]
        [EnumSchemaFile("IDS_EXTDESC_NOT_COMPITABLE")]
        BrowserNotCompatible,

        /// <summary>
        /// FRAMEWORK NOT FOUND
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS2")]
        [EnumSchemaFile("IDS_EXTDESC_NO_FRAMEWORK")]
        FrameworkNotFound,

        /// <summary>
        /// BROWSER NOT SCANNED
        /// </summary>
        [ValueAttribute("IDS_EXTTITLE_STATUS6")]
        [EnumSchemaFile("IDS_EXTDESC_NOT_SCANNED")]
        BrowserNotScanned,
    }

    /// <summary>
    /// Action required
    /// </summary>
    public enum eExtensionStatActionRequired : int
    {
        /// <summary>
        /// None
        /// </summary>
        None = 0,

        /// <summary>
        /// EnableNow
        /// </summary>
        EnableNow,

        /// <summary>
        /// InstallNow
        /// </summary>
        InstallNow
    }
}
