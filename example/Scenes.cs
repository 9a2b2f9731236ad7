/*
 * Registers builders for the three scenes, Preload, MenuScene and GameScene, which Engine numbers
 * 0, 1 and 2 in that order; Host calls Register before Engine.Start, which loads scene 0. Each
 * builder makes GameObjects and sets their fields as a scene file would. Engine.Load runs the
 * builder with Awake held back, so every field, such as SelectModeSceneController.menus, is set
 * before any behaviour wakes. All builders share one GUISkin made in Register, so Register must
 * run before any scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's three scenes as Unity's build has them, built in code since the scene files are not here.
/// The layout values are for the 1280 x 720 design screen, so no two controls of a screen overlap.
/// </summary>
public static class Scenes {
	static GUISkin skin;

	public static void Register() {
		skin = new GUISkin() { font = new Font() { name = "font" } };
		Engine.AddScene("Preload", BuildPreload);
		Engine.AddScene("MenuScene", BuildMenu);
		Engine.AddScene("GameScene", BuildGame);
	}

	static Texture2D Texture(string name) {
		return (Texture2D)Resources.Load(name);
	}

	static void AddAudio() {
		// AudioController.Awake stores this component as the instance that PlayButtonSound reads,
		// so each scene with sound buttons builds its own.
		new GameObject("Audio").AddComponent<AudioController>().buttonSound = new AudioClip() { name = "button" };
	}

	/// <summary>
	/// Each call returns a new DialogInfo, so no two screens share one. The Ok/Yes button spans 440
	/// to 620 and No spans 660 to 840, centred on 640, half the 1280 design width.
	/// </summary>
	static MenuScreen.DialogInfo Dialog() {
		return new MenuScreen.DialogInfo() { titleRect = new Rect(340, 460, 600, 50), textRect = new Rect(340, 510, 600, 60),
			okRect = new Rect(440, 600, 180, 60), noRect = new Rect(660, 600, 180, 60) };
	}

	static void BuildPreload() {
		new GameObject("Ads").AddComponent<Ads>();
		UniRate.Instance.marketPackageName = "com.example.runner";
	}

	static void BuildMenu() {
		// First, so that its Update sees a press before the menus ask for swipes.
		new GameObject("Input").AddComponent<InputController>();
		AddAudio();

		GameObject main = new GameObject("MainMenu");
		MainMenuController mainMenu = main.AddComponent<MainMenuController>();
		mainMenu.menuSkin = skin;
		mainMenu.buttonsSize = new Vector2(300, 60);
		// Buttons 300 wide at x 490 are centred on 640; placed 80 apart with a height of 60, they
		// leave a gap of 20.
		mainMenu.buttonsPos = new Vector2(490, 240);
		mainMenu.buttonsPaddingY = 80;

		GameObject location = new GameObject("LocationMenu");
		location.AddComponent<MenuScreen>();
		LocationMenuController locations = location.AddComponent<LocationMenuController>();
		locations.locationsTextures = new List<Texture2D>() { Texture("Run"), Texture("Survival") };
		locations.locationsSize = new Vector2(400, 300);
		locations.locationsPadding = new Rect(20, 0, 20, 0);
		locations.startPosition = new Vector2(420, 200);
		locations.lockTexture = Texture("lock");
		locations.lockedRect = new Rect(150, 100, 100, 100);
		locations.menuSkin = locations.noBordersSkin = skin;
		locations.buttonBackRect = new Rect(20, 20, 160, 60);

		GameObject store = new GameObject("StoreMenu");
		// Rows scroll within y 100 to 600, so the back button above it (20 to 80) and the banner
		// below it (620 to 700) stay outside.
		store.AddComponent<MenuScreen>().scrollViewRect = new Rect(0, 100, 1280, 500);
		BottlesMenuController bottles = store.AddComponent<BottlesMenuController>();
		bottles.menuSkin = bottles.optionsSkin = bottles.inGameSkin = skin;
		bottles.buttonBackground = Texture("row");
		bottles.buttonsInfo = new BottlesMenuController.BottlesButtonInfo() { backgroundRect = new Rect(140, 0, 1000, 90),
			iconRect = new Rect(160, 10, 70, 70), iconPadding = new Rect(0, 0, 20, 0), nameRect = new Rect(160, 10, 400, 70),
			bottlesRect = new Rect(680, 10, 180, 70), priceRect = new Rect(870, 10, 100, 70), buyButtonRect = new Rect(1000, 15, 120, 60) };
		// DisplayButtonsSeries starts rows under the 50-high title, at 50, 150, 250 and so on; a
		// 90-high row background leaves 10 between rows.
		bottles.seriesInfo = new MenuScreen.ButtonsSeriesInfo() { titleRect = new Rect(140, 0, 1000, 50), buttonHeight = 100 };
		bottles.backButtonRect = new Rect(20, 20, 160, 60);
		bottles.bannerRect = new Rect(340, 620, 600, 80);
		// In the engine here, a GUI.Button with empty text and this style is recorded under its
		// background texture's name, banner.
		bottles.customGUIStyle = new GUIStyle() { normal = { background = Texture("banner") } };

		// SetUiType indexes this array by SelectModeSceneController.UIType, so the order must stay
		// MainMenu, LocationMenu, OptionsMenu, StatsMenu, StoreMenu.
		new GameObject("SelectMode").AddComponent<SelectModeSceneController>().menus = new GameObject[] {
			main, location, new GameObject("OptionsMenu"), new GameObject("StatsMenu"), store };
	}

	static void BuildGame() {
		AddAudio();
		new GameObject("Game").AddComponent<GameController>();
		GameObject person = new GameObject("Person");
		person.AddComponent<PersonController>();
		// The run would hand out power-ups; the runner starts with one here.
		person.AddComponent<PowerUp>().powerUpType = PowerUp.PowerUpType.GoldenStaff;

		GameObject paused = new GameObject("PausedMenu"), death = new GameObject("DeathScreenMenu");
		paused.AddComponent<MenuScreen>().dialogInfo = Dialog();
		death.AddComponent<MenuScreen>().dialogInfo = Dialog();
		// Position and scale are fractions of the screen; the engine draws the background from 0.3
		// to 0.7 of the width, with its top at 0.035 of the height and 0.03 high.
		UIController.ProgressBar bar = new UIController.ProgressBar() { position = new Vector3(0.5f, 0.95f, 0f), width = 0.4f };
		bar.background = new GameObject("AlcoholBar").AddComponent<GUITexture>();
		bar.foreground = new GameObject("AlcoholBarLevel").AddComponent<GUITexture>();
		bar.background.transform.localPosition = bar.position;
		bar.background.transform.localScale = bar.foreground.transform.localScale = new Vector3(0.4f, 0.03f, 1f);

		GameObject uiObject = new GameObject("UI");
		uiObject.AddComponent<MenuScreen>().dialogInfo = Dialog();
		UIController ui = uiObject.AddComponent<UIController>();
		ui.inGameSkin = ui.menuSkin = skin;
		ui.alcoholBar = bar;
		ui.inGameMenu = new GameObject("InGameMenu").transform;
		ui.pausedMenu = paused.transform;
		ui.deathScreenMenu = death.transform;
		ui.IAP = new GameObject("IAPMenu").transform;
		ui.cameraButton = Texture("camera");
		ui.cameraButtonRect = new Rect(20, 20, 80, 80);
		ui.pauseButton = Texture("pause");
		// Pause sits 20 from the right edge: 1280 - 80 - 20 = 1180.
		ui.pauseButtonRect = new Rect(1180, 20, 80, 80);
		ui.goldenStaffIcon = Texture("golden-staff");
		ui.wormholeIcon = Texture("wormhole");
		ui.wineBoosterIcon = Texture("wine-booster");
		ui.tigerClawIcon = Texture("tiger-claw");
		ui.bottleIcon = Texture("bottle");
		ui.powerUpIconRect = ui.bottleIconRect = new Rect(20, 20, 80, 80);
		ui.buttonsSize = new Vector2(300, 60);
		ui.pauseButtonsPos = new Vector2(20, 200);
		ui.buttonsPaddingY = 80;
		ui.pauseMenuLeftTextRect = ui.deathScreenLeftTextRect = new Rect(100, 200, 200, 40);
		ui.pauseMenuRightTextRect = ui.deathScreenRightTextRect = new Rect(320, 200, 200, 40);
		ui.pauseMenuTextPadding = ui.deathScreenTextPadding = 50;
		// The death title (y 60 to 120) and score (120 to 180) end above the text columns, which
		// start at 200.
		ui.deathScreenTextRect = new Rect(100, 60, 700, 60);
		ui.deathScreenScoreRect = new Rect(100, 120, 700, 60);
	}
}
