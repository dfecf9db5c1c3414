/*
 * Holds four enums and no behaviour. Only ScanLevel and ScanCleanStage carry text attributes,
 * while ScannerState and SecurityScanStatus have no text keys.
 */
using System.ComponentModel;

/// <summary>
/// The states a scan and its clean go through, and the level of what a scan found. Each member
/// carries its text key ([Value]) and detail key ([Description]) for EnumKeyResolver.
/// </summary>
public static class ScanStates
{
    /// <summary>
    /// Values do not rise with declaration order: Unknown is 5, so comparing by value puts it
    /// between None (0) and Low (25), and NotFound (-1) sits below None.
    /// </summary>
    public enum ScanLevel
    {
        [Value("IDS_OVERVIEWHEAD2")]
        NotFound = -1,

        [Value("IDS_NONE")]
        None = 0,

        [Value("IDS_SAFE")]
        Low = 25,

        [Value("IDS_OVERVIEWHEAD1_FAIR")]
        Moderate = 50,

        [Value("IDS_UNSAFE")]
        Severe = 75,

        [Value("IDS_OVERVIEWHEAD1_POOR")]
        High = 100,

        [Value("IDS_STATUS_UNK")]
        Unknown = 5
    }

    /// <summary>
    /// Stages 2 and 3 share IDS_SAFE, 4 to 6 share IDS_ITEM_FOUND, and 7 to 9 share
    /// IDS_ITEM_CLEANED, so the text key alone cannot tell those stages apart.
    /// </summary>
    public enum ScanCleanStage
    {
        [Value("IDS_NONE")]
        None = 0,

        [Value("IDS_NOTSCANNED_TITLE")]
        [Description("IDS_NOTSCANNED_DESC")]
        NotScanned = 1,

        [Value("IDS_SAFE")]
        NoItemFound = 2,

        [Value("IDS_SAFE")]
        NoItemFullFound = 3,

        [Value("IDS_ITEM_FOUND")]
        [Description("IDS_OVERVIEW_TRIAL_STATUS")]
        TrialScanned = 4,

        [Value("IDS_ITEM_FOUND")]
        [Description("IDS_OVERVIEW_TRIAL_STATUS")]
        TrialFullScanned = 5,

        [Value("IDS_ITEM_FOUND")]
        RegisterScanned = 6,

        [Value("IDS_ITEM_CLEANED")]
        [Description("IDS_OVERVIEW_TRIAL_CLEAN_STATUS")]
        TrialCleanCompleted = 7,

        [Value("IDS_ITEM_CLEANED")]
        [Description("IDS_OVERVIEW_TRIAL_CLEAN_STATUS")]
        TrialFullCleanCompleted = 8,

        [Value("IDS_ITEM_CLEANED")]
        [Description("IDS_CLEANED_DESC")]
        RegisterCleanCompleted = 9,

        [Value("IDS_OVERVIEWHEAD1_GOOD")]
        Best = 10,

        /// <summary>
        /// This is 11, not the 50 of ScanLevel.Moderate, though both use IDS_OVERVIEWHEAD1_FAIR.
        /// </summary>
        [Value("IDS_OVERVIEWHEAD1_FAIR")]
        Moderate = 11,

        [Value("IDS_OVERVIEWHEAD1_POOR")]
        Exceptional = 12
    }

    public enum ScannerState
    {
        None = 0,
        ScanStarted = 1,
        ScanCompletedFound = 2
    }

    public enum SecurityScanStatus
    {
        None = 0,
        ScanStarted = 1
    }
}
