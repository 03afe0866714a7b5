// Stand-in for the Unity engine: the members the scripts in src/ call, and the host's side
// (objects, frame step, scene reload) that the example and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// The object counts as dead at once, so Find and the bool test drop it in the same frame.
        /// Unity delays actual destruction until after the current Update loop.
        /// </summary>
        public static void Destroy(Object o) => o.destroyed = true;
    }

    public class GameObject : Object
    {
        public string name, tag;
        public bool activeSelf = true;
        public Transform transform = new();
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
        }

        public static GameObject Find(string name) => Host.Live().FirstOrDefault(o => o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Transform
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);

        public static Vector3 MoveTowards(Vector3 from, Vector3 to, float step)
        {
            float dx = to.x - from.x, dy = to.y - from.y, dz = to.z - from.z;
            float k = step / MathF.Sqrt(dx * dx + dy * dy + dz * dz);
            return k < 1 ? new Vector3(from.x + dx * k, from.y + dy * k, from.z + dz * k) : to;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine) => Host.Resume(routine);

        internal void Call(string method, params object[] args)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class WaitForSecondsRealtime
    {
        public float seconds;

        public WaitForSecondsRealtime(float seconds) => this.seconds = seconds;
    }

    // Each frame lasts 1/60 s.
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This is a fixed 1/60 s scaled by timeScale, whereas Unity's deltaTime is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => timeScale / 60;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool held;
        internal static bool heldBefore;

        /// <summary>
        /// The button number is ignored, so every button reads the one flag; Unity reports each
        /// button separately.
        /// </summary>
        public static bool GetMouseButton(int button) => held;

        public static bool GetMouseButtonUp(int button) => heldBefore && !held;
    }

    // Orthographic, of size 5, over a screen of 800 x 600 pixels: 60 pixels a unit.
    public class Camera : Behaviour
    {
        public float nearClipPlane = 0.3f;

        /// <summary>
        /// The first live camera is taken whatever its tag, whereas Unity's Camera.main takes only
        /// an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Host.Live().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 400) / 60, c.y + (p.y - 300) / 60, c.z + p.z);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new();

        public static int GetInt(string key, int fallback) => ints.GetValueOrDefault(key, fallback);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static System.Random rng = new();

        /// <summary>
        /// NextSingle stays below 1, so max is never returned; Unity's float Range includes max.
        /// </summary>
        public static float Range(float min, float max) => min + rng.NextSingle() * (max - min);
    }

    public class AudioSource : Behaviour
    {
        public static List<string> played = new();

        public void Play() => played.Add(name);
    }

    // A box of one unit a side, scaled with its object.
    public class Collider2D : Behaviour
    {
        internal bool Touches(Collider2D other)
        {
            Transform a = transform, b = other.transform;
            return Math.Abs(a.position.x - b.position.x) * 2 < a.localScale.x + b.localScale.x
                && Math.Abs(a.position.y - b.position.y) * 2 < a.localScale.y + b.localScale.y;
        }
    }

    public static class Host
    {
        public static List<GameObject> objects = new();
        public static Action build;
        internal static bool loading;
        static List<IEnumerator> routines = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static List<GameObject> Live() => objects.Where(o => o && o.activeSelf).ToList();

        static List<MonoBehaviour> Scripts(GameObject o) => o.components.OfType<MonoBehaviour>().ToList();

        public static void Load()
        {
            loading = false;
            objects.Clear();
            routines.Clear();
            touching.Clear();
            build();
            Live().SelectMany(Scripts).ToList().ForEach(s => s.Call("Start"));
        }

        public static void Step()
        {
            // Update is called even on disabled scripts, which Unity skips.
            Live().SelectMany(Scripts).ToList().ForEach(s => s.Call("Update"));
            Triggers();
            foreach (IEnumerator routine in routines.ToList())
            {
                if (!(routine.Current is WaitForSecondsRealtime wait && (wait.seconds -= 1f / 60) > 0))
                {
                    routines.Remove(routine);
                    Resume(routine);
                }
            }
            Input.heldBefore = Input.held;
            if (loading)
            {
                Load();
            }
        }

        internal static void Resume(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add(routine);
            }
        }

        static void Triggers()
        {
            var colliders = Live().Select(o => o.GetComponent<Collider2D>()).Where(c => c).ToList();
            foreach (Collider2D a in colliders)
            {
                foreach (Collider2D b in colliders.Where(b => b != a && a.gameObject && b.gameObject))
                {
                    if (!a.Touches(b))
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Scripts(a.gameObject).ForEach(s => s.Call("OnTriggerEnter2D", b));
                    }
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.loading = true;
    }
}
