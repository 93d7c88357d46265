// Stand-in for the Unity engine: the host side. In Unity the player runs the frame loop and loads
// the scenes; here the program that hosts the scripts (the example, the tests) does it through this
// class: it registers scene builders and prefabs, feeds input and runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("Game.Tests")]
[assembly: InternalsVisibleTo("Example")]

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Seconds of one frame (and of its one physics step) at time scale 1.</summary>
        public const float FrameTime = 0.02f;

        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "unity-persistent");

        /// <summary>True once a script called Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }
        /// <summary>Texts the phone would have shown as toasts, in order.</summary>
        public static readonly List<string> Toasts = new List<string>();
        /// <summary>Texts the OnGUI calls of the last frame laid out on the screen.</summary>
        public static readonly List<string> GuiLabels = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<GameObject> createdWhileLoading = new List<GameObject>();
        static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static int loading;
        internal static string activeScene = "";
        internal static string pendingScene;

        internal static bool Loading { get { return loading > 0; } }

        // ---- scenes and prefabs ----

        /// <summary>Registers a scene: its builder makes the scene's objects. Order = build index.</summary>
        public static void AddScene(string name, Action build)
        {
            if (!scenes.ContainsKey(name)) sceneNames.Add(name);
            scenes[name] = build;
        }

        /// <summary>Builds a prefab (outside the scene: no messages, not found) and registers it
        /// for Resources.Load under path, when a path is given.</summary>
        public static GameObject AddPrefab(string path, Func<GameObject> build)
        {
            GameObject root = Build(build, true);
            if (path != null) prefabs[path] = root;
            return root;
        }

        /// <summary>Makes objects the way a scene load does: fields are wired first, Awake and
        /// OnEnable follow when the build is done.</summary>
        public static void Build(Action build)
        {
            Build(() => { build(); return null; }, false);
        }

        static GameObject Build(Func<GameObject> build, bool prefab)
        {
            GameObject root;
            loading++;
            try { root = build(); }
            finally { loading--; }
            if (prefab)
            {
                root.isPrefab = true;
                HashSet<GameObject> inPrefab = new HashSet<GameObject>(root.Subtree(true));
                objects.RemoveAll(inPrefab.Contains);
                sceneObjects = null;
                version++;
                createdWhileLoading.RemoveAll(inPrefab.Contains);
            }
            if (loading == 0)
            {
                List<GameObject> created = createdWhileLoading.ToList();
                createdWhileLoading.Clear();
                foreach (GameObject g in created)
                    if (g.InScene && g.activeInHierarchy) ActivateObject(g);
            }
            return root;
        }

        internal static void Register(GameObject g)
        {
            g.registered = true;
            objects.Add(g);
            sceneObjects = null;
            version++;
            if (Loading) createdWhileLoading.Add(g);
        }

        static GameObject[] sceneObjects;
        /// <summary>Counts changes to what is in the scene and active (objects, components, enabled).</summary>
        internal static int version;

        /// <summary>The live objects of the scene (a snapshot, made again after any change).</summary>
        internal static GameObject[] SceneObjects()
        {
            if (sceneObjects == null) sceneObjects = objects.Where(g => g.InScene).ToArray();
            return sceneObjects;
        }

        static void LoadNow(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("Scene '" + name + "' is not registered with the host.");
            foreach (GameObject g in SceneObjects())
                if (g.transform.parent == null && !g.keptOnLoad) DestroyNow(g);
            foreach (Coroutine c in coroutines) if (!c.owner.Alive) c.done = true;
            activeScene = name;
            Build(build);
        }

        // ---- messages ----

        internal static void ChangeHierarchy(GameObject go, Action change)
        {
            if (!go.InScene || Loading)
            {
                change();
                return;
            }
            HashSet<GameObject> before = new HashSet<GameObject>(go.Subtree(false));
            change();
            version++;
            foreach (GameObject g in go.Subtree(true).ToList())
            {
                bool now = g.activeInHierarchy, was = before.Contains(g);
                if (now && !was) ActivateObject(g);
                if (was && !now) DeactivateObject(g);
            }
        }

        internal static void ActivateObject(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
                if (g.activeInHierarchy && c.Alive) Activate(c);
        }

        internal static void Activate(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    unstarted.Add(mb);
                    mb.Send("Awake");
                }
                if (mb.enabled && mb.Alive && mb.gameObject.activeInHierarchy) mb.Send("OnEnable");
            }
            else if (!(c is Behaviour) || ((Behaviour)c).enabled) c.EngineEnable();
        }

        static void DeactivateObject(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awoken && mb.enabled) mb.Send("OnDisable");
            foreach (Coroutine c in coroutines)
                if (c.owner.gameObject == g) c.done = true;
        }

        static void DestroyNow(Object o)
        {
            GameObject g = o as GameObject;
            if (!ReferenceEquals(g, null))
            {
                if (g.destroyed) return;
                sceneObjects = null;
                version++;
                List<GameObject> tree = g.Subtree(true).ToList();
                if (g.InScene)
                    foreach (GameObject d in tree)
                        if (d.activeInHierarchy) DeactivateObject(d);
                foreach (GameObject d in tree)
                {
                    d.destroyed = true;
                    foreach (Component c in d.components) c.destroyed = true;
                }
                if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
                return;
            }
            Component comp = (Component)o;
            MonoBehaviour mb = comp as MonoBehaviour;
            if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) mb.Send("OnDisable");
            comp.destroyed = true;
            comp.gameObject.components.Remove(comp);
            version++;
        }

        // ---- the frame loop ----

        /// <summary>Runs one frame: Start, FixedUpdate, physics (and the destroys asked for in them),
        /// Update, coroutines, animators, OnGUI, then the end of the frame (destroys, scene loads).
        /// Input set before it is seen in it.</summary>
        public static void Frame()
        {
            FrameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.BeginFrame();
            RunStarts();
            if (Time.deltaTime > 0)
            {
                int asked = pendingDestroys.Count;
                SendToAll("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
                // As Unity's fixed step ends: objects destroyed in FixedUpdate or in a trigger
                // message are gone before Update.
                DestroyDue(asked);
            }
            RunStarts();
            SendToAll("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (GameObject g in SceneObjects())
                foreach (Animator a in g.components.OfType<Animator>().ToArray())
                    a.Advance();
            GuiLabels.Clear();
            SendToAll("OnGUI");
            EndOfFrame();
            Input.EndFrame();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n && !QuitRequested; i++) Frame();
        }

        /// <summary>Runs frames until the condition holds (checked before each), at most max frames.
        /// Returns whether it held.</summary>
        public static bool FramesUntil(Func<bool> condition, int max)
        {
            for (int i = 0; i < max; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        static void RunStarts()
        {
            HashSet<Object> gone = DueDestroys();
            foreach (MonoBehaviour mb in unstarted.ToArray())
            {
                if (!mb.Alive) unstarted.Remove(mb);
                // A duplicate destroyed in Awake never starts.
                else if (mb.enabled && mb.gameObject.activeInHierarchy && !gone.Contains(mb) && !gone.Contains(mb.gameObject))
                {
                    unstarted.Remove(mb);
                    mb.started = true;
                    mb.Send("Start");
                }
            }
        }

        /// <summary>The objects (with the whole tree of a destroyed GameObject) whose destroy is due:
        /// Unity has removed them before the next Start or physics step.</summary>
        internal static HashSet<Object> DueDestroys()
        {
            HashSet<Object> gone = new HashSet<Object>(ReferenceEqualityComparer.Instance);
            foreach (KeyValuePair<Object, float> d in pendingDestroys)
                if (d.Value <= Time.time)
                {
                    gone.Add(d.Key);
                    if (d.Key is GameObject) gone.UnionWith(((GameObject)d.Key).Subtree(true));
                }
            return gone;
        }

        static void SendToAll(string message)
        {
            List<MonoBehaviour> receivers = new List<MonoBehaviour>();
            foreach (GameObject g in SceneObjects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.started && MonoBehaviour.FindMethod(mb.GetType(), message, 0) != null) receivers.Add(mb);
                    }
            foreach (MonoBehaviour mb in receivers)
                if (mb.enabled && mb.Alive && mb.gameObject.activeInHierarchy) mb.Send(message);
        }

        /// <summary>Destroys the objects whose time has come, of those asked for from the given
        /// place in the list on.</summary>
        static void DestroyDue(int from)
        {
            foreach (KeyValuePair<Object, float> d in pendingDestroys.Skip(from).ToArray())
                if (d.Value <= Time.time)
                {
                    pendingDestroys.Remove(d);
                    DestroyNow(d.Key);
                }
            objects.RemoveAll(g => g.destroyed);
        }

        static void EndOfFrame()
        {
            DestroyDue(0);
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadNow(op.sceneName);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadNow(name);
            }
        }

        // ---- input ----

        /// <summary>Points at a screen position (pixels) for the next frame.</summary>
        public static void Pointer(Vector3 screenPosition) { Input.position = screenPosition; }

        /// <summary>Presses (true) or releases (false) the pointer in the next frame.</summary>
        public static void Press(bool down)
        {
            if (down) Input.pendingDown = true;
            else Input.pendingUp = true;
        }

        /// <summary>A key pressed in the next frame.</summary>
        public static void Key(KeyCode key) { Input.pendingKeys.Add(key); }

        /// <summary>A tap on a UI object: selection, its button or toggle, its click handlers.</summary>
        public static void Click(GameObject target)
        {
            // Only what is on the screen can be tapped.
            if (!target.activeInHierarchy) return;
            EventSystem.current.currentSelectedGameObject = target;
            PointerEventData data = new PointerEventData { pointerEnter = target };
            Button button = target.GetComponent<Button>();
            if (button != null && button.enabled) button.onClick.Invoke();
            Toggle toggle = target.GetComponent<Toggle>();
            if (toggle != null && toggle.enabled)
            {
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged.Invoke(toggle.isOn);
            }
            foreach (IPointerClickHandler h in target.components.OfType<IPointerClickHandler>().ToArray())
                if (((Behaviour)h).enabled) h.OnPointerClick(data);
        }

        /// <summary>The pointer enters (true) or leaves (false) a UI object. As in Unity, the exit
        /// handlers still see the object being left as pointerEnter.</summary>
        public static void Hover(GameObject target, bool enter)
        {
            PointerEventData data = new PointerEventData { pointerEnter = target };
            foreach (Component c in target.components.ToArray())
            {
                if (enter && c is IPointerEnterHandler) ((IPointerEnterHandler)c).OnPointerEnter(data);
                if (!enter && c is IPointerExitHandler) ((IPointerExitHandler)c).OnPointerExit(data);
            }
        }

        /// <summary>A drag on a UI object from one screen position to another.</summary>
        public static void Drag(GameObject target, Vector3 from, Vector3 to)
        {
            PointerEventData data = new PointerEventData { pointerEnter = target };
            Input.position = from;
            foreach (IBeginDragHandler h in target.components.OfType<IBeginDragHandler>().ToArray()) h.OnBeginDrag(data);
            Input.position = to;
            foreach (IEndDragHandler h in target.components.OfType<IEndDragHandler>().ToArray()) h.OnEndDrag(data);
        }

        // ---- set-up ----

        /// <summary>Gives an animator the states of its controller: the state it starts in and
        /// pairs of trigger name and the state that trigger enters.</summary>
        public static void Animate(Animator animator, string startState, params string[] triggerStatePairs)
        {
            animator.startState = animator.state = startState;
            for (int i = 0; i + 1 < triggerStatePairs.Length; i += 2)
                animator.transitions[triggerStatePairs[i]] = triggerStatePairs[i + 1];
        }

        /// <summary>Gives a state's clip an animation event at its end: the named function of the
        /// animator's object's scripts is called once the state has played one second.</summary>
        public static void AnimationEvent(Animator animator, string state, string function)
        {
            animator.clipEndEvents[state] = function;
        }

        /// <summary>Hooks a handler to a UI event the way the editor does (kept by Instantiate,
        /// not removed by RemoveAllListeners).</summary>
        public static void Wire(Events.UnityEvent e, Events.UnityAction call)
        {
            e.persistent.Add(call);
        }

        /// <summary>Back to an empty engine: no objects, scenes, prefabs, prefs, input or time.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            sceneObjects = null;
            version++;
            pendingDestroys.Clear();
            coroutines.Clear();
            loads.Clear();
            sceneNames.Clear();
            scenes.Clear();
            prefabs.Clear();
            createdWhileLoading.Clear();
            unstarted.Clear();
            Toasts.Clear();
            GuiLabels.Clear();
            Resources.cache.Clear();
            PlayerPrefs.values.Clear();
            loading = 0;
            activeScene = "";
            pendingScene = null;
            QuitRequested = false;
            FrameCount = 0;
            Time.time = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.EndFrame();
            Input.position = Vector3.zero;
            EventSystem.Reset();
            Physics2D.Reset();
            Application.logCallback = null;
            Screen.SetResolution(720, 1280, true);
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        object waitFor;
        float resumeAt;
        int steppedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, System.Collections.IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal bool Ready
        {
            get
            {
                if (!owner.Alive || !owner.gameObject.activeInHierarchy)
                {
                    done = true;
                    return false;
                }
                if (Host.FrameCount <= steppedFrame) return false;
                if (waitFor is WaitForSeconds) return Time.time >= resumeAt;
                if (waitFor is AsyncOperation) return ((AsyncOperation)waitFor).isDone;
                if (waitFor is Coroutine) return ((Coroutine)waitFor).done;
                return true;
            }
        }

        internal void Step()
        {
            steppedFrame = Host.FrameCount;
            while (true)
            {
                System.Collections.IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                        return;
                    }
                    continue;
                }
                if (top.Current is System.Collections.IEnumerator)
                {
                    stack.Push((System.Collections.IEnumerator)top.Current);
                    continue;
                }
                waitFor = top.Current;
                if (waitFor is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)waitFor).seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
