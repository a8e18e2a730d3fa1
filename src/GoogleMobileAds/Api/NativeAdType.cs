namespace GoogleMobileAds.Api
{
    // The kinds of native ads that can be requested.
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so a default-valued field is CustomTemplate.
        /// </summary>
        CustomTemplate = 0,
    }
}
