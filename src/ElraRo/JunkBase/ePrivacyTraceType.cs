/*
 * Names the privacy-cleaner groups (three browsers and the system), each with a title key and an
 * image file, and the sixteen kinds of trace found within them, each with only a title key.
 */
namespace ElraRo.JunkBase
{
    /// <summary>
    /// Privacy Section contains Browsers and Applications
    /// </summary>
    // 隐私开辟的浏览器和应用程序
    public enum ePrivacyTraceType : int
    {
        /// <summary>
        /// These groups run 0 to 3, while eSubTypes gives the same title keys to Disk_IETrace
        /// through Disk_System at 23 to 26, so the two enums cannot be cast into each other by
        /// number.
        /// </summary>
        [ValueAttribute("IDS_PRIV_IETRACE")]
        [EnumSchemaFile("InternetExplorer.gif")]
        IETrace = 0,

        [ValueAttribute( "IDS_PRIV_FFTRACE")]
        [EnumSchemaFile("Firefox.gif")]
        FFTrace = 1,

        [ValueAttribute("IDS_PRIV_CGTRACE")]
        [EnumSchemaFile("Google_Chrome.gif")]
        CGTrace = 2,

        [EnumSchemaFile("System.gif")]
        [ValueAttribute( "IDS_PRIV_STTRACE")]
        System = 3
    }

    /// <summary>
    /// Every sub-type value is set explicitly, so reordering or inserting members leaves the stored
    /// numbers unchanged.
    /// </summary>
    public enum eSubPrivacyTraceType : int
    {
        [ValueAttribute("IDS_PRIV_SUBHEAD1")]
        Temp_Internet_Files_Folder = 0,

        [ValueAttribute("IDS_PRIV_SUBHEAD2")]
        Address_Bar_History = 1,


        [ValueAttribute("IDS_PRIV_SUBHEAD3")]
        Cookies = 2,

        
        [ValueAttribute("IDS_PRIV_SUBHEAD4")]
        History = 3,

        
        [ValueAttribute("IDS_PRIV_SUBHEAD5")]
        Bookmark_Backup = 4,

        
        [ValueAttribute("IDS_PRIV_SUBHEAD6")]
        Browsing_History = 5,

        [ValueAttribute("IDS_PRIV_SUBHEAD7")]
        Cache = 6,

        
        /// <summary>
        /// The _FF suffix only marks Firefox in the name; nothing in the enum ties a sub-type to
        /// one browser group.
        /// </summary>
        [ValueAttribute("IDS_PRIV_SUBHEAD8")]
        CrashReport_FF = 7,

        
        [ValueAttribute("IDS_PRIV_SUBHEAD9")]
        Dump_Files = 8,

        [ValueAttribute( "IDS_PRIV_SUBHEAD10")]
        Install_log_FF = 9,


        [ValueAttribute("IDS_PRIV_SUBHEAD11")]
        Session = 10,

        [ValueAttribute("IDS_PRIV_SUBHEAD12")]
        Testpilo_Error_Log = 11,

        [ValueAttribute("IDS_PRIV_SUBHEAD13")]
        Optimize_databases = 12,

        [ValueAttribute("IDS_PRIV_SUBHEAD14")]
        Visited_links = 13,

        [ValueAttribute("IDS_PRIV_SUBHEAD15")]
        System_RecycleBin = 14,

        [ValueAttribute("IDS_PRIV_SUBHEAD16")]
        System_MemoryDump = 15
    }
}
