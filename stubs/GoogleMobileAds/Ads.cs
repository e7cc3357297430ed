// Stand-in for the Google Mobile Ads plugin: ads load at once and raise OnAdLoaded; showing an
// ad prints that it shows.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            // Raises OnAdLoaded at once, inside LoadAd, where the real plugin loads the ad over
            // the network and raises the event later.
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show() { Debug.Log("Banner ad shows"); }
        public void Hide() { }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Interstitial ad shows");
        }

        public void Destroy() { loaded = false; }
    }
}
