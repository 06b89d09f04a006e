/*
 * Runs the in-level HUD and the pause, game-over and mission-complete dialogues through
 * immediate-mode GUI. Three static flags carry the state: Start clears them, other scripts such as
 * GameOver set gameOver, and OnGUI reads them on each GUI pass. For the open dialogue, OnGUI
 * freezes time, disables the input components and draws the dialogue with its buttons. Update
 * turns playerHealth into the health bar fraction and turns off the level's label script while any
 * dialogue is open; resuming from pause turns it back on. The buttons reload the scene, go to
 * scene 1 or advance to the next scene index; each shows a loading indicator and logs an analytics
 * event.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour {
	/// <summary>
	/// Each of these gates a single PlayerPrefs write when its dialogue first appears. Only
	/// Pause_Ad is reset on resume, so every new pause writes its flag again.
	/// </summary>
	private bool Pause_Ad=true; 
	private bool Gameove_Ad=true; 
	private bool LevelComplete_Ad=true; 

	
	public  GUISkin guiSkin;
	public  Texture pauseDialogue, gameOverDialogue, MissionCompleteDialouge;
	/// <summary>
	/// These are static and shared with other scripts, and static values survive scene loads, so
	/// Start resets all three.
	/// </summary>
	public static bool gameOver, pause, missionComplete;
	EnteringCollider entering;
	public GameObject buttons;
	MovementScript movement;
	public GameObject timerClass;
	bool oneTime;
	
	/// <summary>
	/// Raw health. The bar uses it divided by 4000, and a value below zero starts the game-over
	/// delay in OnGUI.
	/// </summary>
	public static float playerHealth;
	
	public Animator girlControl;
	
	public Texture bgHealth;
	public Texture HealthBar;
	/// <summary>
	/// Bar width as a fraction of screen width. The starting 1000 gives 0.25, so the fill spans a
	/// quarter of the screen.
	/// </summary>
	private float health;
	private LabelsScipt6 script6;
	private labelsScipt7 script7;
	private LabelsScipt8 script8;
	private LabelsScipt9 script9;
	
	
	
	
	// Use this for initialization

	void Start () {
		script6 = FindObjectOfType(typeof(LabelsScipt6)) as LabelsScipt6;
		script7 = FindObjectOfType(typeof(labelsScipt7)) as labelsScipt7;
		script8 = FindObjectOfType(typeof(LabelsScipt8)) as LabelsScipt8;
		script9 = FindObjectOfType(typeof(LabelsScipt9)) as LabelsScipt9;
		playerHealth=1000;
		health=playerHealth/4000;
		
		AudioListener.volume = 1;		
		
		Pause_Ad=true;      
		Gameove_Ad=true;      
		LevelComplete_Ad=true; 
		// These are cleared to 0 at level start, so a 1 written when a dialogue opens refers only
		// to this play of the level.
		PlayerPrefs.SetInt("Pause",0);
		PlayerPrefs.SetInt("GameOver",0);
		PlayerPrefs.SetInt("LevelClear",0);
		oneTime=true;
		//Sound
		if (PlayerPrefs.GetInt("Sound")==0)
		{
		// GetInt returns 0 for a missing key, so sound stays muted until a nonzero Sound value has
		// been saved.
		AudioListener.volume=0;
		}
		else
		{
		AudioListener.volume=1;
		}
		
		// A dialogue leaves timeScale at 0 when its button loads a scene, so normal time is
		// restored here.
		Time.timeScale = 1;
		pause = false;
		missionComplete = false;
		gameOver = false;
		entering = FindObjectOfType(typeof(EnteringCollider)) as EnteringCollider;
		movement = FindObjectOfType(typeof(MovementScript)) as MovementScript;
		
		
//TRACKING
		if(Application.loadedLevel == 2)
		{
		// Build indices 2 through 11 map to screen names one lower; for example, index 5 logs
		// "Level 4". Any other index logs nothing.
		GoogleAnalyticsV3.instance.LogScreen("Level 1");
		}
		else if(Application.loadedLevel == 3)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 2");
		}
		else if(Application.loadedLevel == 4)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 3");
		}
		else if(Application.loadedLevel == 5)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 4");
		}
		else if(Application.loadedLevel == 6)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 5");
		}
		else if(Application.loadedLevel == 7)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 6");
		}
		else if(Application.loadedLevel == 8)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 7");
		}
		else if(Application.loadedLevel == 9)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 8");
		}
		else if(Application.loadedLevel == 10)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 9");
		}
		else if(Application.loadedLevel == 11)
		{
		GoogleAnalyticsV3.instance.LogScreen("Level 10");
		}
		
		
		
	}
	#region GAMEPLAY_UPDATE (called every frame)

	void Update ()
	{
		
		if(playerHealth>0)
		{
		// Only refreshed while health is positive. Below zero, OnGUI forces it to 0; at exactly
		// zero, the last fraction stays.
		health=playerHealth/4000;
		}
		// You Cant Navigator During Any Dialogue (Mission Complete)
		if(gameOver || missionComplete || pause)
		{
		// Only these four scene names have a label script to freeze, and the resume button
		// re-enables the same one.
		if(Application.loadedLevelName == "Level16")
		{
		script6.enabled=false;
		}
		else if(Application.loadedLevelName == "Level23")
		{
		script7.enabled=false;
		}
		else if(Application.loadedLevelName == "Level25")
		{
		script8.enabled=false;
		}
		else if(Application.loadedLevelName == "Level28")
		{
		script9.enabled=false;
		}
		}
			
	}

	#endregion

	#region GUI ON GUI (user interaction) 

	void GameOverTrue()
	{
	gameOver=true;
	}
	void OnGUI()
	{
		GUI.depth=-1;
		if( playerHealth<0)
		{
		health=0;
	
		// This runs on every GUI pass while health is negative, and each pass schedules
		// GameOverTrue three seconds later. gameOver therefore turns on about three seconds after
		// health drops below zero.
		Invoke ("GameOverTrue", 3);
		}
		
		// The health bar appears only in these three scenes, and only while entering.makeChild is
		// true and no dialogue is open.
		if(Application.loadedLevelName == "Level16" || Application.loadedLevelName == "Level24" || Application.loadedLevelName == "Level28")
		{
		if(!pause && !gameOver && !missionComplete && entering.makeChild)
		{
		GUI.DrawTexture(new Rect (Screen.width*0.15f,Screen.height*0.01f,Screen.width*0.28f,Screen.height*0.13f),bgHealth); 
		// The fill starts 0.03 screen widths inside the 0.28-wide background. At the starting
		// fraction of 0.25 it ends exactly at the background's right edge, at 0.43 of screen
		// width.
		GUI.DrawTexture(new Rect (Screen.width*0.18f,Screen.height*0.03f,Screen.width*health,Screen.height*0.093f),HealthBar); 
		}
		}
		// Requiring timeScale 1 keeps the pause button from firing while time is frozen. The
		// Escape key and the top-left button both pause.
		if ((!pause && !gameOver && !missionComplete) && Time.timeScale == 1)
		{
		  if (Input.GetKeyDown(KeyCode.Escape)||GUI.Button(new Rect (Screen.width*0.03f,Screen.height*0.03f,Screen.width*0.08f,Screen.height*0.1f),"",guiSkin.customStyles[0]))
			{	
		 		pause = true;
        		buttons.SetActive(false);
        		entering.enabled = false;
				movement.enabled=false;		
		
        		// Freezing time stops time-scaled movement and pending Invokes until resume or a
        		// scene load.
        		Time.timeScale = 0;
				
				
			if(Pause_Ad)
			{
				Debug.Log("InPuase");
				PlayerPrefs.SetInt("Pause",1);
				Pause_Ad=false;
			}
			}
		
		}
		if (pause){
		GUI.DrawTexture(new Rect (Screen.width*0.15f,Screen.height*0.1f,Screen.width*0.7f,Screen.height*0.9f),pauseDialogue);			
		
		
		
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.25f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[1]))		
		{
		entering.enabled = true;	
		Pause_Ad=true;
		AudioListener.volume = PlayerPrefs.GetInt("Sound")==0 ? 0 : 1;
		pause = false;			
		if(Application.loadedLevelName == "Level16")
		{
		script6.enabled=true;
		}
		else if(Application.loadedLevelName == "Level23")
		{
		script7.enabled=true;
		}
		else if(Application.loadedLevelName == "Level25")
		{
		script8.enabled=true;
		}
		else if(Application.loadedLevelName == "Level28")
		{
		script9.enabled=true;
		}
        Time.timeScale = 1;
			// makeChild picks the input mode to restore: the on-screen buttons when it is false,
			// the movement script when it is true.
			if(!(entering.makeChild))
			{
			buttons.SetActive(true);
			}
		else
		{
		movement.enabled=true;
		}
		}
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.455f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[2]))
		{
		Load();
		// Reloads the current scene by index, which runs Start again and resets all dialogue
		// state.
		Application.LoadLevel(Application.loadedLevel);
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Game Paused", "Restart", 1);
		}
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.66f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[3]))		
		{
		Load();
		Application.LoadLevel(1);
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Game Paused", "Menu", 1);
		}
		}
		if (gameOver)
		{
		if(Gameove_Ad)
		{
		PlayerPrefs.SetInt("GameOver",1);
		Gameove_Ad=false;

		}
		
		// This is applied on every GUI pass while gameOver holds, so time stays frozen and the
		// controls stay hidden.
		Time.timeScale = 0;
		GUI.DrawTexture(new Rect (Screen.width*0.15f,Screen.height*0.1f,Screen.width*0.7f,Screen.height*0.9f),gameOverDialogue);
        timerClass.SetActive(false);
		buttons.SetActive(false);
		entering.enabled = false;
		// Movement is disabled here only while DieScript.gameOver is false.
		if(!DieScript.gameOver)
		{
		movement.enabled=false;
		}
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.25f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[2]))
		{
		Load();
		Application.LoadLevel(Application.loadedLevel);
		Debug.Log("Restart Button");
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Game Over", "Restart", 1);
		}
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.455f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[3]))		
		{
		Application.LoadLevel(1); 
		Load();
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Game Over", "Menu", 1);
		
		}
		}
		if(missionComplete)
		{
		if(LevelComplete_Ad)
		{
		PlayerPrefs.SetInt("LevelClear",1);
		LevelComplete_Ad=false;	
		}
		
		Time.timeScale = 0;
		if(timerClass.activeInHierarchy)
		{
		timerClass.SetActive(false);
		}
		buttons.SetActive(false);
		entering.enabled = false;
		movement.enabled = false;
		GUI.DrawTexture(new Rect (Screen.width*0.15f,Screen.height*0.1f,Screen.width*0.7f,Screen.height*0.9f),MissionCompleteDialouge);
		
		// Level28 gets no Next button. oneTime keeps the log from repeating on each GUI pass.
		if(Application.loadedLevelName == "Level28")
		{
		if(oneTime)
		{
		Debug.Log("Show Nothing");
		oneTime=false;
		}
		}
		else
		{
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.25f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[4]))		
		{
		// Next adds one finished level to LevelIsDone and loads the following build index; for
		// example, scene 4 goes to scene 5.
		PlayerPrefs.SetInt("LevelIsDone",PlayerPrefs.GetInt("LevelIsDone")+1);
		Application.LoadLevel(Application.loadedLevel+1); 
		Load();
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Level Cleared", "Next", 1);
		}
		}
		
		
		if(GUI.Button(new Rect (Screen.width*0.37f,Screen.height*0.455f,Screen.width*0.25f,Screen.height*0.15f),"",guiSkin.customStyles[3]))		
		{
		Load();
		Application.LoadLevel(1);
		
		GoogleAnalyticsV3.instance.LogEvent("Gangster Girl", "Level Cleared", "Menu", 1);
		}
		
		
		}
	  }
	 #endregion	
	
	/// <summary>
	/// Shows the large Android activity indicator while the next scene loads.
	/// </summary>
	void Load()
	{
	Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
	Handheld.StartActivityIndicator();
	}
}
