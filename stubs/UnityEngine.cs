// Stand-in for the Unity engine: values, objects and components, assets, PlayerPrefs and the other services
// the game's scripts call. No renderer, no physics; Engine.cs runs the scenes and frames for a host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
		public override string ToString() { return string.Format("({0:0}, {1:0}, {2:0}, {3:0})", x, y, width, height); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1f; }
		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
	}

	public enum TextAnchor { MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerRight }
	public enum TextureFormat { RGB24 }
	public enum KeyCode { None, Escape }
	public enum RuntimePlatform { LinuxPlayer, Android }

	public class HideInInspector : Attribute {
	}

	/// <summary>
	/// As in Unity, a destroyed object compares equal to null.
	/// </summary>
	public class Object {
		public string name;
		internal bool destroyed;

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) && Gone(b) || (object)a == (object)b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object FindObjectOfType(Type type) {
			foreach (GameObject go in Engine.objects) {
				foreach (Component c in go.components) {
					if (go.active && type.IsInstanceOfType(c)) {
						return c;
					}
				}
			}
			return null;
		}

		public static void DontDestroyOnLoad(Object target) {
			GameObject go = target as GameObject;
			(go != null ? go : ((Component)target).gameObject).kept = true;
		}

		/// <summary>
		/// Removes the object at once, whereas Unity destroys it only after the current Update
		/// loop, so here it reads as null straight away.
		/// </summary>
		public static void Destroy(Object obj) {
			GameObject go = obj as GameObject;
			if (go != null) {
				foreach (Component c in go.components.ToArray()) {
					Destroy(c);
				}
				Engine.objects.Remove(go);
			} else {
				Component c = (Component)obj;
				Engine.Disable(c as MonoBehaviour);
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;

		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Engine.Wake(c as MonoBehaviour);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public void SetActiveRecursively(bool state) {
			if (active == state) {
				return;
			}
			// OnDisable while still active, OnEnable once active.
			if (!state) {
				foreach (Component c in components.ToArray()) {
					Engine.Disable(c as MonoBehaviour);
				}
			}
			active = state;
			if (state) {
				foreach (Component c in components.ToArray()) {
					Engine.Wake(c as MonoBehaviour);
				}
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;
	}

	/// <summary>
	/// Drawn in viewport space: its transform's position is the centre and its scale the size, 0 to 1.
	/// </summary>
	public class GUITexture : Behaviour {
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) {
		}
		public void ReadPixels(Rect source, int destX, int destY) {
		}
		public void Apply() {
		}
		/// <summary>
		/// Gives an empty array, unlike Unity, which returns the texture encoded as PNG; ReadPixels
		/// and Apply also do nothing here.
		/// </summary>
		public byte[] EncodeToPNG() {
			return new byte[0];
		}
	}

	public class Font : Object {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			// Only logs the clip's name, whereas Unity creates a temporary object that plays the
			// clip.
			Debug.Log("Sound: " + clip.name);
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {
	}

	public class WWWForm {
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) {
		}
		public void AddField(string fieldName, string value) {
		}
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
	}

	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static float Clamp01(float f) { return f < 0f ? 0f : (f > 1f ? 1f : f); }
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1f;
		internal static float levelStart;
		public static float timeSinceLevelLoad { get { return time - levelStart; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed, settable 1280 by 720 screen, unlike Unity, where these are read-only and give
		/// the real display size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Resources {
		/// <summary>
		/// There are no assets here: every path gives a blank texture named by it.
		/// </summary>
		public static Object Load(string path) {
			// Unity returns null when there is no asset at the path; this never does, and each
			// call makes a new object.
			return new Texture2D(1, 1, TextureFormat.RGB24, false) { name = path };
		}
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return Engine.loadLevel >= 0; } }

		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.scenes.FindIndex(s => s.Key == name), false); }
		public static void LoadLevelAsync(int index) { Engine.RequestLoad(index, true); }
		public static void Quit() { Engine.QuitRequested = true; }
		/// <summary>
		/// Only logs the address, where Unity opens it in the browser or the matching app.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }
	}

	public static class Input {
		internal static bool down, up;
		internal static KeyCode key;
		// Where the mouse is, in GUI coordinates (y down).
		internal static Vector2 point;

		public static bool GetKeyDown(KeyCode k) { return k == key; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static Vector3 mousePosition { get { return new Vector3(point.x, Screen.height - point.y, 0f); } }
	}

	/// <summary>
	/// Kept as key=value lines in a file in the working directory.
	/// </summary>
	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int>();
					if (File.Exists(FileName)) {
						foreach (string line in File.ReadAllLines(FileName)) {
							int i = line.LastIndexOf('=');
							values[line.Substring(0, i)] = int.Parse(line.Substring(i + 1));
						}
					}
				}
				return values;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Values.TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Rewrites the whole file on each call, whereas Unity keeps changes in memory until
		/// PlayerPrefs.Save or quit.
		/// </summary>
		public static void SetInt(string key, int value) {
			Values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FileName, lines);
		}

		internal static void DeleteAll() {
			values = null;
			File.Delete(FileName);
		}
	}

	/// <summary>
	/// Sign-in stand-in: the machine's user is the player; no scores are posted, so boards are empty.
	/// </summary>
	public class LocalUser {
		public string userName, id;
		public bool underage;

		public void Authenticate(Action<bool> callback) {
			userName = id = Environment.UserName;
			callback(true);
		}
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();

		public static void LoadScores(string leaderboardID, Action<SocialPlatforms.IScore[]> callback) {
			callback(new SocialPlatforms.IScore[0]);
		}
		public static void ShowLeaderboardUI() {
		}
		public static void ShowAchievementsUI() {
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IScore {
	}
}
