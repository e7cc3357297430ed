using GoogleMobileAds.Common;
using System;

#if UNITY_EDITOR
#endif

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Enum to specify the ad type to be fetched by AdLoader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The native ad type custom template is currently supported
        /// by AdLoader.
        /// </summary>
        CustomTemplate
    }
}
