// Stand-in for the Unity engine: time, input, screen and camera, application, logging, prefs,
// resources and assets, audio, animators, renderers, scenes and the Android bridge. Art and sound
// are blank placeholders; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
    }

    public static class Input
    {
        internal static Vector3 position;
        internal static bool pendingDown, pendingUp, down, up;
        internal static readonly List<KeyCode> pendingKeys = new List<KeyCode>();
        static readonly List<KeyCode> keys = new List<KeyCode>();

        internal static void BeginFrame()
        {
            down = pendingDown;
            up = pendingUp;
            pendingDown = pendingUp = false;
            keys.Clear();
            keys.AddRange(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void EndFrame()
        {
            down = up = false;
            keys.Clear();
        }

        public static Vector3 mousePosition { get { return position; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // The host feeds a mouse, not a touch screen.
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return new Touch[0]; } }
        public static Touch GetTouch(int index) { return touches[index]; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public static Camera main
        {
            get
            {
                return GameObject.FindGameObjectsWithTag("MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        /// <summary>
        /// Maps as if the camera were orthographic, unrotated and filling the whole screen. Unity
        /// also applies rotation, viewport rect and perspective.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                c.y + (position.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                ((position.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, position.z - c.z);
        }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        internal static LogCallback logCallback;

        public static string persistentDataPath { get { return Host.PersistentDataPath; } }
        public static string loadedLevelName { get { return Host.activeScene; } }

        public static void Quit()
        {
            Console.WriteLine("[Application] Quit");
            Host.QuitRequested = true;
        }

        public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(text);
            // The stack trace given to the log callback is always empty here, while Unity passes a
            // stack trace.
            if (Application.logCallback != null) Application.logCallback(text, "", LogType.Log);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Prefs live only in this dictionary while the process runs. Unity keeps them in storage
        /// between runs of the game.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key)
        {
            object v;
            return values.TryGetValue(key, out v) && v is T ? (T)v : default(T);
        }

        public static int GetInt(string key) { return Get<int>(key); }
        public static float GetFloat(string key) { return Get<float>(key); }
        public static string GetString(string key) { return Get<string>(key) ?? ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(GameObject))
            {
                GameObject prefab;
                return Host.prefabs.TryGetValue(path, out prefab) ? (T)(Object)prefab : null;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string file = new[] { ".xml", ".txt", ".json", "" }.Select(e => Path.Combine(Host.ResourcesFolder, path + e)).FirstOrDefault(File.Exists);
                return file == null ? null : (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            // Art, sound and materials: a blank placeholder named after the asset.
            string key = typeof(T).Name + ":" + path;
            Object asset;
            // Any path yields an asset of the asked type, even one with no file, and repeat loads
            // return the cached object. Unity returns null when no asset exists at the path.
            if (!cache.TryGetValue(key, out asset))
            {
                asset = (Object)Activator.CreateInstance(typeof(T), true);
                asset.name = path.Substring(path.LastIndexOf('/') + 1);
                cache[key] = asset;
            }
            return (T)asset;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; private set; }

        internal TextAsset(string text) { this.text = text; }
    }

    public class Texture : Object
    {
        /// <summary>
        /// Every texture reports 1 by 1 pixels here, unlike Unity, which gives the image's real
        /// size.
        /// </summary>
        public virtual int width { get { return 1; } }
        public virtual int height { get { return 1; } }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored, and the sprite takes only the texture's name. In Unity,
        /// the sprite shows that rect of the texture.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture == null ? "" : texture.name };
        }
    }

    public class PhysicsMaterial2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        internal bool isPlaying;

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[audio] play " + (clip == null ? "" : clip.name));
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[audio] stop " + (clip == null ? "" : clip.name));
        }
    }

    public enum AnimatorUpdateMode { Normal, AnimatePhysics, UnscaledTime }

    public struct AnimatorStateInfo
    {
        readonly string state;

        internal AnimatorStateInfo(string state, float time)
        {
            this.state = state;
            normalizedTime = time;
        }

        public float normalizedTime { get; private set; }
        public bool IsName(string name) { return state == name; }
    }

    /// <summary>States without clips: every state lasts one second; the host gives the trigger map.</summary>
    public class Animator : Behaviour
    {
        internal string startState = "";
        internal string state = "";
        internal float time;
        internal Dictionary<string, string> transitions = new Dictionary<string, string>();
        internal Dictionary<string, string> clipEndEvents = new Dictionary<string, string>();
        internal readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public AnimatorUpdateMode updateMode { get; set; }

        public void Play(string stateName) { Enter(stateName); }

        public void SetTrigger(string name)
        {
            string next;
            // The state changes at once, and a trigger with no mapped transition enters a state
            // named after the trigger. In Unity, a trigger only sets a parameter that the
            // controller's transitions consume.
            Enter(transitions.TryGetValue(name, out next) ? next : name);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state, time); }

        void Enter(string s)
        {
            state = s;
            time = 0;
        }

        internal override void EngineEnable() { Enter(startState); }

        internal void Advance()
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            float before = time;
            time += updateMode == AnimatorUpdateMode.UnscaledTime ? Host.FrameTime : Time.deltaTime;
            string function;
            // A clip's animation event at its end calls the function on the object's scripts.
            if (before < 1f && time >= 1f && clipEndEvents.TryGetValue(state, out function))
                foreach (MonoBehaviour mb in gameObject.components.OfType<MonoBehaviour>().ToArray())
                    mb.Send(function);
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];

        public void SetPositions(Vector3[] positions) { this.positions = (Vector3[])positions.Clone(); }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "AroundBalls" };

        /// <summary>
        /// Only this fixed table of names is known, whereas Unity reads the layer names set in the
        /// project.
        /// </summary>
        public static int NameToLayer(string layerName) { return Array.IndexOf(layers, layerName); }
    }

    public static class GUILayout
    {
        public static Vector2 BeginScrollView(Vector2 scrollPosition) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Label(string text) { Host.GuiLabels.Add(text); }
    }

    public sealed class AsyncOperation
    {
        internal string sceneName;
        internal bool isDone;

        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }

    /// <summary>The Java side of the phone. The activity shows toasts; its billing service
    /// ("CallPay") always answers unpaid, and the order query always fails.</summary>
    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName)
        {
            // Any field gives a new object named after the class and field, whatever T is. Unity
            // reads the Java static field instead.
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "ShowText")
            {
                Console.WriteLine("[toast] " + args[0]);
                Host.Toasts.Add(Convert.ToString(args[0]));
            }
            else if (methodName == "CallPay")
            {
                Console.WriteLine("[billing] " + string.Join(", ", args) + ": not paid");
                Answer("Main Camera", "OnPay_Fail", "not paid");
            }
        }

        public void CallStatic(string methodName, params object[] args)
        {
            if (methodName == "query") Answer(Convert.ToString(args[1]), "OnQuery_Fail", "no such order");
        }

        static void Answer(string objectName, string message, string value)
        {
            GameObject target = GameObject.Find(objectName);
            if (target != null) target.SendMessage(message, value);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.pendingScene = sceneName; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(Host.sceneNames[sceneBuildIndex]); }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { sceneName = sceneName };
            Host.loads.Add(op);
            return op;
        }

        public static Scene GetActiveScene() { return new Scene { name = Host.activeScene }; }
    }
}
