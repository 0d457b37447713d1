/*
 * Wraps an Android Java purchase object behind ICustomInAppPurchase, forwarding each member to a
 * same-named Java method through JNI calls.
 */
namespace GoogleMobileAds.Android
{
    using GoogleMobileAds.Api;
    using UnityEngine;

    internal class CustomInAppPurchase : ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get
            {
                return this.purchase.Call<string>("getProductId");
            }
        }

        public void RecordResolution(PurchaseResolutionType resolution)
        {
            // The resolution is passed as its underlying integer value rather than as the enum.
            this.purchase.Call("recordResolution", new object[] { (int)resolution });
        }
    }
}
