using UnityEngine;

public class TimerClass : MonoBehaviour {

	// Seconds left; the label scripts freeze the game once it goes below zero.
	public float timer;
	public GUIStyle guiStyle;

	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
	}

	void OnGUI () {
		GUI.Label(new Rect(Screen.width * 0.85f, Screen.height * 0.03f, Screen.width * 0.1f, Screen.height * 0.1f), ((int)timer).ToString(), guiStyle);
	}
}
