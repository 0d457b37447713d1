/*
 * Anchor positions used when creating a banner or native express view without explicit
 * coordinates.
 */
namespace GoogleMobileAds.Api
{
    #region AdPosition

    /// <summary>
    /// Represents the position of a <see cref="BannerView"/> object.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }

    #endregion
}
