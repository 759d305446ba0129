// Engine stand-in: a plain replacement for the part of the Unity engine that src/ calls (Unity itself
// can't run here), with the engine's own frame loop, scene loading, messages, coroutines and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The engine's own part, which the host drives: the scene list, the frame loop, the input for the
    /// next frame and what the last frame drew.
    /// </summary>
    public static class Engine
    {
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        public static List<GameObject> objects = new List<GameObject>();
        public static List<Drawn> drawn = new List<Drawn>();
        public static KeyCode? key;
        public static Vector2? click;
        internal static double clock;
        internal static double sinceLoad;
        internal static int? nextLevel;
        private static List<(MonoBehaviour owner, IEnumerator routine, double wake)> routines = new List<(MonoBehaviour, IEnumerator, double)>();

        /// <summary>
        /// Starts the game afresh: the clock at 0, then scene 0.
        /// </summary>
        public static void Boot()
        {
            Engine.clock = 0;
            Time.timeScale = 1;
            AudioListener.pause = false;
            Engine.key = null;
            Engine.click = null;
            Engine.Load(0);
        }

        /// <summary>
        /// One frame of a tenth of a second: Start, physics, Update, coroutines, OnGUI, then a level load
        /// that was asked for.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = 0.1f * Time.timeScale;
            Engine.clock += Time.deltaTime;
            Engine.sinceLoad += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Engine.Components<MonoBehaviour>().Where(b => !b.started))
            {
                behaviour.started = true;
                Engine.Send(behaviour, "Start");
            }
            foreach (Rigidbody body in Engine.Components<Rigidbody>())
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Engine.Broadcast("Update");
            foreach (var routine in Engine.routines.ToArray())
            {
                if (routine.owner.gameObject.active && Engine.clock >= routine.wake)
                {
                    Engine.routines.Remove(routine);
                    Engine.Step(routine.owner, routine.routine);
                }
            }
            Engine.drawn.Clear();
            GUI.Reset();
            Engine.Broadcast("OnGUI");
            Engine.key = null;
            Engine.click = null;
            if (Engine.nextLevel.HasValue)
            {
                Engine.Load(Engine.nextLevel.Value);
            }
        }

        internal static void Load(int index)
        {
            Engine.objects.Clear();
            Engine.routines.Clear();
            Engine.nextLevel = null;
            Engine.sinceLoad = 0;
            Application.loadedLevel = index;
            Console.WriteLine("scene " + index + " " + Engine.scenes[index].name);
            Engine.scenes[index].build();
        }

        /// <summary>
        /// Runs a coroutine to its next yield and keeps it until the wait that it yields has passed.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Engine.routines.Add((owner, routine, Engine.clock + (wait == null ? 0 : wait.seconds)));
            }
        }

        /// <summary>
        /// Calls the message of that name on the target, as the engine finds messages: by name.
        /// </summary>
        internal static void Send(object target, string message, params object[] args)
        {
            MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args.Take(method.GetParameters().Length).ToArray(), null);
            }
        }

        private static T[] Components<T>()
        {
            return Engine.objects.Where(o => o.active).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        private static void Broadcast(string message)
        {
            foreach (MonoBehaviour behaviour in Engine.Components<MonoBehaviour>())
            {
                if (behaviour.gameObject.active)
                {
                    Engine.Send(behaviour, message);
                }
            }
        }
    }

    /// <summary>
    /// A named thing of the engine: a game object, a component or an asset.
    /// </summary>
    public class Object
    {
        public string name;
    }

    /// <summary>
    /// An object of the scene, with a name, a tag and components.
    /// </summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool active = true;
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            this.transform = (Transform)this.AddComponent(typeof(Transform));
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Adds a component as the engine's loading does: new styles in its public GUIStyle fields, then
        /// Awake and OnEnable.
        /// </summary>
        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            this.components.Add(component);
            foreach (FieldInfo field in type.GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
            {
                field.SetValue(component, new GUIStyle());
            }
            Engine.Send(component, "Awake");
            Engine.Send(component, "OnEnable");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return this.components.OfType<T>().FirstOrDefault();
        }

        public void SetActive(bool value)
        {
            this.active = value;
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour behaviour in this.components.OfType<MonoBehaviour>().ToArray())
            {
                Engine.Send(behaviour, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);
        }
    }

    /// <summary>
    /// A part of a game object.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public string tag
        {
            get { return this.gameObject.tag; }
        }

        public AudioSource audio
        {
            get { return this.gameObject.GetComponent<AudioSource>(); }
        }

        public Collider collider
        {
            get { return this.gameObject.GetComponent<Collider>(); }
        }

        public Rigidbody rigidbody
        {
            get { return this.gameObject.GetComponent<Rigidbody>(); }
        }
    }

    /// <summary>
    /// Where a game object stands.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
    }

    /// <summary>
    /// A body that the physics step moves by its velocity each frame.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    /// <summary>
    /// A trigger volume; the host reports the car entering or leaving it.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// A GUI texture component.
    /// </summary>
    public class GUITexture : Component
    {
    }

    /// <summary>
    /// The base of every script: engine messages are found on it by name.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Step(this, routine);
        }
    }

    /// <summary>
    /// A coroutine's wait, in scaled seconds.
    /// </summary>
    public class WaitForSeconds
    {
        public float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Plays clips by printing their names.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause)
            {
                Console.WriteLine("sound " + clip.name);
            }
        }
    }

    /// <summary>
    /// Pauses every audio source.
    /// </summary>
    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>
    /// The game clock; every value follows timeScale.
    /// </summary>
    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;

        public static float time
        {
            get { return (float)Engine.clock; }
        }

        public static float timeSinceLevelLoad
        {
            get { return (float)Engine.sinceLoad; }
        }
    }

    /// <summary>
    /// Scene loading, at the end of the frame, from the host's scene list.
    /// </summary>
    public static class Application
    {
        public static int loadedLevel;

        public static void LoadLevel(int index)
        {
            Engine.nextLevel = index;
        }

        public static void LoadLevel(string name)
        {
            Application.LoadLevel(Engine.scenes.FindIndex(s => s.name == name));
        }
    }

    /// <summary>
    /// Keys pressed this frame.
    /// </summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.key == key;
        }
    }

    /// <summary>
    /// The screen, 1280x720.
    /// </summary>
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    /// <summary>
    /// Assets by name from the Resources folder beside the build; the file's extension gives the type.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources"), path + ".*").FirstOrDefault();
            switch (Path.GetExtension(file))
            {
                case ".png":
                    return new Texture2D { name = path };
                case ".wav":
                    return new AudioClip { name = path };
                case ".ttf":
                    return new Font { name = path };
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Stored values, as key=value lines of a text file in the working folder, so that they outlive a run.
    /// </summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";

        public static string GetString(string key)
        {
            string value;
            return PlayerPrefs.Read().TryGetValue(key, out value) ? value : "";
        }

        public static int GetInt(string key)
        {
            int value;
            return int.TryParse(PlayerPrefs.GetString(key), out value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> values = PlayerPrefs.Read();
            values[key] = value.ToString();
            File.WriteAllLines(PlayerPrefs.FileName, values.Select(p => p.Key + "=" + p.Value));
        }

        private static Dictionary<string, string> Read()
        {
            if (!File.Exists(PlayerPrefs.FileName))
            {
                return new Dictionary<string, string>();
            }
            return File.ReadAllLines(PlayerPrefs.FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1]);
        }
    }
}
