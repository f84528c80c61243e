using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// On Singleton/AdMobManager: the banner and the full-screen ad.
/// </summary>
public class AdMob : MonoBehaviour {

	IBannerClient banner;
	IInterstitialClient interstitial;

	void Awake() {
		banner = new AdClient();
		banner.CreateBannerView("banner", AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest());
		interstitial = new AdClient();
		interstitial.CreateInterstitialAd("interstitial");
		interstitial.LoadAd(new AdRequest());
	}

	public void BannerShow() {
		banner.ShowBannerView();
	}

	public void BannerHide() {
		banner.HideBannerView();
	}

	// Shown only once loaded; the next one loads right after.
	public void InterstitialShow() {
		if (interstitial.IsLoaded()) {
			interstitial.ShowInterstitial();
			interstitial.LoadAd(new AdRequest());
		}
	}
}
