using UnityEngine;

/// <summary>
/// The game scene's controller: the mode of the run, starting over or leaving, and pausing.
/// </summary>
public class GameController : MonoBehaviour {
	public enum GameMode {
		Run,
		Survival
	}

	public static GameController Instance;

	// The mode that the mode picker saved.
	public static bool IsSurvival {
		get { return PlayerPrefs.GetInt("GameMode", (int)GameMode.Run) == (int)GameMode.Survival; }
	}

	void Awake() {
		Instance = this;
	}

	/// <summary>
	/// 1 starts a new run in this scene, 0 goes back to the menu scene; either way time runs again.
	/// </summary>
	public void Reset(int newRun) {
		Time.timeScale = 1f;
		Application.LoadLevel(newRun == 1 ? Application.loadedLevelName : "MenuScene");
	}

	public static void Pause() {
		Time.timeScale = 0f;
		UIController.Instance.SetUiType(UIController.UIType.Pause);
	}

	public static void Resume() {
		Time.timeScale = 1f;
		UIController.Instance.SetUiType(UIController.UIType.InGame);
	}
}
