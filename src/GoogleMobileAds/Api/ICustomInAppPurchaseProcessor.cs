namespace GoogleMobileAds.Api
{
    /* The SDK will call into this to process an in-app purchase that was started
     * by an advertisement/offer.
     */
    public interface ICustomInAppPurchaseProcessor
    {
        // Check for in-app purchases.
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
