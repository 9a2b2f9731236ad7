using UnityEngine;

/// <summary>
/// Plays the button sound; its buttons are GUI buttons that play it when pressed.
/// </summary>
public class AudioController : MonoBehaviour {
	public AudioClip buttonSound;

	private static AudioController instance;

	void Awake() {
		instance = this;
	}

	public static bool ButtonSound(Rect rect, string text) {
		return Pressed(GUI.Button(rect, text));
	}

	public static bool ButtonSound(Rect rect, string text, GUIStyle style) {
		return Pressed(GUI.Button(rect, text, style));
	}

	public static bool ButtonSound(Rect rect, Texture2D image) {
		return Pressed(GUI.Button(rect, image));
	}

	public static void PlayButtonSound() {
		AudioSource.PlayClipAtPoint(instance.buttonSound, Vector3.zero);
	}

	private static bool Pressed(bool pressed) {
		if (pressed) {
			PlayButtonSound();
		}
		return pressed;
	}
}
