namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender is used to tag the gender of the user for better ad targeting.
    /// Using the wrong gender value can make ad requests less eligible for targeting,
    /// or have no effect at all.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unset Gender means Unknown.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
