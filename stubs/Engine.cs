// Stand-in for Unity's engine core (UnityEngine): objects, the hierarchy, scenes in memory and a frame loop
// for play mode. No renderer, layout, physics or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's state: live objects, the one loaded scene, play mode and the frames.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static Scene active = new Scene("Untitled", "");
        internal static bool playing;
        internal static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// A fresh editor: one empty untitled scene, edit mode, frame 0, empty build settings.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) Object.DestroyImmediate(go);
            active = new Scene("Untitled", "");
            playing = false;
            Time.time = 0f;
            Time.frameCount = 0;
            sprites.Clear();
            UnityEditor.EditorBuildSettings.scenes = new UnityEditor.EditorBuildSettingsScene[0];
            InputSystem.Keyboard.current = new InputSystem.Keyboard();
        }

        internal static MonoBehaviour[] Behaviours() => objects.ToArray().Where(g => g.activeInHierarchy)
            .SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray()).ToArray();

        internal static void SetPlaying(bool on)
        {
            playing = on;
            if (on) foreach (var b in Behaviours()) b.Wake();
        }

        /// <summary>
        /// One frame: Start for the new, then Update, LateUpdate, then the coroutines waiting on `yield return null`.
        /// </summary>
        internal static void Step()
        {
            if (!playing) return;
            Time.frameCount++;
            Time.time += Time.deltaTime;
            var live = Behaviours().Where(b => b.enabled && b.awoken).ToArray();
            foreach (var b in live) if (b != null && !b.started) { b.started = true; b.Call("Start"); }
            foreach (var b in live) if (b != null) b.Call("Update");
            foreach (var b in live) if (b != null) b.Call("LateUpdate");
            // Coroutines run after LateUpdate here and step once a frame whatever they yield;
            // Unity resumes `yield return null` before LateUpdate and honours waits such as
            // WaitForSeconds.
            foreach (var b in live) if (b != null) b.RunCoroutines();
        }

        /// <summary>
        /// Single mode: the roots of the old scene go, but those kept by DontDestroyOnLoad, which move in.
        /// </summary>
        internal static void Load(Scene scene)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null).ToArray())
            {
                if (go.scene != scene && !go.dontDestroy) Object.DestroyImmediate(go);
                else go.ownScene = scene;
            }
            active = scene;
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        private static bool Dead(Object o) => o is null || o.destroyed;
        /// <summary>
        /// As in Unity, a destroyed object equals null.
        /// </summary>
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// No OnDisable or OnDestroy is called on the scripts here, unlike Unity.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is GameObject go)
            {
                go.transform.parentT?.children.Remove(go.transform);
                foreach (var g in go.Tree().ToArray())
                {
                    g.destroyed = true;
                    Engine.objects.Remove(g);
                    g.components.ForEach(c => c.destroyed = true);
                }
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        /// <summary>
        /// Unity also takes a component and keeps its game object; this stub throws an
        /// InvalidCastException for anything but a GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).dontDestroy = true;

        public static T FindFirstObjectByType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();
        internal Scene ownScene = Engine.active;
        internal bool dontDestroy;
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Scene scene => transform.root.gameObject.ownScene;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

        /// <summary>
        /// Deactivating calls no OnDisable here, and a script that has woken never gets OnEnable
        /// again; Unity calls both on each change.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                foreach (var b in Tree().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray()) b.Wake();
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            if (c is Transform t)
            {
                // A RectTransform takes the Transform's place in the hierarchy.
                t.parentT = transform.parentT;
                t.children = transform.children;
                t.children.ForEach(child => child.parentT = t);
                if (t.parentT != null) t.parentT.children[t.parentT.children.IndexOf(transform)] = t;
                components[0] = transform = t;
            }
            else components.Add(c);
            (c as MonoBehaviour)?.Wake();
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => Tree().SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the method on every script of this object; the engine delivers triggers, collisions and
        /// animation events this way too.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        private readonly List<IEnumerator> routines = new List<IEnumerator>();

        /// <summary>
        /// Runs to the first yield now, then one step a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add(routine);
        }

        internal void RunCoroutines()
        {
            foreach (var r in routines.ToArray()) if (!r.MoveNext()) routines.Remove(r);
        }

        /// <summary>
        /// Awake and OnEnable, once, for a script that is active while playing.
        /// </summary>
        internal void Wake()
        {
            if (!Engine.playing || awoken || !gameObject.activeInHierarchy) return;
            awoken = true;
            Call("Awake");
            if (enabled) Call("OnEnable");
        }

        internal void Call(string method, params object[] args)
        {
            var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Transform : Component
    {
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent => parentT;
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform Find(string path) =>
            path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.gameObject.name == n));

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            parentT?.children.Remove(this);
            parentT = parent;
            parent?.children.Add(this);
        }

        public void SetAsFirstSibling() => MoveTo(0);
        public void SetAsLastSibling() => MoveTo(parentT.children.Count - 1);

        private void MoveTo(int index)
        {
            parentT.children.Remove(this);
            parentT.children.Insert(index, this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition, sizeDelta, offsetMin, offsetMax;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0f, 0f);
        public static Vector2 one => new Vector2(1f, 1f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static explicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black => new Color(0f, 0f, 0f);
        public static Color white => new Color(1f, 1f, 1f);
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Repeat(float t, float length) => t - (float)Math.Floor(t / length) * length;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        /// <summary>
        /// Every frame of the stand-in lasts the same.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Resources
    {
        public static T GetBuiltinResource<T>(string path) where T : Object, new() => new T { name = path };

        /// <summary>
        /// An asset of Assets/Resources, found by its path without the extension.
        /// </summary>
        public static T Load<T>(string path) where T : Object, new()
        {
            var folder = Path.Combine("Assets/Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
            return found ? new T { name = Path.GetFileName(path) } : null;
        }
    }

    public class SerializeField : Attribute { }
    public class TextAreaAttribute : Attribute { public TextAreaAttribute(int minLines, int maxLines) { } }
}
