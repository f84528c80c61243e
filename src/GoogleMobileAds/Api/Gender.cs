namespace GoogleMobileAds.Api
{
    // Defines gender options for targeting.
    public enum Gender
    {
        /// <summary>
        /// Unknown is the first member, so it is Gender's default value.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
