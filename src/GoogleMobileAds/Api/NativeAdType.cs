namespace GoogleMobileAds.Api
{
    // The kinds of native ads that can be requested.
    public enum NativeAdType
    {
        /// <summary>
        /// This is the only member, so it is also the enum's default value.
        /// </summary>
        CustomTemplate
    }
}
