using UnityEngine;

/// <summary>
/// Layout values are written for a DesignWidth x DesignHeight screen; these turn them into screen pixels.
/// </summary>
public static class Tools {
	public const float DesignWidth = 1280f;
	public const float DesignHeight = 720f;

	public struct BoolVector2 {
		public bool x;
		public bool y;
	}

	/// <summary>
	/// fromRight: x is the distance from the screen's right edge to the rect's right side; fromBottom: y
	/// likewise from the bottom edge. keepAspect: both sides scale by the smaller factor.
	/// </summary>
	public static Rect ScaledRect(float x, float y, float width, float height, bool fromRight = false, bool fromBottom = false, bool keepAspect = false) {
		float sx = Screen.width / DesignWidth;
		float sy = Screen.height / DesignHeight;
		float w = width * (keepAspect ? Mathf.Min(sx, sy) : sx);
		float h = height * (keepAspect ? Mathf.Min(sx, sy) : sy);
		return new Rect(fromRight ? Screen.width - x * sx - w : x * sx, fromBottom ? Screen.height - y * sy - h : y * sy, w, h);
	}

	public static Rect ScaleRect(Rect rect, bool fromRight = false, bool fromBottom = false) {
		return ScaledRect(rect.x, rect.y, rect.width, rect.height, fromRight, fromBottom);
	}

	public static Rect ScaleRect(Rect rect, BoolVector2 fromEdge) {
		return ScaleRect(rect, fromEdge.x, fromEdge.y);
	}

	public static float ScaleScalar(float value) {
		return value * Screen.height / DesignHeight;
	}
}
