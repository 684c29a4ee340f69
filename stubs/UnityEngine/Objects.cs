// Stand-in for Unity's object model: only what the scripts and the example's host use. It keeps the
// live objects; building scenes and sending Awake, OnEnable, Start and Update is the host's part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool kept;

        public static T FindObjectOfType<T>() where T : Object
        {
            // Only each object's own activeSelf is checked here; Unity also skips objects that are
            // inactive through a parent.
            return GameObject.live.Where(g => g.activeSelf).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // Only sets a flag here; Unity moves the object into a scene that survives scene
            // loads.
            target.kept = true;
        }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> live = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        public Transform transform;
        public bool activeSelf = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            live.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => live.Find(g => g.activeSelf && g.name == name);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
            {
                // Components lacking the method are skipped silently; Unity's SendMessage reports
                // an error when nothing receives it.
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }
    public class Camera : Behaviour { }

    public class Transform : Component
    {
        public Vector3 position, localPosition, eulerAngles;
        public Quaternion rotation, localRotation;
        public Transform parent;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) => this.text = text;
    }

    public class HideInInspectorAttribute : Attribute { }
}
