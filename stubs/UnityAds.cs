// Stand-in for the Unity Ads SDK: logs what it would show; ready once initialized unless noFill is set; no network.
namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool allowPrecache;
		// Test switch: the ad network has no video to offer.
		public static bool noFill;
		private static bool initialized;

		public static bool isSupported {
			get { return true; }
		}

		public static void Initialize(string appId) {
			Debug.Log("Unity Ads: initialized for " + appId);
			initialized = true;
		}

		public static bool isReady() {
			return initialized && !noFill;
		}

		public static void Show() {
			Debug.Log("Unity Ads: video shown");
		}

		internal static void Reset() {
			allowPrecache = false;
			noFill = false;
			initialized = false;
		}
	}
}
