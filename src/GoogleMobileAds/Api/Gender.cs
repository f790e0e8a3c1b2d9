namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender of user for ad targetting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Gender is not explicitly stated.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male.
        /// </summary>
        Male,

        /// <summary>
        /// Female.
        /// </summary>
        Female,
    }
}
