/*
 * Drives one mission step. While the player is away from the magic effect it shows pulsing red
 * objective labels, and once the player is out of the car (makeChild false) and within 8 units of
 * magicEffect, it runs a one-shot cut-scene. Start and Awake cache scene objects by tag, name and
 * type. Update animates the label alpha and swaps the robbers for their in-car copies. The
 * cut-scene is a timed chain: OnGUI schedules CameraChange after 5 s, and CameraChange schedules
 * ChangeCamera2 5 s later, which hands control back to the main camera.
 */
using UnityEngine;

public class LabelsScipt6 : MonoBehaviour {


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
  /// <summary>
  /// Public static, so one value is shared by every instance; Start resets it to false and
  /// RecoverNavigator sets it.
  /// </summary>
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
  /// <summary>
  /// Alpha of the label colour. Update ramps it from 0 toward 1 and wraps it to 0 at 0.8, so the
  /// text fades in over and over.
  /// </summary>
  private float colorChange;
  public static bool stopCarSound;


    /// <summary>
    /// GameObject.Find and FindGameObjectWithTag return only active objects, so insideCar1,
    /// insideCar2 and magicEffectDest must be looked up before they are deactivated further down.
    /// </summary>
    void Start(){
      InsideCarmafia = true;
      GUImanager = GameObject.Find ("GUIManager");
      oneTimePosition = true;
      insideCar1 = GameObject.Find("InsideCar1");
      insideCar2 = GameObject.Find("InsideCar2");
      robber1 = GameObject.FindGameObjectWithTag("Mafia1");
      robber2 = GameObject.FindGameObjectWithTag("Mafia2");
      gameOver = false;
      CarToChase = GameObject.FindGameObjectWithTag("ChaseCar");
      oneTime = true;
      dieMafia = FindObjectOfType(typeof(DieScript)) as DieScript;
      activateFinalPoint = false;
      insideCar1.SetActive(false);
      insideCar2.SetActive(false);
      rotatetyre.rotateNow = false;
	  playerCar = GameObject.FindGameObjectWithTag("Player");
			// Replaces any Inspector value with the scene object named TimerClass and forces it
			// active.
			timerClass = GameObject.Find ("TimerClass");
      timerClass.SetActive(true);
      timerCheck = FindObjectOfType(typeof(TimerClass)) as TimerClass;
      enteringCollider = FindObjectOfType(typeof(EnteringCollider)) as EnteringCollider;
      // player is the object tagged Enemy; OnGUI measures its distance from magicEffect.
      player = GameObject.FindGameObjectWithTag ("Enemy");
      entering = FindObjectOfType (typeof(EnteringCollider)) as EnteringCollider;
      magicEffectDest = GameObject.FindGameObjectWithTag ("MagicEffectDest");
      movement = FindObjectOfType(typeof(MovementScript)) as MovementScript;
      magicEffectDest.SetActive (false);
      oneTime = true;
      mafiaCamera = GameObject.FindGameObjectWithTag("MafiaCamera");

    }


    /// <summary>
    /// Awake runs before Start, so the MainCamera lookup happens before any later deactivation and
    /// replaces any Inspector value.
    /// </summary>
    void Awake() {
      mainCamera = GameObject.FindGameObjectWithTag ("MainCamera");
    }




    void GameOver()
    {
      GUIManager.gameOver = true;
    }
  /// <summary>
  /// Runs 10 seconds after RecoverPlayer. It raises the static final-point flag, then kills the
  /// player if the mafia object is within 15 units of the effect.
  /// </summary>
  void RecoverNavigator() {
    activateFinalPoint = true;
                mafiaDistance = Vector3.Distance (magicEffect.transform.position, mafia.transform.position);
                Debug.Log(mafiaDistance);
                if (mafiaDistance < 15) {
                    dieMafia.DiePlayer();
                }
            }

    /// <summary>
    /// Shows mafia again and schedules RecoverNavigator by name 10 seconds later.
    /// </summary>
    void RecoverPlayer()
    {
    mafia.SetActive(true);

    Invoke ("RecoverNavigator", 10);
   

    }

    void Update(){
      // Mathf.Lerp moves the value a fraction of the remaining gap each frame. At about 60 fps the
      // factor is near 0.033, so going from 0 to 0.8 takes roughly 48 frames, or about 0.8 s,
      // before it wraps.
      if (colorChange < 0.8) {
        colorChange = Mathf.Lerp (colorChange, 1, Time.smoothDeltaTime * 2f);
      } else {
        colorChange = 0;
      }
      
      guiStyle.normal.textColor = new Color (1, 0, 0, colorChange);
      // InsideCarmafia makes this swap happen only once: the first frame makeChild is false, the
      // walking robbers are hidden and the in-car copies are shown.
      if (enteringCollider.makeChild == false && InsideCarmafia == true) {
        robber1.SetActive(false);
        robber2.SetActive(false);
        insideCar1.SetActive(true);
        insideCar2.SetActive(true);
        InsideCarmafia = false;
      }
      // Update still runs at timeScale 0, so once the active timer goes below zero this keeps the
      // game frozen.
      if (timerClass.activeInHierarchy && timerClass.GetComponent<TimerClass>().timer < 0) {
        Time.timeScale = 0;
      }
    }

   


   
    /// <summary>
    /// cameraComplete is null-checked before use; the call is then handed on to
    /// entering.Level2Complete().
    /// </summary>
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
    /// <summary>
    /// This is the second stage of the cut-scene: camera1 is swapped for camera2, and ChangeCamera2
    /// follows after 5 s.
    /// </summary>
    void CameraChange() {
      camera1.SetActive(false);
      camera2.SetActive(true);
      Invoke("ChangeCamera2",5f);
    }
    /// <summary>
    /// Undoes the cut-scene. It restores the main camera and GUI manager and re-enables the
    /// enteringCollider that OnGUI disabled. buttons, timerClass and mainScript are not turned back
    /// on here.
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
        guiStyle.fontSize = 35;
        if (oneTime) {
			     // distance is only recomputed while oneTime is true. After the cut-scene starts,
			     // it keeps its last value.
			     distance = Vector3.Distance (magicEffect.transform.position, player.transform.position);
			if (enteringCollider.makeChild == false ) {
				// The trigger needs both conditions: the player is out of the car and within 8
				// units. For example, a distance of 7.5 with makeChild false starts the cut-scene,
				// while 7.5 with makeChild true does not.
				if (distance < 8.0f) {
					playerCar.audio.volume = 0;
					// The short delay lets this call finish with magicEffect still active before
					// TurnOffMagic hides it.
					Invoke ("TurnOffMagic", 0.2f);
					enteringCollider.enabled = false;
					PlayerPrefs.SetInt("EnableControls", 0);
          // oneTimePosition and oneTime are both cleared in this block, so the robbers are placed
          // and the cameras switched only once.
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
            EnteringCollider.button = false;
            camera1.SetActive(true);
            // Starts the chain: camera1 for 5 s, then camera2 for 5 s, then the main camera in
            // ChangeCamera2.
            Invoke("CameraChange",5f);
            oneTimePosition = false;
            mainScript.SetActive(false);
            oneTime = false;
          }
          // These run on the same call that starts the cut-scene; later calls skip the whole
          // oneTime branch.
          buttons.SetActive(false);
          timerClass.SetActive(false);
				}
				// Counter is set to 1 on every call while oneTime is true and the player is out of
				// the car.
				PlayerPrefs.SetInt ("Counter", 1);
			}
         // Labels are drawn only inside the oneTime branch, so none are shown once the cut-scene
         // has started.
         if (!GUIManager.gameOver && !GUIManager.missionComplete && !GUIManager.gameOver) {
             // The text is chosen by distance and by whether the player is in the car. For
             // example, 40 units out of the car gives the bank prompt, 40 in the car gives the
             // guards prompt, and 12 gives "Move the Car" or "Get In The Car".
             if (distance > 30) {
                  if (enteringCollider.makeChild == false) {
                       GUI.Label (new Rect (Screen.width * 0.24f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Reach the Bank before time is Up!", guiStyle);
                  } else {
                                  GUI.Label (new Rect (Screen.width * 0.2f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get In to the Car and Reach the\nbank before Security Guards Comes", guiStyle);
                              }
                          } else if (enteringCollider.makeChild == false) {
                                  GUI.Label (new Rect (Screen.width * 0.28f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Move the Car in to the Target", guiStyle);
                              } else {
                                  GUI.Label (new Rect (Screen.width * 0.40f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get In The Car", guiStyle);
                              }
                          }
                      }
                  }
              }
      }
