using UnityEngine;

public class HealthDecrease : MonoBehaviour {

	public int health;

	// One hit; the police object is gone once no health is left.
	public void Health () {
		health--;
		if (health <= 0) {
			Destroy(gameObject);
		}
	}
}
