// Stand-ins for the ad store packages (banner and interstitial ads, rewarded videos, in-house banners).
// They show nothing: each prints what it would show as `ad ...`; an interstitial load fills at once.
using System;
using System.Linq;
using UnityEngine;

public class AdmobAdAgent : MonoBehaviour {
	public string bannerAdUnitIdAndroid;
	public string interstitialAdUnitIdAndroid;
}

public class AdmobAd {
	private static AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance () {
		return instance;
	}

	public void LoadInterstitialAd (bool isHidden) {
		UiManager.Instance.FncStatusAdmobInterstitialAd(true);
	}

	public void ShowInterstitialAd () {
		Console.WriteLine("ad interstitial");
		UiManager.Instance.FncStatusAdmobInterstitialAd(false);
	}
}

public static class AdColony {
	public static Action<bool> OnVideoFinished;
	public static Action<bool, string, int> OnV4VCResult;
	private static string[] zones = new string[0];

	public static void Configure (string appVersion, string appId, params string[] zoneIds) {
		zones = zoneIds;
	}

	public static bool IsV4VCAvailable (string zoneId) {
		return zones.Contains(zoneId);
	}

	public static bool OfferV4VC (bool postPopup, string zoneId) {
		return ShowV4VC(postPopup, zoneId);
	}

	public static bool ShowV4VC (bool postPopup, string zoneId) {
		Console.WriteLine("ad video " + zoneId);
		OnVideoFinished(true);
		OnV4VCResult(true, zoneId, 0);
		return true;
	}
}

public class IAS_Manager : MonoBehaviour {
	public static IAS_Manager Instance;

	void Awake () {
		Instance = this;
	}

	public void ResetMainBanners () {
		Console.WriteLine("ad banners reset");
	}
}
