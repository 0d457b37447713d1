/*
 * Hooks for the default purchase flow: it checks a sku, receives completed purchases, and supplies
 * the Android public key.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Processes in app purchases handled by the default purchase flow.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        bool IsValidPurchase(string sku);

        string AndroidPublicKey { get; }
    }
}
