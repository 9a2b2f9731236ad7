// Stand-in for the AdMob Android plugin: logs banners and interstitials and answers through AdMobAndroidManager's events; no network.
using System;
using UnityEngine;

public enum AdMobAndroidAd { smartBanner }

public enum AdMobAdPlacement { BottomCenter }

public static class AdMobAndroid {
	// Test switch: interstitial requests get no ad.
	public static bool noFill;
	// Unit of the loaded interstitial waiting to be shown, or null.
	private static string loadedUnit;

	public static void createBanner(string adUnitId, AdMobAndroidAd size, AdMobAdPlacement placement) {
		Debug.Log("AdMob: " + size + " banner for " + adUnitId + " at " + placement);
	}

	// A new request replaces any waiting ad.
	public static void requestInterstital(string adUnitId) {
		loadedUnit = null;
		if (noFill) {
			Debug.Log("AdMob: no interstitial for " + adUnitId);
			AdMobAndroidManager.RaiseInterstitialFailedToReceiveAd("No fill");
			return;
		}
		loadedUnit = adUnitId;
		// The received event fires inside this call; with the real plugin the ad loads over the
		// network and the event comes later.
		AdMobAndroidManager.RaiseInterstitialReceivedAd();
	}

	public static bool isInterstitalReady() {
		return loadedUnit != null;
	}

	public static void displayInterstital() {
		if (loadedUnit == null) {
			Debug.Log("AdMob: no interstitial loaded");
			return;
		}
		Debug.Log("AdMob: interstitial shown for " + loadedUnit);
		loadedUnit = null;
		// Both events fire within this call, as if the player closed the ad at once; the real
		// plugin raises dismissing only when the player closes it.
		AdMobAndroidManager.RaiseInterstitialPresentingScreen();
		AdMobAndroidManager.RaiseInterstitialDismissingScreen();
	}

	internal static void Reset() {
		noFill = false;
		loadedUnit = null;
	}
}

public static class AdMobAndroidManager {
	// Only the four interstitial events AdMobAndroid uses are ever raised.
#pragma warning disable 414
	public static event Action dismissingScreenEvent;
	public static event Action<string> failedToReceiveAdEvent;
	public static event Action leavingApplicationEvent;
	public static event Action presentingScreenEvent;
	public static event Action receivedAdEvent;
	public static event Action interstitialDismissingScreenEvent;
	public static event Action<string> interstitialFailedToReceiveAdEvent;
	public static event Action interstitialLeavingApplicationEvent;
	public static event Action interstitialPresentingScreenEvent;
	public static event Action interstitialReceivedAdEvent;
#pragma warning restore 414

	internal static void RaiseInterstitialReceivedAd() {
		if (interstitialReceivedAdEvent != null) { interstitialReceivedAdEvent(); }
	}

	internal static void RaiseInterstitialFailedToReceiveAd(string error) {
		if (interstitialFailedToReceiveAdEvent != null) { interstitialFailedToReceiveAdEvent(error); }
	}

	internal static void RaiseInterstitialPresentingScreen() {
		if (interstitialPresentingScreenEvent != null) { interstitialPresentingScreenEvent(); }
	}

	internal static void RaiseInterstitialDismissingScreen() {
		if (interstitialDismissingScreenEvent != null) { interstitialDismissingScreenEvent(); }
	}

	internal static void Reset() {
		dismissingScreenEvent = null;
		failedToReceiveAdEvent = null;
		leavingApplicationEvent = null;
		presentingScreenEvent = null;
		receivedAdEvent = null;
		interstitialDismissingScreenEvent = null;
		interstitialFailedToReceiveAdEvent = null;
		interstitialLeavingApplicationEvent = null;
		interstitialPresentingScreenEvent = null;
		interstitialReceivedAdEvent = null;
	}
}
