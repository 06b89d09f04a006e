using UnityEngine;

public class StartOfMission : MonoBehaviour {

	// Turned on when the intro ends: the player walks again.
	void Start () {
		(FindObjectOfType(typeof(MovementScript)) as MovementScript).enabled = true;
	}
}
