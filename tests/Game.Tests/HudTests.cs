/*
 * Tests the HUD, pause, game-over, mission-complete, car-entry and timer behaviour of GUIManager,
 * EnteringCollider and TimerClass. Level builds one scene holding the player, a car whose trigger
 * box acts as its door, a 10-second timer and a GUIManager wired with named textures. Taps go
 * through Scene.Tap, which measures from the top-left. Checks read Engine.Drawn, where textures
 * appear by name and buttons as "button:" plus their label. They also read Time.timeScale,
 * PlayerPrefs flags and static GUIManager fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class HudTests
{
    /// <summary>A level as it holds the HUD: the player, the car with its door and buttons, the timer and GUIManager.</summary>
    static EnteringCollider Level(string level = "Level24", int index = 5, int sound = 0)
    {
        // With the default index 5, analytics prints "Level 4" and a restart loads level 5. The
        // "Sound" preference sets AudioListener.volume to 0 or 1.
        New(level, index);
        PlayerPrefs.SetInt("Sound", sound);
        Player();
        // The car is at x 10 with a 4-wide trigger, so its door spans x 8 to 12 and the player at
        // the origin starts outside it.
        GameObject car = Obj("Car", "Player", 10);
        Collider door = car.AddComponent<Collider>();
        door.isTrigger = true;
        door.size = new Vector3(4, 2, 4);
        EnteringCollider entering = car.AddComponent<EnteringCollider>();
        entering.buttons = Obj("CarButtons");
        entering.buttons.SetActive(false);
        GameObject timer = Obj("TimerClass");
        timer.AddComponent<TimerClass>().timer = 10;
        GUIManager hud = Obj("GUIManager").AddComponent<GUIManager>();
        hud.guiSkin = new GUISkin { customStyles = new GUIStyle[5] };
        hud.pauseDialogue = Tex("pause");
        hud.gameOverDialogue = Tex("gameover");
        hud.MissionCompleteDialouge = Tex("complete");
        hud.bgHealth = Tex("healthbg");
        hud.HealthBar = Tex("health");
        hud.buttons = entering.buttons;
        hud.timerClass = timer;
        Frame();
        return entering;
    }

    static bool Drew(string what) => Engine.Drawn.Any(d => d.what == what);

    static MovementScript Movement() => Object.FindObjectOfType(typeof(MovementScript)) as MovementScript;

    [Fact]
    public void HudShowsHealthAndPausesAndResumes()
    {
        EnteringCollider entering = null;
        Assert.Contains("Analytics screen: Level 4", Printed(() => entering = Level()));
        Assert.Equal(0, AudioListener.volume);
        // The health bar should be a quarter of the screen wide, and a playerHealth of 2000
        // doubles it to half.
        Assert.Equal(Screen.width * 0.25f, Engine.Drawn.Single(d => d.what == "health").rect.width, 2);
        GUIManager.playerHealth = 2000;
        Frame();
        Assert.Equal(Screen.width * 0.5f, Engine.Drawn.Single(d => d.what == "health").rect.width, 2);

        Tap(Screen.width * 0.05f, Screen.height * 0.05f);
        Assert.True(GUIManager.pause);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Drew("pause") && !Drew("health"));
        Assert.False(entering.enabled || Movement().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Pause"));

        // Resuming restores time and scripts. The car buttons stay hidden because the player never
        // got in, and volume keeps the Sound value 0.
        Tap(Screen.width * 0.4f, Screen.height * 0.3f);
        Assert.False(GUIManager.pause);
        Assert.Equal(1, Time.timeScale);
        Assert.True(entering.enabled && Movement().enabled);
        Assert.False(entering.buttons.activeSelf);
        Assert.Equal(0, AudioListener.volume);
    }

    [Fact]
    public void EscapeOpensPauseOnlyWhileNoDialogIsUpAndTimeRuns()
    {
        Level(sound: 1);
        Assert.Equal(1, AudioListener.volume);
        // Escape is ignored while timeScale is not 1 and while the mission-complete dialog is
        // shown.
        Time.timeScale = 0.5f;
        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.False(GUIManager.pause);
        Time.timeScale = 1;
        GUIManager.missionComplete = true;
        Frame();
        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.False(GUIManager.pause);

        Level();
        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.True(GUIManager.pause);
        // Clearing Pause between two pauses shows that every pause writes it again.
        PlayerPrefs.SetInt("Pause", 0);
        Tap(Screen.width * 0.4f, Screen.height * 0.3f);
        Engine.Press(KeyCode.Escape);
        Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("Pause"));
    }

    [Fact]
    public void GameOverRaisesItsAdOnceAndRestartsTheLevel()
    {
        Level();
        GUIManager.gameOver = true;
        Frame();
        Assert.True(Drew("gameover"));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(GameObject.Find("TimerClass"));
        Assert.Equal(1, PlayerPrefs.GetInt("GameOver"));
        // After the pref is cleared, a further game-over frame does not set it again.
        PlayerPrefs.SetInt("GameOver", 0);
        Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("GameOver"));
        Assert.Contains("Loading level 5", Printed(() => Tap(Screen.width * 0.4f, Screen.height * 0.3f)));
        Assert.Null(GameObject.Find("GUIManager"));
    }

    [Fact]
    public void MissionCompleteLeadsToTheNextLevelExceptOnLevel28()
    {
        Level();
        GUIManager.missionComplete = true;
        Frame();
        Assert.True(Drew("complete"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelClear"));
        PlayerPrefs.SetInt("LevelClear", 0);
        Tap(Screen.width * 0.4f, Screen.height * 0.3f);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelClear"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelIsDone"));
        // Continuing loads index 6, one past this level's 5.
        Assert.Equal(6, Application.loadedLevel);

        Level("Level28", 30);
        GUIManager.missionComplete = true;
        // On Level28 (index 30), the tap at 0.3 height loads nothing, while the one at 0.5 loads
        // level 1.
        Tap(Screen.width * 0.4f, Screen.height * 0.3f);
        Assert.Equal(30, Application.loadedLevel);
        Tap(Screen.width * 0.4f, Screen.height * 0.5f);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void PlayerGetsInAndOutOfTheCarByItsButton()
    {
        EnteringCollider entering = Level();
        GameObject player = GameObject.FindWithTag("Enemy");
        Assert.False(Drew("button:Get In"));
        // x 9 lies inside the door's 8–12 span.
        player.transform.position = new Vector3(9, 0, 0);
        Frame();
        Assert.True(Drew("button:Get In"));

        Tap(Screen.width * 0.9f, Screen.height * 0.5f);
        Assert.False(entering.makeChild || player.GetComponent<MovementScript>().enabled);
        Assert.True(entering.buttons.activeSelf);
        // Moving the car to 30 carries the player to 29, keeping the 1-unit offset from entry.
        entering.transform.position = new Vector3(30, 0, 0);
        Frame();
        Assert.Equal(29, player.transform.position.x, 3);
        Assert.True(Drew("button:Get Out") && !Drew("health"));

        // Shrinking the trigger puts the player at 29 outside it (29.5–30.5), yet Get Out still
        // works. The player is left at 28.
        entering.GetComponent<Collider>().size = Vector3.one;
        Tap(Screen.width * 0.9f, Screen.height * 0.5f);
        Assert.True(entering.makeChild && Movement().enabled && player.activeInHierarchy);
        Assert.False(Drew("button:Get In"));
        Assert.False(entering.buttons.activeSelf);
        Assert.Equal(28, player.transform.position.x, 3);
    }

    [Fact]
    public void TimerCountsDownInScaledTimeUntilADialogHidesIt()
    {
        Level();
        // Ten minus about 2.5 s leaves 7.5, drawn as 7. At half time scale, two more seconds
        // subtract only about 1, so 6 is drawn.
        Run(2.4f);
        Assert.True(Drew("7"));
        Time.timeScale = 0.5f;
        Run(2);
        Assert.True(Drew("6"));
        GUIManager.gameOver = true;
        Run(0.2f);
        Assert.False(Drew("6"));
    }
}
