/*
 * Stand-in for the AdMob SDK (GoogleMobileAds.Api): a banner and an interstitial that load at
 * once, print one line when shown, and raise OnAdClosed when the shown interstitial closes. The
 * enums and interfaces of the SDK that the game ships are in src/GoogleMobileAds.
 */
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
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly Enum position;
        bool loaded;

        // The position is the game's GoogleMobileAds.Api.AdPosition.
        public BannerView(string adUnitId, AdSize adSize, Enum position) { this.position = position; }

        // A banner shows as soon as it has loaded.
        public void LoadAd(AdRequest request)
        {
            loaded = true;
            Show();
        }

        public void Show()
        {
            if (loaded)
                Debug.Log("[ad] AdMob banner shown at " + position);
        }

        public void Hide() { Debug.Log("[ad] AdMob banner hidden"); }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request) { loaded = true; }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded)
                return;
            loaded = false;
            Debug.Log("[ad] AdMob interstitial shown");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
