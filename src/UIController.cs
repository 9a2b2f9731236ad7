/*
 * Runs the game's immediate-mode HUD and menus. One CurrentType value picks which menu object is
 * active and which OnGUI routine draws each frame. SetUiType hides the previous type's menu before
 * showing the new one, so CurrentType must always name the visible menu. Update copies the
 * player's power-up or alcohol level into a progress bar. The death, pause and promo screens read
 * StatsController values and route button presses to game resets, pause and resume, store
 * purchases and a rating prompt. A store callback hooked up in OnEnable grants coins on a
 * completed purchase.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Parse;

/// <summary>
/// Other code reaches this component through the static Instance, which Awake assigns.
/// </summary>
public class UIController : MonoBehaviour
{

		public GUISkin inGameSkin;	
		public GUISkin menuSkin;
	
		public Texture2D cameraButton;
		public Rect cameraButtonRect;
		public Texture2D pauseButton;
		public Rect pauseButtonRect;	

		public Texture2D goldenStaffIcon;
		public Texture2D wormholeIcon;
		public Texture2D wineBoosterIcon;
		public Texture2D tigerClawIcon;
		public Texture2D bottleIcon;
		
		/// <summary>
		/// powerUpIconRect holds the active power-up icon outside survival mode, and bottleIconRect
		/// holds the bottle icon in survival mode.
		/// </summary>
		public Rect powerUpIconRect;
		public Rect bottleIconRect;

		/// <summary>
		/// Serializable lets Unity show and fill the nested bar as an inspector field on the
		/// controller.
		/// </summary>
		[Serializable]
		public class ProgressBar
		{
		public Vector3 position;
		public float width;

		public GUITexture background;
		public GUITexture foreground;

		float progress;
		/// <summary>
		/// Progress is a fraction of the full bar: 0 is empty and 1 is full. It is not clamped, so
		/// a value above 1 draws the foreground wider than the background.
		/// </summary>
		public float Progress
		{
			get { return progress; }
			set
			{
				// The setter re-lays out both textures on every assignment, so a change to width
				// in the inspector shows up at the next Progress write.
				progress = value;

				background.transform.localScale = 
				new Vector3(width, background.transform.localScale.y, background.transform.localScale.z);
				foreground.transform.localPosition = 
			        new Vector3(position.x, position.y, position.z + 1);
				// This keeps the foreground's left edge fixed at position.x - width/2. For
				// example, with width 10 and progress 0.4, x = position.x + (2 - 5) = position.x -
				// 3 and the scale is 4, so the bar spans position.x - 5 to position.x - 1.
				foreground.transform.localPosition = 
			        new Vector3(position.x + (width * progress / 2f - width / 2f), position.y, position.z + 1);
				foreground.transform.localScale = 
				new Vector3(width * progress, foreground.transform.localScale.y, foreground.transform.localScale.z);
			}
		}

		/// <summary>
		/// Show and Hide only toggle rendering; Progress can still be written while the bar is
		/// hidden.
		/// </summary>
		public void Show()
		{
			background.enabled = true;
			foreground.enabled = true;
		}

		public void Hide()
		{
			background.enabled = false;
			foreground.enabled = false;
		}
	}
	public ProgressBar alcoholBar;

	public Transform inGameMenu;
	public Transform pausedMenu;
	public Transform deathScreenMenu;
	public Transform IAP;

	/// <summary>
	/// None has no menu transform and no OnGUI branch, so switching to it just hides the current
	/// menu and stops drawing.
	/// </summary>
	public enum UIType
	{
		InGame,
		Pause,
		DeathScreen,
		IAP,
		None = 10
	}

	/// <summary>
	/// Until SetUiType is first called, this holds the enum's zero value, InGame, so OnGUI draws
	/// the HUD from the start.
	/// </summary>
	public UIType CurrentType { get; private set; }

	/// <summary>
	/// Assigned in Awake; if several controllers exist, the last one to wake wins.
	/// </summary>
	public static UIController Instance;
	
		public Rect pauseMenuRightTextRect;
	
		public Rect pauseMenuLeftTextRect;
		
		public float pauseMenuTextPadding;
		
		public Rect deathScreenTextRect;
	
		public Font deathScreenTextFont;
	
		public Font Rightfont;
	
		public Rect deathScreenScoreRect;
	
		public Font deathScreenScoreFont;
	
		public Rect deathScreenRightTextRect;
	
		public Rect deathScreenLeftTextRect;
		
		public float deathScreenTextPadding;
		
		public float buttonsPaddingY;
		public Vector2 buttonsSize;
		public Vector2 pauseButtonsPos;
		
		public Rect deathScreenTwitterRect;
		public Rect deathScreenFacebookRect;
	
		public Texture2D deathScreenTwitterButton;
		public Texture2D deathScreenFacebookButton;
		/// <summary>
		/// Maps a type to its inspector-assigned menu; None and any other value give null, which
		/// SetMenuVisibility skips.
		/// </summary>
		private Transform GetMenu (UIType type)
		{
				switch (type) {
				case UIController.UIType.InGame: 
						return this.inGameMenu;
				case UIController.UIType.Pause: 
						return this.pausedMenu;
				case UIController.UIType.DeathScreen: 
						return this.deathScreenMenu;
				case UIController.UIType.IAP: 
						return this.IAP;
				default: 
						return null;
				}
		}

	public string PayProduct = String.Empty;

	private static bool isInitialized = false;

	private void SetMenuVisibility(UIType type, bool v)
	{
		var menu = GetMenu(type);
		if (menu != null)
		{
			// Activates or deactivates the menu object together with all of its children.
			menu.gameObject.SetActiveRecursively (v);
		}
	}

	private void HideMenu (UIType type)
	{
		SetMenuVisibility (type, false);
	}
	private void ShowMenu (UIType type)
	{
		SetMenuVisibility (type, true);
	}

	/// <summary>
	/// Hide runs before Show, so passing the current type again leaves that menu visible. For
	/// example, going from InGame to Pause deactivates inGameMenu, activates pausedMenu and stops
	/// OnGUI from drawing the HUD.
	/// </summary>
	public void SetUiType (UIType type)
	{
		HideMenu (CurrentType);
		ShowMenu (type);

		CurrentType = type;
	}

	/// <summary>
	/// Instance is set before any menu is touched. The pause menu is drawn inside MenuScreen's own
	/// GUI pass through its event, not from this class's OnGUI. All menu objects start inactive,
	/// while CurrentType stays InGame.
	/// </summary>
	void Awake ()
	{
		
		CallFBInit();
		
		// Set singleton
		Instance = this;
		
		// Configure pause menu
		this.pausedMenu.GetComponent<MenuScreen> ().OnNonScrollViewGUI += this.DrawPauseMenu;
		
		// Disable all menus
		this.HideMenu (UIController.UIType.InGame);
		this.HideMenu (UIController.UIType.Pause);
		this.HideMenu (UIController.UIType.DeathScreen);
		this.HideMenu (UIController.UIType.IAP);
	}
	
	// Use this for initialization
	void Start ()
	{
		// Starts the bar empty before the first Update writes a real value.
		alcoholBar.Progress = 0f;
		Ads ads = Ads.Instance;
	}
	/// <summary>
	/// Subscribing and unsubscribing in pairs means a disabled or destroyed controller gets no
	/// store callbacks.
	/// </summary>
	void OnEnable(){
		IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
	}
	
	void OnDisable(){
		IOSInAppPurchaseManager.OnTransactionComplete -= OnTransactionComplete;
	}
	/// <summary>
	/// A purchase grants rewards only when the state is Purchased and the product is the pack5
	/// identifier: 120000 through BuyBottleOnStore, the pro flag, and the UnlockAll pref set to 1.
	/// The screen then switches to the death screen. Any other purchased product, and any state not
	/// listed, does nothing here.
	/// </summary>
	void OnTransactionComplete (IOSStoreKitResult response) {
	
	switch(response.State) {
		case InAppPurchaseState.Purchased:				
			if(response.ProductIdentifier == BottlesMenuController.CoinsIAP_pack5) {
				StatsController.Instance.BuyBottleOnStore (120000);
				StatsController.Instance.SetGameUpgradedToProVersion();
				Debug.Log("Promotion IAP");
				
				// Playerprefs
				PlayerPrefs.SetInt("UnlockAll",1);
				
				// Show Death screen
				Instance.SetUiType (UIController.UIType.DeathScreen);

			}
			
		break;
			
		case InAppPurchaseState.Deferred:					
			break;
			
		case InAppPurchaseState.Failed:	
			// This needs a MenuScreen on the same GameObject as this controller.
			GetComponent<MenuScreen>().ShowDialog("Purchase failed","The purchase failed.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
			break;
			
		}
	}

	void Update ()
	{
		this.UpdateAlcoholBar ();
	}

	/// <summary>
	/// Outside survival mode, the bar counts down the active PowerUp: a power-up Progress of 0.25
	/// shows 0.75. With no PowerUp component, the bar is hidden. In survival mode, Alcohol 40 gives
	/// 0.4, and visibility stays whatever was last set.
	/// </summary>
	void UpdateAlcoholBar ()
	{
		if (!GameController.IsSurvival) {
			var powerUp = PersonController.Instance.GetComponent<PowerUp>();
			if (powerUp != null)
			{
				alcoholBar.Show ();
				alcoholBar.Progress = 1f - powerUp.Progress;
			}
			else
			{
				alcoholBar.Hide ();
			}
		}
		else
		{
			alcoholBar.Progress = PersonController.Instance.Alcohol / 100f;
		}
	}

	/// <summary>
	/// The Pause branch is empty because DrawPauseMenu runs through the MenuScreen event hooked up
	/// in Awake.
	/// </summary>
	void OnGUI ()
	{
	
		
		switch (this.CurrentType) {
		case UIController.UIType.InGame: 
				DrawInGameMenu ();
				break;
		case UIController.UIType.Pause: 
				
			break;
		case UIController.UIType.DeathScreen: 
				DrawDeathScreenMenu ();
				break;
		case UIController.UIType.IAP: 
				DrawIAPPromo ();
				break;
		}
	}

	/// <summary>
	/// The three buttons stack from pauseButtonsPos.y + 15, each buttonsPaddingY lower. With y =
	/// 100 and padding 60, they sit at 115, 175 and 235 before scaling. The skin is restored at the
	/// end because GUI.skin is global to later GUI calls.
	/// </summary>
	void DrawIAPPromo ()
	{
	
		GUI.skin = this.menuSkin;
		
		// Position
		float y = 15f;

		
		// ========================
		// Draw buy button
		GUI.backgroundColor = Color.white;
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Buy Now"))
		{
		// Only starts the purchase; the result arrives later in OnTransactionComplete.
		IOSInAppPurchaseManager.Instance.buyProduct (BottlesMenuController.CoinsIAP_pack5);
		}
		
		// Increment Position
		y += this.buttonsPaddingY;
		// ========================
		// Draw shop button
		GUI.backgroundColor = Color.gray;
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Store"))
		{
				// Passes the same Reset argument as the death screen's Main Menu button.
				GameController.Instance.Reset (0);
		}
		
		// Increment Position
		y += this.buttonsPaddingY;
		// ========================
		GUI.backgroundColor = Color.white;
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Play Again"))
		{
				Instance.SetUiType (UIController.UIType.DeathScreen);
		}
		GUI.skin = this.inGameSkin;
	}
	
	
	
	void DrawDeathScreenMenu ()
	{
		// Set GUI skin
		GUI.skin = this.menuSkin;
		
		// Position
		float y = 15f;
		
		
		// ========================
		// Draw play again button
		GUI.backgroundColor = Color.white;
		
		// The pref is written on the first pass, so the rating prompt or interstitial fires once
		// per stored preferences. It does not fire on every death or on every OnGUI call, even
		// though OnGUI can run several times per frame.
		if (PlayerPrefs.GetInt("IsPromoteFree",0) == 0)
		{
			PlayerPrefs.SetInt("IsPromoteFree",1);
			
			// The rating prompt appears only if this version is unrated and the review reward is
			// enabled; otherwise an interstitial ad is shown. The user's choice comes back through
			// onRatePopUpClose.
			if (!UniRate.Instance.ratedThisVersion && Ads.Instance.is_EnableReviewReward())
			{	
				MobileNativeRateUs rate = new MobileNativeRateUs("Hey, hope you like our Run Game?", "We'll give you 3000 Coins, for your review!", "Rate 5 Star and Get 3000 Coins", "Ask Later", "No Thanks");
				rate.SetAndroidAppUrl("https://play.google.com/store/apps/details?id=" + UniRate.Instance.marketPackageName);
				rate.SetAppleId(UniRate.Instance.appStoreID.ToString());
				rate.OnComplete += onRatePopUpClose;
				rate.Start();
			}
			else
			{
					Ads.Instance.showInterstitial();
			}
		}
		
		// Draw play again button
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Play again"))
		{
				// Play again uses Reset(1) and Main Menu uses Reset(0), the same pairing as the
				// pause menu's confirm callbacks.
				GameController.Instance.Reset (1);
		}
		
		// Increment Position
		y += this.buttonsPaddingY;
		// ========================
		// Draw main menu button
		
		
		GUI.backgroundColor = Color.white;
		
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Main Menu"))
		{
				GameController.Instance.Reset (0);
		}
		
		
		// Set deathScreenTextStyle
		GUIStyle deathScreenTextStyle = new GUIStyle () {
				font = this.deathScreenTextFont,
				alignment = TextAnchor.MiddleCenter,
		};
		// The styles are rebuilt on each OnGUI call, so changes to the font fields take effect
		// immediately.
		deathScreenTextStyle.normal.textColor = Color.green;
		
		// Draw text
		GUI.Label (Tools.ScaleRect (this.deathScreenTextRect), "You can do much better!", deathScreenTextStyle);
		
		// Set deathScreenTextStyle
		GUIStyle deathScreenScoreTextStyle = new GUIStyle () {
				font = this.deathScreenScoreFont,
				alignment = TextAnchor.MiddleCenter,
		};
		deathScreenScoreTextStyle.normal.textColor = Color.green;
		// Draw text
		GUI.Label (Tools.ScaleRect (this.deathScreenScoreRect), string.Format ("{0:N0}", StatsController.Instance.Score), deathScreenScoreTextStyle);
		
		// Text style
		GUIStyle textStyle = new GUIStyle () {
				font = menuSkin.font,
				alignment = TextAnchor.LowerRight,
		};
		textStyle.normal.textColor = Color.white;
		
		// Text style
		GUIStyle valueStyle = new GUIStyle () {
				font = Rightfont,
				alignment = TextAnchor.LowerLeft,
		};
		valueStyle.normal.textColor = new Color(0f,1f,1f);
		// Draw left
		y = 0f;
		// Labels are right-aligned in the left rect and values left-aligned in the right rect, so
		// each pair meets at the gap between the rects.
		GUI.Label (Tools.ScaledRect (this.deathScreenLeftTextRect.x, this.deathScreenLeftTextRect.y + y, this.deathScreenLeftTextRect.width, this.deathScreenLeftTextRect.height), string.Format ("{0}", "Distance:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.deathScreenRightTextRect.x, this.deathScreenRightTextRect.y + y, this.deathScreenRightTextRect.width, this.deathScreenRightTextRect.height), string.Format ("{0} m", StatsController.Instance.Distance), valueStyle);
		
		// Inc y
		y += this.deathScreenTextPadding;
		
		// Draw left
		GUI.Label (Tools.ScaledRect (this.deathScreenLeftTextRect.x, this.deathScreenLeftTextRect.y + y, this.deathScreenLeftTextRect.width, this.deathScreenLeftTextRect.height), string.Format ("{0}", "Gems:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.deathScreenRightTextRect.x, this.deathScreenRightTextRect.y + y, this.deathScreenRightTextRect.width, this.deathScreenRightTextRect.height), string.Format ("{0}", StatsController.Instance.BottlesCount), valueStyle);
		
		// Inc y
		y += this.deathScreenTextPadding;
		
		// Draw left
		GUI.Label (Tools.ScaledRect (this.deathScreenLeftTextRect.x, this.deathScreenLeftTextRect.y + y, this.deathScreenLeftTextRect.width, this.deathScreenLeftTextRect.height), string.Format ("{0}", "Multiplier:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.deathScreenRightTextRect.x, this.deathScreenRightTextRect.y + y, this.deathScreenRightTextRect.width, this.deathScreenRightTextRect.height), string.Format ("{0} x", StatsController.Instance.Multiplier), valueStyle);
		
		// Return GUI skin
		GUI.skin = this.inGameSkin;
	}
	
	void DrawSocialButtons ()
	{
		// Draw facebook button
		if (AudioController.ButtonSound(Tools.ScaleRect (this.deathScreenFacebookRect),this.deathScreenFacebookButton))
		{
		

		}
	}

	/// <summary>
	/// Buttons are drawn on every call, but their actions fire only when handleTap is true. The
	/// pressed text colour also reflects that: dark red when taps are handled, white otherwise.
	/// </summary>
	void DrawPauseMenu (bool handleTap)
	{
		GUI.skin = this.menuSkin;
		
		// Set resume button color
		
		GUIStyle btnstyle = new GUIStyle (	GUI.skin.button) {
				active = {textColor = handleTap == true ? new Color(0.2f, 0f, 0f) : UnityEngine.Color.white}
		};
		// Position
		float y = 0f;
		
		// ========================
		// Draw resume button
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x,this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Resume", btnstyle) && handleTap)
		{
				GameController.Resume ();
		}
		
		// Increment Position
		y += this.buttonsPaddingY;
		// ========================
		// Draw new game button
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x, this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "New Game", btnstyle) && handleTap)
		{
				// New Game and Main Menu both ask for confirmation first; only the Yes callback
				// resets, with 1 and 0 respectively.
				this.pausedMenu.GetComponent<MenuScreen> ().ShowDialog ("Wise Decision?", "Are you sure you want to start a new game?\nYour progress would be lost.", MenuScreen.DialogInfo.DialogButtonsType.YesNo, () => {
						GameController.Instance.Reset (1);
				}, null, null);
		}
		
		// Increment Position
		y += this.buttonsPaddingY;
		// ========================
		// Draw main menu button
		if (AudioController.ButtonSound (Tools.ScaledRect (this.pauseButtonsPos.x, this.pauseButtonsPos.y + y, buttonsSize.x, buttonsSize.y, true, false), "Main Menu", btnstyle) && handleTap)
		{
				this.pausedMenu.GetComponent<MenuScreen> ().ShowDialog ("Wise Decision?", "Are you sure you want to return to menu?\nYour progress would be lost.", MenuScreen.DialogInfo.DialogButtonsType.YesNo, () => {
						GameController.Instance.Reset (0);
				}, null, null);
		}
		
		// Text style
		GUIStyle textStyle = new GUIStyle () {
				font = menuSkin.font,
				alignment = TextAnchor.LowerRight,
				normal = {textColor = new Color(1f,1f,1f)}
		};
		
		// Text style
		GUIStyle valueStyle = new GUIStyle () {
				font = Resources.Load ("Mido-score") as Font,
				alignment = TextAnchor.LowerLeft,
				normal = {textColor = new Color(0f,1f,1f)}
		};
		
		// Draw left
		y = 0f;
		// Four rows follow, each pauseMenuTextPadding lower: score, distance, gems from
		// BottlesCount, and multiplier.
		GUI.Label (Tools.ScaledRect (this.pauseMenuLeftTextRect.x, this.pauseMenuLeftTextRect.y + y, this.pauseMenuLeftTextRect.width, this.pauseMenuLeftTextRect.height), string.Format ("{0}", "Score:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.pauseMenuRightTextRect.x, this.pauseMenuRightTextRect.y + y, this.pauseMenuRightTextRect.width, this.pauseMenuRightTextRect.height), string.Format ("{0:N0}", StatsController.Instance.Score), valueStyle);
		
		// Inc y
		y += this.pauseMenuTextPadding;
		
		// Draw left
		GUI.Label (Tools.ScaledRect (this.pauseMenuLeftTextRect.x, this.pauseMenuLeftTextRect.y + y, this.pauseMenuLeftTextRect.width, this.pauseMenuLeftTextRect.height), string.Format ("{0}", "Distance:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.pauseMenuRightTextRect.x, this.pauseMenuRightTextRect.y + y, this.pauseMenuRightTextRect.width, this.pauseMenuRightTextRect.height), string.Format ("{0} m", StatsController.Instance.Distance), valueStyle);
		
		// Inc y
		y += this.pauseMenuTextPadding;
		
		// Draw left
		GUI.Label (Tools.ScaledRect (this.pauseMenuLeftTextRect.x, this.pauseMenuLeftTextRect.y + y, this.pauseMenuLeftTextRect.width, this.pauseMenuLeftTextRect.height), string.Format ("{0}", "Gems:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.pauseMenuRightTextRect.x, this.pauseMenuRightTextRect.y + y, this.pauseMenuRightTextRect.width, this.pauseMenuRightTextRect.height), string.Format ("{0}", StatsController.Instance.BottlesCount), valueStyle);
		
		// Inc y
		y += this.pauseMenuTextPadding;
		
		// Draw left
		GUI.Label (Tools.ScaledRect (this.pauseMenuLeftTextRect.x, this.pauseMenuLeftTextRect.y + y, this.pauseMenuLeftTextRect.width, this.pauseMenuLeftTextRect.height), string.Format ("{0}", "Multiplier:"), textStyle);
		GUI.Label (Tools.ScaledRect (this.pauseMenuRightTextRect.x, this.pauseMenuRightTextRect.y + y, this.pauseMenuRightTextRect.width, this.pauseMenuRightTextRect.height), string.Format ("{0} x", StatsController.Instance.Multiplier), valueStyle);
	}

	void DrawInGameMenu ()
	{
		GUI.skin = inGameSkin;
		
		// Switch camera button
		if (AudioController.ButtonSound (Tools.ScaleRect (this.cameraButtonRect, true), cameraButton)) {
			// Far switches to Close, and every other view value switches to Far.
			PersonController.PersonView = PersonController.PersonView == PersonController.ViewType.Far
				? PersonController.ViewType.Close
					: PersonController.ViewType.Far;
		}

		// Pause button
		if (AudioController.ButtonSound (Tools.ScaleRect (this.pauseButtonRect, new Tools.BoolVector2 () { y = true }), pauseButton)) {
			GameController.Pause ();
		}

		// Power-up icons go through ButtonSound, but the result is ignored, so they only display.
		// Types missing from the switch draw no icon.
		if (!GameController.IsSurvival) {
			var powerUp = PersonController.Instance.GetComponent<PowerUp>();
			if (powerUp != null) {
				switch (powerUp.powerUpType) {
				case PowerUp.PowerUpType.GoldenStaff:
					AudioController.ButtonSound (Tools.ScaledRect (this.powerUpIconRect.x, this.powerUpIconRect.y, this.powerUpIconRect.width, this.powerUpIconRect.height), goldenStaffIcon);
					break;
				case PowerUp.PowerUpType.WormHole:
					AudioController.ButtonSound (Tools.ScaledRect (this.powerUpIconRect.x, this.powerUpIconRect.y, this.powerUpIconRect.width, this.powerUpIconRect.height), wormholeIcon);
					break;
				case PowerUp.PowerUpType.WineBooster:
						AudioController.ButtonSound (Tools.ScaledRect (this.powerUpIconRect.x, this.powerUpIconRect.y, this.powerUpIconRect.width, this.powerUpIconRect.height), wineBoosterIcon);
					break;
				case PowerUp.PowerUpType.TigerClaw:
					AudioController.ButtonSound (Tools.ScaledRect (this.powerUpIconRect.x, this.powerUpIconRect.y, this.powerUpIconRect.width, this.powerUpIconRect.height), tigerClawIcon);
					break;
				}
			}
		}
		else
		{
				AudioController.ButtonSound (Tools.ScaledRect (this.bottleIconRect.x, this.bottleIconRect.y, this.bottleIconRect.width, this.bottleIconRect.height), bottleIcon);
		}
	}
	
	void  FacebookShareOnClicked ()
	{

	}

	void TwitterShareOnClicked()
	{

	}

	private static void OnFacebookLogin() {
		FacebookShowPostMessageDialog();
	}

	public static void  FacebookShowPostMessageDialog () {
	}
	
	void  OnFacebookMessageSent ()
	{
		// This needs a MenuScreen on the death screen menu object.
		this.deathScreenMenu.GetComponent<MenuScreen> ().ShowDialog ("Sent successfully", "Your message was sent successfully.", MenuScreen.DialogInfo.DialogButtonsType.Ok, null, null, null);
	}
	
	private static void OnTwitterLogin() {
		TwitterComposeTweet();
	}
	
	public static void  TwitterComposeTweet ()
	{
	}
	
	void  CallFBInit ()
	{
	}


	[HideInInspector]
	bool  isInit;
	void  OnInitComplete ()
	{
		isInit = true;
	}
	void  OnHideUnity ( bool  isGameShown)
	{
		Debug.Log ("Is game showing? " + isGameShown);
	}
	IEnumerator  TakeScreenshot ()
	{
		// Waits for the end of the frame so ReadPixels copies a fully rendered image.
		yield return new WaitForEndOfFrame ();
	 
		int width = Screen.width;
		int height = Screen.height;
		// RGB24 with no mipmaps, at the current screen size.
		Texture2D tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		// Read screen contents into the texture
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		// Apply commits the pixels written by ReadPixels before the texture is encoded.
		tex.Apply ();
	 
		byte[] screenshot = tex.EncodeToPNG ();
	 
		var wwwForm = new WWWForm ();
		// The PNG bytes go under the image field, followed by a text field with the current score
		// appended.
		wwwForm.AddBinaryData ("image", screenshot, "InteractiveConsole.png");
		wwwForm.AddField ("I just made Score in Gangnam Fly ", "herp derp.  I did a thing!  Did I do this right?"+StatsController.Instance.Score);

	}
	void  TwitterReponse (string  str)
	{
		if (str == "Follow successfull") {
		}
	}

	/// <summary>
	/// Every listed outcome ends with an interstitial ad. Rated and Declined both mark this version
	/// as rated, and only Rated grants 3000 through BuyBottleOnStore and shows a thank-you message.
	/// Remind leaves the rated flag unset.
	/// </summary>
	void onRatePopUpClose(MNDialogResult result) {
		switch(result) 
		{
		case MNDialogResult.RATED:
		
			Debug.Log("Rate button pressed");
		    
			UniRate.Instance.ratedThisVersion = true;
			// Get bonus rate
			StatsController.Instance.BuyBottleOnStore(3000);
			new MobileNativeMessage ("Congratulation you Get 3000 coins", "Thanks for rate our game");
			
			// Show interstitial
			Ads.Instance.showInterstitial();
		
			
			break;
		case MNDialogResult.REMIND:
			Debug.Log("Remind button pressed");
			Ads.Instance.showInterstitial();
			break;
		case MNDialogResult.DECLINED:
			Debug.Log("Decline button pressed");
			Ads.Instance.showInterstitial();
			UniRate.Instance.ratedThisVersion = true;
			break;
		}
	}
}
