/*
 * Starts the Heyzap and Unity Ads SDKs with the ids set in the inspector, and stores the AdMob
 * unit ids in PlayerPrefs, where AdCallerScript reads them when it requests ads. This must run
 * before AdCallerScript requests its ads, or those requests read ids that have not been written
 * yet.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using ChartboostSDK;

public class InitializeSDK : MonoBehaviour {
	
	public string HeyzapID;
	public string AdmobInter;
	public string AdmobBanner;
	public string UnityID;
	// Use this for initialization
	void Start () {
		HeyzapAds.start(HeyzapID, HeyzapAds.FLAG_NO_OPTIONS);
		PlayerPrefs.SetString("AdmobInter", AdmobInter);
		PlayerPrefs.SetString("AdmobBanner", AdmobBanner);

		if (UnityEngine.Advertisements.Advertisement.isSupported) {
			UnityEngine.Advertisements.Advertisement.allowPrecache = true;
			// The second argument turns test mode off.
			UnityEngine.Advertisements.Advertisement.Initialize(UnityID, false);
		} else {
			Debug.Log("Platform not supported for Unity ADs");
		}

	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
