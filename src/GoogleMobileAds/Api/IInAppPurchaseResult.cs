namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The result of a completed in app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the sku of the completed in app purchase.
        /// </summary>
        /// <value>The sku of this completed in app purchase.</value>
        string ProductId { get; }

        /// <summary>
        /// Finishes this purchase.
        /// </summary>
        void FinishPurchase();
    }
}
