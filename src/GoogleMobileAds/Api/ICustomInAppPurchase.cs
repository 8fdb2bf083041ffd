namespace GoogleMobileAds.Api
{
    // Describes a custom in-app purchase.
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Product identifier of the purchase offered by the ad.
        /// </summary>
        string ProductId { get; }

        // Record the resolution of the custom in-app purchase transaction.
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
