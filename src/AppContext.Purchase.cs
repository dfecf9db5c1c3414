using System;
using Microsoft.Win32;

/// <summary>
/// Plan-price arithmetic for the purchase pages, the activation busy flag, the offer dialog's
/// do-not-show-again record and the recommended optimisation.
/// </summary>
public static partial class AppContext
{
    public static readonly RecommendedOptimizer Optimizer = new RecommendedOptimizer();

    /// <summary>
    /// True while an activation request runs (ActivateNowViewModel's worker).
    /// </summary>
    public static bool fdy;

    /// <summary>
    /// Splits a price rounded to cents into its whole part and its cents: 59.40 gives 59 and 40.
    /// </summary>
    public static void SplitPrice(decimal price, ref int intpart, ref int decpart)
    {
        price = Math.Round(price, 2);
        intpart = (int)Math.Truncate(price);
        decpart = (int)((price - intpart) * 100);
    }

    /// <summary>
    /// The price less a discount given as an ElraRo.NagBase.eAppDiscount level (the value of a
    /// DiscountKind), whose name holds the percentage: Discount_60 takes 60% off. Other levels take nothing off.
    /// </summary>
    public static decimal GetDiscountedPrice(decimal price, int discount)
    {
        string name = Enum.GetName(typeof(ElraRo.NagBase.eAppDiscount), discount) ?? string.Empty;
        int percent;
        int.TryParse(name.Substring(name.IndexOf('_') + 1), out percent);
        return Math.Round(price * (100 - percent) / 100, 2);
    }

    /// <summary>
    /// Records that the offer of this product is not to be shown again (setting "offerexcl_" + id).
    /// </summary>
    public static void ExcludeOffer(string productId)
    {
        SetRegistryValue("offerexcl_" + productId, 1, RegistryValueKind.DWord);
    }
}

/// <summary>
/// The recommended optimisation (AppContext.Optimizer): done once its offered install has been
/// accepted (setting "recommended").
/// </summary>
public sealed class RecommendedOptimizer
{
    public bool IsCompleted()
    {
        return AppContext.GetSetting("recommended", 0) == 1;
    }

    public void SetCompleted()
    {
        AppContext.SetRegistryValue("recommended", 1, RegistryValueKind.DWord);
    }
}
