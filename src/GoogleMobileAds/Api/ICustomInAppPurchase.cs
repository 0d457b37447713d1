namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The client interface for a custom in app purchase request
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the sku of the unfinished in app purchase.
        /// </summary>
        /// <value>The sku of this unfinished in app purchase on success, empty otherwise.</value>
        string ProductId { get; }

        /// <summary>
        /// Records the purchase resolution. GMA will act depending on the resulting purchase resolution.
        /// </summary>
        /// <param name="resolution">see <see cref="PurchaseResolutionType"/></param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
