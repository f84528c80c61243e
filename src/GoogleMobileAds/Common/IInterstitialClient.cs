using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client for full-screen ads: created with an ad unit id, then loaded, then shown.
    /// </summary>
    internal interface IInterstitialClient
    {
        // This is called when an InterstitialAd request successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // This is called when an InterstitialAd request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This is called when the InterstitialAd is opened.
        event EventHandler<EventArgs> OnAdOpening;

        // This is called when the InterstitialAd is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // This is called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Loading finishes asynchronously, signalled by OnAdLoaded. IsLoaded lets a caller test
        /// readiness before ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
