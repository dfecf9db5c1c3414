namespace App.Dashboard
{
    /// <summary>
    /// The recommended install from the offer service, and the offer dialog's links
    /// (OfferAppDialogViewModel2): the purchase opener's EULA and privacy pages.
    /// </summary>
    public static partial class NotificationService
    {
        /// <summary>
        /// The recommended product from the offer service (setting "offerurl"); null when none is
        /// served or its offer is not to be shown again (AppContext.ExcludeOffer(ProductId)).
        /// </summary>
        public static ProductInfo FetchOffer()
        {
            ProductInfo offer = Newtonsoft.Json.JsonConvert.DeserializeObject<ProductInfo>(AppContext.GetHtmlCodeFromWebPage(AppContext.Store.GetString("offerurl"), false));
            if (offer == null || AppContext.GetSetting("offerexcl_" + offer.ProductId, 0) == 1)
            {
                return null;
            }
            return offer;
        }

        public static void OpenEula()
        {
            PurchaseLauncher.OpenEula();
        }

        public static void OpenPrivacyPolicy()
        {
            PurchaseLauncher.OpenPrivacyPolicy();
        }
    }
}
