// Stand-in for the Unity engine's player loop and IMGUI: the host registers the scenes, feeds the player's
// taps, swipes and keys, and runs frames; each frame records the controls that were drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine {
	public static class Engine {
		public const float FrameTime = 0.05f;

		public class Control {
			public string Kind, Text;
			public Rect Rect;
			public override string ToString() { return Kind + " \"" + Text + "\" " + Rect; }
		}

		/// <summary>
		/// What the last frame drew, in drawing order: GUI buttons and labels, then GUITextures.
		/// </summary>
		public static readonly List<Control> Drawn = new List<Control>();
		public static bool QuitRequested;

		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int loadLevel = -1;
		static int loadWait;
		static bool building;
		static readonly List<Action> inputs = new List<Action>();
		static readonly List<Routine> routines = new List<Routine>();
		static MainThread mainThread = new MainThread();
		static Thread main;

		/// <summary>
		/// Scenes get build indexes in the order they are added; build makes the scene's objects.
		/// </summary>
		public static void AddScene(string name, Action build) {
			scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void Start() {
			main = Thread.CurrentThread;
			RequestLoad(0, false);
		}

		public static void Tap(Vector2 point) {
			At(0, () => { Input.down = Input.up = true; Input.point = point; });
		}

		public static void Swipe(Vector2 from, Vector2 to) {
			At(0, () => { Input.down = true; Input.point = from; });
			At(3, () => { Input.up = true; Input.point = to; });
		}

		public static void Key(KeyCode key) {
			At(0, () => Input.key = key);
		}

		static void At(int frame, Action input) {
			while (inputs.Count <= frame) {
				inputs.Add(null);
			}
			inputs[frame] += input;
		}

		/// <summary>
		/// Puts the engine back as at program start: no objects, scenes, saved prefs or SDK state.
		/// </summary>
		public static void Reset() {
			foreach (GameObject go in objects.ToArray()) {
				Object.Destroy(go);
			}
			scenes.Clear();
			inputs.Clear();
			routines.Clear();
			Drawn.Clear();
			loadLevel = -1;
			QuitRequested = false;
			mainThread = new MainThread();
			Time.time = Time.levelStart = 0f;
			Time.timeScale = 1f;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.loadedLevelName = null;
			Input.key = KeyCode.None;
			Input.down = Input.up = false;
			PlayerPrefs.DeleteAll();
			Advertisements.Advertisement.Reset();
			ChartboostSDK.Chartboost.Reset();
			AdMobAndroid.Reset();
			AdMobAndroidManager.Reset();
			iCloudManager.Reset();
			IOSInAppPurchaseManager.Reset();
			MobileNativeRateUs.Reset();
			UniRate.Reset();
		}

		internal static void RequestLoad(int index, bool async) {
			if (Thread.CurrentThread != main) {
				throw new InvalidOperationException("LoadLevel can only be called from the main thread.");
			}
			loadLevel = index;
			loadWait = async ? 1 : 0;
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) {
				Frame();
			}
		}

		/// <summary>
		/// Runs one frame on the calling thread, the engine's main thread: what was posted to its
		/// SynchronizationContext since the last frame, a pending scene load, input, Start, Update,
		/// coroutines, then OnGUI. Tasks continue on the thread pool unless given the main thread's context.
		/// </summary>
		public static void Frame() {
			main = Thread.CurrentThread;
			SynchronizationContext outer = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(mainThread);
			try {
				RunFrame();
			} finally {
				SynchronizationContext.SetSynchronizationContext(outer);
			}
		}

		static void RunFrame() {
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			mainThread.RunQueued();
			if (loadLevel >= 0 && loadWait-- == 0) {
				Load(loadLevel);
			}

			Input.down = Input.up = false;
			Input.key = KeyCode.None;
			if (inputs.Count > 0) {
				if (inputs[0] != null) {
					inputs[0]();
				}
				inputs.RemoveAt(0);
			}

			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live) {
				if (Alive(b) && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			SendAll(live, "Update");
			foreach (Routine r in routines.ToArray()) {
				if (!Alive(r.owner)) {
					routines.Remove(r);
				} else if (Time.time >= r.wake) {
					routines.Remove(r);
					Step(r.owner, r.body);
				}
			}

			Drawn.Clear();
			GUI.groups.Clear();
			GUI.offset = new Vector2(0f, 0f);
			GUI.clip = new Rect(0f, 0f, Screen.width, Screen.height);
			SendAll(Live(), "OnGUI");
			foreach (GameObject go in objects) {
				GUITexture t = go.GetComponent<GUITexture>();
				if (go.active && t != null && t.enabled) {
					Vector3 p = t.transform.localPosition, s = t.transform.localScale;
					Drawn.Add(new Control() { Kind = "GUITexture", Text = go.name,
						Rect = new Rect((p.x - s.x / 2f) * Screen.width, (1f - p.y - s.y / 2f) * Screen.height, s.x * Screen.width, s.y * Screen.height) });
				}
			}
		}

		static void Load(int index) {
			loadLevel = -1;
			foreach (GameObject go in objects.ToArray()) {
				if (!go.kept) {
					Object.Destroy(go);
				}
			}
			Application.loadedLevelName = scenes[index].Key;
			Time.levelStart = Time.time;
			int first = objects.Count;
			building = true;
			scenes[index].Value();
			building = false;
			// As when Unity loads a scene: the inspector values are all set before any Awake.
			foreach (GameObject go in objects.GetRange(first, objects.Count - first)) {
				foreach (Component c in go.components.ToArray()) {
					Wake(c as MonoBehaviour);
				}
			}
		}

		static List<MonoBehaviour> Live() {
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour) {
						live.Add((MonoBehaviour)c);
					}
				}
			}
			return live;
		}

		static void SendAll(List<MonoBehaviour> behaviours, string message) {
			foreach (MonoBehaviour b in behaviours) {
				if (Alive(b)) {
					Send(b, message);
				}
			}
		}

		static bool Alive(MonoBehaviour b) {
			return b != null && b.awake && b.enabled && b.gameObject.active;
		}

		internal static void Wake(MonoBehaviour b) {
			if (b == null || building || !b.gameObject.active) {
				return;
			}
			if (!b.awake) {
				b.awake = true;
				Send(b, "Awake");
			}
			if (b.enabled) {
				Send(b, "OnEnable");
			}
		}

		internal static void Disable(MonoBehaviour b) {
			if (Alive(b)) {
				Send(b, "OnDisable");
			}
		}

		static void Send(MonoBehaviour b, string message) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null) {
				return;
			}
			object result;
			try {
				result = m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
			if (result is IEnumerator) {
				Step(b, (IEnumerator)result);
			}
		}

		/// <summary>
		/// Runs a coroutine to its next yield; it goes on in a later frame, once its WaitForSeconds is over.
		/// </summary>
		static void Step(MonoBehaviour b, IEnumerator routine) {
			if (routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				routines.Add(new Routine() { owner = b, body = routine, wake = Time.time + (wait != null ? wait.seconds : 0f) });
			}
		}

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wake;
		}

		internal static bool Draw(string kind, string text, Rect r) {
			Rect s = new Rect(r.x + GUI.offset.x, r.y + GUI.offset.y, r.width, r.height);
			Rect c = GUI.clip;
			if (s.x >= c.x + c.width || s.x + s.width <= c.x || s.y >= c.y + c.height || s.y + s.height <= c.y) {
				return false;
			}
			Drawn.Add(new Control() { Kind = kind, Text = text, Rect = s });
			return kind == "Button" && Input.up && c.Contains(Input.point) && s.Contains(Input.point);
		}

		/// <summary>
		/// The main thread's SynchronizationContext: what is posted from any thread runs at the start of the next frame.
		/// </summary>
		class MainThread : SynchronizationContext {
			readonly List<KeyValuePair<SendOrPostCallback, object>> queue = new List<KeyValuePair<SendOrPostCallback, object>>();

			public override void Post(SendOrPostCallback d, object state) {
				lock (queue) {
					queue.Add(new KeyValuePair<SendOrPostCallback, object>(d, state));
				}
			}

			public void RunQueued() {
				KeyValuePair<SendOrPostCallback, object>[] posted;
				lock (queue) {
					posted = queue.ToArray();
					queue.Clear();
				}
				foreach (KeyValuePair<SendOrPostCallback, object> p in posted) {
					p.Key(p.Value);
				}
			}
		}
	}

	public class GUISkin : Object {
		public Font font;
		public GUIStyle button = new GUIStyle();
	}

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class RectOffset {
		public int top;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public RectOffset padding = new RectOffset();

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			alignment = other.alignment;
			font = other.font;
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
			active.textColor = other.active.textColor;
			active.background = other.active.background;
			padding.top = other.padding.top;
		}
	}

	/// <summary>
	/// Immediate-mode GUI: each control is recorded as drawn; a button returns true in the frame in which
	/// a touch is released inside it (and inside the groups around it).
	/// </summary>
	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white, backgroundColor = Color.white;
		internal static Vector2 offset;
		internal static Rect clip;
		internal static readonly Stack<KeyValuePair<Vector2, Rect>> groups = new Stack<KeyValuePair<Vector2, Rect>>();

		public static bool Button(Rect position, string text) { return Engine.Draw("Button", text, position); }
		// A button with no text is named by its style's background texture.
		public static bool Button(Rect position, string text, GUIStyle style) {
			return Engine.Draw("Button", text == "" && style.normal.background != null ? style.normal.background.name : text, position);
		}
		public static bool Button(Rect position, Texture image) { return Engine.Draw("Button", image == null ? "" : image.name, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("Label", text, position); }

		public static void BeginGroup(Rect position) {
			groups.Push(new KeyValuePair<Vector2, Rect>(offset, clip));
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
			float x = Math.Max(clip.x, offset.x), y = Math.Max(clip.y, offset.y);
			clip = new Rect(x, y, Math.Max(0f, Math.Min(clip.x + clip.width, offset.x + position.width) - x), Math.Max(0f, Math.Min(clip.y + clip.height, offset.y + position.height) - y));
		}

		public static void EndGroup() {
			KeyValuePair<Vector2, Rect> outer = groups.Pop();
			offset = outer.Key;
			clip = outer.Value;
		}

		/// <summary>
		/// A group whose content is moved by the scroll position; there are no scroll bars to drag here.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			BeginGroup(position);
			offset = new Vector2(offset.x - scrollPosition.x, offset.y - scrollPosition.y);
			return scrollPosition;
		}

		public static void EndScrollView() {
			EndGroup();
		}
	}
}
