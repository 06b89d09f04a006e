// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members that the game's scripts call. Objects live
// in the one scene that Engine keeps; see Engine.cs for the player loop that drives them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.UI { }
namespace UnityEngine.SceneManagement { }

namespace UnityEngine
{
    /// <summary>
    /// Keeps Unity's object model as plain fields and lists, with no engine callbacks at these
    /// calls: a GameObject built by name adds its Transform and registers with Engine, components
    /// are matched by a scan in the order they were added, and world position and rotation are
    /// recomputed from the parent chain on each read.
    /// </summary>
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        internal Object Clone()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        /// <summary>The object goes at the end of the frame, or after t seconds of scaled time; null is ignored.</summary>
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        /// <summary>
        /// Only a GameObject can be cloned here, and any other original throws InvalidCastException
        /// at the cast, while Unity also clones components.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate((GameObject)original, position, rotation);

        public static Object FindObjectOfType(Type type) => Engine.FindObjectOfType(type);
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene;
        public string tag = "Untagged";

        public Transform transform { get; internal set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Add(this);
        }

        internal GameObject() { }

        public bool activeInHierarchy =>
            inScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, whereas Unity also runs OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component component in components)
                if (component is T found) return found;
            return null;
        }

        /// <summary>
        /// Children that are inactive are searched too, unlike Unity's default, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : class
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
                found = found ?? child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Animation animation => GetComponent<Animation>();

        public static GameObject Find(string name) => Engine.Find(g => g.name == name);
        public static GameObject FindWithTag(string tag) => Engine.Find(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Find(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();

        public Collider collider => gameObject.collider;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public Camera camera => gameObject.camera;
        public AudioSource audio => gameObject.audio;
        public Animation animation => gameObject.animation;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Calls the method, found by name, after time seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.Invoke(this, methodName, time, repeatRate);

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>Position and rotation relative to the parent; the world values follow the parent.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }
}
