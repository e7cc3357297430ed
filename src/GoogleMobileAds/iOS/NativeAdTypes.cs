namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// Native ad types.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// Gets or sets a value indicating whether this
        /// <see cref="GoogleMobileAds.iOS.NativeAdTypes"/> is a custom template ad.
        /// </summary>
        /// <value><c>true</c> if is custom template ad; otherwise, <c>false</c>.</value>
        public bool CustomTemplateAd;

        /// <summary>
        /// Gets or sets a value indicating whether this
        /// <see cref="GoogleMobileAds.iOS.NativeAdTypes"/> is an app install ad.
        /// </summary>
        /// <value><c>true</c> if is app install ad; otherwise, <c>false</c>.</value>
        public bool AppInstallAd;

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="GoogleMobileAds.iOS.NativeAdTypes"/> is a content ad.
        /// </summary>
        /// <value><c>true</c> if is content ad; otherwise, <c>false</c>.</value>
        public bool ContentAd;
    }
}
