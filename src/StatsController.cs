using UnityEngine;

/// <summary>
/// The player's coins and pro version, kept in PlayerPrefs, and the numbers of the run now.
/// </summary>
public class StatsController {
	public static readonly StatsController Instance = new StatsController();

	public int Score;
	public int Distance;
	public int Multiplier = 1;

	public int BottlesCount {
		get { return PlayerPrefs.GetInt("BottlesCount", 0); }
	}

	public bool IsGameUpgradedToProVersion {
		get { return PlayerPrefs.GetInt("ProVersion", 0) == 1; }
	}

	public void BuyBottleOnStore(int count) {
		PlayerPrefs.SetInt("BottlesCount", BottlesCount + count);
	}

	public void SetGameUpgradedToProVersion() {
		PlayerPrefs.SetInt("ProVersion", 1);
	}
}
