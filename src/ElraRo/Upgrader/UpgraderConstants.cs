namespace ElraRo.Upgrader
{
    /// <summary>
    /// Status of Downloads
    /// </summary>
    public enum eDownloadStatus : int
    {
        /// <summary>
        /// Not Started
        /// </summary>
        NotStarted = 0,

        /// <summary>
        /// Success
        /// </summary>
        Success,

        /// <summary>
        /// Failed
        /// </summary>
        Failed,

        /// <summary>
        /// PartialDownload
        /// </summary>
        PartialDownload,

        /// <summary>
        /// DownloadAborted
        /// </summary>
        DownloadAborted
    }

    /// <summary>
    /// Notification Display Style
    /// </summary>
    public enum eNotifyDisplayStyle : int
    {
        /// <summary>
        /// BottomToTop
        /// </summary>
        BottomToTop = 0,

        /// <summary>
        /// RightToLeft
        /// </summary>
        RightToLeft,

        /// <summary>
        /// ConterScreen
        /// </summary>
        ConterScreen
    }

    /// <summary>
    /// Notification Display Type
    /// </summary>
    public enum eNotifyDisplayType : int
    {
        /// <summary>
        /// Show Nag
        /// </summary>
        ShowNag = 1,

        /// <summary>
        /// Direct Download
        /// </summary>
        DirectDownload,

        /// <summary>
        /// Open In Browser
        /// </summary>
        OpenInBrowser,
    }

    /// <summary>
    /// Notification Type
    /// </summary>
    public enum eNotifyType : int
    {
        ShowInRegisterOnly = 1,
        ShowInTrialOnly,
        ShowAlways
    }

    /// <summary>
    /// Upgrader with type specific
    /// </summary>
    public enum eUpgradeType : int
    {
        None = 0,
        ApplicationUpdate = 1,
        AppMandatoryUpdate,
        AppOpenInUrl,
        DataBaseUpdate,
        OfferNotification,
        Phone,
        AppOfferUpdate,
        CompleteDataBaseUpdate
    }

    /// <summary>
    /// Url Type
    /// </summary>
    public enum eUrlType : int
    {
        /// <summary>
        /// UpgradeUrl
        /// </summary>
        Upgrade = 1,

        /// <summary>
        /// BuyNowUrl
        /// </summary>
        BuyNow,

        /// <summary>
        /// TrackingUrl
        /// </summary>
        Tracking,
    }
    

}
