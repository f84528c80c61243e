// Stand-in for the ad service: there is no server, so a load succeeds at once; showing and hiding
// are written to the output.
using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common {
	internal class AdClient : IBannerClient, IInterstitialClient {
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		string adUnitId;
		bool loaded;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) {
			this.adUnitId = adUnitId;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y) {
			this.adUnitId = adUnitId;
		}

		public void CreateInterstitialAd(string adUnitId) {
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request) {
			loaded = true;
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		public void ShowBannerView() => Debug.Log("ad " + adUnitId + " shown");

		public void HideBannerView() => Debug.Log("ad " + adUnitId + " hidden");

		// A full-screen ad is shown once: the next one must be loaded again.
		public void ShowInterstitial() {
			loaded = false;
			Debug.Log("ad " + adUnitId + " shown");
		}

		public void DestroyBannerView() => loaded = false;

		public void DestroyInterstitial() => loaded = false;
	}
}
