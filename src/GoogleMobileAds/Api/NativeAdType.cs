namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A type of native ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom native template ad.
        /// </summary>
        CustomTemplate
    }
}
