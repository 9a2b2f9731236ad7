// Stand-in for the iCloud key-value store: keeps values in memory and logs them when requested.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class iCloudManager {
	private static iCloudManager _instance;
	private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

	public static iCloudManager instance {
		get {
			if (_instance == null) {
				_instance = new iCloudManager();
			}
			return _instance;
		}
	}

	public void setFloat(string key, float value) {
		floats[key] = value;
	}

	/// <summary>
	/// Only logs the stored value and hands nothing back, where the real plugin answers a request
	/// through a callback.
	/// </summary>
	public void requestDataForKey(string key) {
		float value;
		if (floats.TryGetValue(key, out value)) {
			Debug.Log("iCloud: " + key + " = " + value.ToString(CultureInfo.InvariantCulture));
		} else {
			Debug.Log("iCloud: " + key + " has no value");
		}
	}

	internal static void Reset() {
		_instance = null;
	}
}
