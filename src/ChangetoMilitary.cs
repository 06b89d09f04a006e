/*
 * Puts the player into an armed shooting mode and runs the firing while in it. Start saves the
 * camera's starting distance and height and head2's pose, hides the weapon and blocks firing;
 * Military, which Start calls on Level24, shows the weapon, pulls the camera in and copies that
 * pose onto head. On Level16 and Level28, Military also allows firing and restarts the police cars
 * that Awake paused. Update eases the shooting blend while fire is held, raycasts and fires, and
 * handles death; OnGUI draws the fire button and crosshair.
 */
using UnityEngine;

public class ChangetoMilitary : MonoBehaviour {

	private Animator anim;
	private FPSWeaponTrigger gun;
	/// <summary>
	/// Blend value for ShootingStates: -1 is idle and it climbs toward 1 while fire is held; above
	/// 0.8 the player can shoot and the crosshair shows.
	/// </summary>
	private float lerpShoot;
	private float timer;
	/// <summary>
	/// Gate for firing: cleared when a shot fires and set again by ShootHim 0.3 s later.
	/// </summary>
	private bool checkBullet;
	private HeroCamera hero;
	public TouchScreenVal weaponFire;
	public GameObject head,head2;
	private Transform updatePosition;
	public Animator weaponAnimator;
	public GameObject weapon;
	public GUISkin guiSkin;
	private float iniheight,inidist;
	private float finalheight,finaldist;
	public GameObject mafiaCamera;
	public Texture pointer;
	private RaycastHit hit;
	public TankProjectile  bulletProjectile;
	private Vector3 updateposition;
	[HideInInspector]
	private Quaternion updaterotation;
	private GameObject policeCar;
	private GameObject policeCar2;
	public GameObject bloodPrefab;
	public TouchScreenVal touchScreen;
	public static bool level24DrawWeapon=false;
	public static bool stopFiring;
	public static bool drawWeaponFire;
	// Use this for initialization

	void Start () {
		drawWeaponFire=false;
		level24DrawWeapon=false;
		updateposition=head2.transform.localPosition;
		updaterotation=head2.transform.localRotation;
		anim=GetComponent<Animator>();
		gun=FindObjectOfType(typeof(FPSWeaponTrigger)) as FPSWeaponTrigger;
		hero=FindObjectOfType(typeof(HeroCamera)) as HeroCamera;
		// Kept so that releasing fire can ease the camera back to where it started.
		inidist=hero.desDist;
		iniheight=hero.heroHeight;
		lerpShoot=-1f;
		timer=0f;
		checkBullet=true;
		weapon.SetActive(false);
		finalheight=1.5f;
		finaldist=1.3f;
		rotatetyre.rotateNow=false;

		if (Application.loadedLevelName=="Level24") {
			Military();
			// Both branches block firing; only Military on Level16 or Level28 clears stopFiring.
			stopFiring=true;
		}
		else{
			stopFiring=true;
		}
	}
	/// <summary>
	/// On Level16 and Level28, pauses the first police car's spline chase and mutes both cars until
	/// Military turns the splines back on.
	/// </summary>
	void Awake(){
		//Level16 for guns and police cars
		if (Application.loadedLevelName == "Level16" || Application.loadedLevelName == "Level28") {
			policeCar = GameObject.Find ("PoliceCar");
			//disable chase and audio
			policeCar.GetComponent<SplineController> ().enabled = false;
			policeCar.GetComponent<SplineInterpolator> ().enabled = false;
			policeCar2 = GameObject.Find ("PoliceCar2");
			//disabling its audio
			policeCar2.GetComponent<AudioSource> ().enabled = false;
			policeCar.GetComponent<AudioSource> ().enabled = false;
		}

	}

	// Update is called once per frame
	void Update () {

		// The test is below zero, not zero. While it holds, this runs every frame and detaches the
		// camera so it falls under gravity.
		if(GUIManager.playerHealth<0){ //Player Dies
			anim.SetBool("Shooting",false);
			anim.SetBool("Die",true);
			gameObject.GetComponent<HeroMotor>().enabled=false;
			mafiaCamera.transform.parent=null;
			mafiaCamera.collider.enabled=true;
			mafiaCamera.rigidbody.useGravity=true;
			hero.enabled=false;
		}

		if(GUIManager.playerHealth>0 && !stopFiring){
			if (weaponFire.OnTouchPress() ) {
				hero.ChangeCamPoint();
				// The factor is smoothDeltaTime*6, about 0.1 at 60 fps. Starting from -1, the gap
				// of 2 shrinks by 10% per frame, so it passes 0.8 after about 22 frames.
				lerpShoot=Mathf.Lerp(lerpShoot,1f,Time.smoothDeltaTime*6);
				hero.desDist=Mathf.Lerp(hero.desDist,finaldist,Time.deltaTime*2);
				hero.heroHeight=Mathf.Lerp(hero.heroHeight,finalheight,Time.deltaTime*2);
				hero.ThirdPerson();
				anim.SetFloat("ShootingStates",lerpShoot);

			}else if (weaponFire.OnTouchRelease()) {
				lerpShoot=-1f;
				hero.desDist=Mathf.Lerp(hero.desDist,inidist,Time.deltaTime*2);
				hero.heroHeight=Mathf.Lerp(hero.heroHeight,iniheight,Time.deltaTime*2);
				hero.ThirdPerson();
			}
			//weapon behaviour fire
			if(lerpShoot>0.8f && checkBullet){
				
				// Re-arms after 0.3 s, which caps the rate at one shot per 0.3 s.
				Invoke("ShootHim",0.3f);
				weaponAnimator.SetBool("Fire",true);
				// The ray goes through the screen centre with a range of 1000 units. Only
				// colliders tagged Police lose health, and they get a blood effect that is aligned
				// to the surface and removed after 0.2 s.
				if(Physics.Raycast(mafiaCamera.camera.ScreenPointToRay(new Vector3(Screen.width/2,Screen.height/2)),out hit,1000f)){
					Debug.Log(hit.collider.name);
					if(hit.collider.tag=="Police"){
						hit.collider.gameObject.GetComponentInChildren<HealthDecrease>().Health();

						Quaternion hitRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
						GameObject blood = (GameObject)Instantiate(bloodPrefab, hit.point, hitRotation);
						Destroy(blood,0.2f);
					}
				}
				Invoke("StopFire",0.2f);
				gun.Fire();
				checkBullet=false;
			}
		}
	}
	void OnGUI(){

		// On Level24 the button follows level24DrawWeapon; on other levels it follows
		// drawWeaponFire, which Military sets.
		if(Application.loadedLevelName=="Level24"){ // Level 24 only because of ammo
			if(level24DrawWeapon){
				weaponFire.Draw();
			}
		}
		else if(drawWeaponFire){
			weaponFire.Draw();
		}





		// Uses the same 0.8 threshold as firing, so the crosshair shows exactly when shots can go
		// off.
		if(lerpShoot>0.8f){
			GUI.DrawTexture(new Rect(Screen.width*0.488f,Screen.height/2f,Screen.width*0.025f,Screen.height*0.03f),pointer);
		}
	}

	void StopFire(){
		weaponAnimator.SetBool("Fire",false);
	}

	void ShootHim(){
		checkBullet=true;
	}
	public void Military(){
		drawWeaponFire=true;
		hero=FindObjectOfType(typeof(HeroCamera)) as HeroCamera;
		hero.heroHeight=finalheight;
		hero.desDist=finaldist;
		if(Application.loadedLevelName == "Level16" || Application.loadedLevelName == "Level28"){
			stopFiring=false;
		}

		hero.ThirdPerson();
		anim.SetBool("Shooting",true);
		anim.SetFloat("ShootingStates",-1f);
		weapon.SetActive(true);
		head.transform.localPosition=updateposition;
		head.transform.localRotation=updaterotation;


		if(Application.loadedLevelName == "Level16" || Application.loadedLevelName == "Level28"){
			//enble police cars
			policeCar.GetComponent<SplineController>().enabled=true;
			policeCar.GetComponent<SplineInterpolator>().enabled=true;
			policeCar2.GetComponent<SplineController>().enabled=true;
			policeCar2.GetComponent<SplineInterpolator>().enabled=true;
			rotatetyre.rotateNow=true;
		}
		MovementScript.hideNavigator=true;
		touchScreen.Initial();
	}
}
