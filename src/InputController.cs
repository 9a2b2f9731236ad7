using UnityEngine;

/// <summary>
/// Finds swipes in the touches: a press and a release far enough apart sideways. A swipe counts in the
/// frame of its release, and that release is then handled, so it is no tap.
/// </summary>
public class InputController : MonoBehaviour {
	public enum InputType {
		SwipeLeft,
		SwipeRight
	}

	public static InputController Instance;

	public float swipeDistance = 100f;

	private Vector3 pressPosition;

	public bool IsTouchHandled {
		get { return IsInput(InputType.SwipeLeft, -1) || IsInput(InputType.SwipeRight, -1); }
	}

	void Awake() {
		Instance = this;
	}

	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			pressPosition = Input.mousePosition;
		}
	}

	/// <summary>
	/// touch picks the touch: there is one, 0, and -1 means any.
	/// </summary>
	public bool IsInput(InputType type, int touch) {
		if (touch > 0 || !Input.GetMouseButtonUp(0)) {
			return false;
		}
		float travel = Input.mousePosition.x - pressPosition.x;
		return type == InputType.SwipeLeft ? travel <= -Tools.ScaleScalar(swipeDistance) : travel >= Tools.ScaleScalar(swipeDistance);
	}
}
