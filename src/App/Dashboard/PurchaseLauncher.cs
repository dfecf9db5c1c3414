namespace App.Dashboard
{
    using AppContext = global::AppContext;

    /// <summary>
    /// Opens the shop and the program's web pages in the browser. Shop addresses are the buy URL
    /// (setting "buyurl") with the tracking values, the discount, the source and the plan.
    /// </summary>
    public static partial class PurchaseLauncher
    {
        /// <summary>
        /// The shop address: url, or the buy URL when url is empty, with the purchase's query.
        /// </summary>
        public static string BuildUrl(string url, DiscountKind discount, ActionSource source, OfferTier tier)
        {
            return AppContext.GetUrlParamsPublisher(string.IsNullOrEmpty(url) ? AppContext.GetBuyUrl() : url, false,
                (int)tier, source.ToString(), "dis=" + (int)discount, true, "");
        }

        public static void Open(string url, DiscountKind discount, ActionSource source, OfferTier tier)
        {
            OpenPage(BuildUrl(url, discount, source, tier));
        }

        public static void ShowFinishPlan(string url, DiscountKind discount, ActionSource source, OfferTier tier)
        {
            Open(url, discount, source, tier);
        }

        public static void OpenPurchasePage(string url, DiscountKind discount, ActionSource source, OfferTier tier)
        {
            Open(url, discount, source, tier);
        }

        public static void OpenCart(string url, DiscountKind discount, ActionSource source, OfferTier tier)
        {
            Open(url, discount, source, tier);
        }

        public static void LaunchPurchase(string url, DiscountKind discount, ActionSource source, ActionOptions options)
        {
            Open(url, discount, source, OfferTier.None);
        }

        public static void OpenUrl(string url, DiscountKind discount, ActionSource source)
        {
            Open(url, discount, source, OfferTier.None);
        }

        public static void OpenEula()
        {
            OpenPage(AppContext.GetEulaUrl());
        }

        public static void OpenPrivacyPolicy()
        {
            OpenPage(AppContext.GetPrivacyUrl());
        }

        public static void OpenCheckMarkSeal()
        {
            OpenPage(AppContext.Store.GetString("sealurl"));
        }

        public static T ReadValue<T>(string name)
        {
            return AppContext.GetKeyValue<T>(name);
        }

        /// <summary>
        /// Opens the address in the default browser through the program's process launcher.
        /// </summary>
        private static void OpenPage(string url)
        {
            AppContext.Utilities.StartProcess(url);
        }
    }

    /// <summary>
    /// The checkout of a discount, opened in the browser.
    /// </summary>
    public sealed class PaddleDialog
    {
        public void Open(DiscountKind discount)
        {
            PurchaseLauncher.Open(string.Empty, discount, ActionSource.Unknown, OfferTier.None);
        }
    }
}
