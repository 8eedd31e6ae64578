// Stand-in for the MoPub ad service: it prints what it was asked to do.
using UnityEngine;

public enum MoPubAdPosition { TopLeft }

public static class MoPubAds
{
	public const string _bannerAdUnitId = "banner";
	public const string _interstitialOnStartId = "interstitialOnStart";
	public const string _interstitialOnGpEndId = "interstitialOnGpEnd";

	public static void initBanner(string adUnitId, MoPubAdPosition position) { Debug.Log("Ad: init banner " + adUnitId + " at " + position); }

	public static void showBanner() { Debug.Log("Ad: show banner"); }

	public static void hideBanner() { Debug.Log("Ad: hide banner"); }

	public static void loadAd(string adUnitId) { Debug.Log("Ad: load " + adUnitId); }

	public static void showAd(string adUnitId) { Debug.Log("Ad: show " + adUnitId); }
}
