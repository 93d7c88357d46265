// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform). Plain C#: no renderer; messages are found by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal virtual bool Alive { get { return !destroyed; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || !o.Alive; }

        public static bool operator ==(Object x, Object y)
        {
            return IsNull(x) ? IsNull(y) : !IsNull(y) && ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static implicit operator bool(Object exists) { return !IsNull(exists); }

        public override bool Equals(object other) { return other is Object && this == (Object)other; }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The rotation argument is ignored in this stub, unlike Unity, which gives the clone
            // that rotation; only the position reaches the copy's root.
            return Cloner.Clone(original, position);
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (!IsNull(obj)) Host.pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.transform.root.gameObject.keptOnLoad = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        Transform ownTransform;
        internal bool isPrefab;
        internal bool keptOnLoad;
        internal bool registered;
        bool active = true;

        string ownTag = "Untagged";

        public string tag
        {
            get { return ownTag; }
            set
            {
                // Any string is accepted as a tag here; Unity throws when the tag is not defined
                // in the project's tag list.
                ownTag = value;
                Host.version++;
            }
        }
        /// <summary>
        /// A plain field in this stub, so any int is kept; Unity's layer setter only accepts 0 to
        /// 31.
        /// </summary>
        public int layer;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            bool rect = components.Contains(typeof(RectTransform));
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
            Host.Register(this);
            foreach (Type t in components)
                if (t != typeof(RectTransform) && t != typeof(Transform)) AddComponent(t);
        }

        internal GameObject(string name, bool rect)
        {
            this.name = name;
            ownTransform = rect ? new RectTransform() : new Transform();
            Attach(ownTransform);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        /// <summary>
        /// Internal in this stub, though public in Unity.
        /// </summary>
        internal bool activeInHierarchy
        {
            get { return active && (ownTransform.parent == null || ownTransform.parent.gameObject.activeInHierarchy); }
        }

        internal bool InScene { get { return registered && !destroyed && !ownTransform.root.gameObject.isPrefab; } }

        void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
            Host.version++;
        }

        public void SetActive(bool value)
        {
            if (value == active) return;
            Host.ChangeHierarchy(this, () => active = value);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (InScene && activeInHierarchy && !Host.Loading) Host.Activate(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T && c.Alive) return (T)(object)c;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            foreach (GameObject g in Subtree(false))
            {
                T c = g.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            foreach (GameObject g in Subtree(false))
                foreach (Component c in g.components)
                    if (c is T && c.Alive) found.Add((T)(object)c);
            return found.ToArray();
        }

        /// <summary>This object and its descendants, depth first; inactive ones only when asked.</summary>
        internal IEnumerable<GameObject> Subtree(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (Transform child in ownTransform.children.ToArray())
                foreach (GameObject g in child.gameObject.Subtree(includeInactive))
                    yield return g;
        }

        public static GameObject Find(string name)
        {
            string[] path = name.Trim('/').Split('/');
            bool rooted = name.StartsWith("/");
            foreach (GameObject g in Host.SceneObjects())
            {
                if (!g.activeInHierarchy) continue;
                Transform t = g.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i]) { t = t.parent; i--; }
                if (i < 0 && (!rooted || t == null)) return g;
            }
            return null;
        }

        static readonly Dictionary<string, GameObject> firstWithTag = new Dictionary<string, GameObject>();
        static int tagsVersion = -1;

        public static GameObject FindGameObjectWithTag(string tag)
        {
            if (tagsVersion != Host.version)
            {
                firstWithTag.Clear();
                foreach (GameObject g in Host.SceneObjects())
                    if (g.activeInHierarchy && !firstWithTag.ContainsKey(g.tag)) firstWithTag[g.tag] = g;
                tagsVersion = Host.version;
            }
            // An unknown tag gives null here, and an empty array in FindGameObjectsWithTag; Unity
            // throws for a tag that is not defined in the project.
            GameObject found;
            return firstWithTag.TryGetValue(tag, out found) ? found : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.SceneObjects().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>Calls the named method on every script of this object (the host's messages).</summary>
        public void SendMessage(string methodName, object value)
        {
            // Send looks only for methods with exactly one parameter, and a missing receiver is
            // silently skipped; Unity also calls parameterless receivers and, by default, logs an
            // error when no receiver exists.
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
                mb.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        internal override bool Alive { get { return !destroyed && owner != null && owner.Alive; } }

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public string tag
        {
            get { return owner.tag; }
            set { owner.tag = value; }
        }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }

        /// <summary>The engine's own work when the component comes alive on an active object.</summary>
        internal virtual void EngineEnable() { }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (value == isEnabled) return;
                isEnabled = value;
                Host.version++;
                OnEnabledChanged();
            }
        }

        internal virtual void OnEnabledChanged()
        {
            if (isEnabled && owner != null && owner.InScene && owner.activeInHierarchy) EngineEnable();
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
            methods[key] = found;
            return found;
        }

        /// <summary>Sends a message by name (private or public); returns what the method returned.</summary>
        internal object Send(string message, params object[] args)
        {
            MethodInfo m = FindMethod(GetType(), message, args.Length);
            if (m == null) return null;
            try
            {
                object result = m.Invoke(this, args);
                if (result is IEnumerator) StartCoroutine((IEnumerator)result);
                return result;
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                return null;
            }
        }

        internal override void OnEnabledChanged()
        {
            if (owner == null || !owner.InScene || !owner.activeInHierarchy || !awoken) return;
            Send(enabled ? "OnEnable" : "OnDisable");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine(this, routine);
            c.Step();
            if (!c.done) Host.coroutines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            return StartCoroutine((IEnumerator)FindMethod(GetType(), methodName, 1).Invoke(this, new[] { value }));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local;
        Vector3 scale = Vector3.one;
        Vector3 euler;
        Quaternion rot = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        internal Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 localPosition
        {
            get { return local; }
            set { local = value; }
        }

        /// <summary>
        /// World position here is only the sum of local positions up the parent chain, ignoring
        /// parent rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? local : parentTransform.position + local; }
            set { local = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 localScale
        {
            get { return scale; }
            set { scale = value; }
        }

        /// <summary>
        /// Euler angles and rotation are stored apart in this stub, so setting one leaves the other
        /// unchanged; Unity keeps them in sync.
        /// </summary>
        public Vector3 localEulerAngles
        {
            get { return euler; }
            set { euler = value; }
        }

        public Quaternion rotation
        {
            get { return rot; }
            set { rot = value; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part && c.Alive);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform parent) { SetParent(parent, true); }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 world = position;
            Host.ChangeHierarchy(gameObject, () =>
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = parent;
                if (parent != null) parent.children.Add(this);
            });
            // Only the world position is restored here; Unity also keeps world rotation and scale
            // when worldPositionStays is true.
            if (worldPositionStays) position = world;
        }

        public void Translate(Vector3 translation) { position = position + translation; }

        /// <summary>
        /// Only adds to the stored euler angles, ignoring relativeTo and leaving rotation
        /// untouched, unlike Unity's Rotate.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) { euler = euler + eulers; }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
        /// <summary>
        /// rect here comes only from sizeDelta, centred on the origin, and offsetMin, offsetMax and
        /// sizeDelta are independent; in Unity rect depends on the pivot and the three change one
        /// another.
        /// </summary>
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>Instantiate's deep copy: objects, components and the fields that point inside the copy.</summary>
    static class Cloner
    {
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<GameObject> sources = source.Subtree(true).ToList();
            foreach (GameObject g in sources)
            {
                GameObject copy = new GameObject(g.name, g.transform is RectTransform);
                copy.tag = g.tag;
                copy.layer = g.layer;
                if (!g.activeSelf) copy.SetActive(false);
                map[g] = copy;
                map[g.transform] = copy.transform;
                foreach (Component c in g.components)
                {
                    if (c is Transform) continue;
                    Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                    cc.owner = copy;
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (GameObject g in sources)
            {
                GameObject copy = (GameObject)map[g];
                foreach (Component c in g.components) CopyFields(c, (Component)map[c], map);
                if (g != source)
                {
                    Transform p = (Transform)map[g.transform.parent];
                    copy.transform.parentTransform = p;
                    p.children.Add(copy.transform);
                }
            }
            GameObject root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.localPosition = position ?? source.transform.position;
            foreach (GameObject g in sources) Host.Register((GameObject)map[g]);
            if (!Host.Loading && root.activeSelf)
                foreach (GameObject g in root.Subtree(false)) Host.ActivateObject(g);
            return (T)map[original];
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly) continue;
                    // Script fields are copied only when public and of a type Serialized accepts;
                    // Unity's Instantiate also copies private fields marked SerializeField and
                    // fields of Serializable classes.
                    if (!engine && (!f.IsPublic || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serialized(f.FieldType))) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
            if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
            if (from is Transform)
            {
                Transform a = (Transform)from, b = (Transform)to;
                b.localPosition = a.localPosition;
                b.localScale = a.localScale;
                b.localEulerAngles = a.localEulerAngles;
                b.rotation = a.rotation;
            }
        }

        static bool Serialized(Type type)
        {
            if (type.IsArray) return Serialized(type.GetElementType());
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(type.GetGenericArguments()[0]);
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (type.IsValueType && type.Assembly == typeof(Object).Assembly)
                || typeof(Events.UnityEventBase).IsAssignableFrom(type);
        }

        internal static object Map(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            object mapped;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Array)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Map(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in (IList)value) copy.Add(Map(o, map));
                return copy;
            }
            if (value is Events.UnityEventBase) return ((Events.UnityEventBase)value).CopyPersistent(map);
            return value;
        }
    }
}
