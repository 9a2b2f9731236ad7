/*
 * Builds the coin store screen, which has paid coin packs and free reward actions, and draws it
 * with Unity's immediate-mode GUI. Start calls InitButtons to fill the static
 * BottlesButton.Instance list, copies the inspector skins, fonts and layout into every entry, and
 * subscribes OnBottlesButtonClicked to each one. It also hooks DisplayContent into MenuScreen's
 * scroll-view callback and asks the iOS purchase manager to load its store. A tap on a row's
 * background raises BottlesButtonClicked. Pack rows are then passed to buyProduct, and reward rows
 * go to handlers that grant coins, open their target and store a claimed flag in PlayerPrefs, so
 * the row stops being listed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BottlesMenuController : MonoBehaviour {
	/// <summary>
	/// These ids are looked up by GetNonBoughtButtonsById and matched in OnBottlesButtonClicked's
	/// switch. Each one is also combined with IsBoughtPlayerPrefsSuffix to form a PlayerPrefs key,
	/// so renaming an id loses its stored claimed flag.
	/// </summary>
	private const string Pack1ButtonId = "Pack1";
	private const string Pack2ButtonId = "Pack2";
	private const string Pack3ButtonId = "Pack3";
	private const string Pack4ButtonId = "Pack4";
	private const string Pack5ButtonId = "Pack5";
	private const string ShareOnFacebookButtonId = "ShareOnFacebook";
	private const string ShareOnTwitterButtonId = "ShareOnTwitter";
	private const string LikeOnFacebookButtonId = "LikeOnFacebook";
	private const string FollowOnTwitterButtonId = "FollowOnTwitter";
	private const string SubscribeOnYoutubeButtonId = "SubscribeOnYoutube";
	private const string ReviewInAppStoreButtonId = "ReviewInAppStore";

	/// <summary>
	/// Within this class the pack quantities only fill BottlesCount for the row label. The reward
	/// quantities are credited through AddBottlesToTotalBottlesCount when the row is tapped.
	/// </summary>
	private const int Pack1_Quantity = 7500;
	private const int Pack2_Quantity = 45000;
	private const int Pack3_Quantity = 180000;
	private const int Pack4_Quantity = 500000;
	private const int Pack5_Quantity = 1200000;
	private const int ShareOnFacebookBottlesQuantity = 500;
	private const int ShareOnTwitterBottlesQuantity = 500;
	private const int LikeOnFacebookBottlesQuantity = 1000;
	private const int FollowOnTwitterBottlesQuantity = 1000;
	private const int SubscribeOnYoutubeBottlesQuantity = 1000;
	private const int ReviewInAppStoreBottlesQuantity = 1000;
	
	private const string LikeOnFacebookURL = "https://www.facebook.com/elnevostudio";
	
	/// <summary>
	/// Store product identifiers passed to IOSInAppPurchaseManager.buyProduct. pack5 is public, so
	/// it can be read from outside this class.
	/// </summary>
	static string CoinsIAP_pack1 = "com.jallelia.ironmancraft.pack1";
	static string CoinsIAP_pack2 = "com.jallelia.ironmancraft.pack2";
	static string CoinsIAP_pack3 = "com.jallelia.ironmancraft.pack3";
	static string CoinsIAP_pack4 = "com.jallelia.ironmancraft.pack4";
	public static string CoinsIAP_pack5 = "com.jallelia.ironmancraft.pack5";
	
	private static bool IsIpad()
	{
		return false;

	}
	
	/// <summary>
	/// The static Instance acts only as a holder: its Buttons list carries the real rows, and the
	/// helpers in MenuListButton run against that list.
	/// </summary>
	private class BottlesButton : MenuListButton {
		public static BottlesButton Instance;
		
		/// <summary>
		/// Raised from DisplayButton after a background tap; Start subscribes the controller's
		/// OnBottlesButtonClicked to every row.
		/// </summary>
		public event BottlesButtonEventsHandler BottlesButtonClicked;
		public delegate void BottlesButtonEventsHandler(BottlesButton button);
		
		public bool IsFree { get; set; }
		public int BottlesCount { get; set; }
		public float Price { get; set; }
		public Texture2D Icon { get; set; }
		public BottlesButtonType ButtonType { get; set; }
		public string InAppPurchaseId { get; set; }
		public GUISkin InGameSkin { get; set; }
		public GUISkin OptionsSkin { get; set; }
		
		/// <summary>
		/// Each call replaces Instance with a fresh list, which drops any handlers attached to the
		/// previous rows, so Start must subscribe again afterwards. Pack rows start unbought on
		/// every run. Reward rows restore IsBought from PlayerPrefs, where a missing key reads as 0
		/// and so as false. Reward rows leave Price at 0, which DisplayButton shows as "Free".
		/// </summary>
		public static void InitButtons() {
			Instance = new BottlesButton() {
				Buttons = new List<MenuListButton>() {
					new BottlesButton() { Id = BottlesMenuController.Pack1ButtonId, 
						Name = "Get 7500 Coins", 
						BottlesCount = BottlesMenuController.Pack1_Quantity,
						IsBought = false,
						Price = 3.99f, 
						ButtonType = BottlesButtonType.InAppPurchase,
						InAppPurchaseId = BottlesMenuController.CoinsIAP_pack1
					},
					new BottlesButton() { Id = BottlesMenuController.Pack2ButtonId, 
						Name = "Get 45000 Coins", 
						BottlesCount = BottlesMenuController.Pack2_Quantity,
						IsBought = false,
						Price = 8.99f, 
						ButtonType = BottlesButtonType.InAppPurchase,
						InAppPurchaseId = BottlesMenuController.CoinsIAP_pack2
					},
					new BottlesButton() { Id = BottlesMenuController.Pack3ButtonId, 
						Name = "Get 180000 Coins", 
						BottlesCount = BottlesMenuController.Pack3_Quantity,
						IsBought = false,
						Price = 10.99f, 
						ButtonType = BottlesButtonType.InAppPurchase,
						InAppPurchaseId = BottlesMenuController.CoinsIAP_pack3
					},new BottlesButton() { Id = BottlesMenuController.Pack4ButtonId, 
						Name = "Get 500000 Coins", 
						BottlesCount = BottlesMenuController.Pack4_Quantity,
						IsBought = false,
						Price = 12.99f, 
						ButtonType = BottlesButtonType.InAppPurchase,
						InAppPurchaseId = BottlesMenuController.CoinsIAP_pack4
					},new BottlesButton() { Id = BottlesMenuController.Pack5ButtonId, 
						Name = "Get 1200000 Coins", 
						BottlesCount = BottlesMenuController.Pack5_Quantity,
						IsBought = false,
						Price = 14.99f, 
						ButtonType = BottlesButtonType.InAppPurchase,
						InAppPurchaseId = BottlesMenuController.CoinsIAP_pack5
					}, new BottlesButton() { Id = BottlesMenuController.ShareOnFacebookButtonId, 
						Name = "Share Hero Run", 
						BottlesCount = BottlesMenuController.ShareOnFacebookBottlesQuantity,
						IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(BottlesMenuController.ShareOnFacebookButtonId + BottlesMenuController.IsBoughtPlayerPrefsSuffix)),
						Icon = Resources.Load("facebook-share") as Texture2D,
						ButtonType = BottlesButtonType.SocialPromotion
					}, new BottlesButton() { Id = BottlesMenuController.LikeOnFacebookButtonId, 
						Name = "Like On Facebook", 
						IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(BottlesMenuController.LikeOnFacebookButtonId + BottlesMenuController.IsBoughtPlayerPrefsSuffix)),
						BottlesCount = BottlesMenuController.LikeOnFacebookBottlesQuantity,
						Icon = Resources.Load("facebook-like") as Texture2D,
						ButtonType = BottlesButtonType.SocialPromotion
					}, new BottlesButton() { Id = BottlesMenuController.SubscribeOnYoutubeButtonId, 
						Name = "Watch Video", 
						IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(BottlesMenuController.SubscribeOnYoutubeButtonId + BottlesMenuController.IsBoughtPlayerPrefsSuffix)),
						BottlesCount = BottlesMenuController.SubscribeOnYoutubeBottlesQuantity,
						Icon = Resources.Load("youtube-subscribe") as Texture2D,
						ButtonType = BottlesButtonType.SocialPromotion
					}, new BottlesButton() { Id = BottlesMenuController.ReviewInAppStoreButtonId, 
						Name = "Review in APP store", 
						IsBought = Convert.ToBoolean(PlayerPrefs.GetInt(BottlesMenuController.ReviewInAppStoreButtonId + BottlesMenuController.IsBoughtPlayerPrefsSuffix)),
						BottlesCount = BottlesMenuController.ReviewInAppStoreBottlesQuantity,
						ButtonType = BottlesButtonType.SocialPromotion
					}
				} 
			};
		}
		
		/// <summary>
		/// padding is a vertical offset added to every rect's y. Elements are drawn in this order:
		/// Buy button, background, icon, name, count and price, and later elements appear on top.
		/// Only the background tap changes state or raises the event.
		/// </summary>
		public override void DisplayButton(float padding, bool handleTap) {
			GUI.skin = MenuSkin;

			BottlesButtonInfo i = (IsChecked ? (BottlesButtonInfo)Info : (BottlesButtonInfo)Info);
			
			// A new GUIStyle is built on every OnGUI pass, so changes to OptionsSkin take effect
			// on the next frame.
			GUIStyle bottleCountStyle = new GUIStyle(OptionsSkin.button) { font = ButtonNameFont, padding = { top = 2 } };
			if (GUI.Button(Tools.ScaledRect(i.buyButtonRect.x, i.buyButtonRect.y + padding, i.buyButtonRect.width, i.buyButtonRect.height, false, false), "Buy", bottleCountStyle)) {
				Debug.Log("Buy button '" + Name + "' clicked");
			}
			GUIStyle bgStyle = new GUIStyle() { normal = { background = ButtonBackground } };
			// ButtonSound is evaluated before handleTap, so the background is always drawn. The
			// tap only counts when handleTap is true. On a tap, every row is unchecked, then this
			// row is toggled through SetChecked (bought rows stay unchecked), and then listeners
			// are notified.
			if (AudioController.ButtonSound(Tools.ScaledRect(i.backgroundRect.x, i.backgroundRect.y + padding, i.backgroundRect.width, i.backgroundRect.height, true, false), string.Empty, bgStyle) && handleTap) {
				Instance.UncheckAll();
				SetChecked(this);

				if (BottlesButtonClicked != null) {
					BottlesButtonClicked(this);
				}
			}
			// The icon is drawn as a button only when one was loaded, and its click result is
			// ignored.
			if (Icon != null) {
				GUIStyle iconStyle = new GUIStyle() { normal = { background = Icon } };
				AudioController.ButtonSound(Tools.ScaledRect(i.iconRect.x, i.iconRect.y + padding, i.iconRect.width, i.iconRect.height, false, false), string.Empty, iconStyle);
			}
			GUIStyle nameStyle = new GUIStyle() { font = ButtonNameFont, alignment = TextAnchor.MiddleLeft, normal = { textColor = new Color(0.04f, 0.25f, 0.25f)} };
			// The name moves right by the icon width plus iconPadding.width when an icon exists.
			// For example, nameRect.x 100, icon width 64 and padding 10 give 174 before scaling.
			GUI.Label(Tools.ScaledRect(i.nameRect.x + (Icon != null ? i.iconPadding.width + i.iconRect.width : 0), i.nameRect.y + padding, i.nameRect.width, i.nameRect.height, false, false), Name, nameStyle);
			// The count text is dark teal for bought rows and black otherwise.
			GUIStyle bottlesStyle = new GUIStyle() { font = InGameSkin.font, alignment = TextAnchor.MiddleRight, normal = { textColor = (IsBought ? new Color(0.04f, 0.25f, 0.25f) : new Color(0f, 0f, 0f)) } };
			// The "N0" format adds group separators and no decimals, so 1200000 shows as
			// "1,200,000" under an English culture.
			GUI.Label(Tools.ScaledRect(i.bottlesRect.x, i.bottlesRect.y + padding, i.bottlesRect.width, i.bottlesRect.height, false, false), string.Format("{0:N0}", BottlesCount), bottlesStyle);
			GUIStyle priceStyle = new GUIStyle() { font = i.priceFont, alignment = TextAnchor.MiddleRight, normal = { textColor = new Color(0f, 0f, 0f) } };
			// A positive price shows as "$8.99". Zero or a negative value shows "Free".
			if (Price > 0f) {
				GUI.Label(Tools.ScaledRect(i.priceRect.x, i.priceRect.y + padding, i.priceRect.width, i.priceRect.height, false, false), string.Format("${0:0.00}", Price), priceStyle);
			} else {
				GUI.Label(Tools.ScaledRect(i.priceRect.x, i.priceRect.y + padding, i.priceRect.width, i.priceRect.height, false, false), "Free", priceStyle);
			}
		}
	}

	/// <summary>
	/// One shared instance of this layout is assigned as both Info and CheckedInfo on every row, so
	/// editing it in the inspector moves all rows together.
	/// </summary>
	[System.Serializable]
	public class BottlesButtonInfo : MenuListButton.ButtonInfo {
		public Rect iconRect;
		public Rect bottlesRect;
		public Rect priceRect;
		public Font priceFont;
		public Rect iconPadding;
		public Rect buyButtonRect;
	}
	
	public enum BottlesButtonType {
		InAppPurchase,
		SocialPromotion
	}

	/// <summary>
	/// Inspector values that Start copies into each row after InitButtons.
	/// </summary>
	public GUISkin menuSkin;
	public GUISkin optionsSkin;
	public GUISkin inGameSkin;
	public Texture2D buttonBackground;
	public BottlesButtonInfo buttonsInfo;
	public Font buttonNameFont;
	/// <summary>
	/// Passed to MenuScreen.DisplayButtonsSeries to lay out the "Free Gems" series.
	/// </summary>
	public MenuScreen.ButtonsSeriesInfo seriesInfo;
	public Rect backButtonRect;


	/// <summary>
	/// Tapping this banner area starts a purchase of pack1 directly from OnGUI.
	/// </summary>
	public Rect bannerRect;
	public GUIStyle customGUIStyle;
	static Dictionary<string, int> ip ;

	/// <summary>
	/// Appended to a row Id to form its PlayerPrefs key, e.g. "LikeOnFacebook" + "IsBought" gives
	/// "LikeOnFacebookIsBought". A value of 1 marks the reward as claimed.
	/// </summary>
	private const string IsBoughtPlayerPrefsSuffix = "IsBought";
	
	// Use this for initialization
	void Start() {
		// InitButtons must run before the loop, because the loop reads Instance.Buttons. The cast
		// to BottlesButton holds because InitButtons puts only BottlesButton objects in that list.
		GetComponent<MenuScreen>().OnScrollViewGUI += DisplayContent;

		BottlesButton.InitButtons();
		foreach (BottlesButton button in BottlesButton.Instance.Buttons) {
			button.ButtonBackground = buttonBackground;
			button.MenuSkin = menuSkin;
			button.Info = buttonsInfo;
			button.CheckedInfo = buttonsInfo;
			button.OptionsSkin = optionsSkin;
			button.InGameSkin = inGameSkin;
			button.ButtonNameFont = buttonNameFont;
			button.BottlesButtonClicked += OnBottlesButtonClicked;
		}
		// Unity runs OnEnable before Start, so OnStoreKitInitComplete is already subscribed when
		// loadStore begins.
		IOSInAppPurchaseManager.Instance.loadStore();

	}

	/// <summary>
	/// Only logs the outcome, with the product count on success. Purchases are not blocked or
	/// retried on failure.
	/// </summary>
	private static void OnStoreKitInitComplete(ISN_Result result) {
		if (result.IsSucceeded) {
			Debug.Log ("StoreKit Init Succeeded Available products count: " + ISN_Singleton<IOSInAppPurchaseManager>.instance.products.Count.ToString());
			
		} else {
			Debug.Log ("StoreKit Init Failed");
			
		}
	}

	void OnEnable() {
		// The event is static, so each enable adds another delegate. Removing it in OnDisable
		// keeps a single registration across enable and disable cycles.
		IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
	}
	
	void OnDisable() {
		IOSInAppPurchaseManager.OnStoreKitInitComplete -= OnStoreKitInitComplete;
	}


	// Update is called once per frame
	void Update() {
		

	}

	/// <summary>
	/// height starts at 0 and grows by the height of each drawn series.
	/// </summary>
	private void DisplayContent(bool handleTap) {
		float height = 0f;


		
		GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(height), Screen.width, Screen.height));
		
		GUI.EndGroup();
		
		List<MenuListButton> buttons;
		// Like and Watch Video are listed only while unclaimed, and Review is added only when Ads
		// enables its reward. The lookup uses First, so every id here must exist in
		// Instance.Buttons, or an InvalidOperationException is thrown.
		buttons = BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>() { LikeOnFacebookButtonId, SubscribeOnYoutubeButtonId });
		if (Ads.Instance.is_EnableReviewReward()) {
			buttons.AddRange(BottlesButton.Instance.GetNonBoughtButtonsById(new List<string>() { ReviewInAppStoreButtonId }));
		}
		// Once every listed reward is claimed, the list is empty and the whole "Free Gems" section
		// disappears.
		if (buttons.Count != 0) {
			
			GUI.BeginGroup(new Rect(0f, Tools.ScaleScalar(height), Screen.width, Screen.height));
			height += GetComponent<MenuScreen>().DisplayButtonsSeries("Free Gems", buttons, seriesInfo, handleTap);
			GUI.EndGroup();
		}
		
	}

	void OnGUI() {
		GUI.skin = menuSkin;
		// The banner is drawn with customGUIStyle and no text, so its look comes from that style
		// alone.
		if(AudioController.ButtonSound(Tools.ScaleRect(bannerRect), string.Empty, customGUIStyle))
		{
			BuyBottles(CoinsIAP_pack1);

		}
		if (AudioController.ButtonSound(Tools.ScaleRect(backButtonRect, true, false), "Back")) {
			// Clears highlighted rows before leaving, so the store opens without a checked row
			// next time.
			BottlesButton.Instance.UncheckAll();
			SelectModeSceneController.Instance.SetUiType(SelectModeSceneController.UIType.MainMenu);
		}
	}

	void OnBottlesButtonClicked(BottlesButton button) {
		// Pack rows go to the store with their product id, and reward rows are routed by Id. An
		// unmatched Id or type does nothing.
		switch (button.ButtonType) {
			case BottlesButtonType.InAppPurchase:
				BuyBottles(button.InAppPurchaseId);
			break;
			case BottlesButtonType.SocialPromotion:
				switch (button.Id) {
					case BottlesMenuController.ShareOnFacebookButtonId:
						ShareOnFacebook();
					break;
					case BottlesMenuController.ShareOnTwitterButtonId:
						ShareOnTwitter();
					break;
					case BottlesMenuController.LikeOnFacebookButtonId:
						LikeOnFacebook();
					break;
					case BottlesMenuController.FollowOnTwitterButtonId:
						FollowOnTwitter();
					break;
					case BottlesMenuController.SubscribeOnYoutubeButtonId:
						SubscribeOnYoutube();
					break;
					case BottlesMenuController.ReviewInAppStoreButtonId:
						ReviewInAppStore();
					break;
				}
			break;
			default:
			break;
		}

	}

	/// <summary>
	/// Only requests the purchase. No coins are added here.
	/// </summary>
	void BuyBottles(string prod_id)
	{
		IOSInAppPurchaseManager.Instance.buyProduct(prod_id);

	}


	private static void ShareOnFacebook() {
	}
	
	private static void ShareOnTwitter() {
	}
	
	/// <summary>
	/// Coins are credited at the moment of the tap, before the page opens. Marking the row bought
	/// removes it from the next DisplayContent pass.
	/// </summary>
	private static void LikeOnFacebook() {
		AddBottlesToTotalBottlesCount(BottlesMenuController.LikeOnFacebookBottlesQuantity);
		Application.OpenURL(LikeOnFacebookURL);
		MarkButtonAsBought(LikeOnFacebookButtonId);
	}
	
	private static void FollowOnTwitter() {
		AddBottlesToTotalBottlesCount(BottlesMenuController.FollowOnTwitterBottlesQuantity);
		MarkButtonAsBought(BottlesMenuController.FollowOnTwitterButtonId);
	}
	
	/// <summary>
	/// Credits 1000 coins, then asks Ads to show a rewarded video, then marks the row claimed.
	/// </summary>
	private static void SubscribeOnYoutube() {
		AddBottlesToTotalBottlesCount(BottlesMenuController.SubscribeOnYoutubeBottlesQuantity);
		Ads.Instance.showUnityRewardVDO();
		MarkButtonAsBought(SubscribeOnYoutubeButtonId);
	}
	
	/// <summary>
	/// Credits the coins, asks UniRate to prompt for a rating, and marks the row so it is not
	/// offered again.
	/// </summary>
	private static void ReviewInAppStore() {
		AddBottlesToTotalBottlesCount(BottlesMenuController.ReviewInAppStoreBottlesQuantity);
		UniRate.Instance.RateIfNetworkAvailable();
		MarkButtonAsBought(ReviewInAppStoreButtonId);
	}
	
	/// <summary>
	/// The running coin total is held by StatsController. This class only passes the amount along.
	/// </summary>
	private static void AddBottlesToTotalBottlesCount(int addBottleCount) {
		StatsController.Instance.BuyBottleOnStore(addBottleCount);
	}
	
	/// <summary>
	/// Scans every row, so an id with no matching row changes nothing and writes nothing. A match
	/// sets IsBought in memory and stores 1 under the Id plus the suffix, so the next InitButtons
	/// restores it.
	/// </summary>
	private static void MarkButtonAsBought(string buttonId) {
		foreach (BottlesButton button in BottlesButton.Instance.Buttons) {
			if (button.Id == buttonId) {
				Debug.Log(button.Id);
				button.IsBought = true;
				PlayerPrefs.SetInt(button.Id + BottlesMenuController.IsBoughtPlayerPrefsSuffix, 1);
				
			}
		}
	}

}
