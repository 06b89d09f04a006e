/*
 * Exercises the game's scene scripts through the statically imported Scene harness, which builds
 * objects with Obj, advances time with Frame, Run and Tap, and exposes what was drawn through
 * Engine.Drawn. Each scenario starts with New, places tagged and positioned objects, wires them
 * into the script under test, and then asserts on active state, enabled components, PlayerPrefs
 * and drawn textures. Setup helpers store what they create in static fields, so the assertion
 * helpers always check the scene built by the most recent setup call.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class SceneScriptTests
{
    /// <summary>
    /// The texture name and the full 1280x720 rectangle that a drawn win screen must match exactly
    /// in Engine.Drawn.
    /// </summary>
    static readonly (string, Rect) WinScreen = ("gamewinbg", new Rect(0, 0, 1280, 720));

    /// <summary>
    /// Gives the object both spline components so that Splining can count them.
    /// </summary>
    static GameObject Splined(string name) =>
        Obj(name).AddComponent<SplineController>().gameObject.AddComponent<SplineInterpolator>().gameObject;

    /// <summary>
    /// Counts enabled spline components, two per object, so the three fully moving police cars give
    /// 6 and a single moving camera gives 2.
    /// </summary>
    static int Splining(params GameObject[] cars) =>
        cars.Sum(c => (c.GetComponent<SplineController>().enabled ? 1 : 0) + (c.GetComponent<SplineInterpolator>().enabled ? 1 : 0));

    /// <summary>
    /// Filled by Intro and read by Chased and the intro test.
    /// </summary>
    static GameObject[] police;
    static StartOfMission start;
    static MovementScript movement;

    static AnimatedCamera Intro()
    {
        New();
        AnimatedCamera intro = Splined("IntroCamera").AddComponent<AnimatedCamera>();
        intro.policeCamera = Obj("PoliceCamera");
        police = new[] { Splined("PoliceCar"), Splined("PoliceCar2"), Splined("PoliceCar3") };
        // The camera's end point sits at x 50; the arrival case places the camera near it.
        Obj("FinalCameraPoint", x: 50);
        foreach (string tag in new[] { "MafiaCamera", "PoliceCamera2" }) Obj(tag, tag);
        start = Obj("StartOfMission").AddComponent<StartOfMission>();
        movement = Obj("Player").AddComponent<Animator>().gameObject.AddComponent<MovementScript>();
        Frame();
        return intro;
    }

    /// <summary>
    /// Checks the full chase state: all six police spline components running, the static siren flag
    /// set, StartOfMission enabled, the police camera shown and the intro camera destroyed.
    /// </summary>
    static void Chased(AnimatedCamera intro)
    {
        Assert.Equal(6, Splining(police));
        Assert.True(AnimatedCamera.startPoliceSiren && start.enabled && intro.policeCamera.activeSelf);
        Assert.Null(GameObject.Find("IntroCamera"));
    }

    [Fact]
    public void IntroFlyByStartsThePoliceChaseOnATouchOrOnArrival()
    {
        AnimatedCamera intro = Intro();
        // Nothing moves during the first 2.8 seconds; the following frame starts the camera's two
        // spline components, so the start delay ends in that window.
        Run(2.8f);
        Assert.Equal(0, Splining(police) + Splining(intro.gameObject));
        Assert.False(start.enabled || movement.enabled || intro.policeCamera.activeSelf);
        Frame();
        Assert.Equal(2, Splining(intro.gameObject));
        // A tap at the centre of the 1280x720 screen starts the chase before the camera arrives;
        // only this path also checks that player movement is enabled.
        Tap(640, 360);
        Chased(intro);
        Assert.True(movement.enabled);

        intro = Intro();
        // At 48.1 the camera is 1.9 units short of the end point at x 50, which already counts as
        // arrival without any touch.
        intro.transform.position = new Vector3(48.1f, 0, 0);
        Frame();
        Chased(intro);
    }

    static GameObject navigator;

    /// <summary>
    /// Tags the object with its own name and adds a Collider so that driving onto it registers as
    /// contact.
    /// </summary>
    static GameObject Solid(string name, float x) => Obj(name, name, x).AddComponent<Collider>().gameObject;

    /// <summary>
    /// Generic because both pick scripts expose the same field names; dynamic assigns those fields
    /// by name without a shared base type.
    /// </summary>
    static T Pick<T>() where T : MonoBehaviour, new()
    {
        New();
        Obj("MainCamera", "MainCamera").AddComponent<Camera>();
        navigator = Obj("Navigator", "Navigator");
        foreach (string tag in new[] { "Audiance", "Audiance1", "Audiance2", "SetAudiance", "SetAudiance1" }) Obj(tag, tag);
        Solid("Truck", -10);
        Solid("Lorry", -10);
        // Portals sit at x 10 and 20, plus 30 and 40 for the four-portal script; Truck and Lorry
        // sit at x -10, so the car at 0 touches neither yet.
        dynamic pick = Solid("Car", 0).AddComponent<AudioSource>().gameObject.AddComponent<T>();
        pick.Majic_Point = Solid("Majic", 10);
        pick.Majic_Point1 = Solid("Majic1", 20);
        pick.Audiance = Obj("Crowd");
        pick.TruckLeftLight = Obj("Left");
        pick.TruckRightLight = Obj("Right");
        pick.LorryLights = Obj("Lights");
        pick.CoinSound = new AudioClip { name = "Coin" };
        if (pick is AudiancePick)
        {
            pick.Majic_Point2 = Solid("Majic2", 30);
            pick.Majic_Point3 = Solid("Majic3", 40);
        }
        // All fields are assigned before this frame, so the scripts see them when they start.
        Frame();
        return pick;
    }

    static void Drive(Component car, GameObject to, float seconds = 2.1f)
    {
        // Teleports the car onto the target, then lets the default 2.1 seconds pass for the
        // delayed effects.
        car.transform.position = to.transform.position;
        Run(seconds);
    }

    static void Prefs(int counter, int dollars)
    {
        Assert.Equal(counter, PlayerPrefs.GetInt("Counter"));
        Assert.Equal(dollars, PlayerPrefs.GetInt("Dollars"));
    }

    static void LightsFlash(dynamic pick)
    {
        // The lights are on 0.1 seconds after reaching the truck and off again after two more
        // seconds.
        Drive(pick, GameObject.Find("Truck"), 0.1f);
        Assert.True(pick.TruckLeftLight.activeSelf && pick.TruckRightLight.activeSelf && pick.LorryLights.activeSelf);
        Run(2);
        Assert.False(pick.TruckLeftLight.activeSelf || pick.TruckRightLight.activeSelf || pick.LorryLights.activeSelf);
    }

    static void WinScreenAfter(float seconds)
    {
        // Pins the delay: the screen is absent after the given time and present one frame later.
        Run(seconds);
        Assert.DoesNotContain(WinScreen, Engine.Drawn);
        Frame();
        Assert.Contains(WinScreen, Engine.Drawn);
    }

    [Fact]
    public void AudienceIsPickedAndDroppedThroughFourPortals()
    {
        AudiancePick pick = Pick<AudiancePick>();
        LightsFlash(pick);
        // The first portal counts the pickup without paying and hides both the portal and the
        // crowd.
        Drive(pick, pick.Majic_Point);
        Prefs(1, 0);
        Assert.False(pick.Majic_Point.activeSelf || pick.Audiance.activeSelf);
        Drive(pick, pick.Majic_Point1);
        Prefs(2, 10);
        Assert.Equal("True", PlayerPrefs.GetString("AudianceDropped"));
        // The third portal only raises the counter, and the fourth pays another 10, for 20 in
        // total.
        Drive(pick, pick.Majic_Point2);
        Prefs(3, 10);
        Drive(pick, pick.Majic_Point3);
        Prefs(3, 20);
        Assert.Equal("True", PlayerPrefs.GetString("AudianceDropped1"));
        Assert.False(navigator.activeSelf);
        WinScreenAfter(3.8f);
    }

    [Fact]
    public void Level1AudienceIsDroppedThroughTwoPortals()
    {
        Audianpicklevel1 pick = Pick<Audianpicklevel1>();
        // Level 1 removes the tagged audience objects at startup.
        Assert.Null(GameObject.FindWithTag("Audiance") ?? GameObject.FindWithTag("SetAudiance"));
        LightsFlash(pick);
        Drive(pick, pick.Majic_Point);
        Prefs(1, 0);
        Assert.NotNull(GameObject.FindWithTag("SetAudiance"));
        Drive(pick, pick.Majic_Point1);
        Prefs(2, 10);
        // The second portal swaps the visible set: SetAudiance is gone and Audiance is back.
        Assert.True(GameObject.FindWithTag("SetAudiance") == null && GameObject.FindWithTag("Audiance") != null);
        Assert.Equal("True", PlayerPrefs.GetString("AudianceDropped"));
        Assert.False(navigator.activeSelf);
        WinScreenAfter(1.8f);
    }

    [Fact]
    public void PortalsTouchedOutOfOrderDoNothing()
    {
        AudiancePick pick = Pick<AudiancePick>();
        Drive(pick, pick.Majic_Point);
        // Portals two and three are reactivated by hand, so they are only ignored if the script
        // tracks order.
        foreach (GameObject portal in new[] { pick.Majic_Point2, pick.Majic_Point3 })
        {
            portal.SetActive(true);
            Drive(pick, portal);
        }
        Run(4);
        Prefs(1, 0);
        Assert.DoesNotContain(WinScreen, Engine.Drawn);

        Audianpicklevel1 level1 = Pick<Audianpicklevel1>();
        level1.Majic_Point1.SetActive(true);
        // The level 1 script ignores its second portal when the first was never touched, leaving
        // the counter at 0.
        Drive(level1, level1.Majic_Point1, 4.1f);
        Prefs(0, 0);
        Assert.DoesNotContain(WinScreen, Engine.Drawn);
    }

    static GameObject Pedestrian(string level)
    {
        // The level name is passed to New, and the static gameOver flag is cleared because it
        // carries over between tests.
        New(level);
        GUIManager.gameOver = false;
        GameObject ragdoll = Obj("Ragdoll");
        Engine.Prefab(ragdoll);
        Obj("Walker", x: 5).AddComponent<Animation>().gameObject.AddComponent<AnimationList>().audienceRagd = ragdoll;
        GameObject front = Obj("Front", "CarFront", x: 2.2f);
        Frame();
        return front;
    }

    [Fact]
    public void RunOverPedestrianLeavesARagdollAndEndsTheGame()
    {
        GameObject front = Pedestrian("Level1");
        Assert.NotNull(GameObject.Find("Walker"));
        // Moving the front from x 2.2 to 2.4 triggers the hit on the walker at x 5; the ragdoll
        // clone appears at the walker's position.
        front.transform.position = new Vector3(2.4f, 0, 0);
        Frame();
        Assert.Null(GameObject.Find("Walker"));
        Assert.Equal(new Vector3(5, 0, 0), GameObject.Find("Ragdoll(Clone)").transform.position);
        Run(2.8f);
        Assert.False(GUIManager.gameOver);
        Frame();
        Assert.True(GUIManager.gameOver);
    }

    [Fact]
    public void PedestrianIsRunOverOnlyOnLevel1()
    {
        // On Level2, the front placed right on the walker does nothing for four seconds.
        GameObject front = Pedestrian("Level2");
        front.transform.position = new Vector3(5, 0, 0);
        Run(4);
        Assert.NotNull(GameObject.Find("Walker"));
        Assert.Null(GameObject.Find("Ragdoll(Clone)"));
        Assert.False(GUIManager.gameOver);
    }

    static GangsterMovement GangsterCar(params float[] points)
    {
        New();
        GameObject main = Obj("MainCamera");
        main.SetActive(false);
        Obj("DropCamera").AddComponent<StayHere>().mainCamera = main;
        GangsterMovement car = Obj("GangsterCar").AddComponent<GangsterMovement>();
        // Points lie at x 20 with the given z values.
        car.points = points.Select(z => Obj("Point", x: 20, z: z)).ToArray();
        car.gangster = Obj("Gangster");
        Frame();
        return car;
    }

    [Fact]
    public void GangsterCarDropsAGangsterAndTheCameraComesBack()
    {
        GangsterMovement car = GangsterCar(0, 20);
        Run(1);
        // The car covers 8.8 units along x in the first second.
        Assert.Equal(8.8f, car.transform.position.x, 3);
        Run(3.5f);
        Assert.True(Vector3.Distance(car.transform.position, car.points[1].transform.position) <= 3);
        Assert.NotNull(GameObject.Find("Gangster(Clone)"));
        // GameObject.Find only returns active objects, so a non-null MainCamera shows that it was
        // reactivated.
        Run(3);
        Assert.Null(GameObject.Find("DropCamera"));
        Assert.NotNull(GameObject.Find("MainCamera"));
        Assert.Null(GameObject.Find("Gangster(Clone)"));
        Assert.Null(GameObject.Find("Gangster"));
    }

    [Fact]
    public void GangsterCarStopsAtTheSecondPoint()
    {
        GangsterMovement car = GangsterCar(0, 20, 60);
        Run(6);
        Vector3 stop = car.transform.position;
        // Moving the second point after the car stopped must not restart it toward that point or
        // the third.
        car.points[1].transform.position = new Vector3(20, 0, 40);
        Run(6);
        Assert.Equal(stop, car.transform.position);
    }

    [Fact]
    public void PlayerStayingInTheTriggerTakesTheCash()
    {
        New();
        Obj("Cash", "Cash");
        Obj("Vault").AddComponent<GetMoney>().gameObject.AddComponent<Collider>().isTrigger = true;
        // The player is tagged Enemy and starts at x 5, outside the vault's trigger.
        Collider player = Obj("Player", "Enemy", x: 5).AddComponent<Collider>();
        Frame();
        Assert.NotNull(GameObject.Find("Cash"));
        player.transform.position = Vector3.zero;
        Frame();
        Assert.Null(GameObject.Find("Cash"));
    }

    [Fact]
    public void FemaleShoutPlaysOnItsObject()
    {
        New();
        AudioSoundEffects effects = Obj("Girl").AddComponent<AudioSource>().gameObject.AddComponent<AudioSoundEffects>();
        effects.femaleShout = new AudioClip { name = "Shout" };
        // Printed captures the output of FemaleSound, which must name both the clip and the object
        // it plays on.
        Assert.Contains("Sound Shout plays on Girl", Printed(effects.FemaleSound));
    }
}
