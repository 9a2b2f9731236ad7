using UnityEngine;

/// <summary>
/// The runner: its alcohol level, 0 to 100, and the camera's view of it.
/// </summary>
public class PersonController : MonoBehaviour {
	public enum ViewType {
		Far,
		Close
	}

	public static PersonController Instance;
	public static ViewType PersonView;

	public float Alcohol;

	void Awake() {
		Instance = this;
	}
}
