/*
 * Tests the player's touch walking, drag turning, gun firing, death and police gunfire. Each test
 * builds a scene with New, Player and Obj from Scene. It drives the scene with Engine.Touch and
 * Engine.Release plus Frame or Run, then checks Animator parameters, transforms, static game flags
 * and Engine.Drawn. Gunman and Gunfire register prefabs through Engine.Prefab, so spawned copies
 * are looked up as "Blood(Clone)" or "Bullet(Clone)". Shots counts gun sounds by capturing printed
 * output. Static fields such as drawWeaponFire and hideNavigator keep their values after a test
 * ends, which is why Scene turns off parallel test runs.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class CombatTests
{
    /// <summary>Where a finger on the move pad points the given direction, in pixels from the bottom-left.</summary>
    static Vector2 Pad(float x, float y) =>
        new Vector2(Screen.width * (0.15f + x * 0.1f), Screen.height * (0.25f + y * 0.15f));

    /// <summary>
    /// Heading in degrees about the vertical axis. Atan2 takes x first, so facing +z gives 0, +x
    /// gives 90 and −x gives −90.
    /// </summary>
    static float Yaw(GameObject g) => Mathf.Rad2Deg * (float)System.Math.Atan2(g.transform.forward.x, g.transform.forward.z);

    /// <summary>
    /// Finger 2 goes down, moves 100 pixels right, then lifts, one frame each, and the method
    /// returns the change in yaw. Finger 2 is separate from the move pad's finger 1, so the pad can
    /// stay held during the drag.
    /// </summary>
    static float Drag(GameObject player)
    {
        float before = Yaw(player);
        Engine.Touch(2, new Vector2(1000, 360));
        Frame();
        Engine.Touch(2, new Vector2(1100, 360));
        Frame();
        Engine.Release(2);
        Frame();
        return Yaw(player) - before;
    }

    [Fact]
    public void TouchPadWalksAndDragTurnsThePlayer()
    {
        New();
        GameObject player = Player();
        Animator animator = player.GetComponent<Animator>();
        ChangetoMilitary.drawWeaponFire = true;
        // With drawWeaponFire set, the 100-pixel drag should turn the player only 2.5 degrees.
        // With the flag cleared and the move pad held, it should turn 17.
        Assert.Equal(2.5f, Drag(player), 2);
        ChangetoMilitary.drawWeaponFire = false;
        // Pad(0, 0) is the centre of the move control and stays pressed through the next Drag.
        Engine.Touch(1, Pad(0, 0));
        Assert.Equal(17, Drag(player), 2);
        Assert.Equal(3, Engine.Drawn.Count(d => d.what == "control"));
        // Resets the heading so the movement checks below start facing +z.
        player.transform.rotation = Quaternion.identity;

        // The move control is Control(0.05, 0.6, 0.2, 0.3) measured from the top, so its centre is
        // 0.25 of the height from the bottom. Pad(0, 0.9) adds 0.135 and lands at 0.385, just
        // below the pad's upper edge at 0.4.
        Engine.Touch(1, Pad(0, 0.9f));
        Run(2);
        Assert.Equal(0.7f, animator.GetFloat("Speed"), 3);
        Assert.Equal(-1, animator.GetFloat("Direction"));
        Vector3 camera = GameObject.FindWithTag("MainCamera").transform.position;
        Assert.True(camera.z == -3 && camera.y == 2);
        // Pulling down gives Direction 0.1 and Speed 0 after a single frame, with no easing over
        // time.
        Engine.Touch(1, Pad(0, -0.9f));
        Frame();
        Assert.True(animator.GetFloat("Direction") == 0.1f && animator.GetFloat("Speed") == 0);
        // Pad(0.9, 0) sits at 0.24 of the width, inside the pad's right edge at 0.25, and should
        // give Direction 1 and Speed 1.
        Engine.Touch(1, Pad(0.9f, 0));
        Frame();
        Assert.True(animator.GetFloat("Direction") == 1 && animator.GetFloat("Speed") == 1);
        Engine.Release(1);
        // Once the pad is released and hideNavigator is set, both parameters read −1 and only one
        // "control" item is drawn.
        MovementScript.hideNavigator = true;
        Frame();
        Assert.True(animator.GetFloat("Direction") == -1 && animator.GetFloat("Speed") == -1);
        Assert.Equal(1, Engine.Drawn.Count(d => d.what == "control"));
    }

    [Fact]
    public void AColliderAheadOrBehindStopsTheWalk()
    {
        New();
        GameObject player = Player();
        Animator animator = player.GetComponent<Animator>();
        GameObject wall = Obj("Wall", z: 4);
        wall.AddComponent<Collider>();
        Engine.Touch(1, Pad(0, 0.9f));
        Run(2);
        // A shallower push still gives Speed 0.7 with the wall at z 4. Moving the wall to z 2
        // gives the stop value −1 on the next frame.
        Engine.Touch(1, Pad(0, 0.6f));
        Frame();
        Assert.Equal(0.7f, animator.GetFloat("Speed"), 3);
        wall.transform.position = new Vector3(0, 0.7f, 2);
        Frame();
        Assert.Equal(-1, animator.GetFloat("Speed"));

        Engine.Touch(1, Pad(0, -0.9f));
        Frame();
        // After a frame of pulling back, a forward push with the wall at z −4 gives Speed 0. At z
        // −2.8 it gives −1, so a close collider behind the player also stops the walk.
        wall.transform.position = new Vector3(0, 0.3f, -4);
        Engine.Touch(1, Pad(0, 0.6f));
        Frame();
        Assert.Equal(0, animator.GetFloat("Speed"));
        wall.transform.position = new Vector3(0, 0.3f, -2.8f);
        Frame();
        Assert.Equal(-1, animator.GetFloat("Speed"));
        Engine.Release(1);
        Frame();
    }

    /// <summary>The player of a shooting level with its gun, the police cars and a policeman ahead.</summary>
    static ChangetoMilitary Gunman(string level, int copHealth)
    {
        // Loads build index 17 under the given name. A health of 1000 keeps the death path off
        // until a test lowers it.
        New(level, 17);
        GUIManager.playerHealth = 1000;
        GameObject player = Player();
        player.AddComponent<HeroMotor>();
        foreach (string name in new[] { "PoliceCar", "PoliceCar2" })
        {
            GameObject car = Obj(name);
            car.AddComponent<SplineController>();
            car.AddComponent<SplineInterpolator>();
            car.AddComponent<AudioSource>();
        }
        GameObject camera = GameObject.FindWithTag("MainCamera");
        // The camera is parented to the player, with its collider disabled and a gravity-free
        // Rigidbody. HeroCamera aims at a point 1.5 up and 10 ahead.
        camera.transform.parent = player.transform;
        camera.AddComponent<Collider>().enabled = false;
        camera.AddComponent<Rigidbody>().useGravity = false;
        camera.GetComponent<HeroCamera>().camPoint = Obj("CamPoint", y: 1.5f, z: 10).transform;
        GameObject gun = Obj("Gun");
        gun.AddComponent<AudioSource>();
        gun.AddComponent<FPSWeaponTrigger>().shot = new AudioClip { name = "shot" };
        // The cop is 8 ahead with a 2×2×2 box. A copHealth of 1 should die from one hit, and 100
        // outlasts the firing tests.
        GameObject cop = Obj("Cop", "Police", 0, 1.5f, 8);
        cop.AddComponent<Collider>().size = new Vector3(2, 2, 2);
        cop.AddComponent<HealthDecrease>().health = copHealth;
        GameObject blood = Obj("Blood");
        Engine.Prefab(blood);
        ChangetoMilitary military = player.AddComponent<ChangetoMilitary>();
        // One control serves as both weaponFire and touchScreen. Measured from the top-left it
        // spans 0.8–0.95 of the width and 0.6–0.9 of the height. Its centre from the bottom is
        // therefore (0.875, 0.25), the point finger 3 touches below.
        military.weaponFire = military.touchScreen = Control(0.8f, 0.6f, 0.15f, 0.3f);
        military.head = Obj("Head");
        military.head2 = Obj("Head2", y: 1.7f);
        military.weapon = Obj("Weapon");
        military.weaponAnimator = military.weapon.AddComponent<Animator>();
        military.mafiaCamera = camera;
        military.pointer = Tex("pointer");
        military.bloodPrefab = blood;
        Frame();
        return military;
    }

    /// <summary>
    /// Run steps 0.1 s per frame, so Shots(0.2) covers two frames.
    /// </summary>
    static int Shots(float seconds) =>
        Regex.Matches(Printed(() => Run(seconds)), "Sound shot").Count;

    [Fact]
    public void DrawnGunAimsAndShootsThePolice()
    {
        ChangetoMilitary military = Gunman("Level16", 1);
        military.Military();
        Assert.True(military.weapon.activeSelf && military.GetComponent<Animator>().GetBool("Shooting"));
        // Military() should raise head to 1.7, the height Head2 was given.
        Assert.Equal(1.7f, military.head.transform.localPosition.y);
        Assert.True(MovementScript.hideNavigator && rotatetyre.rotateNow);
        Assert.True(GameObject.Find("PoliceCar2").GetComponent<SplineController>().enabled);

        Engine.Touch(3, new Vector2(Screen.width * 0.875f, Screen.height * 0.25f));
        // No shot in the first 0.2 s and exactly one in the next 0.1 s, so the first shot falls on
        // the third frame of holding.
        Assert.Equal(0, Shots(0.2f));
        Assert.Equal(1, Shots(0.1f));
        Assert.True(military.weaponAnimator.GetBool("Fire") && GameObject.Find("Blood(Clone)") != null);
        Assert.Contains(Engine.Drawn, d => d.what == "pointer");
        Run(0.2f);
        Assert.False(military.weaponAnimator.GetBool("Fire"));
        Assert.Null(GameObject.Find("Cop"));
        Assert.Null(GameObject.Find("Blood(Clone)"));
        Engine.Release(3);
        Frame();
        Assert.DoesNotContain(Engine.Drawn, d => d.what == "pointer");
    }

    [Fact]
    public void FiringWaitsForTheReArmAndNeverWhileStopped()
    {
        ChangetoMilitary military = Gunman("Level16", 100);
        military.Military();
        Engine.Touch(3, new Vector2(Screen.width * 0.875f, Screen.height * 0.25f));
        // With the cop at 100 health, a held trigger fires three shots per second. The rate stays
        // three after the cop is deactivated, so it does not depend on a target.
        Assert.Equal(3, Shots(1));
        GameObject.Find("Cop").SetActive(false);
        Assert.Equal(3, Shots(1));
        Engine.Release(3);

        // On Level24 with Military() never called, holding the same point fires nothing.
        Gunman("Level24", 100);
        Engine.Touch(3, new Vector2(Screen.width * 0.875f, Screen.height * 0.25f));
        Assert.Equal(0, Shots(1));
        Engine.Release(3);
        Frame();
    }

    [Fact]
    public void PlayerDiesBelowZeroHealth()
    {
        ChangetoMilitary military = Gunman("Level16", 1);
        GameObject camera = military.mafiaCamera;
        GUIManager.playerHealth = -1;
        Run(1);
        Assert.True(military.GetComponent<Animator>().GetBool("Die"));
        Assert.False(military.GetComponent<HeroMotor>().enabled || camera.GetComponent<HeroCamera>().enabled);
        Assert.Null(camera.transform.parent);
        Assert.True(camera.transform.position.y < -2);
    }

    /// <summary>A policeman firing from the origin at the player 5 ahead; the bullets are the police's prefab.</summary>
    static void Gunfire(string level, bool wall)
    {
        // Health 100 lets each hit read as a plain drop from 100.
        New(level);
        GUIManager.playerHealth = 100;
        Obj("Target", "Enemy", z: 5).AddComponent<Collider>();
        // The optional wall at z 3.5 stands between the muzzle at z 1.5 and the target at z 5.
        if (wall) Obj("Wall", z: 3.5f).AddComponent<Collider>();
        GameObject bullet = Obj("Bullet");
        bullet.AddComponent<Collider>();
        bullet.AddComponent<Rigidbody>().useGravity = false;
        bullet.AddComponent<BulletDestroy>().bloodPrefab = Obj("Blood");
        Engine.Prefab(bullet);
        Engine.Prefab(bullet.GetComponent<BulletDestroy>().bloodPrefab);
        BulletFire police = Obj("Police").AddComponent<BulletFire>();
        police.bullet = bullet;
        police.instantiatingPoint = Obj("Muzzle", z: 1.5f);
        Frame();
    }

    [Fact]
    public void PoliceBulletsHurtThePlayerAndVanish()
    {
        Gunfire("Level1", false);
        // On Level1 the first bullet is still in flight at 0.8 s. It hits on the next frame for 3
        // points, and its blood copy is gone 0.1 s later.
        Run(0.8f);
        Assert.Equal(100, GUIManager.playerHealth);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        Frame();
        Assert.Equal(97, GUIManager.playerHealth);
        Assert.NotNull(GameObject.Find("Blood(Clone)"));
        Run(0.1f);
        Assert.Null(GameObject.Find("Blood(Clone)"));

        Gunfire("Level24", false);
        Run(1);
        // On Level24 one second of fire costs only 1.5 points.
        Assert.Equal(98.5f, GUIManager.playerHealth);
    }

    [Fact]
    public void BulletsThatMissAreRemovedByWhatTheyHitOrAfterThreeSeconds()
    {
        Gunfire("Level1", true);
        Run(0.5f);
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
        // With the wall in place, the bullet is gone by 0.8 s and health is untouched.
        Run(0.3f);
        Assert.Equal(100, GUIManager.playerHealth);
        Assert.Null(GameObject.Find("Bullet(Clone)"));

        Gunfire("Level1", false);
        GameObject.FindWithTag("Enemy").SetActive(false);
        // With no target left, exactly six bullet copies remain after five seconds, so the
        // earliest ones have already been removed.
        Run(5);
        Assert.Equal(6, Engine.scene.Count(g => g.name == "Bullet(Clone)"));
    }
}
