/*
 * Runs a mission step built on full-screen fades. While the player is in the car and within 8
 * units of magicEffect, OnGUI fades a black texture in. Three seconds after the alpha passes 0.9,
 * FadeOut starts a fade-out, during which the player is held on magicEffect's pose. When the
 * fade-out ends, oneTime is cleared and activateFinalPoint is set. OnGUI then shows
 * magicEffectDest and the navigator, and coming within 15 units fades to black again and sets
 * GUIManager.missionComplete. Update pulses the label alpha, swaps the partner for the partner car
 * once, and freezes time when the timer runs out. The PlayerPrefs key Counter records the stage as
 * 0, 1 or 2.
 */
using UnityEngine;

public class LabelsScipt8 : MonoBehaviour {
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
    public GUIStyle guiStyle;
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
    private GameObject partnerCar;
    private GameObject insideCar2;
    private GameObject partner;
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
    private labelsScipt7 labels;
    /// <summary>
    /// fadeScreen and fadeOutScreen select the fade phase in OnGUI. FadeOut is the only method here
    /// that moves from the first phase to the second.
    /// </summary>
    private bool fadeScreen;
    private bool fadeOutScreen;
    public Texture blackScreen;
    /// <summary>
    /// alphaChange1 drives both the first fade-in and the final fade, which is why FadeOut sets it
    /// back to 0. alphaChange2 drives the fade-out from opaque.
    /// </summary>
    private float alphaChange1;
    private float alphaChange2;


    /// <summary>
    /// The starting values make the fade-in begin fully clear and the fade-out begin fully opaque.
    /// Counter 0 marks the first stage.
    /// </summary>
    void Start() {
        alphaChange1 = 0;
        alphaChange2 = 1;
        fadeScreen = true;
        PlayerPrefs.SetInt("Counter", 0);
        InsideCarmafia = true;
        // Find and FindGameObjectWithTag return only active objects, so partnerCar must be found
        // before it is deactivated.
        GUImanager = GameObject.Find("GUIManager");
        oneTimePosition = true;
        partnerCar = GameObject.FindGameObjectWithTag("PartnerMafiaCar");
        partner = GameObject.FindGameObjectWithTag("PartnerMafia");
        insideCar2 = GameObject.Find("InsideCar2");
        gameOver = false;
        CarToChase = GameObject.FindGameObjectWithTag("ChaseCar");
        oneTime = true;
        dieMafia = FindObjectOfType(typeof(DieScript)) as DieScript;
        activateFinalPoint = false;
        partnerCar.SetActive(false);
        // labels is looked up here so that ChangeCamera2 can enable it.
        labels = FindObjectOfType(typeof(labelsScipt7)) as labelsScipt7;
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
        magicEffectDest.SetActive(false);
        oneTime = true;
        mafiaCamera = GameObject.FindGameObjectWithTag("MafiaCamera");
        partnerCar.SetActive(false);
    }


    void Awake() {
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }




    void GameOver() {
        GUIManager.gameOver = true;
    }
    void RecoverNavigator() {
        activateFinalPoint = true;
        mafiaDistance = Vector3.Distance(magicEffect.transform.position, mafia.transform.position);
        Debug.Log(mafiaDistance);
        if (mafiaDistance < 15) {
            dieMafia.DiePlayer();
        }
    }

    void RecoverPlayer() {
        mafia.SetActive(true);

        Invoke("RecoverNavigator", 10);


    }

    void Update() {
        // This is the same pulsing alpha as in LabelsScipt6: it lerps toward 1 and wraps to 0 at
        // 0.8.
        if (colorChange < 0.8) {
            colorChange = Mathf.Lerp(colorChange, 1, Time.smoothDeltaTime * 2f);
        } else {
            colorChange = 0;
        }

        guiStyle.normal.textColor = new Color(1, 0, 0, colorChange);
        // InsideCarmafia makes this run only once: the first frame makeChild is false, the partner
        // is hidden and the partner car is shown.
        if (enteringCollider.makeChild == false && InsideCarmafia == true) {
            partner.SetActive(false);
            partnerCar.SetActive(true);
            InsideCarmafia = false;
        }
        // Update keeps running at timeScale 0, so once the active timer is below zero the game
        // stays frozen.
        if (timerClass.activeInHierarchy && timerClass.GetComponent<TimerClass>().timer < 0) {
            Time.timeScale = 0;
        }
    }





    void LevelComplete() {

        if (cameraComplete != null) cameraComplete.SetActive(false);
        entering.Level2Complete();
    }
    void TurnOffMagic() {
        magicEffect.SetActive(false);
    }

    void LevelComplete3() {
        GUIManager.missionComplete = true;

    }
    /// <summary>
    /// This class never schedules CameraChange itself. When it is called, camera2 stays on for 7 s
    /// before ChangeCamera2 runs.
    /// </summary>
    void CameraChange() {
        camera1.SetActive(false);
        camera2.SetActive(true);
        Invoke("ChangeCamera2", 7f);
    }
    /// <summary>
    /// Restores controls, the GUI and the timer, and resets the countdown to 300. Clearing oneTime
    /// and setting activateFinalPoint sends OnGUI straight to the final-point branch.
    /// </summary>
    void ChangeCamera2() {
        camera2.SetActive(false);
        mainCamera.SetActive(true);
        GUImanager.SetActive(true);
        PlayerPrefs.SetInt("EnableControls", 1);
        partnerCar.SetActive(true);
        insideCar2.SetActive(true);
        GUImanager.SetActive(true);
        buttons.SetActive(true);
        mainScript.SetActive(true);
        timerClass.SetActive(true);
        oneTime = false;
        activateFinalPoint = true;
        timerCheck.timer = 300;
		labels.enabled = true;

    }
    /// <summary>
    /// Ends the fade-in phase and starts the fade-out. alphaChange1 is reset so the later final
    /// fade starts from clear.
    /// </summary>
    void FadeOut() {
        fadeScreen = false;
        fadeOutScreen = true;
        alphaChange1 = 0.0f;
		
    }

    void OnGUI() {
        // A lower GUI.depth draws on top of GUI code with a higher depth, so the black overlay
        // covers other OnGUI output.
        GUI.depth = 0;
        if (!DieScript.gameOver) {
            guiStyle.fontSize = 35;
            if (oneTime) {
                distance = Vector3.Distance(magicEffect.transform.position, player.transform.position);
                // Unlike the later checks, this sequence needs makeChild true.
                if (enteringCollider.makeChild == true) {
                    Debug.Log(distance);
                    if (distance < 8.0f) {
                       
                        if (fadeScreen) {
                          // Each OnGUI call closes a fraction of the gap to 1. With
                          // smoothDeltaTime near 0.0167 that fraction is about 1.3%, so going from
                          // 0 to 0.9 takes roughly 170 calls.
                          alphaChange1 = Mathf.Lerp(alphaChange1, 1, Time.smoothDeltaTime * 0.8f);
                          GUI.color = new Color(0, 0, 0, alphaChange1);
                          GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackScreen);
                            // Invoke is issued again on every call while the alpha stays above
                            // 0.9, until FadeOut clears fadeScreen.
                            if (alphaChange1 > 0.9f) {
                                Invoke("FadeOut", 3.0f);
                            }

                        }

                        if (fadeOutScreen == true) {
                          // This mirrors the fade-in from 1 down to 0 at the same rate.
                          alphaChange2 = Mathf.Lerp(alphaChange2, 0, Time.smoothDeltaTime * 0.8f);


                          GUI.color = new Color(0, 0, 0, alphaChange2);
                          GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackScreen);
                          // The player is moved onto magicEffect on every call while the screen is
                          // dark, so they arrive hidden by the overlay.
                          player.transform.position = magicEffect.transform.position;
                          player.transform.rotation = magicEffect.transform.rotation;
						  
						 
                          // Leaving the oneTime branch once the fade-out is done sends later calls
                          // to the final-point branch below.
                          if (alphaChange2 < 0.1f) {
                          oneTime = false;
                        activateFinalPoint = true;
                          }

                        }


                    }
                }
                // Counter is set to 1 on every call while oneTime is true, whatever the distance.
                PlayerPrefs.SetInt("Counter", 1);
                // For example, at 25 units the label depends on makeChild; at 12 units out of the
                // car it shows "Get out of the Car…"; at 12 units in the car it shows "Get In the
                // Car…".
                if (distance > 20) {
                    if (enteringCollider.makeChild == true) {
                        GUI.Label(new Rect(Screen.width * 0.40f, Screen.height * 0.18f, Screen.width * 0.3f, Screen.height * 0.1f), "Get in the Car!!", guiStyle);
                    } else {
                        GUI.Label(new Rect(Screen.width * 0.19f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get new IDs and a New Place\nStay Low Police is searching For U Guys!", guiStyle);
                    }

                } else if (enteringCollider.makeChild == false) {
                    GUI.Label(new Rect(Screen.width * 0.20f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get out of the Car and Move towards the target!!", guiStyle);
                } else {
                    GUI.Label(new Rect(Screen.width * 0.20f, Screen.height * 0.15f, Screen.width * 0.3f, Screen.height * 0.1f), "Get In the Car and Escape from the Bank", guiStyle);
                }

            } else {
                // Reached after the fade-out ends or after ChangeCamera2 runs. Counter moves to 2
                // and the target switches from magicEffect to magicEffectDest.
                if (activateFinalPoint == true) {
                    PlayerPrefs.SetInt ("Counter", 2);
                    magicEffect.SetActive(false);
                    magicEffectDest.SetActive(true);
                    distance = Vector3.Distance(magicEffectDest.transform.position, player.transform.position);
                    navigator.SetActive(true);
                    Debug.Log(distance);
                    // Within 15 units of the destination the screen fades again, starting from the
                    // alphaChange1 value that FadeOut reset.
                    if (distance < 15.0f) {

                        alphaChange1 = Mathf.Lerp(alphaChange1, 1, Time.smoothDeltaTime * 0.8f);
                        GUI.color = new Color(0, 0, 0, alphaChange1);
                        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackScreen);
                        if (alphaChange1 > 0.9f) {
                            // missionComplete is set on every call once the alpha passes 0.9.
                            GUIManager.missionComplete = true;
                        }

                    }
                    if (enteringCollider.makeChild == true) {
                        GUI.Label(new Rect(Screen.width * 0.40f, Screen.height * 0.13f, Screen.width * 0.3f, Screen.height * 0.1f), "Get in the Car!!", guiStyle);
                    }
                    if (enteringCollider.makeChild == false) {
                        GUI.Label(new Rect(Screen.width * 0.27f, Screen.height * 0.13f, Screen.width * 0.3f, Screen.height * 0.1f), "You Have new IDs now Find a New Place!!", guiStyle);
                    }
                }
            }
        }
    }
	
	}
