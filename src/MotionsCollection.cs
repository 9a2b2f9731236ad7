using System;
using System.Collections.Generic;

/// <summary>
/// Motions that run together; OnMotionsEnd is raised once, when the last of them ends.
/// </summary>
public class MotionsCollection {
	public event Action OnMotionsEnd;

	private List<Motion> motions = new List<Motion>();
	private int running;

	public Motion this[int index] {
		get { return motions[index]; }
	}

	public void AddMotion(Motion motion) {
		motions.Add(motion);
		running++;
		motion.OnMotionEnd += () => {
			running--;
			if (running == 0 && OnMotionsEnd != null) {
				OnMotionsEnd();
			}
		};
	}
}
