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
