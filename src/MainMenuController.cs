/*
 * Draws the main menu as five stacked buttons. Four of them switch the SelectModeSceneController
 * screen, and "More Games" opens Chartboost's more-apps view. While a level loads, only a
 * "Loading..." label is drawn. On Android, Start signs the player in through Unity's Social API,
 * and a successful sign-in loads the leaderboard scores, which are only logged. Escape quits the
 * application.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using ChartboostSDK;

public class MainMenuController : MonoBehaviour {
	static string LeaderboardID = "com.jallelia.ironmancraft.highscore";
	public GUISkin menuSkin;
	public Vector2 buttonsSize;
	public Vector2 buttonsPos;
	public float buttonsPaddingY;
	public Texture2D presentsTexture;
	public float presentsTextureWidth;

	private static bool isInitialized = false;
	
	void OnGUI() {
		GUI.skin = menuSkin;
		
		if (!Application.isLoadingLevel) {
			// height starts at -70 and grows by buttonsPaddingY after each button. With a padding
			// of 90, the offsets are -70, 20, 110, 200 and 290.
			float height = -70;
			if (AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + height, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)), "Play")) {
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.LocationMenu);
			}
			height += buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + height, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)), "Options")) {
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.OptionsMenu);
			}
			height += buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + height, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)), "Stats")) {
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StatsMenu);
			}
			height += buttonsPaddingY;
			
			if (AudioController.ButtonSound(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + height, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)), "Upgrades")) {
				SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.StoreMenu);
			}
			height += buttonsPaddingY;

			if (GUI.Button(Tools.ScaledRect(buttonsPos.x, buttonsPos.y + height, Mathf.RoundToInt(buttonsSize.x), Mathf.RoundToInt(buttonsSize.y)), "More Games")) {
				Chartboost.showMoreApps(CBLocation.Default);
			}

		}
		
		else {
			// GUI.color tints the drawing, while the style sets the label text to white.
			GUIStyle sty = new GUIStyle() { alignment = TextAnchor.MiddleCenter};
			GUI.color = Color.red;
			sty.normal.textColor = Color.white;
			
			GUI.Label(Tools.ScaledRect(0, 0, 200, 50), "Loading...", sty);
		}
	}

	// Use this for initialization
	void Start() {
		if (!StatsController.Instance.IsGameUpgradedToProVersion) {
		}
		if (!isInitialized) {
			isInitialized = true;
		}

		if (Application.platform == RuntimePlatform.Android) {
			authenticationUser();
		}
	}

	void Update()
	{
		// On Android, Unity reports the device back key as Escape, so back quits the app from this
		// menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}

	void authenticationUser()
	{
		if (Application.platform == RuntimePlatform.Android) {
			// Authentication finishes asynchronously, and the callback runs later with the result.
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					Debug.Log("Authentication successful");
					string userInfo = 	"Username: " + Social.localUser.userName + 
						"\nUser ID: " + Social.localUser.id + 
						"\nIsUnderage: " + Social.localUser.underage;

					Debug.Log(userInfo);
					Loadleaderboard();
				}
				else
					Debug.Log("Authentication failed");
			});
		}
	}
	
	static void Loadleaderboard()
	{
		// LoadScores calls back asynchronously with the score array for LeaderboardID.
		Social.LoadScores(LeaderboardID,  scores => {
			ProcessLoadedScores(scores);
		});
	}

	static void ProcessLoadedScores(IScore[] scores) 
	{
		Debug.Log("load scores");
	}


	
	void ShowLeaderboard() 
	{
		Social.ShowLeaderboardUI();
	}

	void ShowAchievements() 
	{
		Social.ShowAchievementsUI();
	}

}
