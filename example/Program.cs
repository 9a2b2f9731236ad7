using UnityEngine;
using System;

/// <summary>
/// Plays Unity's part on an Android device: starts the game at scene 0 and takes the player's commands from
/// standard input, one a line; after each it prints what the last frame drew.
/// </summary>
public static class Host {
	public static void Main() {
		Start();
		Print();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			Run(line.Trim());
			Print();
		}
	}

	public static void Start() {
		Application.platform = RuntimePlatform.Android;
		Scenes.Register();
		Engine.Start();
		Engine.Frames(3);
	}

	/// <summary>
	/// tap TEXT (a control drawn with that text or texture, or a button of the open pop-up), tap X Y,
	/// swipe left, swipe right, key NAME, wait SECONDS, ui NAME (UIController.SetUiType, as the run does).
	/// </summary>
	public static void Run(string command) {
		string[] words = command.Split(new char[] { ' ' }, 2);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words[0]) {
			case "tap":
				Tap(arg);
				Engine.Frames(3);
			break;
			case "swipe":
				Vector2 left = new Vector2(500, 360), right = new Vector2(840, 360);
				Engine.Swipe(arg == "left" ? right : left, arg == "left" ? left : right);
				Engine.Frames(10);
			break;
			case "key":
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				Engine.Frames(3);
			break;
			case "wait":
				Engine.Frames((int)Math.Round(float.Parse(arg) / Engine.FrameTime));
			break;
			case "ui":
				UIController.Instance.SetUiType((UIController.UIType)Enum.Parse(typeof(UIController.UIType), arg));
				Engine.Frames(1);
			break;
			default:
				Console.WriteLine("Commands: tap TEXT, tap X Y, swipe left|right, key NAME, wait SECONDS, ui NAME");
			break;
		}
	}

	static void Tap(string target) {
		if (MobileNativeRateUs.Press(target)) {
			return;
		}
		string[] xy = target.Split(' ');
		float x, y;
		if (xy.Length == 2 && float.TryParse(xy[0], out x) && float.TryParse(xy[1], out y)) {
			Engine.Tap(new Vector2(x, y));
			return;
		}
		Engine.Control control = Engine.Drawn.Find(c => c.Text == target);
		if (control == null) {
			Console.WriteLine("Nothing drawn as \"" + target + "\"");
			return;
		}
		Engine.Tap(new Vector2(control.Rect.x + control.Rect.width / 2f, control.Rect.y + control.Rect.height / 2f));
	}

	static void Print() {
		Console.WriteLine("== " + Application.loadedLevelName + ", coins " + StatsController.Instance.BottlesCount +
			(PersonController.Instance != null ? ", view " + PersonController.PersonView + ", time scale " + Time.timeScale : ""));
		foreach (Engine.Control c in Engine.Drawn) {
			Console.WriteLine("  " + c);
		}
	}
}
