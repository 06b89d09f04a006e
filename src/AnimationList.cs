using UnityEngine;

public class AnimationList : MonoBehaviour {

	bool gameOver2;
	public GameObject player;
	float distance;
	bool oneTime;
	public GameObject audienceRagd;
	GameObject ragdoll;
	// Use this for initialization
	void Start () {
		gameOver2 = false;
		// Replaces the player set in the Inspector with the object tagged "CarFront".
		player = GameObject.FindGameObjectWithTag("CarFront");
		oneTime = true;
	}
	
	// Update is called once per frame
	void Update () {

		if (oneTime) {
			gameObject.animation.Play("idle");
			distance = Vector3.Distance(player.transform.position, gameObject.transform.position);
			// Any scene other than Level1 creates no ragdoll; Destroy(ragdoll, 8) then receives
			// null.
			if (distance <  2.7f) {
				if (Application.loadedLevelName == "Level1") {
					ragdoll = (GameObject)Instantiate(audienceRagd, gameObject.transform.position, gameObject.transform.rotation);
					// Hidden, not destroyed: a destroyed object's Invokes are dropped, and the game
					// over comes 3 seconds after the hit.
					gameObject.SetActive (false);
					Invoke ("GameOverDeath", 3);
					gameOver2 = true;
				} else {
					
				}
				Destroy (ragdoll, 8);
				oneTime = false;
			}
		}
	}

	void GameOverDeath () {
		Debug.Log("Gameis Over");
		GUIManager.gameOver = true;
	}

	void OnGUI() {

	}
}
