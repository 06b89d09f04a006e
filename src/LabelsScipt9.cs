/*
 * Drives a mission step. It shows pulsing objective labels and, once the player is out of the car
 * and within 8 units of magicEffect, runs a one-shot cut-scene. The cut-scene moves the robbers to
 * their run points, places the partner at mafiaPartnerPos and switches to camera1. CameraChange
 * moves to camera2 after 5 s, and ChangeCamera2 returns to the main camera 5 s later. Update swaps
 * the robbers and the partner for their in-car objects the first time makeChild is false. OnGUI
 * also refreshes mafiaDistance on every call, and RecoverNavigator reads it.
 */
using UnityEngine;

public class LabelsScipt9 : MonoBehaviour {


  private EnteringCollider enteringCollider;
	public GameObject magicEffect;
	private GameObject player;
	private float distance;
	private GameObject magicEffectDest;
	public GameObject buttons;
	public GameObject mainScript;
	private bool oneTime;
	public AudioClip swear;
	public GameObject mafia;
	private GameObject mafiaCamera;
  public GUIStyle guiStyle ;
  private EnteringCollider entering;
  private GameObject cameraComplete;
  private GameObject GUImanager;
  private MovementScript movement;
	private GameObject policeCarFront;
  public GameObject timerClass;
  private TimerClass timerCheck;
  public static bool activateFinalPoint;
  public GameObject navigator;
	private GameObject playerCar;
	private InstantiatePoliceCar instantiateCar;
	private Busted bustedPlayer;
  private float mafiaDistance;
  public GameObject MafiaRagdoll;
	private DieScript dieMafia;
	private GameObject CarToChase;
	private LabelsScipt6 labelScript;
	private float distanceChase;
	private bool gameOver;
	private GameObject insideCar1;
  private GameObject insideCar2;
  private GameObject robber1;
  private GameObject robber2;
  private bool InsideCarmafia;
  public GameObject camera1;
  public GameObject camera2;
  public GameObject runPoint1;
  public GameObject runPoint2;
  public GameObject mainCamera;
  private bool oneTimePosition;
  public GameObject playerPosition;
  private GameObject policeCar;
  public static bool levelComplete;
    private float colorChange;
    /// <summary>
    /// Found by tag in Start. Update and OnGUI toggle them so that only one of the walking partner
    /// and its car is shown.
    /// </summary>
    private GameObject mafiaPartner;
    private GameObject mafiaPartnerCar;
    /// <summary>
    /// Position and rotation the partner is moved to when the cut-scene starts.
    /// </summary>
    public GameObject mafiaPartnerPos;


    /// <summary>
    /// Objects that are deactivated below must be looked up first, because Find and
    /// FindGameObjectWithTag skip inactive objects.
    /// </summary>
    void Start()
    {
      InsideCarmafia = true;
      GUImanager = GameObject.Find ("GUIManager");
      oneTimePosition = true;
      insideCar1 = GameObject.Find("InsideCar1");
      insideCar2 = GameObject.Find("InsideCar2");
      robber1 = GameObject.FindGameObjectWithTag("Mafia1");
      robber2 = GameObject.FindGameObjectWithTag("Mafia2");
      mafiaPartner = GameObject.FindGameObjectWithTag("PartnerMafia");
      mafiaPartnerCar = GameObject.FindGameObjectWithTag("PartnerMafiaCar");





      gameOver = false;
      CarToChase = GameObject.FindGameObjectWithTag("ChaseCar");
      oneTime = true;
      dieMafia = FindObjectOfType(typeof(DieScript)) as DieScript;
      activateFinalPoint = false;
      insideCar1.SetActive(false);
      insideCar2.SetActive(false);
      // The partner car stays hidden until Update sees makeChild false.
      mafiaPartnerCar.SetActive(false);
      rotatetyre.rotateNow = false;
      playerCar = GameObject.FindGameObjectWithTag("Player");
      timerClass = GameObject.Find("TimerClass");
      timerClass.SetActive(true);
      timerCheck = FindObjectOfType(typeof(TimerClass)) as TimerClass;
      enteringCollider = FindObjectOfType(typeof(EnteringCollider)) as EnteringCollider;
      player = GameObject.FindGameObjectWithTag("Enemy");
      entering = FindObjectOfType(typeof(EnteringCollider)) as EnteringCollider;
      magicEffectDest = GameObject.FindGameObjectWithTag("MagicEffectDest");
      movement = FindObjectOfType(typeof(MovementScript)) as MovementScript;
      // magicEffectDest stays hidden; nothing in this class shows it again.
      magicEffectDest.SetActive(false);
      oneTime = true;
      mafiaCamera = GameObject.FindGameObjectWithTag("MafiaCamera");


    }


    void Awake() {
      mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
    }




    void GameOver()
    {
      GUIManager.gameOver = true;
    }
  /// <summary>
  /// mafiaDistance is updated in OnGUI. If the mafia object is still within 15 units of the effect
  /// when this runs, the player dies.
  /// </summary>
  void RecoverNavigator() {
    activateFinalPoint = true;
                Debug.Log(mafiaDistance);
                if (mafiaDistance < 15) {
                    dieMafia.DiePlayer();
                }
            }

    void RecoverPlayer()
    {
    mafia.SetActive(true);

    Invoke ("RecoverNavigator", 10);
   

    }

    void Update(){
      // The alpha lerps toward 1 and wraps to 0 at 0.8, at about 0.8 s per cycle at 60 fps.
      if (colorChange < 0.8) {
        colorChange = Mathf.Lerp (colorChange, 1, Time.smoothDeltaTime * 2f);
      } else {
        colorChange = 0;
      }
      
      guiStyle.normal.textColor = new Color (1, 0, 0, colorChange);
      // InsideCarmafia makes the swap happen once, on the first frame makeChild is false.
      if (enteringCollider.makeChild == false && InsideCarmafia == true) {
        robber1.SetActive(false);
        robber2.SetActive(false);
        insideCar1.SetActive(true);
        insideCar2.SetActive(true);
        InsideCarmafia = false;
        mafiaPartnerCar.SetActive(true);
        mafiaPartner.SetActive(false);
      }
      // Update still runs at timeScale 0, so the freeze holds once the active timer goes below
      // zero.
      if (timerClass.activeInHierarchy && timerClass.GetComponent<TimerClass>().timer < 0) {
        Time.timeScale = 0;
      }
    }

   


   
    void LevelComplete(){


      if (cameraComplete != null) cameraComplete.SetActive(false);
      entering.Level2Complete();
    }
    void TurnOffMagic()
    {
     magicEffect.SetActive (false);
    }

    void LevelComplete3(){
      GUIManager.missionComplete = true;

    }
    void CameraChange() {
      camera1.SetActive(false);
      camera2.SetActive(true);
      Invoke("ChangeCamera2",5f);
    }
    /// <summary>
    /// Undoes the cut-scene and re-enables the enteringCollider that OnGUI disabled. buttons,
    /// timerClass and mainScript stay off.
    /// </summary>
    void ChangeCamera2() {
      camera2.SetActive(false);
      enteringCollider.enabled = true;
      mainCamera.SetActive(true);
      GUImanager.SetActive(true);
      rotatetyre.rotateNow = true;
      enteringCollider.NotChild();
      player.GetComponent<ChangetoMilitary>().Military();
    }


    void OnGUI () {
      if (!DieScript.gameOver) {
		  
		    // This is refreshed on every call while the player is alive, even after the cut-scene,
		    // so RecoverNavigator sees a current value.
		    mafiaDistance = Vector3.Distance (magicEffect.transform.position, mafia.transform.position);
        guiStyle.fontSize = 35;
        if (oneTime) {
			     distance = Vector3.Distance (magicEffect.transform.position, player.transform.position);
			if (enteringCollider.makeChild == false ) {
				// The cut-scene needs the player out of the car and closer than 8 units.
				if (distance < 8.0f) {

					Invoke ("TurnOffMagic", 0.2f);
					enteringCollider.enabled = false;
					PlayerPrefs.SetInt("EnableControls", 0);
          if (oneTimePosition == true) {
            robber1.transform.position = runPoint1.transform.position;
            robber1.transform.rotation = runPoint1.transform.rotation;
            robber2.transform.position = runPoint2.transform.position;
            robber2.transform.rotation = runPoint2.transform.rotation;
            robber1.SetActive(true);
            robber2.SetActive(true);
            robber1.GetComponent<MoveTowardsBank>().enabled = true;
            robber2.GetComponent<MoveTowardsBank>().enabled = true;
            insideCar1.SetActive(false);
            insideCar2.SetActive(false);
            mainCamera.SetActive(false);
            GUImanager.SetActive(false);
			// The partner car is swapped back for the walking partner, which is moved to
			// mafiaPartnerPos for the cut-scene.
			mafiaPartnerCar.SetActive(false);
			      mafiaPartner.SetActive(true);
			      mafiaPartner.transform.position = mafiaPartnerPos.transform.position;
			      mafiaPartner.transform.rotation = mafiaPartnerPos.transform.rotation;
			
            EnteringCollider.button = false;
            camera1.SetActive(true);
            // Starts the chain: camera1 for 5 s, camera2 for 5 s, then ChangeCamera2.
            Invoke("CameraChange",5f);
            oneTimePosition = false;
            mainScript.SetActive(false);
            // Clearing oneTime stops all of this block on later calls, as in LabelsScipt6.
            oneTime = false;
          }
          buttons.SetActive(false);
          timerClass.SetActive(false);
				}
				// Counter is set to 1 on every call while oneTime is true and the player is out of
				// the car.
				PlayerPrefs.SetInt ("Counter", 1);
			}
        }
          // These labels are drawn outside the oneTime branch. After the cut-scene, distance is no
          // longer updated and keeps its last value, which was under 8, so only the two
          // near-target labels can appear.
          if (distance > 30) {
              if (enteringCollider.makeChild == false) {
                  GUI.Label (new Rect (Screen.width * 0.2f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Reach the Bank before time's Up!", guiStyle);
              } else {
                                  GUI.Label (new Rect (Screen.width * 0.2f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get In to the Car and Reach the bank before\nSecurity Guards Come", guiStyle);
                              }

                          } else if (enteringCollider.makeChild == false) {
                                  GUI.Label (new Rect (Screen.width * 0.28f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Move the Car in to the Target", guiStyle);
                              } else {
                                  GUI.Label (new Rect (Screen.width * 0.40f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get In to The Car", guiStyle);
                              }
                      }
                  }
              }
