namespace GoogleMobileAds.Api
{
    // The position of an ad on the screen.
    public enum AdPosition
    {
        /// <summary>
        /// Top is the first member and therefore AdPosition's default value.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
