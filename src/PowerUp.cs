using UnityEngine;

/// <summary>
/// A power-up on the runner: it lasts duration seconds of game time, then removes itself.
/// </summary>
public class PowerUp : MonoBehaviour {
	public enum PowerUpType {
		GoldenStaff,
		WormHole,
		WineBooster,
		TigerClaw
	}

	public PowerUpType powerUpType;
	public float duration = 10f;

	private float time;

	// How much of its time is used, 0 to 1.
	public float Progress {
		get { return Mathf.Clamp01(time / duration); }
	}

	void Update() {
		time += Time.deltaTime;
		if (time >= duration) {
			Destroy(this);
		}
	}
}
