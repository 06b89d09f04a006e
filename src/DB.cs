/*
 * Stores which ad network each of five ad slots uses, as number strings in the PlayerPrefs keys
 * "onLoad", "onPause", "onGameOver", "onLevelClear" and "onRewardVideo", which AdCallerScript
 * reads. Start fills any missing key from the inspector defaults. GET and POST start a request and
 * a coroutine. On success, the coroutine splits the reply on commas and writes fields 0 to 4 to
 * the five keys. On error, it writes defaults only for keys that are still missing, so values
 * fetched earlier stay in place.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DB : MonoBehaviour {	
	/// <summary>
	/// These are the field positions in the comma-separated reply. For "3,0,2,4,6", onLoad gets "3"
	/// (Chartboost) and onRewardVideo gets "6".
	/// </summary>
	private int onLoadPlace = 0;
	private int onPausePlace = 1;
	private int onGameOverPlace = 2;
	private int onLevelClearPlace = 3;
	private int onRewardVideoPlace = 4;

	public int DefaultLoad;
	public int DefaultPause;
	public int DefaultGameOver;
	public int DefaultLevelClear;
	public int DefaultReward;

	#region Ad Networks
	/*
	 			Admob								1
				Heyzap Interstitial					2
				Chartboost Interstitial 			3
				Heyzap Video						4
				Unity Ads 							5
				Chartboost Reward  					6
				Heyzap Reward Video     			7
				Leadbolt							8
	 */
	#endregion

	private string[] AdNetworks = {"", "Admob", "Heyzap Interstitial", "Chartboost Interstitial", "Heyzap Video", "Unity Ads", "Chartboost Reward", "Heyzap Reward", "Leadbolt" };

	// Use this for initialization
	void Start () {	
		// A key is written only when it is absent, so values the server sent in an earlier run win
		// over the defaults.
		if (!keyExists("onLoad")) {			
			PlayerPrefs.SetString("onLoad", DefaultLoad.ToString());
		}
		if (!keyExists("onPause")) {
			PlayerPrefs.SetString("onPause", DefaultPause.ToString());
		}
		if (!keyExists("onGameOver")) {
			PlayerPrefs.SetString("onGameOver", DefaultGameOver.ToString());
		}
		if (!keyExists("onLevelClear")) {
			PlayerPrefs.SetString("onLevelClear", DefaultLevelClear.ToString());
		}
		if (!keyExists("onRewardVideo")) {
			PlayerPrefs.SetString("onRewardVideo", DefaultReward.ToString());
		}		
	}

	void Update () {		
	}

	/// <summary>
	/// Returns at once; the stored settings change later, when WaitForRequest finishes.
	/// </summary>
	public WWW GET(string url){
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(www));
		return www;
	}	

	public WWW POST(string url, Dictionary<string, string> post)
	{
		WWWForm form = new WWWForm();
		foreach(KeyValuePair<string, string> post_arg in post)
		{			
			form.AddField(post_arg.Key, post_arg.Value);
		}
		WWW www = new WWW(url, form);
		
		StartCoroutine(WaitForRequest(www));
		return www;
	}

	private IEnumerator WaitForRequest(WWW www)
	{
		// Waits until the request completes or fails.
		yield return www;

		// check for errors
		if (www.error == null)
		{
			// The reply must have at least five fields; with fewer, the indexing throws, and the
			// keys after the missing field are not written.
			string[] splitDataString = www.text.Split(',');
			PlayerPrefs.SetString("onLoad", splitDataString[onLoadPlace]);
			PlayerPrefs.SetString("onPause", splitDataString[onPausePlace]);
			PlayerPrefs.SetString("onGameOver", splitDataString[onGameOverPlace]);
			PlayerPrefs.SetString("onLevelClear", splitDataString[onLevelClearPlace]);
			PlayerPrefs.SetString("onRewardVideo", splitDataString[onRewardVideoPlace]);
			
			Debug.Log("Connection Successful!");
			Debug.Log("Received data = " + www.text);
			// Each stored value must parse to a number from 0 to 8 to find its name in AdNetworks.
			Debug.Log("On Launch = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLoad"))]);
			Debug.Log("On Pause = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onPause"))]);
			Debug.Log("On Game Over = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onGameOver"))]);
			Debug.Log("On Level Clear = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLevelClear"))]);
			Debug.Log("Reward Video = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onRewardVideo"))]);		
		}
		else
		{
			// Uses the same missing-key rule as Start, so a failed request never overwrites
			// settings fetched earlier.
			if (!keyExists("onLoad")) {			
				PlayerPrefs.SetString("onLoad", DefaultLoad.ToString());
			}
			if (!keyExists("onPause")) {
				PlayerPrefs.SetString("onPause", DefaultPause.ToString());
			}
			if (!keyExists("onGameOver")) {
				PlayerPrefs.SetString("onGameOver", DefaultGameOver.ToString());
			}
			if (!keyExists("onLevelClear")) {
				PlayerPrefs.SetString("onLevelClear", DefaultLevelClear.ToString());
			}
			if (!keyExists("onRewardVideo")) {
				PlayerPrefs.SetString("onRewardVideo", DefaultReward.ToString());
			}

			Debug.Log("Connection Failed!");
			Debug.Log("WWW Error: " + www.error);
			Debug.Log("On Launch = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLoad"))]);
			Debug.Log("On Pause = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onPause"))]);
			Debug.Log("On Game Over = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onGameOver"))]);
			Debug.Log("On Level Clear = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onLevelClear"))]);
			Debug.Log("Reward Video = " + AdNetworks[int.Parse(PlayerPrefs.GetString("onRewardVideo"))]);
		}
	}

	private bool keyExists(string keyID){
		return PlayerPrefs.HasKey(keyID);
	}
}
