// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// MonoBehaviour): only the members that src/ calls, with the behaviour that DESIGN.md lists.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's scene objects on top of the static World lists. Constructing a GameObject
    /// registers it, and World.Refresh sends Awake, OnEnable and OnDisable as objects become active
    /// or inactive. Coroutines are stepped from the player loop, and Instantiate copies a hierarchy
    /// by reflection.
    /// </summary>
    public class Object
    {
        internal bool m_destroyed;

        public string name { get; set; }

        public static implicit operator bool(Object obj) { return !IsNull(obj); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        private static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.m_destroyed; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Casts the original to GameObject, so passing a component throws here, whereas Unity
            // clones that component's object and returns the copied component.
            GameObject clone = World.Clone(((GameObject)original).transform, null).gameObject;
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            World.Refresh(clone);
            return clone;
        }

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject clone = World.Clone(((GameObject)original).transform, parent).gameObject;
            clone.name = original.name + "(Clone)";
            World.Refresh(clone);
            return clone;
        }

        /// <summary>
        /// Destroys at once, and only a GameObject. Unity waits until the end of the frame and also
        /// destroys a component passed to it, which this stub ignores.
        /// </summary>
        public static void Destroy(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                World.Destroy(go);
            }
        }

        /// <summary>
        /// Empty here, unlike Unity, which keeps the object across scene loads; Player.Reset
        /// destroys it along with every other object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static Object FindObjectOfType(Type type) { return World.Find(type).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return World.Find(typeof(T)).Cast<T>().ToArray(); }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_isAsset;
        private bool m_activeSelf = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            Attach(new Transform());
            m_isAsset = World.LoadingAsset;
            if (!m_isAsset)
            {
                World.Objects.Add(this);
            }
        }

        public Transform transform { get { return (Transform)m_components[0]; } }

        public string tag { get; set; }

        public bool activeSelf { get { return m_activeSelf; } }

        /// <summary>False until the scene is loaded, and while this or a parent is inactive.</summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_activeSelf && !m_destroyed && !m_isAsset && World.SceneLoaded && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (value != m_activeSelf)
            {
                m_activeSelf = value;
                World.Refresh(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Attach((Component)Activator.CreateInstance(typeof(T)));
            World.Refresh(this);
            return component;
        }

        internal Component Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return m_components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return m_components.OfType<T>().ToArray(); }

        /// <summary>Looks at itself first, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            if (found != null)
            {
                return found;
            }
            foreach (Transform child in transform.m_children)
            {
                if (child.gameObject.activeSelf)
                {
                    found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_onEnabled;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            World.Coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            routine.m_done = true;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_owner;
        private readonly IEnumerator m_routine;
        internal bool m_done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_routine = routine;
        }

        /// <summary>Runs the routine up to its next yield; `yield return null` resumes next frame.</summary>
        internal void Step()
        {
            try
            {
                // Whatever the routine yields, it resumes on the next frame, whereas Unity waits
                // out a yielded WaitForSeconds or nested coroutine.
                if (!m_routine.MoveNext())
                {
                    m_done = true;
                }
            }
            catch (Exception e)
            {
                m_done = true;
                Debug.LogException(e);
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored: AddComponent adds nothing more here, while Unity also adds
        /// the required component.
        /// </summary>
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>The stand-in's scene: its objects, their messages and the coroutines that run.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static bool SceneLoaded;
        internal static bool LoadingAsset;

        private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        internal static IEnumerable<Object> Find(Type type)
        {
            foreach (GameObject go in Objects.ToList())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.m_components.Where(type.IsInstanceOfType).ToList())
                {
                    yield return c;
                }
            }
        }

        internal static List<MonoBehaviour> LiveBehaviours()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.m_components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>Calls a Unity message (Awake, Update...) if the behaviour's class declares it; a throw is logged.</summary>
        internal static void Send(MonoBehaviour behaviour, string message)
        {
            Type type = behaviour.GetType();
            MethodInfo method;
            if (!s_messages.TryGetValue((type, message), out method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_messages[(type, message)] = method;
            }
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(behaviour, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>Brings each behaviour of the hierarchy in line with its object's active state:
        /// Awake and OnEnable when it becomes active, OnDisable (and its coroutines stop) when not.</summary>
        internal static void Refresh(GameObject go)
        {
            bool live = go.activeInHierarchy;
            foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().ToList())
            {
                if (live && !b.m_awoken)
                {
                    b.m_awoken = true;
                    Send(b, "Awake");
                }
                if (live && b.enabled && !b.m_onEnabled && go.activeInHierarchy)
                {
                    b.m_onEnabled = true;
                    Send(b, "OnEnable");
                }
                else if (!live && b.m_onEnabled)
                {
                    b.m_onEnabled = false;
                    Send(b, "OnDisable");
                    Coroutines.Where(c => c.m_owner == b).ToList().ForEach(c => c.m_done = true);
                }
            }
            foreach (Transform child in go.transform.m_children.ToList())
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.m_destroyed)
            {
                return;
            }
            go.SetActive(false);
            foreach (Transform child in go.transform.m_children.ToList())
            {
                Destroy(child.gameObject);
            }
            foreach (MonoBehaviour b in go.m_components.OfType<MonoBehaviour>().Where(b => b.m_awoken))
            {
                Send(b, "OnDestroy");
            }
            go.transform.SetParent(null, true);
            go.m_destroyed = true;
            go.m_components.ForEach(c => c.m_destroyed = true);
            Objects.Remove(go);
        }

        /// <summary>Copies a hierarchy with its components' field values; references inside it point at the copies.</summary>
        internal static Transform Clone(Transform original, Transform parent)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            Transform root = CloneObjects(original, parent, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Copies every field not marked NonSerialized, private ones included,
                        // whereas Unity copies only public and SerializeField fields and leaves
                        // the rest at their defaults.
                        if (!field.IsNotSerialized)
                        {
                            object value = field.GetValue(pair.Key);
                            Object copy;
                            field.SetValue(pair.Value, value is Object && copies.TryGetValue((Object)value, out copy) ? copy : value);
                        }
                    }
                }
                if (pair.Key is Behaviour)
                {
                    ((Behaviour)pair.Value).enabled = ((Behaviour)pair.Key).enabled;
                }
            }
            return root;
        }

        private static Transform CloneObjects(Transform original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject go = new GameObject(original.gameObject.name);
            go.tag = original.gameObject.tag;
            go.SetActive(original.gameObject.activeSelf);
            copies[original.gameObject] = go;
            copies[original] = go.transform;
            go.transform.SetParent(parent, false);
            go.transform.localPosition = original.localPosition;
            go.transform.localRotation = original.localRotation;
            go.transform.localScale = original.localScale;
            foreach (Component c in original.gameObject.m_components.Skip(1))
            {
                copies[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            }
            foreach (Transform child in original.m_children)
            {
                CloneObjects(child, go.transform, copies);
            }
            return go.transform;
        }
    }
}
