namespace WG.BC
{
    using ElraRo.Base;

    /// <summary>
    /// The clean states under the names the purchase page reads them by (InAppPurchaseViewModel):
    /// NOTSTARTED is cEnumsAll.eCleanStatus.NotScanned.
    /// </summary>
    public static class ScanSTATUS
    {
        public const cEnumsAll.eCleanStatus NOTSTARTED = cEnumsAll.eCleanStatus.NotScanned;
    }
}
