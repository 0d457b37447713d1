namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes the potential purchase resolutions.
    /// Each is associated with an integer for efficient handling.
    /// </summary>
    public enum PurchaseResolutionType
    {
        // The purchase failed.
        Failure = 0,
        // The product was purchased.
        Success,
        // The purchase was cancelled.
        Cancelled,
        // The product was invalid.
        InvalidProduct,
    }
}
