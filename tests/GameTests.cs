using System;
using System.Collections.Generic;
using System.IO;
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game as the example host does, from a fresh engine and empty PlayerPrefs, and
/// plays it through the host's commands.
/// </summary>
public class GameTests {
	/// <summary>
	/// Holds everything written to Console, which Debug.Log and Debug.LogWarning write to; Fresh
	/// replaces it, so a second Fresh inside one test drops the earlier output.
	/// </summary>
	StringWriter log;

	public GameTests() {
		Fresh("EnableAds=true\nEnableRewardReview=true\nEnableCharacterCamera=false\n");
	}

	/// <summary>
	/// Passing null deletes ParseConfig.txt, so ParseConfig.GetAsync gives a faulted task; any
	/// other string becomes the key=value lines the game's flag fetch reads.
	/// </summary>
	void Fresh(string config) {
		Engine.Reset();
		Ads.counter = 0;
		Ads.enableAds = true;
		Ads.iCloudConnected = false;
		if (config == null) {
			File.Delete("ParseConfig.txt");
		} else {
			File.WriteAllText("ParseConfig.txt", config);
		}
		log = new StringWriter();
		Console.SetOut(log);
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) {
			Host.Run(command);
		}
	}

	/// <summary>
	/// List.Find gives the first control with exactly this text, or the default when none matches;
	/// Assert.Null on the result is how the tests check that a row or screen is gone.
	/// </summary>
	static Engine.Control Drawn(string text) {
		return Engine.Drawn.Find(c => c.Text == text);
	}

	/// <summary>
	/// Centre of the control's rect in GUI coordinates; a rect at (440, 200) sized 400 by 300 gives
	/// (640, 350). It is used to tap a control directly through Engine.Tap.
	/// </summary>
	static Vector2 Centre(string text) {
		Rect r = Drawn(text).Rect;
		return new Vector2(r.x + r.width / 2f, r.y + r.height / 2f);
	}

	// How often the log has the text, from now on.
	Func<string, int> Count() {
		// Split on the text gives one more piece than there are occurrences, hence the minus one;
		// "a shown b shown" splits into three pieces, a count of 2.
		int from = log.ToString().Length;
		return text => log.ToString().Substring(from).Split(text).Length - 1;
	}

	[Fact]
	public void StartUpFetchesFlagsSetsUpAdsShowsTheStartupChainAndLoadsTheMenu() {
		// These flags are the opposite of the constructor's, so each of the three Ads flags
		// asserted below must come from the fetched config.
		Fresh("EnableAds=false\nEnableRewardReview=false\nEnableCharacterCamera=true\n");
		Host.Start();
		Assert.Equal("MenuScene", Application.loadedLevelName);
		string text = log.ToString();
		Assert.Contains("Unity Ads: initialized for UNITY_ANDROID_GAME_ID", text);
		Assert.Contains("Chartboost: more apps cached at Default", text);
		Assert.Contains("AdMob: smartBanner banner for ca-app-pub-0000000000000000/0000000000 at BottomCenter", text);
		Assert.True(text.IndexOf("AdMob: interstitial shown") < text.IndexOf("Unity Ads: video shown"));
		Assert.False(Ads.enableAds);
		Assert.False(Ads.Instance.is_EnableReviewReward());
		Assert.True(Ads.Instance.is_EnableCharacterCamera());
		Assert.NotNull(Drawn("Play"));
	}

	[Fact]
	public void StartUpWaitsFifteenSecondsForUnityAdsThenChartboostStandsInAndItsFailureLeavesToo() {
		// With no fill on all three networks nothing ends the start-up wait early, so only the
		// fifteen-second timeout moves the game on.
		Advertisement.noFill = true;
		Chartboost.noFill = true;
		AdMobAndroid.noFill = true;
		Host.Start();
		// At 14 seconds the game must still be on Preload; the next 2 seconds, 16 in all, pass the
		// fifteen-second mark.
		Play("wait 14");
		Assert.Equal("Preload", Application.loadedLevelName);
		Assert.DoesNotContain("AdMob: no interstitial", log.ToString());
		Play("wait 2");
		Assert.Contains("Unity Ads failed to initialize in a timely manner", log.ToString());
		Assert.Contains("Chartboost: no interstitial at Default", log.ToString());
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void InterstitialsFollowAdMobWithChartboostOnEvenCountsAndUnityOnOdd() {
		StartRun();
		Play("wait 1");
		Func<string, int> count = Count();
		Ads.Instance.showInterstitial();
		Assert.Equal(1, count("AdMob: interstitial shown"));
		Assert.Equal(1, count("Chartboost: interstitial shown at HomeScreen"));
		Assert.Equal(0, count("Unity Ads: video shown"));
		Ads.Instance.showInterstitial();
		Assert.Equal(2, count("AdMob: interstitial shown"));
		Assert.Equal(1, count("Unity Ads: video shown"));
		// Chartboost comes with the first call and Unity with the second, so by the rule in the
		// test's name the first call here ran on an even counter and the second on an odd one; 3
		// is the value left after both.
		Assert.Equal(3, Ads.counter);
	}

	[Fact]
	public void WithAdsOffNoInterstitialAndWithNoAdMobFillTheFollowUpStillShowsAndPreloadIsLeft() {
		Fresh("EnableAds=false\nEnableRewardReview=true\nEnableCharacterCamera=false\n");
		Advertisement.noFill = true;
		Host.Start();
		Play("wait 16");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Func<string, int> count = Count();
		Ads.Instance.showInterstitial();
		// With EnableAds=false the menu's interstitial call must log nothing containing either
		// AdMob or shown.
		Assert.Equal(0, count("AdMob"));
		Assert.Equal(0, count("shown"));

		// Only EnableAds is written here, so the other two keys are missing from the config, and
		// ParseConfig.Get throws KeyNotFoundException for a missing key.
		Fresh("EnableAds=true\n");
		AdMobAndroid.noFill = true;
		Host.Start();
		Assert.Contains("Unity Ads: video shown", log.ToString());
		Play("wait 1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void FailedFlagFetchLoadsTheMenuAtOnce() {
		// The deleted file makes the fetch fail; the game is expected to log a Parse error and
		// load the menu without the start-up ad chain.
		Fresh(null);
		AdMobAndroid.noFill = true;
		Host.Start();
		Assert.Contains("Parse error", log.ToString());
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void MoreGamesShowsTheChartboostMoreAppsPage() {
		Host.Start();
		Play("tap More Games");
		Assert.Contains("Chartboost: more apps shown at Default", log.ToString());
	}

	[Fact]
	public void CoinsGoToICloudOnlyWhileConnected() {
		Host.Start();
		// Saves and restores made before iCloudConnected is set must not reach iCloudManager, so
		// the first connected restore logs that UserCoins has no value.
		Ads.Instance.saveCoins(1234);
		Ads.Instance.RestoreUserCoins();
		Ads.iCloudConnected = true;
		Ads.Instance.RestoreUserCoins();
		Assert.Contains("iCloud: UserCoins has no value", log.ToString());
		Ads.Instance.saveCoins(1234);
		Ads.Instance.RestoreUserCoins();
		// Only the save made while connected is kept; 1234 as a float is logged through
		// InvariantCulture as "1234".
		Assert.Contains("iCloud: UserCoins = 1234", log.ToString());
	}

	[Fact]
	public void MainMenuSignsInOpensItsScreensAndBackQuits() {
		Host.Start();
		Assert.Contains("Authentication successful", log.ToString());
		Assert.Contains("load scores", log.ToString());
		Play("tap Upgrades");
		Assert.NotNull(Drawn("Free Gems"));
		Play("tap Back", "tap Play");
		Assert.NotNull(Drawn("Run"));
		// Escape on the main menu ends in Application.Quit, which sets Engine.QuitRequested.
		Play("tap Back", "key Escape");
		Assert.True(Engine.QuitRequested);
		Play("tap Options");
		Assert.Null(Drawn("Play"));
	}

	[Fact]
	public void ModePickerSlidesOneTileAndRunStartsTheGameWhileSurvivalIsLocked() {
		Host.Start();
		Play("tap Play", "swipe left");
		// One swipe left brings Survival to x 440, the place Run holds at the start.
		Assert.Equal(440f, Drawn("Survival").Rect.x);
		Assert.NotNull(Drawn("lock"));
		// Survival is locked, so tapping it and waiting a second must leave the game on MenuScene.
		Play("tap Survival", "wait 1");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Play("swipe right");
		Engine.Tap(Centre("Run"));
		// Two frames after the tap on Run the loading label is drawn; the third frame finishes the
		// load, and the chosen mode is stored in PlayerPrefs, with -1 as the default so a missing
		// key fails the check.
		Engine.Frames(2);
		Assert.NotNull(Drawn("Loading..."));
		Engine.Frame();
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.Equal((int)GameController.GameMode.Run, PlayerPrefs.GetInt("GameMode", -1));
	}

	[Fact]
	public void SlidesStopAtTheEndsAndTheReleaseOfASwipeIsNoTap() {
		Host.Start();
		// A swipe right on the first tile must not move past it, and the release at the end of the
		// swipe must not count as a tap on Run.
		Play("tap Play", "swipe right");
		Assert.Equal(440f, Drawn("Run").Rect.x);
		Assert.Equal("MenuScene", Application.loadedLevelName);
		Play("swipe left", "swipe left");
		Assert.Equal(440f, Drawn("Survival").Rect.x);
		Play("swipe right");
		// A second swipe that ends during the slide is dropped.
		Engine.Swipe(new Vector2(840, 360), new Vector2(500, 360));
		Engine.Frames(2);
		Engine.Swipe(new Vector2(840, 360), new Vector2(500, 360));
		// Ten frames let the slide finish before the last swipe right brings Run back to x 440.
		Engine.Frames(10);
		Play("swipe right");
		Assert.Equal(440f, Drawn("Run").Rect.x);
	}

	[Fact]
	public void StoreGrantsEachFreeRewardOnceAndTheBannerBuysPackOne() {
		Host.Start();
		Play("tap Upgrades", "tap Like On Facebook");
		// Like On Facebook pays 1000; Watch Video and the review then add 2000 more between them,
		// for the 3000 checked below.
		Assert.Equal(1000, StatsController.Instance.BottlesCount);
		Assert.Contains("Open URL: https://www.facebook.com/elnevostudio", log.ToString());
		Assert.Null(Drawn("Like On Facebook"));
		Func<string, int> count = Count();
		Play("tap Watch Video");
		Assert.Equal(1, count("Unity Ads: video shown"));
		Play("tap Review in APP store");
		Assert.Contains("Open URL: market://details?id=com.example.runner", log.ToString());
		Assert.Equal(3000, StatsController.Instance.BottlesCount);
		// Free Gems must disappear once every free reward has been claimed.
		Assert.Null(Drawn("Free Gems"));
		Play("tap banner");
		Assert.Contains("StoreKit: purchase of com.jallelia.ironmancraft.pack1 answered Failed", log.ToString());
		Play("tap Back");
		Assert.NotNull(Drawn("Play"));
	}

	[Fact]
	public void ClaimedRowsStayHiddenAfterAReloadAndReviewIsListedOnlyWhenTheFlagAllows() {
		Fresh("EnableAds=true\nEnableRewardReview=false\nEnableCharacterCamera=false\n");
		Host.Start();
		Play("tap Upgrades", "tap Like On Facebook");
		Application.LoadLevel("MenuScene");
		// The short wait lets the requested menu load finish before the next tap; the claimed Like
		// row must stay hidden after the reload, and Review is absent because EnableRewardReview
		// is false.
		Play("wait 0.1", "tap Upgrades");
		Assert.NotNull(Drawn("Watch Video"));
		Assert.Null(Drawn("Like On Facebook"));
		Assert.Null(Drawn("Review in APP store"));
	}

	/// <summary>
	/// Goes from the main menu through Play to Run, which starts a Run-mode game; tests that need
	/// other flags call Fresh before it.
	/// </summary>
	static void StartRun() {
		Host.Start();
		Play("tap Play", "tap Run");
	}

	[Fact]
	public void HudTogglesTheCameraShowsThePowerUpAndItsTimeLeftAndPauses() {
		StartRun();
		Assert.NotNull(Drawn("golden-staff"));
		float full = Drawn("AlcoholBar").Rect.width, left = Drawn("AlcoholBarLevel").Rect.width;
		// Just after the start the time left on the power-up bar must be below the full width but
		// above 90 percent of it.
		Assert.True(left < full && left > full * 0.9f);
		PersonController.ViewType view = PersonController.PersonView;
		Play("tap camera");
		Assert.NotEqual(view, PersonController.PersonView);
		// Ten seconds end the power-up, which removes its icon and bar.
		Play("wait 10");
		Assert.Null(Drawn("golden-staff"));
		Assert.Null(Drawn("AlcoholBar"));
		Play("tap pause");
		Assert.Equal(0f, Time.timeScale);
		Assert.NotNull(Drawn("Resume"));
	}

	[Fact]
	public void PauseMenuAsksFirstAndIgnoresItsButtonsWhileTheDialogIsOpen() {
		StartRun();
		Play("tap pause");
		Assert.NotNull(Drawn("Multiplier:"));
		Assert.NotNull(Drawn("1 x"));
		// New Game opens the dialog, and Resume is then ignored while it is open, so time stays
		// stopped.
		Play("tap New Game", "tap Resume");
		Assert.NotNull(Drawn("Wise Decision?"));
		Assert.Equal(0f, Time.timeScale);
		Play("tap No", "tap Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(Drawn("camera"));
		Play("tap pause", "tap Main Menu", "tap Yes");
		Assert.Equal("MenuScene", Application.loadedLevelName);
		// Time.timeScale is static, so leaving for the menu from the pause menu must set it back
		// to 1.
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FirstDeathScreenAsksForARatingThatPaysAndPlayAgainStartsANewRun() {
		StartRun();
		Play("ui DeathScreen");
		Assert.NotNull(MobileNativeRateUs.Shown);
		Func<string, int> count = Count();
		// The tap presses the open rate dialog's button, which pays 3000 coins, marks the version
		// as rated and shows one interstitial.
		Play("tap Rate 5 Star and Get 3000 Coins");
		Assert.Equal(3000, StatsController.Instance.BottlesCount);
		Assert.True(UniRate.Instance.ratedThisVersion);
		Assert.Equal(1, count("Message: Congratulation you Get 3000 coins"));
		Assert.Equal(1, count("AdMob: interstitial shown"));
		Assert.NotNull(Drawn("3000"));
		Play("ui InGame", "ui DeathScreen");
		// Count started before the rating, so the count of 1 here means the second death screen
		// shows neither a dialog nor another interstitial.
		Assert.Null(MobileNativeRateUs.Shown);
		Assert.Equal(1, count("AdMob: interstitial shown"));
		Play("tap Play again");
		Assert.Equal("GameScene", Application.loadedLevelName);
		Assert.NotNull(Drawn("camera"));
		Play("ui DeathScreen", "tap Main Menu");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void WithoutTheReviewRewardTheFirstDeathScreenShowsAnInterstitial() {
		Fresh("EnableAds=true\nEnableRewardReview=false\nEnableCharacterCamera=false\n");
		StartRun();
		Func<string, int> count = Count();
		Play("ui DeathScreen");
		Assert.Null(MobileNativeRateUs.Shown);
		// Without the review reward the first death screen opens no rate dialog and shows an
		// interstitial in its place.
		Assert.Equal(1, count("AdMob: interstitial shown"));
	}

	[Fact]
	public void ProPackPurchaseFailsUnpaidAndItsButtonsLeadOn() {
		StartRun();
		Play("ui IAP", "tap Buy Now");
		Assert.NotNull(Drawn("Purchase failed"));
		// Ok closes the failure message, and the failed purchase must leave the coin count at 0.
		Play("tap Ok");
		Assert.Null(Drawn("Purchase failed"));
		Assert.Equal(0, StatsController.Instance.BottlesCount);
		Play("tap Play Again");
		Assert.NotNull(Drawn("You can do much better!"));
		Play("ui IAP", "tap Store");
		Assert.Equal("MenuScene", Application.loadedLevelName);
	}

	[Fact]
	public void PurchasedProPackPaysUnlocksAllAndOpensTheDeathScreen() {
		StartRun();
		// Set after the run starts, so only the purchase below answers Purchased.
		IOSInAppPurchaseManager.answerPurchased = true;
		Play("ui IAP", "tap Buy Now");
		// A paid pack gives 120000 coins, sets the pro flag, stores UnlockAll as 1 and moves the
		// UI to the death screen.
		Assert.Equal(120000, StatsController.Instance.BottlesCount);
		Assert.True(StatsController.Instance.IsGameUpgradedToProVersion);
		Assert.Equal(1, PlayerPrefs.GetInt("UnlockAll"));
		Assert.Equal(UIController.UIType.DeathScreen, UIController.Instance.CurrentType);
	}

	/// <summary>
	/// A minimal MenuListButton that draws nothing, so the list rules can be tested without the
	/// engine; every row shares the one list given as Buttons.
	/// </summary>
	class Row : MenuListButton {
		public Row(string id, bool bought, List<MenuListButton> rows) {
			Id = id;
			IsBought = bought;
			Buttons = rows;
		}

		public override void DisplayButton(float padding, bool handleTap) {
		}
	}

	[Fact]
	public void ListRowsCheckSelectAndFindByIdAsTheirRulesSay() {
		List<MenuListButton> rows = new List<MenuListButton>();
		Row a = new Row("a", false, rows), b = new Row("b", true, rows);
		rows.AddRange(new MenuListButton[] { a, b });
		a.SetChecked(a);
		b.SetChecked(b);
		// a is not bought and can be checked, while b is bought and stays unchecked; the next
		// SetChecked on a toggles it back off.
		Assert.True(a.IsChecked);
		Assert.False(b.IsChecked);
		a.SetChecked(a);
		Assert.False(a.IsChecked);
		a.SetChecked(a);
		// UncheckAll clears the check set just before it.
		a.UncheckAll();
		Assert.False(a.IsChecked);
		a.SetSelected(a);
		a.SetSelected(b);
		// Selecting b takes the selection from a.
		Assert.False(a.IsSelected);
		Assert.True(b.IsSelected);
		// Rows come back in the order of the ids, duplicates included; the non-bought lookup drops
		// the bought b, and an id with no row throws InvalidOperationException.
		Assert.Equal(new MenuListButton[] { b, a, b }, a.GetButtonsById(new List<string>() { "b", "a", "b" }));
		Assert.Equal(new MenuListButton[] { a }, a.GetNonBoughtButtonsById(new List<string>() { "b", "a" }));
		Assert.Throws<InvalidOperationException>(() => a.GetButtonsById(new List<string>() { "c" }));
	}
}
