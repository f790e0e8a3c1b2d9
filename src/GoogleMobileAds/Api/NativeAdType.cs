namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the types of native ads that may be requested.
    /// 
    /// Currently only custom ad unit types are supported.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so every native request uses custom templates.
        /// </summary>
        CustomTemplate
    }
}
