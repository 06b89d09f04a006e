/*
 * Runs a pick-up-and-drop sequence for the vehicle. Touching the Majic, Majic1, Majic2 and Majic3
 * points moves the stage forward in order, and the PlayerPrefs "Counter" (0 to 3) blocks the later
 * points until the earlier ones are done. After each touch there is a 2-second camera effect, and
 * then a callback hides or shows audience objects, activates the next point and sets "Dollars" to
 * 10 and then 20. Update applies the create and destroy flags every frame. Six seconds after the
 * last touch, a full-screen win texture is drawn. Truck and Lorry hits light their lamps for 2
 * seconds.
 */
using UnityEngine;

public class AudiancePick : MonoBehaviour {

	public GameObject Majic_Point;
	public GameObject Audiance;
	GameObject Audiance1;
	GameObject Audiance2;
	GameObject Audiance3;
	bool Destroy_Audiance_Majic;
	bool Destroy_Audiance_Majic1;
	bool Create_Audiance_Majic;
	bool Create_Audiance_Majic1;
	public GameObject Majic_Point1;
	public GameObject Majic_Point2;
	public GameObject Majic_Point3;
	public AudioClip CoinSound;
	
	public static int Dollars;
	GameObject AudianceSet;
	GameObject AudianceSet1;
	GameObject Navigator;
	GameObject MainCamera;
	public GameObject TruckLeftLight;
	public GameObject TruckRightLight;
	public GameObject LorryLights;
	
	
	Texture SuccessfulTexture;
	bool Successbool;
	
	// Use this for initialization
	void Start () 
	
	{
		LoadResources();
		Successbool = false;
		TruckLeftLight.SetActive(false);
		TruckRightLight.SetActive(false);
		LorryLights.SetActive(false);
		MainCamera = GameObject.FindWithTag("MainCamera");
		Navigator = GameObject.FindWithTag("Navigator");
		Navigator.SetActive(true);
		Audiance1 = GameObject.FindWithTag("Audiance");
		Audiance2 = GameObject.FindWithTag("Audiance1");
		Audiance3 = GameObject.FindWithTag("Audiance2");
		AudianceSet = GameObject.FindWithTag("SetAudiance");
		AudianceSet1 = GameObject.FindWithTag("SetAudiance1");
		// All progress keys are reset on every scene start, so the sequence always begins again at
		// stage 0.
		PlayerPrefs.SetInt("Dollars", 0);
		PlayerPrefs.SetInt("Counter", 0);
		PlayerPrefs.SetString("AudianceDropped", "False");
		PlayerPrefs.SetString("AudianceDropped1", "False");
		Audiance.SetActive(true);
		Audiance1.SetActive(false);
		Audiance2.SetActive(false);
		Audiance3.SetActive(false);
		AudianceSet.SetActive(false);
		AudianceSet1.SetActive(false);
		Create_Audiance_Majic1 = false;
		Destroy_Audiance_Majic = false;
		Create_Audiance_Majic = false;
		Destroy_Audiance_Majic1 = false;
		Majic_Point.SetActive(true);
		Majic_Point1.SetActive(false);
		Majic_Point2.SetActive(false);
		Majic_Point3.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (Destroy_Audiance_Majic == true) {
			
			Majic_Point.SetActive(false);
			Audiance.SetActive(false);
		}

		// While this flag stays set, Invoke is scheduled again every frame. The first call, 10
		// seconds after the flag went up, clears it and hides Audiance1, and the calls queued
		// later repeat that.
		if (Create_Audiance_Majic == true) {
		
			Majic_Point1.SetActive(false);
			Audiance1.SetActive(true);
			Invoke ("DisableCreate1",10);	
		}
		
		if (Destroy_Audiance_Majic1 == true) {
			
			Majic_Point2.SetActive(false);
			Audiance2.SetActive(false);
		}

		if (Create_Audiance_Majic1 == true) {
		
			Majic_Point3.SetActive(false);
			Audiance3.SetActive(true);
			Invoke("DisableCreate2",10);	
			// The navigator is hidden once the final drop has begun.
			Navigator.SetActive(false);
		}
	}
	
	
	void DisableCreate1 () {
		
		Create_Audiance_Majic = false;
		Audiance1.SetActive(false);
	}
	
	void DisableCreate2 () {
		
		Create_Audiance_Majic1 = false;
		Audiance3.SetActive(false);
	}
	
	void OnCollisionEnter(Collision collision) {
			
		if (collision.gameObject.tag == "Majic") {
		
			Camera.main.fieldOfView = 80f;
			// This moves the camera once and is not repeated over time; at 60 fps, 300 × 1/60
			// shifts it about 5 units and turns it about 5 degrees.
			MainCamera.transform.Translate(0,300 * Time.smoothDeltaTime,0);
			MainCamera.transform.Rotate(0,300 * Time.smoothDeltaTime,0);
			Invoke("EnableMajicBool", 2);
		}
		
		else if (collision.gameObject.tag == "Majic1") {
		
			// Counter 1 is set only by EnableMajicBool, so this point works only after the first
			// one.
			if (PlayerPrefs.GetInt("Counter") == 1) {
				Camera.main.fieldOfView = 80f;
				MainCamera.transform.Translate(0,300 * Time.smoothDeltaTime,0);
				MainCamera.transform.Rotate(0,300 * Time.smoothDeltaTime,0);
				Invoke("EnableMajic1Bool", 2);
			}
			
		}
		
		else if (collision.gameObject.tag == "Majic2") {
	
			if (PlayerPrefs.GetInt("Counter") == 2) {
				Camera.main.fieldOfView = 80f;
				MainCamera.transform.Translate(0,300 * Time.smoothDeltaTime,0);
				MainCamera.transform.Rotate(0,300 * Time.smoothDeltaTime,0);
				Invoke("EnableMajic2Bool", 2);
			}
		}
		
		else if (collision.gameObject.tag == "Majic3") {
	
			if (PlayerPrefs.GetInt("Counter") == 3) {
		Camera.main.fieldOfView = 80f;
		MainCamera.transform.Translate(0,300 * Time.smoothDeltaTime,0);
		MainCamera.transform.Rotate(0,300 * Time.smoothDeltaTime,0);
		Invoke("EnableMajic3Bool", 2);
			// The win screen appears 4 seconds after EnableMajic3Bool has finished the last drop.
			Invoke ("EnableSuccess",6);
			}
		}
		
		else if (collision.gameObject.tag == "Truck") {
			
			TruckLeftLight.SetActive(true);
			TruckRightLight.SetActive(true);
			// Turns the truck lamps off again after 2 seconds.
			Invoke("EnableLight",2);
			
		} else if (collision.gameObject.tag == "Lorry") {

			LorryLights.SetActive(true);
			Invoke("EnableLight1",2);
			
		}
	}

	void EnableSuccess () {
	
		Successbool = true;
	}

	void EnableLight () {
	
		TruckLeftLight.SetActive(false);
		TruckRightLight.SetActive(false);
	}

	void EnableLight1 () {
	
		LorryLights.SetActive(false);
	}
	
	void EnableMajicBool () {
		
		Camera.main.fieldOfView = 50f;
		// Moving Counter to 1 unlocks the Majic1 point.
		PlayerPrefs.SetInt("Counter", 1);
		Destroy_Audiance_Majic = true;
		Majic_Point1.SetActive(true);
		AudianceSet.SetActive(true);
		
	}
	
	void EnableMajic1Bool () {
	
		Camera.main.fieldOfView = 50f;
		PlayerPrefs.SetInt("Counter", 2);
		// The amount is written as a fixed value and is not added to the previous one;
		// EnableMajic3Bool later overwrites it with 20.
		PlayerPrefs.SetInt("Dollars", 10);
		// Plays the coin sound only when the frame number is a multiple of 3, so it is heard about
		// one time in three.
		if (Time.frameCount%3 == 0) {
			audio.PlayOneShot(CoinSound, 0.3F);
		}
		PlayerPrefs.SetString("AudianceDropped", "True");
		Create_Audiance_Majic = true;
		AudianceSet.SetActive(false);
		Majic_Point2.SetActive(true);
		Audiance2.SetActive(true);
	}
	
	void EnableMajic2Bool () {
	
		Camera.main.fieldOfView = 50f;
		Destroy_Audiance_Majic1 = true;
		PlayerPrefs.SetInt("Counter", 3);
		Majic_Point3.SetActive(true);
		AudianceSet1.SetActive(true);
		
	}
	
	void EnableMajic3Bool () {
		
		Camera.main.fieldOfView = 50f;
		PlayerPrefs.SetString("AudianceDropped1", "True");
		PlayerPrefs.SetInt("Dollars", 20);
		Create_Audiance_Majic1 = true;
		AudianceSet1.SetActive(false);
	}

	void LoadResources () {
	
		// If the resource is missing, the result is null, and OnGUI then has nothing to draw.
		SuccessfulTexture = Resources.Load("gamewinbg") as Texture;
	}
	
	void OnGUI () {

		// This is drawn on every GUI pass once EnableSuccess has run, and it covers the whole
		// screen.
		if (Successbool == true)
			GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), SuccessfulTexture);
	}
}
