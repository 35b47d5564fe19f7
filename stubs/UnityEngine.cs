// Stand-in for the Unity engine (UnityEngine): a plain replacement with only what the game's scripts call; Engine
// plays its player loop. It prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Searches every object's components, inactive ones included, unlike Unity, which by
        /// default returns only components on active objects.
        /// </summary>
        public static Object FindObjectOfType(Type type) =>
            Engine.objects.SelectMany(o => o.components).FirstOrDefault(type.IsInstanceOfType);

        public static void DontDestroyOnLoad(Object target) => Engine.kept.Add(target);

        /// <summary>
        /// Destruction and OnDestroy happen at once in this stub, whereas Unity delays destruction
        /// until after the current frame's Update loop.
        /// </summary>
        public static void Destroy(GameObject gameObject)
        {
            Engine.objects.Remove(gameObject);
            gameObject.destroyed = true;
            gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(b => Engine.Call(b, "OnDestroy"));
            gameObject.components.ForEach(c => c.destroyed = true);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new();
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (value && !activeSelf) Console.WriteLine(name + " shown");
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time) => Engine.Step(this, Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }

        public static void print(object message) => Console.WriteLine(message);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    }

    public static class Time
    {
        public static float timeSinceLevelLoad { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum KeyCode { None, Return, Escape, Space }

    public static class Input
    {
        internal static KeyCode[] keys = [];
        public static bool anyKeyDown => keys.Length > 0;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public class AudioClip : Object { }

    public static class AudioSource
    {
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("Sound: " + clip.name);
    }

    public struct Vector3
    {
        public static Vector3 zero;
    }

    public class HeaderAttribute(string header) : Attribute { public readonly string header = header; }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }

        /// <summary>
        /// The level loads at once, with the old objects destroyed and the new scene built before
        /// this returns, unlike Unity, which completes the load in the next frame.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.objects.Where(o => !Engine.kept.Contains(o)).ToList().ForEach(Object.Destroy);
            Time.timeSinceLevelLoad = 0;
            loadedLevelName = name;
            Console.WriteLine("Level " + name + " loaded");
            Engine.SceneLoaded?.Invoke(name);
        }

        public static void Quit()
        {
            Engine.HasQuit = true;
            Console.WriteLine("Application quit");
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class AndroidJavaObject
    {
        readonly string className;
        public AndroidJavaObject(string className) => this.className = className;

        /// <summary>
        /// Only prints the call, whereas Unity's CallStatic invokes the Java class's static method.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) =>
            Console.WriteLine($"Java {className}.{methodName}({string.Join(", ", args)})");
    }

    /// <summary>The engine's player loop.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly HashSet<Object> kept = new();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, double due)> routines = new();
        static readonly MainThread mainThread = new();
        static double time;

        /// <summary>Builds each level's objects as it loads.</summary>
        public static Action<string> SceneLoaded;
        public static bool HasQuit { get; internal set; }

        /// <summary>Runs one frame with these keys pressed, then moves the clocks on by its length.</summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Input.keys = keys;
            mainThread.Run(() =>
            {
                // Start and Update here reach every behaviour, even on objects hidden with
                // SetActive(false), unlike Unity, which skips inactive objects.
                foreach (var behaviour in Behaviours().Where(b => !b.started))
                {
                    behaviour.started = true;
                    if (Call(behaviour, "Start") is IEnumerator routine) Step(behaviour, routine);
                }
                foreach (var behaviour in Behaviours()) if (behaviour) Call(behaviour, "Update");
                foreach (var waiting in routines.Where(r => r.due <= time).ToList())
                {
                    routines.Remove(waiting);
                    if (waiting.owner) Step(waiting.owner, waiting.routine);
                }
            });
            Input.keys = [];
            time += seconds;
            Time.timeSinceLevelLoad += seconds;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        internal static object Call(MonoBehaviour behaviour, string method) => behaviour.GetType()
            .GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        /// <summary>The main thread: a frame's scripts, then the task continuations they queued.</summary>
        class MainThread : TaskScheduler
        {
            readonly Queue<Task> queue = new();

            public void Run(Action frame)
            {
                var task = Task.Factory.StartNew(frame, CancellationToken.None, TaskCreationOptions.None, this);
                while (queue.Count > 0) TryExecuteTask(queue.Dequeue());
                task.GetAwaiter().GetResult();
            }

            protected override void QueueTask(Task task) => queue.Enqueue(task);
            protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;
            protected override IEnumerable<Task> GetScheduledTasks() => queue;
        }
    }
}
