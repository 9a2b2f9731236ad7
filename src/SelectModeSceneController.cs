using UnityEngine;

/// <summary>
/// The menu scene's controller: shows one menu at a time, starting with the main menu.
/// </summary>
public class SelectModeSceneController : MonoBehaviour {
	public enum UIType {
		MainMenu,
		LocationMenu,
		OptionsMenu,
		StatsMenu,
		StoreMenu
	}

	public static SelectModeSceneController Instance;

	// One menu object for each UIType, in its order.
	public GameObject[] menus;

	private UIType currentType;

	void Awake() {
		Instance = this;
		foreach (GameObject menu in menus) {
			menu.SetActiveRecursively(false);
		}
		SetUiType(UIType.MainMenu);
	}

	public void SetUiType(UIType type) {
		menus[(int)currentType].SetActiveRecursively(false);
		menus[(int)type].SetActiveRecursively(true);
		currentType = type;
	}
}
