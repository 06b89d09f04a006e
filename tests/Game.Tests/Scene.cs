using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The engine's part in the tests: a fresh scene, objects, frames, and what was printed.</summary>
static class Scene
{
    public static void New(string level = "Level1", int index = 2)
    {
        Application.LoadLevel(index);
        Application.loadedLevelName = level;
        Time.timeScale = 1;
        PlayerPrefs.DeleteAll();
        Frame();
    }

    public static GameObject Obj(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    public static Texture Tex(string name) => new Texture { name = name };

    /// <summary>A touch control; the rect in fractions of the screen from the top-left.</summary>
    public static TouchScreenVal Control(float x, float y, float width, float height) =>
        new TouchScreenVal { rect = new Rect(x, y, width, height), texture = Tex("control") };

    /// <summary>The player as a level holds it (tagged Enemy, a box, an Animator, MovementScript and its
    /// touch controls), and the main camera with HeroCamera.</summary>
    public static GameObject Player(float x = 0, float z = 0)
    {
        GameObject player = Obj("Hero", "Enemy", x, 0, z);
        player.AddComponent<Collider>();
        player.AddComponent<Animator>();
        MovementScript movement = player.AddComponent<MovementScript>();
        movement.touchMove = Control(0.05f, 0.6f, 0.2f, 0.3f);
        movement.touchDragRotate = Control(0.5f, 0, 0.5f, 1);
        GameObject camera = Obj("MainCamera", "MainCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<HeroCamera>().hero = player.transform;
        return player;
    }

    public static void Run(float seconds, float step = 0.1f)
    {
        for (int i = (int)Math.Round(seconds / step); i > 0; i--) Engine.Frame(step);
    }

    public static void Frame() => Engine.Frame(0.1f);

    /// <summary>A tap: the finger goes down for one frame and is lifted on the next.</summary>
    public static void Tap(float x, float y)
    {
        Engine.Touch(9, new Vector2(x, Screen.height - y));
        Frame();
        Engine.Release(9);
        Frame();
    }

    public static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }
}
