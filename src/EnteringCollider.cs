using UnityEngine;

/// <summary>
/// On the car: its trigger box is the door area. The player, tagged "Enemy", gets in and out through
/// the button drawn while the player is at the door or in the car.
/// </summary>
public class EnteringCollider : MonoBehaviour {

	// True while the player is on foot: the next press puts the player in the car.
	public bool makeChild = true;
	public static bool button;
	public GameObject buttons;
	public GUIStyle guiStyle;
	private GameObject player;
	private MovementScript movement;

	// Use this for initialization
	void Start () {
		button = false;
		player = GameObject.FindGameObjectWithTag("Enemy");
		movement = player.GetComponent<MovementScript>();
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject == player && makeChild) {
			button = true;
		}
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject == player && makeChild) {
			button = false;
		}
	}

	void OnGUI () {
		if (button && GUI.Button(new Rect(Screen.width * 0.85f, Screen.height * 0.45f, Screen.width * 0.12f, Screen.height * 0.15f), makeChild ? "Get In" : "Get Out", guiStyle)) {
			if (makeChild) {
				player.transform.parent = transform;
				player.SetActive(false);
				movement.enabled = false;
				buttons.SetActive(true);
				makeChild = false;
			} else {
				NotChild();
			}
		}
	}

	// The player gets out beside the car; the button is offered again once the player is at the door.
	public void NotChild () {
		button = false;
		player.transform.parent = null;
		player.transform.position = transform.position + transform.rotation * new Vector3(-2f, 0, 0);
		player.SetActive(true);
		movement.enabled = true;
		buttons.SetActive(false);
		makeChild = true;
	}

	public void Level2Complete () {
		GUIManager.missionComplete = true;
	}
}
