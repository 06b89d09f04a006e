/*
 * Plays through the Level16, Level25 and Level28 missions. Build registers every object in objects
 * by name or tag, and Wire fills each script's public fields from that registry with fresh styles
 * and textures. Build returns the level's label script, which the tests disable, re-enable and
 * send messages to. Progress comes from moving the car or hero with MoveTo, using the car button
 * through GetInOrOut and advancing time with Run. Checks cover which objects are active and what
 * Engine.Drawn holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Scene;

public class MissionTests
{
    /// <summary>
    /// Lookups ignore case. The dictionary is static and is emptied by each Build.
    /// </summary>
    static readonly Dictionary<string, GameObject> objects = new(StringComparer.OrdinalIgnoreCase);
    static readonly string[] levels = { "Level16", "Level25", "Level28" };

    static GameObject Named(string name) => objects[name];
    static IEnumerable<string> Drawn => Engine.Drawn.Select(d => d.what);
    static void GetInOrOut() => Tap(Screen.width * 0.9f, Screen.height * 0.5f);
    static void MoveTo(string name, float x) => Named(name).transform.position = new Vector3(x, 0, 0);

    static void AssertActive(bool active, params string[] names)
    {
        foreach (string name in names) Assert.True(Named(name).activeInHierarchy == active, name);
    }

    // The Inspector's values: new styles, skins, textures, touch pads; objects by field name.
    static T Wire<T>(T component) where T : Component
    {
        // Only public fields of T are visited. Each field's value is chosen from its type and
        // name.
        foreach (System.Reflection.FieldInfo field in typeof(T).GetFields())
        {
            Type type = field.FieldType;
            Texture picture = new Texture { name = field.Name };
            objects.TryGetValue(field.Name, out GameObject named);
            // Textures are named after their field, which is how Drawn later contains
            // "blackScreen" and "MissionCompleteDialouge".
            object value = type == typeof(GUIStyle) ? new GUIStyle() : type == typeof(GUISkin) ? new GUISkin { customStyles = new GUIStyle[5] }
                : type == typeof(Texture) ? picture : type == typeof(TouchScreenVal) ? new TouchScreenVal { texture = picture }
                : type == typeof(Transform) ? named?.transform : named;
            // A null or wrong-typed value fails IsInstanceOfType, so a field with no matching
            // registered object keeps its current value.
            if (type.IsInstanceOfType(value)) field.SetValue(component, value);
        }
        return component;
    }

    static MonoBehaviour Build(string level)
    {
        New(level);
        objects.Clear();
        // Creates an object at (x, 0, z) and registers it, replacing any entry with the same name.
        GameObject Add(string name, string tag = "Untagged", float x = 0, float z = 0) => objects[name] = Obj(name, tag, x, 0, z);
        foreach (string name in new[] { "buttons", "TimerClass", "GUIManager", "InsideCar1", "InsideCar2", "mainScript", "head", "head2", "weapon", "mafia" })
            Add(name);
        foreach (string name in new[] { "camera1", "camera2", "navigator" })
            Add(name).SetActive(false);
        foreach (string tag in new[] { "PartnerMafia", "PartnerMafiaCar", "ChaseCar", "MafiaCamera", "MainCamera" })
            Add(tag, tag);
        // The car's trigger is 6 wide around x 3, spanning x 0 to 6, so the hero at the origin
        // starts inside the door.
        GameObject hero = Add("Hero", "Enemy"), car = Add("Car", "Player", 3);
        Add("magicEffect", x: 50);
        Add("MagicEffectDest", "MagicEffectDest", 100);
        Add("bank", x: 60);
        Add("runPoint1", x: 40, z: 10);
        Add("runPoint2", x: 40, z: -10);
        Add("mafiaPartnerPos", x: 45, z: 5);
        // Wire resolves only names already added, so wiring follows the objects it needs. The
        // robbers' scripts start disabled.
        Wire(Add("Robber1", "Mafia1").AddComponent<MoveTowardsBank>()).enabled = false;
        Wire(Add("Robber2", "Mafia2").AddComponent<MoveTowardsBank>()).enabled = false;
        foreach (GameObject police in new[] { Add("PoliceCar"), Add("PoliceCar2") })
        {
            police.AddComponent<SplineController>();
            police.AddComponent<SplineInterpolator>();
            police.AddComponent<AudioSource>();
        }
        Wire(Named("MainCamera").AddComponent<HeroCamera>());
        hero.AddComponent<Collider>();
        hero.AddComponent<Animator>();
        hero.AddComponent<DieScript>();
        Wire(hero.AddComponent<MovementScript>());
        Wire(hero.AddComponent<ChangetoMilitary>());
        Collider door = car.AddComponent<Collider>();
        door.isTrigger = true;
        door.size = new Vector3(6, 2, 6);
        car.AddComponent<AudioSource>();
        Wire(car.AddComponent<EnteringCollider>());
        Wire(Named("TimerClass").AddComponent<TimerClass>()).timer = 100;
        Wire(Named("GUIManager").AddComponent<GUIManager>());
        Add("labels7").AddComponent<labelsScipt7>();
        GameObject holder = Add("Labels");
        // Wired last, so every other object is already registered. Any level other than Level16 or
        // Level25 gets LabelsScipt9.
        MonoBehaviour labels = level == "Level16" ? Wire(holder.AddComponent<LabelsScipt6>())
            : level == "Level25" ? Wire(holder.AddComponent<LabelsScipt8>()) : Wire(holder.AddComponent<LabelsScipt9>());
        Frame();
        return labels;
    }

    [Fact]
    public void BankApproachSwapsTheRobbersPlaysTheCutsceneAndDrawsTheGun()
    {
        LabelsScipt6 labels = (LabelsScipt6)Build("Level16");
        Assert.Equal(0.2f, labels.guiStyle.normal.textColor.a, 3);
        Run(0.8f);
        Assert.Equal(0, labels.guiStyle.normal.textColor.a);
        Assert.Contains("Get In to the Car and Reach the\nbank before Security Guards Comes", Drawn);
        GetInOrOut();
        AssertActive(true, "InsideCar1", "InsideCar2", "buttons");
        AssertActive(false, "Robber1", "Robber2", "Hero");
        Assert.Contains("Reach the Bank before time is Up!", Drawn);
        // At x 30 the cutscene has not started. At 47 it starts, placing Robber1 at runPoint1 (40,
        // 0, 10) and muting the car.
        MoveTo("Car", 30);
        Frame();
        Assert.Contains("Move the Car in to the Target", Drawn);
        MoveTo("Car", 47);
        Frame();
        AssertActive(true, "camera1", "Robber1", "Robber2");
        AssertActive(false, "MainCamera", "GUIManager", "InsideCar1", "buttons", "TimerClass", "mainScript");
        Assert.Equal(Named("runPoint1").transform.position, Named("Robber1").transform.position);
        Assert.Equal(0, Named("Car").GetComponent<AudioSource>().volume);
        Run(1);
        AssertActive(false, "magicEffect");
        // Robber1 heads toward the bank at x 60. camera2 takes over at 5 s, and the normal view
        // with an armed hero returns at 10 s.
        Assert.True(Named("Robber1").transform.position.x > 40);
        Run(4);
        AssertActive(true, "camera2");
        AssertActive(false, "camera1");
        Run(5);
        AssertActive(true, "MainCamera", "GUIManager", "Hero", "weapon");
        AssertActive(false, "camera2");
        Assert.True(Named("Hero").GetComponent<Animator>().GetBool("Shooting"));
    }

    [Fact]
    public void EscapeFadesToTheNewPlaceAndCompletesTheMissionAtTheFinalPoint()
    {
        MonoBehaviour labels = Build("Level25");
        Assert.Contains("Get in the Car!!", Drawn);
        GetInOrOut();
        Assert.Contains("Get new IDs and a New Place\nStay Low Police is searching For U Guys!", Drawn);
        MoveTo("Car", 40);
        Frame();
        Assert.Contains("Get out of the Car and Move towards the target!!", Drawn);
        GetInOrOut();
        MoveTo("Hero", 45);
        Frame();
        // The target at x 45 starts a black screen. Six seconds later the hero stands at
        // magicEffect (x 50), and three more turn on the navigator and set Counter to 2.
        Assert.Contains("blackScreen", Drawn);
        Run(6);
        Assert.Equal(Named("magicEffect").transform.position, Named("Hero").transform.position);
        Run(3);
        AssertActive(true, "navigator", "MagicEffectDest");
        AssertActive(false, "magicEffect");
        Assert.Equal(2, PlayerPrefs.GetInt("Counter"));
        // x 90, ten short of MagicEffectDest, is enough to complete the mission within six
        // seconds.
        MoveTo("Hero", 90);
        Run(6);
        Assert.True(GUIManager.missionComplete);
        Assert.False(labels.enabled);
        Assert.Contains("MissionCompleteDialouge", Drawn);
        Engine.SendMessage(labels.gameObject, "ChangeCamera2", null);
        Assert.Equal(300, Named("TimerClass").GetComponent<TimerClass>().timer);
    }

    [Fact]
    public void BankApproachWithThePartnerPlacesThePartnerAndKeepsThePrompts()
    {
        Build("Level28");
        AssertActive(false, "PartnerMafiaCar");
        GetInOrOut();
        AssertActive(true, "PartnerMafiaCar", "InsideCar1");
        AssertActive(false, "PartnerMafia", "Robber1");
        MoveTo("Car", 47);
        Frame();
        AssertActive(true, "PartnerMafia", "camera1", "Robber1");
        AssertActive(false, "PartnerMafiaCar", "MainCamera");
        // The partner is placed at mafiaPartnerPos (45, 0, 5).
        Assert.Equal(Named("mafiaPartnerPos").transform.position, Named("PartnerMafia").transform.position);
        Run(10);
        AssertActive(true, "MainCamera", "Hero", "weapon");
        Assert.Contains("Get In to The Car", Drawn);
        GetInOrOut();
        AssertActive(true, "buttons");
        GetInOrOut();
        AssertActive(true, "Hero");
    }

    [Fact]
    public void TheCutsceneStartsOnce()
    {
        foreach (string level in new[] { "Level16", "Level28" })
        {
            Build(level);
            GetInOrOut();
            MoveTo("Car", 47);
            // Re-entering the car after the 10.1-second cutscene leaves camera1 off, and camera2
            // stays off five seconds later, so the cutscene does not replay.
            Run(10.1f);
            GetInOrOut();
            AssertActive(true, "MainCamera");
            AssertActive(false, "Hero", "camera1");
            Run(5);
            AssertActive(false, "camera2");
        }
    }

    [Fact]
    public void DialogsDisableTheLabelScriptAndDyingStopsThePrompts()
    {
        foreach (string level in levels)
        {
            MonoBehaviour labels = Build(level);
            labels.Invoke("RecoverPlayer", 0);
            Run(10.2f);
            Assert.False(DieScript.gameOver);
            // Pausing disables the label script, and the resume tap re-enables it.
            Engine.Press(KeyCode.Escape);
            Run(0.2f);
            Assert.False(labels.enabled);
            Tap(Screen.width * 0.5f, Screen.height * 0.3f);
            Assert.True(labels.enabled);
            Assert.Contains(Drawn, what => what.Contains("Car"));
            // Dying removes every car prompt at once. About three seconds later, game over is set
            // and the label script is off.
            Named("Hero").GetComponent<DieScript>().DiePlayer();
            Frame();
            Assert.DoesNotContain(Drawn, what => what.Contains("Car"));
            Run(3.1f);
            Assert.True(GUIManager.gameOver);
            Assert.False(labels.enabled);
            Engine.SendMessage(labels.gameObject, "LevelComplete", null);
            Assert.True(GUIManager.missionComplete);
        }
    }

    [Fact]
    public void TheCountdownBelowZeroStopsTime()
    {
        foreach (string level in levels)
        {
            Build(level);
            // With the timer at 0.3 s, time still runs at 0.2 s and has stopped by 0.5 s.
            Named("TimerClass").GetComponent<TimerClass>().timer = 0.3f;
            Run(0.2f);
            Assert.Equal(1, Time.timeScale);
            Run(0.3f);
            Assert.Equal(0, Time.timeScale);
        }
    }
}
