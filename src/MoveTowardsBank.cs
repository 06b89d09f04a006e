using UnityEngine;

public class MoveTowardsBank : MonoBehaviour {

	public GameObject bank;
	public float speed = 2f;

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.MoveTowards(transform.position, bank.transform.position, speed * Time.deltaTime);
	}
}
