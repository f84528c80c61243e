using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    // Interface for BannerView clients.
    internal interface IBannerClient
    {
        // This is called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // This is called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This is called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // This is called when the user is about to return to the application after
        // clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // This is called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// There are two overloads: a preset screen position, or explicit x and y coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        /// <summary>
        /// The outcome is reported through OnAdLoaded or OnAdFailedToLoad, not returned.
        /// </summary>
        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
