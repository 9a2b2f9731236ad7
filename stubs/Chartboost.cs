// Stand-in for the Chartboost SDK: logs what it would show and answers through its events; no network.
using System;
using UnityEngine;

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation HomeScreen = new CBLocation("HomeScreen");
		private readonly string name;

		private CBLocation(string name) {
			this.name = name;
		}

		public override string ToString() {
			return name;
		}
	}

	public enum CBImpressionError { NoAdFound }

	public static class Chartboost {
		public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
		// didClickInterstitial is never raised: nobody clicks here.
#pragma warning disable 414
		public static event Action<CBLocation> didDismissInterstitial, didClickInterstitial;
#pragma warning restore 414
		// Test switch: no interstitial to show.
		public static bool noFill;

		public static void cacheMoreApps(CBLocation location) {
			Debug.Log("Chartboost: more apps cached at " + location);
		}

		public static void showMoreApps(CBLocation location) {
			Debug.Log("Chartboost: more apps shown at " + location);
		}

		// The interstitial closes at once, or fails to load under noFill.
		public static void showInterstitial(CBLocation location) {
			if (noFill) {
				Debug.Log("Chartboost: no interstitial at " + location + " (" + CBImpressionError.NoAdFound + ")");
				if (didFailToLoadInterstitial != null) { didFailToLoadInterstitial(location, CBImpressionError.NoAdFound); }
				return;
			}
			Debug.Log("Chartboost: interstitial shown at " + location);
			if (didDismissInterstitial != null) { didDismissInterstitial(location); }
		}

		internal static void Reset() {
			didFailToLoadInterstitial = null;
			didDismissInterstitial = null;
			didClickInterstitial = null;
			noFill = false;
		}
	}
}
