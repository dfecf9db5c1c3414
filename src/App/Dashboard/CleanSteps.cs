namespace App.Dashboard
{
    /// <summary>
    /// The sliders and dialogs of the main window (ShowSlider, MessageBoxService.Show).
    /// </summary>
    public enum CleanSteps
    {
        Unknown,
        Overview,
        ActivateNow,
        AboutUs,
        Finish,
        ToolBox,
        StartupManager,
        ScanResult,
        PurchaseNag,
        FinishWithPlan,
        WebProtection,
        InAppPurchaseNag,
        Trial_Finish,
        TrialFinish,
        CloseWithPlan,
        CloseNag,
        Tutorial,
        PsychicReadings,
        CleanNag,
        TrialNag,
        ViewIssuess,
        Settings,
        CheckForUpdate,
        TechnicalSuport,
        FAQs,
        WebSite,
        BuyNow,
        OneToOneCleanSteps
    }

    /// <summary>
    /// The stage of a clean the clean page shows.
    /// </summary>
    public enum CleanStage
    {
        None,
        Preparing,
        Cleaning,
        Initiated,
        InProgress,
        Completed,
        RegistryCleanStarted,
        RegistryCleanProgress,
        RegistryCleanCompleted
    }

    /// <summary>
    /// The clean and trial nags' answer.
    /// </summary>
    public enum CleanAction
    {
        Cancel,
        CleanNow
    }

    public enum DialogChoice
    {
        None,
        OK,
        Yes,
        No,
        Cancel
    }

    public enum MessageButtons
    {
        OK,
        OKCancel,
        YesNo,
        YesNoCancel
    }
}
