using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// AdPosition specifies the position of an adView.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is 0, so an unset AdPosition means Top.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    };
}
