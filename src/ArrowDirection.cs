using UnityEngine;

public class ArrowDirection : MonoBehaviour {

	public Transform[] target;
	public float rotationSpeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// "objectives" must be a valid index into target, otherwise this throws every frame.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target[PlayerPrefs.GetInt("objectives")].position - transform.position), rotationSpeed * Time.deltaTime);



	}
}
