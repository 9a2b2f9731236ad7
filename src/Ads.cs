/*
 * Sets up one ad manager that lasts across scenes. At startup it fetches remote feature flags,
 * starts Unity Ads and Chartboost caching, subscribes to AdMob and Chartboost events and shows an
 * AdMob banner. It then polls Unity Ads for readiness and, in the preload scene, requests an AdMob
 * interstitial. When that interstitial closes or fails, a second ad follows, picked by the parity
 * of the shared counter, and the preload scene moves on to mainScene. Other code reads static
 * flags to learn whether ads, the character camera and review rewards are on, and can store or
 * request the coin count through iCloud.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.Advertisements;
using ChartboostSDK;
using Parse;
public class Ads : MonoBehaviour
{
    private bool isFree = true;
    /// <summary>
    /// Increased once for each interstitial that showInterstitial requests from AdMob. Its parity
    /// picks the follow-up network in the dismiss and fail handlers.
    /// </summary>
    public static int counter;
    public static bool isEnableShowMoreApp;
    private string admobAndroidBanner = "ca-app-pub-0000000000000000/0000000000";
    private string admobAndroidInter = "ca-app-pub-0000000000000000/0000000001";
    private string admobIOSBanner = "ca-app-pub-0000000000000000/0000000002";
    private string admobIOSInter = "ca-app-pub-0000000000000000/0000000003";

    private string UnityAndroidAdID = "UNITY_ANDROID_GAME_ID";
    private string UnityiOSAdID = "UNITY_IOS_GAME_ID";
    private float timeout = 15f;
    private float _startTime;
    private string mainScene = "MenuScene";
    private float _yieldTime = 1f;

    private static bool isEnableReviewReward = true;

    public static bool enableAds = true;
    public static bool enableCharacterCamera = false;

    public static bool iCloudConnected = false;
    public static Ads _instance;
    /// <summary>
    /// Finds an existing Ads component or creates one on a new GameObject. It then renames the
    /// object and keeps it alive across scene loads. Later calls reuse the cached reference.
    /// </summary>
    public static Ads Instance {
        get {
            if (_instance == null) {
                _instance = FindObjectOfType(typeof(Ads)) as Ads;
                if (_instance == null) {
                    var go = new GameObject ("Admanager");
                    _instance = go.AddComponent<Ads>();
                } else {
                    _instance.gameObject.name = "Admanager";
                }
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    IEnumerator Start()
    {
        Debug.Log ("loading");
        // The preload scene's manager is the one that survives, so its ad events stay subscribed once.
        DontDestroyOnLoad (gameObject);

        // The config fetch runs alongside the ad setup below and is not awaited, so until it
        // completes the flags keep their field defaults (ads on, camera off, review reward on).
        // Its result is handled back on the main thread, where the engine may be called.
        ParseConfig.GetAsync().ContinueWith(t => {
            if (t.IsFaulted)
            {
                Debug.Log ("Parse error");
                Application.LoadLevel(mainScene);
            }
            else
            {
                var config = t.Result;
                isEnableReviewReward = config.Get<bool>("EnableRewardReview");
                enableCharacterCamera = config.Get<bool>("EnableCharacterCamera");
                enableAds = config.Get<bool>("EnableAds");
                Debug.Log ("Parse load" + enableCharacterCamera);
            }
        }, TaskScheduler.FromCurrentSynchronizationContext());

		if (isFree) {
			if (Advertisement.isSupported) {
				Advertisement.allowPrecache = true;
				Advertisement.Initialize (UnityAndroidAdID);
			}

			Chartboost.cacheMoreApps(CBLocation.Default);

			AdMobAndroidManager.dismissingScreenEvent += dismissingScreenEvent;
			AdMobAndroidManager.failedToReceiveAdEvent += failedToReceiveAdEvent;
			AdMobAndroidManager.leavingApplicationEvent += leavingApplicationEvent;
			AdMobAndroidManager.presentingScreenEvent += presentingScreenEvent;
			AdMobAndroidManager.receivedAdEvent += receivedAdEvent;
			AdMobAndroidManager.interstitialDismissingScreenEvent += interstitialDismissingScreenEvent;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += interstitialFailedToReceiveAdEvent;
			AdMobAndroidManager.interstitialLeavingApplicationEvent += interstitialLeavingApplicationEvent;
			AdMobAndroidManager.interstitialPresentingScreenEvent += interstitialPresentingScreenEvent;
			AdMobAndroidManager.interstitialReceivedAdEvent += interstitialReceivedAdEvent;

			Chartboost.didFailToLoadInterstitial += cb_failad;
			Chartboost.didDismissInterstitial += cb_dismiss;
			Chartboost.didClickInterstitial += cb_dismiss;

			AdMobAndroid.createBanner(admobAndroidBanner, AdMobAndroidAd.smartBanner, AdMobAdPlacement.BottomCenter);

			// Polls every _yieldTime seconds. With _startTime left at its default of 0 and a
			// timeout of 15, the loop breaks on the first check after the level has been loaded
			// for more than 15 seconds, around the sixteenth poll.
			while (!Advertisement.isReady()) {
				if (Time.timeSinceLevelLoad - _startTime > timeout) {
					Debug.LogWarning ("Unity Ads failed to initialize in a timely manner. Ad will not be shown on load.");
					break;
				}

				yield return new WaitForSeconds (_yieldTime);
			}

			Debug.Log ("after load");
			// The startup ad is shown only in the preload scene; the ad close and fail callbacks
			// then load mainScene, and with ads off it is loaded at once.
			if (Application.loadedLevelName == "Preload") {
				showInterstitial ();
			}
		}
    }

	/// <summary>
	/// Stores the coins only while iCloudConnected is set, and otherwise does nothing. The int is
	/// written through setFloat under the key "UserCoins".
	/// </summary>
	public void saveCoins(int userCoins)
	{
		if (Ads.iCloudConnected) {
			iCloudManager.instance.setFloat ("UserCoins", userCoins);
		}
	}

	/// <summary>
	/// Only sends the request. The value arrives later through iCloudManager and is not returned
	/// here.
	/// </summary>
	public void RestoreUserCoins()
	{
		if (Ads.iCloudConnected) {
			iCloudManager.instance.requestDataForKey("UserCoins");
		}
	}

	/// <summary>
	/// With ads on, this only requests the interstitial, which interstitialReceivedAdEvent shows
	/// once it loads. With ads off, the preload scene jumps straight to mainScene so startup cannot
	/// stall waiting for an ad callback.
	/// </summary>
	public void showInterstitial()
	{
		if (isFree && enableAds) {
			counter++;
			showAdmob();
		} else if (Application.loadedLevelName == "Preload") {
			Application.LoadLevel (mainScene);
		}
	}

    public bool is_EnableShowMoreApp ()
    {
        return isEnableShowMoreApp;
    }

    public bool is_EnableReviewReward ()
    {
        return isEnableReviewReward;
    }

    public bool is_EnableCharacterCamera ()
    {
        return enableCharacterCamera;
    }

	/// <summary>
	/// Falls back to a Chartboost interstitial when Unity Ads has nothing ready.
	/// </summary>
	public void showUnity()
	{
		if (Advertisement.isReady()) {
			Advertisement.Show ();
		} else {
			Chartboost.showInterstitial (CBLocation.Default);
		}
	}

    /// <summary>
    /// Unlike showUnity, this does not check readiness first.
    /// </summary>
    public void showUnityRewardVDO()
    {
		Advertisement.Show ();
    }

    public void showPlayhaven()
    {
    }

    public void showChartboost()
    {
		Chartboost.showInterstitial (CBLocation.HomeScreen);
		
    }

    public void showMoreApp()
    {
			Chartboost.showMoreApps (CBLocation.HomeScreen);
    }

    /// <summary>
    /// Only starts loading. The ad is shown when the interstitial-received event fires.
    /// </summary>
    public void showAdmob()
    {
		AdMobAndroid.requestInterstital(admobAndroidInter);
    }

    private void contentRequestFailedEvent(string placement, string error )
    {

    }

    /// <summary>
    /// Handles both the dismiss and the click of a Chartboost interstitial, so either one moves the
    /// preload scene on.
    /// </summary>
    private void cb_dismiss(CBLocation cl)
    {
        if (Application.loadedLevelName == "Preload")
        {
            Application.LoadLevel(mainScene);
        }
    }

    private void cb_failad(CBLocation cl, CBImpressionError er)
    {
        if (Application.loadedLevelName == "Preload")
        {
            Application.LoadLevel(mainScene);
        }
    }

    void Update () {
		
	}

    void dismissingScreenEvent()
    {
        Debug.Log("dismissingScreenEvent");
    }

    void failedToReceiveAdEvent(string error)
    {
        Debug.Log("failedToReceiveAdEvent: " + error);
    }

    void leavingApplicationEvent()
    {
        Debug.Log("leavingApplicationEvent");
    }

    void presentingScreenEvent()
    {
        Debug.Log("presentingScreenEvent");
    }

    void receivedAdEvent()
    {
        Debug.Log("receivedAdEvent");

    }

    void interstitialDismissingScreenEvent()
    {
        Debug.Log("interstitialDismissingScreenEvent");
        // After the first request the counter is 1, which is odd, so showUnity runs. After the
        // second it is 2, so Chartboost runs. Because the counter is static, this alternation
        // continues across scenes.
        if (counter % 2 == 0) {
			showChartboost ();
		} else {
			showUnity ();
		}
		// Loads the menu only from the preload scene. In any other scene, closing the ad leaves
		// the current level in place.
		if (Application.loadedLevelName == "Preload") {
			Application.LoadLevel (mainScene);
		}
    }

    void interstitialFailedToReceiveAdEvent(string error)
    {
        Debug.Log("interstitialFailedToReceiveAdEvent: " + error);
		// Same parity rotation as on dismiss, and the preload scene is left the same way.
		if (counter % 2 == 0) {
			showChartboost ();
		} else {
			showUnity ();
		}
		if (Application.loadedLevelName == "Preload") {
			Application.LoadLevel (mainScene);
		}
    }

    /// <summary>
    /// Leaving the app through the ad also moves the preload scene on, so a return from the browser
    /// lands in the menu.
    /// </summary>
    void interstitialLeavingApplicationEvent()
    {
        Debug.Log("interstitialLeavingApplicationEvent");
		if (Application.loadedLevelName == "Preload")
		{
			Application.LoadLevel(mainScene);
		}
    }

    void interstitialPresentingScreenEvent()
    {
        Debug.Log("interstitialPresentingScreenEvent");
    }

    void interstitialReceivedAdEvent()
    {
        Debug.Log("interstitialReceivedAdEvent");
		// Readiness is checked again before display. If it is not ready, nothing is shown and no
		// scene change happens from this event.
		if (AdMobAndroid.isInterstitalReady())
		{
			AdMobAndroid.displayInterstital();

		}
    }

}
