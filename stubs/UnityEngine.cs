// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI), which is not rebuilt here: only
// the members that the scripts in src/ call, plus Engine, the frame loop that the start drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's part: the scene's objects, the frame loop, trigger entry, coroutines and input.
    /// </summary>
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        internal static float time;
        internal static System.Random random = new System.Random();
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static List<(MonoBehaviour owner, IEnumerator routine, float resume)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void Reset()
        {
            objects.Clear(); touching.Clear(); routines.Clear(); pressed.Clear();
            time = 0; Time.timeScale = 1;
        }

        /// <summary>The key or mouse button goes down on the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        internal static bool IsPressed(KeyCode key) => pressed.Contains(key);

        /// <summary>One frame: trigger entry, Start, Update, then the coroutines that are due.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            Touch();
            var live = objects.SelectMany(o => o.components).ToList();
            foreach (var b in live.OfType<MonoBehaviour>().Where(b => !b.started && b.gameObject.activeInHierarchy).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (var b in live.Where(b => b.gameObject.activeInHierarchy))
                Call(b, "Update");
            // Routines of an inactive object wait here and resume once it is active again; Unity
            // instead stops an object's coroutines when it is deactivated.
            foreach (var r in routines.ToList().Where(r => r.resume <= time && r.owner.gameObject.activeInHierarchy))
            {
                routines.Remove(r);
                Resume(r.owner, r.routine);
            }
            pressed.Clear();
        }

        static void Touch()
        {
            var solid = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<BoxCollider>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < solid.Count; i++)
                for (int j = i + 1; j < solid.Count; j++)
                    if (Overlap(solid[i], solid[j])) now.Add((solid[i], solid[j]));
            // Any two enabled box colliders that begin to overlap get OnTriggerEnter, comparing
            // only x and y; Unity also needs the trigger flag and a Rigidbody, and neither exists
            // here.
            foreach (var (a, b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                foreach (var s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", b);
                foreach (var s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Call(s, "OnTriggerEnter", a);
            }
            touching = now;
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 p = a.transform.position, q = b.transform.position;
            return Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2;
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
            routines.Add((owner, routine, time + wait));
        }

        /// <summary>Calls a method by name, as the engine calls Start, Update and messages.</summary>
        internal static object Call(object target, string name, params object[] args)
        {
            var method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return null;
            try { return method.Invoke(target, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }

    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only flips the flag: unlike Unity, it calls no OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string value) => tag == value;

        public void SendMessage(string methodName)
        {
            // A name that no script has is skipped silently, where Unity by default logs an error
            // for a message without a receiver.
            foreach (var c in components.OfType<MonoBehaviour>().ToList()) Engine.Call(c, methodName);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Transform parent;

        public void Translate(Vector3 move) => position = position + move;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(string methodName) => Engine.Resume(this, (IEnumerator)Engine.Call(this, methodName));
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Holds bool parameters and one clip: it plays while the object is active (and, when clipBool
    /// is named, while that bool is true) and calls clipEvent by name at its end.
    /// </summary>
    public class Animator : Component
    {
        public float clipLength;
        public string clipEvent;
        public string clipBool;
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        float played;

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        void Update()
        {
            if (clipEvent == null || (clipBool != null && !GetBool(clipBool))) { played = 0; return; }
            played += Time.deltaTime;
            if (played < clipLength) return;
            played = 0;
            gameObject.SendMessage(clipEvent);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>Stands in for the speakers: prints each clip that it plays.</summary>
    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 left => new Vector2(-1, 0);
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public enum KeyCode { Space, Q, Mouse0 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.IsPressed(key);
        public static bool GetMouseButtonDown(int button) => Engine.IsPressed(KeyCode.Mouse0 + button);
    }

    public static class Random
    {
        public static void InitState(int seed) => Engine.random = new System.Random(seed);

        /// <summary>Never returns max.</summary>
        public static int Range(int min, int max) => Engine.random.Next(min, max);
    }

    public static class Application
    {
        /// <summary>The folder that PERSISTENT_DATA_PATH names, else one under the user's data folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "stomp");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
