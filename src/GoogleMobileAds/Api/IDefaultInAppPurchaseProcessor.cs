namespace GoogleMobileAds.Api
{
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Key used to verify purchases on Android.
        /// </summary>
        string AndroidPublicKey { get; }

        // Processes a completed purchase
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Test if we should process a ProductID
        bool IsValidPurchase(string sku);
    }
}
