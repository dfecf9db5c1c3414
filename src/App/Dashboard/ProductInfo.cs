namespace App.Dashboard
{
    /// <summary>
    /// The product a recommended-install dialog offers (OfferAppDialogViewModel.SetContent): its id,
    /// texts and links; an empty link falls back to the program's own page.
    /// </summary>
    public sealed class ProductInfo
    {
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public string DescHead2 { get; set; }
        public string SWebsite { get; set; }
        public string SEula { get; set; }
        public string SPrivacyPolicy { get; set; }
    }
}
