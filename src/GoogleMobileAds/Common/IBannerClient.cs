using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Platform side of a banner ad.
    /// </summary>
    internal interface IBannerClient
    {

        /// <summary>
        /// These events report the banner's load, open, close and leave-app stages to the caller.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;


        /// <summary>
        /// Unit id, size and position are fixed at creation. Changing them means destroying this
        /// view and creating a new one.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Shows the ad.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the ad.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();

    }
}
