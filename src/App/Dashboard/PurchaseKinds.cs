namespace App.Dashboard
{
    /// <summary>
    /// Where a purchase or page was opened from; sent as the URL's source.
    /// </summary>
    public enum ActionSource
    {
        Unknown,
    }

    /// <summary>
    /// How a purchase is opened.
    /// </summary>
    public enum ActionOptions
    {
        None,
    }

    /// <summary>
    /// The plan offered; the values are the plan service's plan ids (4, 1, 2, 3).
    /// </summary>
    public enum OfferTier
    {
        None = 0,
        Premium = 1,
        Standard = 2,
        Basic = 3,
        PremiumPlus = 4,
        Free = 5,
    }
}
