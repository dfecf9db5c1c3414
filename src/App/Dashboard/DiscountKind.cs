namespace App.Dashboard
{
    using ElraRo.NagBase;

    /// <summary>
    /// The discount a purchase is opened with: the dashboard's name for ElraRo.NagBase.eAppDiscount,
    /// with the same values.
    /// </summary>
    public enum DiscountKind
    {
        Unknown = eAppDiscount.None,
        Dis_60 = eAppDiscount.Discount_60,
    }
}
