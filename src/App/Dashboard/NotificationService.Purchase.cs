namespace App.Dashboard
{
    using System;
    using System.ServiceModel;
    using FENRIREL.PlanService;
    using AppContext = global::AppContext;

    /// <summary>
    /// The purchase openers under the notification service's names, and the plan prices.
    /// </summary>
    public static partial class NotificationService
    {
        public static void OpenPurchase(string url, DiscountKind discount, ActionSource source, ActionOptions options)
        {
            PurchaseLauncher.LaunchPurchase(url, discount, source, options);
        }

        public static void OpenPlans(string url, DiscountKind discount, ActionSource source, ActionOptions options)
        {
            PurchaseLauncher.LaunchPurchase(url, discount, source, options);
        }

        public static void OpenPurchase(string url, DiscountKind discount, ActionSource source)
        {
            PurchaseLauncher.LaunchPurchase(url, discount, source, ActionOptions.None);
        }

        /// <summary>
        /// The plan prices for this copy's country (setting "cd", from the runtime parameters) from
        /// the plan service (setting "planserviceurl"); null when the service cannot be reached.
        /// </summary>
        public static PlanInfo FetchPlanInfo()
        {
            ProductPriceClient client = new ProductPriceClient(new BasicHttpBinding(), new EndpointAddress(AppContext.Store.GetString("planserviceurl")));
            try
            {
                PlanInfo plan = client.PlanPrice(AppContext.GetRegistryValue("cd", "us"), AppContext.IS_PRODUCT_SUITE_PERSONAL.ToString());
                client.Close();
                return plan;
            }
            catch (Exception ex)
            {
                client.Abort();
                AppContext.Log.Write("NotificationService|FetchPlanInfo|", ex);
                return null;
            }
        }
    }
}
