/*
 * User gender values; Unknown comes first, so it is the default zero value.
 */
namespace GoogleMobileAds.Api
{
    #region Gender

    /// <summary>
    /// Represents the gender of the user.
    /// </summary>
    public enum Gender
    {
        Unknown, // Unknown or not set
        Male,
        Female
    }
    #endregion
}
