/// <summary>
/// The offer places whose clicks AppTrackingUtils reports.
/// </summary>
public enum OfferSlot
{
    SliderFreeClean,
    SliderUpgradeNow,
    SliderAfterCleanUpgradeNow,
    TrialCleanedUpgradeNow,
}
