// Stand-in for the game engine (UnityEngine): objects, components and their messages, input, time,
// PlayerPrefs, and the frame loop that the host (example/) drives. Only what the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Destroy casts its argument to GameObject here, so passing a component throws, whereas
        /// Unity would remove just that component; the object is removed at the end of the first
        /// frame whose time reaches Time.time + t.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.destroys.Add(((GameObject)obj, Time.time + t));
        }

        /// <summary>
        /// A component argument throws here too, whereas Unity keeps that component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            bool was_active = activeSelf;
            activeSelf = value;
            // Deactivating sends nothing here, whereas Unity sends OnDisable to the object's
            // enabled scripts.
            if (value && !was_active)
            {
                foreach (var component in components.ToList()) Engine.Wake(component);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.name = name;
            component.gameObject = this;
            components.Add(component);
            if (activeSelf) Engine.Wake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field, so setting it sends neither OnEnable nor OnDisable, unlike
        /// Unity's enabled property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }

        // Calls a message (Awake, Start, Update, ...) by name, as the engine does.
        internal void Send(string message, params object[] args)
        {
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero => new Vector2(0f, 0f);

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
    }

    public struct Vector3
    {
        public float x, y, z;
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static KeyCode[] keys_down = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) => keys_down.Contains(key);
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Application
    {
        public static bool has_quit;

        /// <summary>
        /// This only sets has_quit, which the host's read loop checks, whereas Unity closes the
        /// player.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            has_quit = true;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Sprite : Object { }

    // Kept in a small file beside the program, so that values last from run to run.
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        /// <summary>
        /// Only integers are kept, as key=value lines in a text file that is rewritten on every
        /// change; Unity also stores floats and strings, in its own storage.
        /// </summary>
        static Dictionary<string, int> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
    }

    // The engine's loop, for the host: the objects of the running scenes, frames and focus.
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(GameObject target, float time)> destroys = new List<(GameObject, float)>();
        // Each returns true when it is done (the tween library's tweens).
        internal static readonly List<Func<bool>> updates = new List<Func<bool>>();

        // One frame of the given seconds with the given keys pressed in it.
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Time.time += seconds * Time.timeScale;
            Time.unscaledTime += seconds;
            Input.keys_down = keys;
            var scripts = Scripts();
            foreach (var script in scripts.Where(s => !s.started))
            {
                if (!Alive(script)) continue;
                script.started = true;
                script.Send("Start");
            }
            foreach (var script in scripts)
            {
                if (Alive(script)) script.Send("Update");
            }
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                if (objects.Contains(invoke.target.gameObject)) invoke.target.Send(invoke.method);
            }
            foreach (var update in updates.ToList())
            {
                if (update()) updates.Remove(update);
            }
            foreach (var destroy in destroys.Where(d => d.time <= Time.time).ToList())
            {
                destroys.Remove(destroy);
                objects.Remove(destroy.target);
            }
            Input.keys_down = new KeyCode[0];
        }

        public static void Focus(bool has_focus)
        {
            foreach (var script in Scripts()) script.Send("OnApplicationFocus", has_focus);
        }

        // Ends every object, pending call and tween: a new game, for tests.
        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            destroys.Clear();
            updates.Clear();
            Time.timeScale = 1f;
            Application.has_quit = false;
        }

        internal static void Wake(Component component)
        {
            if (!(component is MonoBehaviour script)) return;
            if (!script.awoken)
            {
                script.awoken = true;
                script.Send("Awake");
            }
            if (script.enabled) script.Send("OnEnable");
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(Alive).ToList();
        }

        static bool Alive(MonoBehaviour script)
        {
            return script.enabled && script.gameObject.activeSelf && objects.Contains(script.gameObject);
        }
    }
}
