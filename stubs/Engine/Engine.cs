// Stand-in for the game engine's player loop: the one loaded scene, the lifecycle calls, the frame
// loop with its fixed steps, coroutines and scene loading. The host registers a builder per scene
// and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const float FixedStep = 0.02f;

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static List<GameObject> objects = new List<GameObject>();
        static List<Behaviour> behaviours = new List<Behaviour>();
        static List<Routine> routines = new List<Routine>();
        static bool building;
        static string pendingScene;
        static AsyncOperation pendingLoad;
        static int loadFrames;
        static double fixedTime;

        public static string SceneName { get; private set; }

        public static void AddScene(string name, Action build)
        {
            builders[name] = build;
        }

        /// <summary>
        /// Unloads the scene and builds the named one at once, as at the end of a frame.
        /// </summary>
        public static void Load(string name)
        {
            pendingScene = null;
            pendingLoad = null;
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live)
                {
                    behaviour.live = false;
                    Call(behaviour, "OnDisable", null);
                }
            }
            // Unloading sends only OnDisable here; Unity also sends OnDestroy to each script of
            // the unloaded scene, which this stub never does.
            foreach (GameObject gameObject in objects)
            {
                gameObject.destroyed = true;
            }
            objects = new List<GameObject>();
            behaviours = new List<Behaviour>();
            routines = new List<Routine>();
            SceneName = name;
            building = true;
            try
            {
                builders[name]();
            }
            finally
            {
                building = false;
            }
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null)
                {
                    Refresh(gameObject);
                }
            }
        }

        internal static void RequestLoad(string name, AsyncOperation operation)
        {
            if (!builders.ContainsKey(name))
            {
                // In this stub an unknown scene throws; Unity logs an error and loads nothing.
                throw new ArgumentException("Scene '" + name + "' is not in the build");
            }
            pendingScene = name;
            pendingLoad = operation;
            loadFrames = 0;
        }

        /// <summary>
        /// One frame: fixed steps, Start, Update, coroutines, then a pending scene load.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += seconds;

            fixedTime += Time.deltaTime;
            // FixedUpdate runs before the Start pass here, so a new script can get FixedUpdate
            // before Start; Unity calls Start before the first FixedUpdate.
            while (fixedTime >= FixedStep - 1e-6)
            {
                fixedTime -= FixedStep;
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
                Time.deltaTime = seconds * Time.timeScale;
            }
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live && !behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
            Each("Update");
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.done && routine.Ready())
                {
                    routine.Step();
                }
            }
            routines.RemoveAll(r => r.done);

            if (pendingLoad != null)
            {
                loadFrames++;
                pendingLoad.progress = Math.Min(0.9f, loadFrames / 10f);
                if (loadFrames <= 10)
                {
                    return;
                }
                pendingLoad.progress = 1f;
                pendingLoad.isDone = true;
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        static void Each(string method)
        {
            foreach (Behaviour behaviour in behaviours.ToArray())
            {
                if (behaviour.live)
                {
                    Call(behaviour, method, null);
                }
            }
        }

        internal static void Register(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        internal static void Added(Component component)
        {
            if (component is Behaviour behaviour)
            {
                behaviours.Add(behaviour);
                Sync(behaviour);
            }
        }

        /// <summary>
        /// Brings the lifecycle of every behaviour below this object in line with its active state.
        /// </summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (building)
            {
                return;
            }
            foreach (Component component in gameObject.components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    Sync(behaviour);
                }
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Sync(Behaviour behaviour)
        {
            if (building || behaviour.gameObject.destroyed)
            {
                return;
            }
            if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
            bool shouldLive = behaviour.enabled && behaviour.gameObject.activeInHierarchy;
            if (shouldLive && !behaviour.live)
            {
                behaviour.live = true;
                Call(behaviour, "OnEnable", null);
            }
            else if (!shouldLive && behaviour.live)
            {
                behaviour.live = false;
                Call(behaviour, "OnDisable", null);
                if (!behaviour.gameObject.activeInHierarchy)
                {
                    StopCoroutines(behaviour);
                }
            }
        }

        /// <summary>
        /// Calls a lifecycle or message method by name, public or private, when the type has it.
        /// </summary>
        internal static void Call(Behaviour behaviour, string name, object argument)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = method;
            }
            if (method == null)
            {
                return;
            }
            object[] arguments = method.GetParameters().Length == 0 ? null : new[] { argument };
            try
            {
                object result = method.Invoke(behaviour, arguments);
                if (result is IEnumerator routine && behaviour is MonoBehaviour mono)
                {
                    StartCoroutine(mono, routine);
                }
            }
            catch (TargetInvocationException e)
            {
                // As the engine does: the script's exception is logged and the frame goes on.
                Debug.Log(e.InnerException);
            }
        }

        internal static T FindObjectOfType<T>() where T : class
        {
            foreach (GameObject gameObject in objects)
            {
                if (gameObject.activeInHierarchy)
                {
                    T found = gameObject.GetComponent<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        internal static GameObject Find(string name)
        {
            return objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// Every object of the scene, in the order they were made.
        /// </summary>
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.ToArray(); }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                throw new InvalidOperationException("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
            }
            Routine routine = new Routine(owner, body);
            routines.Add(routine);
            routine.Step();
        }

        internal static void StopCoroutines(Behaviour owner)
        {
            foreach (Routine routine in routines)
            {
                if (routine.owner == owner)
                {
                    routine.done = true;
                }
            }
        }

        class Routine
        {
            public readonly Behaviour owner;
            readonly IEnumerator body;
            object waitingFor;
            double resumeAt;
            public bool done;

            public Routine(Behaviour owner, IEnumerator body)
            {
                this.owner = owner;
                this.body = body;
            }

            public bool Ready()
            {
                switch (waitingFor)
                {
                    case WaitForSeconds _:
                        return Time.time >= resumeAt - 1e-6;
                    case WaitForSecondsRealtime _:
                        return Time.realtimeSinceStartup >= resumeAt - 1e-6;
                    case AsyncOperation operation:
                        return operation.isDone;
                    default:
                        // Any other yielded value, including another coroutine, resumes on the
                        // next frame here; Unity waits for a nested coroutine to finish.
                        return true;
                }
            }

            public void Step()
            {
                if (!body.MoveNext())
                {
                    done = true;
                    return;
                }
                waitingFor = body.Current;
                if (waitingFor is WaitForSeconds seconds)
                {
                    resumeAt = Time.time + seconds.seconds;
                }
                else if (waitingFor is WaitForSecondsRealtime realtime)
                {
                    resumeAt = Time.realtimeSinceStartup + realtime.seconds;
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;

        public WaitForSecondsRealtime(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        public float progress { get; internal set; }
        internal bool isDone;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Fixed at 0.02 and read-only in this stub, whereas Unity lets it be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
        internal static float time;
        internal static float realtimeSinceStartup;
    }

    public enum RuntimePlatform
    {
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Raised by Quit; the host ends on it.
        /// </summary>
        public static event Action quitting;

        /// <summary>
        /// Always Android in this stub; Unity reports the platform it is running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// A fixed string here; Unity returns the product name from the player settings.
        /// </summary>
        public static string productName { get { return "Car Garage"; } }
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "car-garage");

        /// <summary>
        /// Only logs and raises quitting here; a built Unity player also closes, while in this stub
        /// the host stops on the event.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Only Escape exists in this stub; Unity defines every key.
        /// </summary>
        Escape
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        /// <summary>
        /// The host holds a key down or lets it go.
        /// </summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class JsonUtility
    {
        static readonly System.Text.Json.JsonSerializerOptions options = new System.Text.Json.JsonSerializerOptions
        {
            IncludeFields = true,
            IgnoreReadOnlyProperties = true
        };

        /// <summary>
        /// System.Text.Json here also writes public settable properties and skips private
        /// serialized fields, whereas Unity's JsonUtility works on fields only.
        /// </summary>
        public static string ToJson(object value)
        {
            return System.Text.Json.JsonSerializer.Serialize(value, value.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            return System.Text.Json.JsonSerializer.Deserialize<T>(json, options);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads the scene at the end of this frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestLoad(sceneName, null);
        }

        /// <summary>
        /// Progress rises to 0.9 over nine frames and stays there one more; at the end of the next
        /// the scene loads and the operation is done.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}
