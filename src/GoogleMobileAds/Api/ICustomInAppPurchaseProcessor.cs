namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Processes custom in app purchase requests.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Called when the user attempts to purchase a product.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
