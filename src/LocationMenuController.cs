/*
 * Shows location tiles in a horizontal strip that the player can swipe through. Start registers
 * DisplayLocations with MenuScreen's non-scroll GUI. Update turns swipes into Next or Previous,
 * and Move tweens startPosition.x through a MotionsCollection. While a tween runs, Update copies
 * the motion's current x into startPosition. When the tween ends, currentLocation steps and the
 * position snaps to the target. Only the tile at currentLocation starts a game, and only when it
 * is unlocked.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocationMenuController : MonoBehaviour {
	private const float LocationsListMovingTime = 0.2f;
	
	public List<Texture2D> locationsTextures;
	public Vector2 locationsSize;
	public Rect locationsPadding;
	public Vector2 startPosition;
	public Texture2D lockTexture;
	public Rect lockedRect;
	public GUISkin menuSkin;
	public Rect buttonBackRect;
	public Texture2D buttonBackground;
	public Font buttonNameFont;
	public GUISkin noBordersSkin;
	
	private int currentLocation;
	private bool moving;
	private MotionsCollection movingMotion;
	/// <summary>
	/// Initial copy of startPosition. Move measures each target from it, so targets depend on the
	/// index and not on the current position.
	/// </summary>
	private Vector2 stPos;
	
	void Start() {
		currentLocation = 0;
		moving = false;
		stPos = startPosition;
		GetComponent<MenuScreen>().OnNonScrollViewGUI += DisplayLocations;
	}

	void Update() {
		if (InputController.Instance.IsInput(InputController.InputType.SwipeLeft, - 1)) {
			Next();
		}
		if (InputController.Instance.IsInput(InputController.InputType.SwipeRight, - 1)) {
			Previous();
		}
		if (moving) {
			startPosition = new Vector2(movingMotion[0].AbstractVector.x, startPosition.y);
		}

	}

	/// <summary>
	/// Index 1 stays locked until the PlayerPrefs key "SurvivalModeIsBought" is nonzero, and a
	/// missing key counts as locked. Every other index is unlocked.
	/// </summary>
	private static bool GetLocked(int index) {
		switch (index) {
			case 1:
				return PlayerPrefs.GetInt("SurvivalModeIsBought", 0) == 0;
		}
		return false;
	}

	/// <summary>
	/// Stores the chosen mode in PlayerPrefs, resets the UI to the main menu and loads scene 2
	/// asynchronously. An unknown index returns before any of this.
	/// </summary>
	private static void RunLocation(int index) {
		switch (index) {
			case 0:
				PlayerPrefs.SetInt("GameMode", (int)GameController.GameMode.Run);
			break;
			case 1:
				PlayerPrefs.SetInt("GameMode", (int)GameController.GameMode.Survival);
			break;
			default:
			return;
		}
		SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		Application.LoadLevelAsync(2);
		
	}

	private void DisplayLocations(bool handleTap) {
		GUI.skin = noBordersSkin;
		for (int i = 0; i != locationsTextures.Count; i++) {
			// Tile x = start + (i+1)·pad.x + i·pad.width + i·size.x. For example, size 300, pad.x
			// 20, pad.width 10 and i=2 give start + 60 + 20 + 600 = start + 680.
			Rect locRect = Tools.ScaledRect(startPosition.x + (i + 1) * locationsPadding.x + i * locationsPadding.width + i * locationsSize.x, startPosition.y + (i + 1) * locationsPadding.y, locationsSize.x, locationsSize.y, false, false, true);
			GUI.BeginGroup(locRect);
			// GUI.Button is evaluated first, so every tile is drawn. Only the centred tile reacts,
			// and only when the touch was not already handled elsewhere.
			if (GUI.Button(new Rect(0f, 0f, locRect.width, locRect.height), locationsTextures[i]) && i == currentLocation && handleTap && !InputController.Instance.IsTouchHandled) {
				AudioController.PlayButtonSound();
				if (!GetLocked(i)) {
					RunLocation(i);
				}
			}
			if (GetLocked(i)) {
				GUI.Button(Tools.ScaleRect(lockedRect), lockTexture);
			}
			
			GUI.EndGroup();
		}
		
	}

	void OnGUI() {
		GUI.skin = menuSkin;
		if (AudioController.ButtonSound(Tools.ScaleRect(buttonBackRect, true, false), "Back")) {
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
		
	}

	private void Move(bool next) {	
		if (moving) {
			return;
		}
		// Example: stPos.x 0, width 300 and paddings 20 and 10 give a step of 330. Moving next
		// from location 0 targets -330.
		float destX = stPos.x + 
		               (locationsSize.x + // Current width
			locationsPadding.x + locationsPadding.width) // Plus current padding
		               * (currentLocation + (next ? 1: -1)) // Multiplied by location index
										* -1; //To the left
		movingMotion = new MotionsCollection();
		movingMotion.AddMotion(Motion.AddMotion(gameObject, 
			Motion.MotionType.Abstract, 
			Motion.BehaviourType.FromTo, 
			Motion.FunctionType.SquareRoot, 
			LocationsListMovingTime, 
			0f, 
			new Vector3(startPosition.x, 0f, 0f),
			new Vector3(destX, 0f, 0f), 
			false, true));
		moving = true;
		// Index and position change only when the tween finishes. Until then moving is true, so
		// Move ignores further swipes.
		movingMotion.OnMotionsEnd += () => {
			moving = false;
			currentLocation += (next ? 1 : -1);
			startPosition = new Vector2(destX, startPosition.y);
		};
	}

	void Next() {
		// Bounds checks that stop the strip at the first and last texture.
		if (currentLocation == locationsTextures.Count - 1) {
			return;
		}
		Move(true);
	}

	void Previous() {
		if (currentLocation == 0) {
			return;
		}
		Move(false);
	}


}
