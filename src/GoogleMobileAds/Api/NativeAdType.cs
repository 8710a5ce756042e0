namespace GoogleMobileAds.Api
{
    /// Enum values used to specify the type of native ad to load.
    public enum NativeAdType
    {
        /// <summary>
        /// It is the only member, so any NativeAdType value left unset is CustomTemplate.
        /// </summary>
        CustomTemplate,
    }
}
