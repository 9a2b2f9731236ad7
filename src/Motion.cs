using UnityEngine;
using System;

/// <summary>
/// Moves a value from one vector to another over a time, after a delay; it ends exactly on the target.
/// </summary>
public class Motion : MonoBehaviour {
	public enum MotionType {
		// Moves AbstractVector alone, for the caller to apply
		Abstract
	}

	public enum BehaviourType {
		FromTo
	}

	public enum FunctionType {
		SquareRoot
	}

	public event Action OnMotionEnd;

	public Vector3 AbstractVector { get; private set; }

	private float time;
	private float delay;
	private float elapsed;
	private Vector3 from;
	private Vector3 to;
	private bool loop;
	private bool destroyOnEnd;

	/// <summary>
	/// loop starts the motion over each time it ends; destroyOnEnd removes it from the object when it ends.
	/// </summary>
	public static Motion AddMotion(GameObject target, MotionType type, BehaviourType behaviour, FunctionType function, float time, float delay, Vector3 from, Vector3 to, bool loop, bool destroyOnEnd) {
		Motion motion = target.AddComponent<Motion>();
		motion.time = time;
		motion.delay = delay;
		motion.from = from;
		motion.to = to;
		motion.loop = loop;
		motion.destroyOnEnd = destroyOnEnd;
		motion.AbstractVector = from;
		return motion;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01((elapsed - delay) / time);
		// SquareRoot: fast at first, slowing down towards the target
		AbstractVector = Vector3.Lerp(from, to, Mathf.Sqrt(t));
		if (t < 1f) {
			return;
		}
		if (loop) {
			elapsed = 0f;
			return;
		}
		if (OnMotionEnd != null) {
			OnMotionEnd();
		}
		if (destroyOnEnd) {
			Destroy(this);
		}
	}
}
