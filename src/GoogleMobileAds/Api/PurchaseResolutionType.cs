namespace GoogleMobileAds.Api
{
    // Describes the resolution of the custom in-app purchase transaction.
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Outcome passed to RecordResolution for a custom purchase.
        /// </summary>
        Failure,

        Success,

        Cancelled,

        InvalidProduct,
    }
}
