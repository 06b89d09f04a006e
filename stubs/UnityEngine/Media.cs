// Stand-in for Unity's immediate-mode GUI, sound and animation (UnityEngine.GUI, GUISkin, GUIStyle,
// Texture, AudioClip, AudioSource, AudioListener, Animator, Animation). Nothing is rendered or
// played: what is drawn goes to Engine.Drawn, sounds are printed, animator values are kept.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Rects are measured from the top-left of the screen, as in Unity's GUI.</summary>
    public static class GUI
    {
        public static int depth;
        public static Color color = new Color(1, 1, 1, 1);

        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null) throw new ArgumentNullException(nameof(image));
            Engine.Drawn.Add((image.name, position));
        }

        public static void Label(Rect position, string text, GUIStyle style) => Engine.Drawn.Add((text, position));

        /// <summary>True on the frame a touch begins inside the rect.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Drawn.Add(("button:" + text, position));
            return Input.touches.Any(t => t.phase == TouchPhase.Began &&
                position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public class GUIStyle
    {
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class Texture : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;

        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine("Sound " + clip.name + " plays on " + name);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class Animation : Behaviour
    {
        public void Play(string animation) { }
    }
}
