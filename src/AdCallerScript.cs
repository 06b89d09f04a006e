/*
 * Shows interstitial, video and reward ads from several networks at set points in the game,
 * picking the network for each point from a number stored in PlayerPrefs. On Start it requests the
 * AdMob interstitial (and banner if enabled) and caches Chartboost and Heyzap placements. Update
 * then polls five PlayerPrefs flags ("Load", "Pause", "GameOver", "LevelClear", "RewardVideo")
 * each frame, and other code asks for an ad by setting one of them to 1. showAds maps the slot to
 * its settings key, tries the chosen network first and then falls back through the others, logs an
 * analytics event when none had an ad, and clears all five flags.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System.Linq;
using GoogleMobileAds.Mediation.HyprMX;
using ChartboostSDK;
using UnityEngine.Advertisements;

public class AdCallerScript : MonoBehaviour {
	public bool launchAd = false;
	public bool displayBanner = false;
	public GoogleMobileAds.Api.AdPosition intendedAdPosition;


	/// <summary>
	/// Slot numbers passed to showAds; they must match the case labels of its first switch, which
	/// turn them into the keys "onLoad", "onPause" and so on.
	/// </summary>
	private int launchAdValue = 0;
	private int pauseAdValue = 1;
	private int gameOverAdValue = 2;
	private int levelClearAdValue = 3;
	private int rewardVideoAdValue = 4;
	private int numberOfAds = 4;
	/// <summary>
	/// Static, so every AdCallerScript instance shares these, and each RequestInterstitial or
	/// RequestBanner call replaces the previous object.
	/// </summary>
	private static GoogleMobileAds.Api.InterstitialAd interstitial;
	private static GoogleMobileAds.Api.BannerView bannerView;

	public void RequestBanner() {
		// The AdMob unit id is read from the "AdmobBanner" key that InitializeSDK.Start writes,
		// and the position comes from the inspector field.
		bannerView = new BannerView(PlayerPrefs.GetString("AdmobBanner"), AdSize.Banner, intendedAdPosition);		

		AdRequest request = new AdRequest.Builder().Build();		
		bannerView.LoadAd(request);
	}

	public void RequestInterstitial() {
		interstitial = new InterstitialAd(PlayerPrefs.GetString("AdmobInter"));		
		AdRequest request = new AdRequest.Builder().Build();		
		interstitial.LoadAd(request);
	}

	
	/// <summary>
	/// Needs RequestBanner to have run first; if displayBanner was off, bannerView is still null
	/// here.
	/// </summary>
	public void destroyBanner () {
				
		bannerView.Destroy();
	}

	private void initAds () {
		#region HeyzapAds
		Debug.Log("Initializing ADs");
		if (displayBanner) {
			this.RequestBanner();
		}		
		this.RequestInterstitial ();

		//HeyZap
		Chartboost.cacheInterstitial (CBLocation.Default);
		HZInterstitialAd.fetch ("default"); // Initialize the default interstitial placement		
		HZVideoAd.fetch ("default");
		Chartboost.cacheRewardedVideo (CBLocation.Default);
		HZIncentivizedAd.fetch ("default");
		#endregion

		if (launchAd) {			
			// After 2 seconds displayLaunchAd sets the "Load" flag, and the next Update turns that
			// into a launch-slot ad.
			Invoke("displayLaunchAd", 2);
		}
	}

	private void resetPrefs() {
		PlayerPrefs.SetInt("Load", 0);
		PlayerPrefs.SetInt("Pause", 0);
		PlayerPrefs.SetInt("GameOver", 0);
		PlayerPrefs.SetInt("LevelClear", 0);
		PlayerPrefs.SetInt("RewardVideo", 0);
	}

	/// <summary>
	/// True when either Chartboost or Heyzap has a rewarded video ready; these are the same two
	/// sources that reward values 6 and 7 in showAds use.
	/// </summary>
	public bool isRewardVideo () {
		if (Chartboost.hasRewardedVideo(CBLocation.Default) == true || HZIncentivizedAd.isAvailable("default") == true) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Each show helper returns true only when it actually showed an ad, which lets showAds chain
	/// them as fallbacks; most of them start loading the next ad right after showing.
	/// </summary>
	private bool showChartboost () {
		if (Chartboost.hasInterstitial(CBLocation.Default)) {
			Chartboost.showInterstitial(CBLocation.Default);
			Chartboost.cacheInterstitial (CBLocation.Default);
			return true;
		} else {
			return false;
		}
	}	

	private bool showHeyzapInterAd () {
		if (HZInterstitialAd.isAvailable ("default")) {
			
			// Show the Interstital:
			HZInterstitialAd.show ("default");
			HZInterstitialAd.fetch ("default");
			return true;
		} else {
			return false;
		}

	}

	private bool showHeyzapVideo () {
		if (HZVideoAd.isAvailable("default")) {
			HZVideoAd.show("default");
			HZVideoAd.fetch ("default");
			return true;
		} else {
			return false;
		}
	}
	
	private bool showAdmob () {		
		// interstitial is created in initAds, so this must not run before Start.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			// An AdMob interstitial can be shown only once, so a fresh one is requested for the
			// next call.
			this.RequestInterstitial();
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Unlike the other helpers, this one does not request a new ad after showing.
	/// </summary>
	private bool showUnity () {
		if (Advertisement.isReady()) {
			Advertisement.Show();
			return true;
		} else {
			return false;
		}
	}

	// Use this for initialization
	void Start () {
		initAds ();		
	} 
	// Update is called once per frame
	void Update () {
		// Because showAds clears all five flags, only the first flag set in this order is served
		// in a given frame; the others are dropped.
		if (PlayerPrefs.GetInt("Load") == 1) {
			showAds(launchAdValue);
		}
		if (PlayerPrefs.GetInt("Pause") == 1) {
			showAds(pauseAdValue);
		}
		if (PlayerPrefs.GetInt("GameOver") == 1) {
			showAds(gameOverAdValue);
		}
		if (PlayerPrefs.GetInt("LevelClear") == 1) {
			showAds(levelClearAdValue);
		}
		if (PlayerPrefs.GetInt("RewardVideo") == 1) {
			showAds(rewardVideoAdValue);
		}
	}

	void showAds (int adPosition) {
		Debug.Log("In show ads");
		string adKey = null;
		
		switch (adPosition) {
			case 0: //Launch
				adKey = "onLoad";
				break;
			case 1: //Pause
				adKey = "onPause";
				break;
			case 2: //Game Over
				adKey = "onGameOver";
				break;
			case 3: //Level Clear
				adKey = "onLevelClear";
				break;
			case 4: //Reward Video
				adKey = "onRewardVideo";
				break;
			// adKey stays null here.
			default:
				Debug.Log("Invalid value from server");
				break;
		}


		// The stored value is server text or a DB default; text that is not a number is an invalid
		// value from the server and takes the default case.
		int adValue;
		if (!int.TryParse(PlayerPrefs.GetString(adKey), out adValue)) {
			adValue = -1;
		}
		// Network numbers follow the table in DB. For example, a stored "3" tries Chartboost
		// first, then the Heyzap interstitial, the Heyzap video and AdMob, and it logs "Chartboost
		// Spot" only if all four miss.
		switch (adValue) {
			case 0: //No Ad here
				Debug.Log("No ad here");
				break;
			case 1: //The ad network is Admob
				Debug.Log("Show Admob interstitial");
				if (showAdmob() == false) {
					if (showChartboost() == false) {
						if (showHeyzapInterAd () == false) {
							if (showHeyzapVideo() == false) {
								GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Admob Spot", "Heyzap Missed", 1);
							}
						}
					}
				}				
				break;
			case 2: //The ad network is Heyzap Interstitial				
				Debug.Log("Show Heyzap interstitial");
				if (showHeyzapInterAd () == false) {
					if (showChartboost() == false) {
						if (showHeyzapVideo () == false) {
							if (showAdmob () == false) {
								GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Heyzap Interstitial Spot", "Admob Missed", 1);
							}
						}
					}
				}
				break;
			case 3: //Chartboost
				Debug.Log("Show Chartboost interstitial");
				if (showChartboost() == false) {
					if (showHeyzapInterAd()==false) {
						if (showHeyzapVideo()==false) {
							if (showAdmob()==false) {
								GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Chartboost Spot", "Admob Missed", 1);
							}
						}
					}
				}
				break;
			// Video slots try the Heyzap video first and fall back to Unity Ads before any
			// interstitials.
			case 4: //Heyzap Video Interstitial
				Debug.Log("Show Heyzap video ad");
				if (showHeyzapVideo()== false) {
					if (showUnity() == false) {
						if (showChartboost () == false) {
							if (showHeyzapInterAd () == false) {
								if (showAdmob () == false) {
									GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Heyzap Video Spot", "Admob Missed", 1);
								}
							}
						}
					}
				}
				break;
			case 5: //Unity Video Interstitial
				Debug.Log("Show Unity Video AD");
				if (showUnity() == false) {
					if (showHeyzapVideo() == false) {
						if (showChartboost () == false) {
							if (showAdmob () == false) {
								GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Unity Spot", "Admob Callback", 1);
							}
						}
					}
				}
				break;
			// Reward values fall back only between the two rewarded sources and never to an
			// interstitial.
			case 6: //Chartboost Reward Video
				Debug.Log("Show chartboost reward video");
				if (Chartboost.hasRewardedVideo(CBLocation.Default) == true) {
					Chartboost.showRewardedVideo(CBLocation.Default);
				} else if (HZIncentivizedAd.isAvailable("default") == true) {
					HZIncentivizedAd.show("default");
				} else {
					GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Chartboost Reward", "Heyzap Missed", 1);
				}
				break;
			case 7: //Heyzap Reward Video
				Debug.Log("Show Heyzap reward video");
				if (HZIncentivizedAd.isAvailable("default") == true) {
					HZIncentivizedAd.show("default");
				} else if (Chartboost.hasRewardedVideo(CBLocation.Default) == true) {
					Chartboost.showRewardedVideo(CBLocation.Default);
				} else {
					GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Heyzap Reward", "Chartboost Missed", 1);
				}
				break;
			// Reached on -1 from a failed parse, and also on 8 or any other unlisted number; it
			// logs the exception event first and then tries Chartboost, Heyzap and AdMob.
			default:
				Debug.Log("Invalid value from server, so show Admob");
				GoogleAnalyticsV3.instance.LogEvent("Ad Package", "Exceptions", "Default Value", 1);
				if (showChartboost () == false) {
					if (showHeyzapInterAd () == false) {
						if (showAdmob () == false) { 
							
						}
					}
				}
				break;
		}
		// Clears every flag, so the same ad is not shown again on the next frame.
		resetPrefs ();
	}

	/// <summary>
	/// Checks launchAd again so an outside call does nothing when launch ads are off.
	/// </summary>
	public void displayLaunchAd () {
		if (launchAd) {			
			PlayerPrefs.SetInt("Load", 1);
			Debug.Log("Calling the launch ad");
		}
	}

	void OnGUI()
	{
		
	}
}
