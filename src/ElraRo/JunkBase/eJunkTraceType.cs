/*
 * Lists the six junk-file categories of the junk cleaner, each tagged with a resource key for its
 * title and a .gif image file name.
 */
namespace ElraRo.JunkBase 
{
    /// <summary>
    /// Junk Cleaning Section contains the various type of Junk files to delete
    /// </summary>
    /// 垃圾扫描项 诸多类型的垃圾文件可以删除
    public enum eJunkTraceType : int
    {
        /// <summary>
        /// Only TempFiles is numbered; the rest count up by one, so ThumbnailCache is 5, and
        /// inserting a member shifts every later value.
        /// </summary>
        [ValueAttribute("IDS_JUNK_HEAD1")]
        [EnumSchemaFile("Temporary_Files.gif")]
        TempFiles = 0,

        [ValueAttribute("IDS_JUNK_HEAD2")]
        [EnumSchemaFile("Prefetch_data.gif")]
        OldPrefetch,

        [ValueAttribute("IDS_JUNK_HEAD3")]
        [EnumSchemaFile("Recent_Activity.gif")]
        LogFilesActivityTrace,

        [ValueAttribute("IDS_JUNK_HEAD4")]
        [EnumSchemaFile("WPF_font.gif")]
        WPFFont,

        [ValueAttribute("IDS_JUNK_HEAD5")]
        [EnumSchemaFile("Log.gif")]
        Report_LogFiles,

        [ValueAttribute("IDS_JUNK_HEAD6")]
        [EnumSchemaFile("Thumbnail_Cache.gif")]
        ThumbnailCache
    }
}
