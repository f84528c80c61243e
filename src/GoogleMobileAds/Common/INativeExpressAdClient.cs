using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Same lifecycle as the banner client: create, load, show or hide, destroy.
    /// </summary>
    internal interface INativeExpressAdClient
    {
        // This is called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // This is called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This is called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // This is called when the user returning to the app after an ad click.
        event EventHandler<EventArgs> OnAdClosed;

        // This is called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Either a preset screen position or explicit x and y coordinates.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// The result arrives through OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
