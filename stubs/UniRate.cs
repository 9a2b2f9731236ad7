// Stand-in for UniRate: keeps the rating fields and opens the store's rating page through Application.OpenURL.
using UnityEngine;

public class UniRate {
	private static UniRate instance;
	public bool ratedThisVersion;
	public string marketPackageName;
	public int appStoreID;

	public static UniRate Instance {
		get {
			if (instance == null) {
				instance = new UniRate();
			}
			return instance;
		}
	}

	public void RateIfNetworkAvailable() {
		Application.OpenURL("market://details?id=" + marketPackageName);
	}

	internal static void Reset() {
		instance = null;
	}
}
