namespace GoogleMobileAds.Api
{
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Product identifier of the completed purchase.
        /// </summary>
        string ProductId { get; }

        // Marks a purchase as Finished
        void FinishPurchase();
    }
}
