/*
 * Start clears the static gameOver; DiePlayer sets it, plays Die, then three seconds on sets
 * GUIManager.gameOver.
 */
using UnityEngine;

public class DieScript : MonoBehaviour {

	public static bool gameOver;

	// Use this for initialization
	void Start () {
		gameOver = false;
	}

	public void DiePlayer () {
		gameOver = true;
		GetComponent<Animator>().SetBool("Die", true);
		Invoke("GameIsOver", 3);
	}

	void GameIsOver () {
		GUIManager.gameOver = true;
	}
}
