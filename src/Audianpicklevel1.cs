/*
 * Runs a level's scripted sequence from this object's collisions. Touching a Majic-tagged object
 * widens the camera. Two seconds later it sets the Counter pref to 1, hides the first point and
 * audience, and shows the second point and audience set. Touching Majic1 counts only once Counter
 * is 1: it sets Counter 2 and Dollars 10, shows the Audiance-tagged crowd for ten seconds, then
 * draws a full-screen win texture. Truck and Lorry hits switch their lights on for two seconds.
 */
using UnityEngine;

public class Audianpicklevel1 : MonoBehaviour 
{
	public GameObject Majic_Point;
	public GameObject Audiance;
		private GameObject Audiance1;
		private bool Destroy_Audiance_Majic;
		private bool Destroy_Audiance_Majic1;
		private bool Create_Audiance_Majic;
		private bool Create_Audiance_Majic1;

	
	public GameObject Majic_Point1;
		public AudioClip CoinSound;
		public static int Dollars;
		private GameObject AudianceSet;
		private GameObject Navigator;
		private GameObject MainCamera;
	

	public GameObject TruckLeftLight;
		public GameObject TruckRightLight;
	
	
	public GameObject LorryLights;

		private Texture SuccessfulTexture;
		private bool Successbool;
	
	
	void Start() 
	{
		LoadResources();

			Successbool=false;

			TruckLeftLight.SetActive(false);
				TruckRightLight.SetActive(false);
					LorryLights.SetActive(false);

			MainCamera = GameObject.FindWithTag ("MainCamera");
			Navigator = GameObject.FindWithTag ("Navigator");


			// FindWithTag finds only active objects, so both lookups must come before these
			// objects are deactivated.
			Audiance1 = GameObject.FindWithTag ("Audiance");
				AudianceSet = GameObject.FindWithTag ("SetAudiance");
				Audiance1.SetActive (false);
				AudianceSet.SetActive (false);

			// Resetting Counter to 0 makes Majic1 collisions do nothing until the Majic step has
			// run.
			PlayerPrefs.SetInt ("Dollars",0);
				PlayerPrefs.SetInt ("Counter",0);

			PlayerPrefs.SetString("AudianceDropped", "False");
			PlayerPrefs.SetString("AudianceDropped1", "False");

				Create_Audiance_Majic1 = false;
				Destroy_Audiance_Majic = false;
				Create_Audiance_Majic = false;
				Destroy_Audiance_Majic1 = false;

				Majic_Point.SetActive (true);
				Majic_Point1.SetActive (false);
		}
	
	
	void Update() 
	{
			if (Destroy_Audiance_Majic) 
			{
					Majic_Point.SetActive (false);
					Audiance.SetActive (false);
			}

			// While the flag stays set, each frame schedules another DisableCreate1; the first
			// runs ten seconds later and clears the flag.
			if (Create_Audiance_Majic) 
			{
					Majic_Point1.SetActive (false);
					Audiance1.SetActive (true);

					Invoke ("DisableCreate1", 10);

					Navigator.SetActive (false);

			}
		}

		void DisableCreate1()
		{
				Create_Audiance_Majic = false;
				Audiance1.SetActive (false);
		}

	
	void OnCollisionEnter (Collision collision)
	{
			if(collision.gameObject.tag == "Majic")
			{
					Camera.main.fieldOfView = 80;
					// Moves and turns the camera once, scaled by frame time, e.g. 300 × 0.02 = 6
					// units and degrees at 50 fps.
					MainCamera.transform.Translate(0, 300 * Time.smoothDeltaTime, 0);
					MainCamera.transform.Rotate(0, 300 * Time.smoothDeltaTime, 0);
					Invoke("EnableMajicBool", 2); 
			}
			else if(collision.gameObject.tag == "Majic1")
			{
					if(PlayerPrefs.GetInt ("Counter") == 1)
					{
								Camera.main.fieldOfView = 80;
							MainCamera.transform.Translate(0, 300 * Time.smoothDeltaTime, 0);
							MainCamera.transform.Rotate(0, 300 * Time.smoothDeltaTime, 0);
							Invoke("EnableMajic1Bool", 2); 

								// The win screen appears two seconds after the reward step, four
								// after the hit.
								Invoke ("EnableSuccess", 4);
					}
			}

			else if(collision.gameObject.tag == "Truck")
				{
						TruckLeftLight.SetActive (true);
							TruckRightLight.SetActive (true);

							Invoke("EnableLight", 2);
				}

				else if(collision.gameObject.tag == "Lorry")
			{
					LorryLights.SetActive (true);

						Invoke("EnableLight1", 2);
			}
	}

	void EnableSuccess()
		{
			Successbool=true;
		}

		void EnableLight()
		{
				TruckLeftLight.SetActive (false);
				TruckRightLight.SetActive (false);
		}

		void EnableLight1()
		{
				LorryLights.SetActive (false);
		}
	
	void EnableMajicBool()
	{
					Camera.main.fieldOfView = 50;

					PlayerPrefs.SetInt ("Counter",1);
					Destroy_Audiance_Majic=true;
					Majic_Point1.SetActive(true);
					AudianceSet.SetActive (true);
	}

	void EnableMajic1Bool()
	{
				Camera.main.fieldOfView = 50;

				PlayerPrefs.SetInt ("Counter",2);
				PlayerPrefs.SetInt ("Dollars",10);

				 // The coin sound plays only when the frame number divides by 3, e.g. frame 300
				 // but not 301.
				 if(Time.frameCount % 3 == 0)
				{
						audio.PlayOneShot(CoinSound, 0.3f);
				}

				PlayerPrefs.SetString("AudianceDropped", "True");
				Create_Audiance_Majic=true;

				AudianceSet.SetActive (false);
	}

	void LoadResources() 
		{
			SuccessfulTexture = Resources.Load("gamewinbg") as Texture;
		}
	
		void OnGUI() 
		{
			if(Successbool)
			{
					// Stretches the texture loaded in LoadResources over the whole screen.
					GUI.DrawTexture(new Rect(0, 0, Screen.width * 1, Screen.height * 1), SuccessfulTexture);
			}
	
		}
}
