/*
 * Plays an intro camera flight and then starts a police chase. Awake disables StartOfMission.
 * Start freezes the spline movement of this camera and of three police cars, hides the police,
 * mafia and second police cameras, and disables MovementScript, then lets this camera's spline run
 * after 3 seconds. When any key is pressed, or when the camera comes within 2 units of
 * FinalCameraPoint, StartMoving releases the police cars, raises the siren flag, enables
 * StartOfMission and the police camera, and destroys this camera object.
 */
using UnityEngine;

public class AnimatedCamera : MonoBehaviour {
	
	GameObject police1;
	GameObject police2;
	GameObject police3;
	GameObject finalCameraPoint;
	StartOfMission start;
	public GameObject policeCamera;
	bool oneTime;
	GameObject mafiaCamera;
	GameObject policeCamera2;
	MovementScript movement;
	/// <summary>
	/// Public static, so other scripts can read it without a reference; Start resets it to false on
	/// each scene load.
	/// </summary>
	public static bool startPoliceSiren;
	bool gettouch;
	
	// Use this for initialization
	void Start () {			
		gettouch = false;
		startPoliceSiren = false;
		// Both spline components are turned off so the camera stays still until Wait runs.
		gameObject.GetComponent<SplineController>().enabled = false;
		gameObject.GetComponent<SplineInterpolator>().enabled = false;
		Invoke ("Wait", 3);
		police1 = GameObject.Find("PoliceCar");
		police2 = GameObject.Find("PoliceCar2");
		police3 = GameObject.Find("PoliceCar3");
		police1.GetComponent<SplineController>().enabled = false;
		police1.GetComponent<SplineInterpolator>().enabled = false;
		police2.GetComponent<SplineController>().enabled = false;
		police2.GetComponent<SplineInterpolator>().enabled = false;
		police3.GetComponent<SplineController>().enabled = false;
		police3.GetComponent<SplineInterpolator>().enabled = false;
		finalCameraPoint = GameObject.Find("FinalCameraPoint");
		policeCamera.SetActive(false);
		mafiaCamera = GameObject.FindGameObjectWithTag("MafiaCamera");
		mafiaCamera.SetActive(false);
		policeCamera2 = GameObject.FindGameObjectWithTag("PoliceCamera2");
		policeCamera2.SetActive(false);
		movement = FindObjectOfType (typeof(MovementScript)) as MovementScript;
		movement.enabled = false;
		oneTime = true;
		
	}

	void Awake() {
		// Done in Awake, before any Start runs; a disabled script's Start is deferred until
		// StartMoving enables it.
		start = FindObjectOfType(typeof(StartOfMission))as StartOfMission;
		start.enabled = false;
	}
	
	void Wait() {
		gameObject.GetComponent<SplineController>().enabled = true;
		gameObject.GetComponent<SplineInterpolator>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
		// A key press skips the rest of the flight and starts the chase at once.
		if (Input.anyKeyDown)
		{
			
			gettouch = false;
			StartMoving();
					
		}
		else
		{
			
			float camDistance = Vector3.Distance(transform.position, finalCameraPoint.transform.position);
			// A threshold of 2 units is used instead of equality because the spline movement will
			// not land exactly on the point. oneTime keeps StartMoving to a single call, since
			// Destroy takes effect only at the end of the frame.
			if (camDistance < 2f && oneTime == true) {
				StartMoving();
				oneTime = false;
			}
		}
	
	}
	
	public void StartMoving () {
		police1.GetComponent<SplineController>().enabled = true;
		police1.GetComponent<SplineInterpolator>().enabled = true;
		police2.GetComponent<SplineController>().enabled = true;
		police2.GetComponent<SplineInterpolator>().enabled = true;
		police3.GetComponent<SplineController>().enabled = true;
		police3.GetComponent<SplineInterpolator>().enabled = true;
		startPoliceSiren = true;
		start.enabled = true;
		policeCamera.SetActive(true);
		// Removes this camera object, so Update and any pending Invoke on it stop.
		Destroy(gameObject);
		
	}
}
