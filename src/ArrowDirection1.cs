/*
 * Turns this object gradually toward one of four targets, chosen by the integer stored under
 * "Counter" in PlayerPrefs; Awake resets that value to 0, and any value outside 0 to 3 leaves the
 * rotation unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArrowDirection1 : MonoBehaviour
{
	
	public Transform target;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public float rotationSpeed;
	
	
	
	// Use this for initialization
	void Start () { 

	}


	void Awake()
	{
		// Runs before Start, so each scene load begins by pointing at the first target.
		PlayerPrefs.SetInt ("Counter", 0);
		
	}




	// Update is called once per frame
	void Update () 
	{


		if (PlayerPrefs.GetInt ("Counter") == 0) {
			// The fraction rotationSpeed * deltaTime is taken of the remaining angle each frame;
			// with rotationSpeed 3 at 60 fps that is 5%, so the turn eases out and never quite
			// finishes.
			transform.rotation = Quaternion.Slerp (transform.rotation,
                                     Quaternion.LookRotation (target.position - transform.position),
			                                      rotationSpeed * Time.deltaTime);
		}
		if (PlayerPrefs.GetInt ("Counter") ==1) {
			transform.rotation = Quaternion.Slerp (transform.rotation,
                                     Quaternion.LookRotation (target2.position - transform.position),
			                                      rotationSpeed * Time.deltaTime);
		}

		if (PlayerPrefs.GetInt ("Counter") ==2) {
			transform.rotation = Quaternion.Slerp (transform.rotation,
                                     Quaternion.LookRotation (target3.position - transform.position),
			                                      rotationSpeed * Time.deltaTime);
		}
	

		if (PlayerPrefs.GetInt ("Counter") ==3) {
			Debug.Log(3);
			transform.rotation = Quaternion.Slerp (transform.rotation,
                                     Quaternion.LookRotation (target4.position - transform.position),
			                                      rotationSpeed * Time.deltaTime);
		}
	



	
		
	}
}
