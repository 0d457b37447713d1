/*
 * Native ad backends; CustomTemplate is the only one defined.
 */
namespace GoogleMobileAds.Api
{
    #region NativeAdType

    /// <summary>
    /// The type of ad backend.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate
    }

    #endregion
}
