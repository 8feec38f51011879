// Stand-in for Unity's object model (UnityEngine.Object, Component, Behaviour, GameObject, Transform, Renderer):
// GameObject trees kept in memory; the scene is the list of root GameObjects. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object exists) { return !IsNull(exists); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        // Deep copy of a GameObject tree; each component is a new instance with its value and string fields copied.
        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject src = original as GameObject;
            // Only a GameObject can be copied here; Unity also accepts a component and returns the
            // matching component on the copy.
            if (IsNull(src)) throw new ArgumentException("Instantiate: the original is null or not a GameObject");
            GameObject copy = Copy(src);
            copy.name = src.name + "(Clone)";
            copy.transform.SetParent(parent, false);
            GameObject.Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject src)
        {
            GameObject go = new GameObject(src.name, false);
            go.active = src.active;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                // Fields of Object, Component and MonoBehaviour are the stand-in's bookkeeping: not copied.
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    if (t == typeof(MonoBehaviour)) continue;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.FieldType.IsValueType || f.FieldType == typeof(string)) f.SetValue(n, f.GetValue(c));
                }
                go.Attach(n);
            }
            foreach (Transform child in src.transform.children)
                Copy(child.gameObject).transform.SetParent(go.transform, false);
            return go;
        }

        // Removes a GameObject (with its children) from the scene and its parent, or a component from its GameObject.
        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once here and calls no OnDisable or OnDestroy, and
            // destroying a Transform is silently ignored; Unity destroys at the end of the frame,
            // calls OnDestroy, and refuses a Transform with an error.
            if (IsNull(obj)) return;
            GameObject g = obj as GameObject;
            if (g != null)
            {
                foreach (GameObject d in GameObject.Tree(g, false))
                {
                    d.destroyed = true;
                    foreach (Component c in d.components) Kill(c);
                }
                g.transform.SetParent(null, false);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.gameObject.components.Remove(c);
                Kill(c);
            }
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m) m.StopAllCoroutines();
        }

        // Components of type T on scene objects that are active in hierarchy.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject r in GameObject.roots.ToArray())
                foreach (GameObject g in GameObject.Tree(r, true))
                    foreach (Component c in g.components)
                        if (c is T t) found.Add(t);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: toggling it calls no OnEnable or OnDisable, as Unity does.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class Renderer : Component
    {
        public int sortingOrder { get; set; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            // World position is the sum of local positions up the parents; Unity also applies each
            // parent's rotation and scale.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set
            {
                Vector3 p = _parent == null ? Vector3.zero : _parent.position;
                localPosition = new Vector3(value.x - p.x, value.y - p.y, value.z - p.z);
            }
        }

        // Setting the parent keeps the world position; the child goes last among the new parent's children.
        public Transform parent { get { return _parent; } set { SetParent(value, true); } }

        internal void SetParent(Transform p, bool keepWorld)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            else GameObject.roots.Remove(gameObject);
            _parent = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.asset && !gameObject.destroyed) GameObject.roots.Add(gameObject);
            if (keepWorld) position = world;
        }

        // Walks the path "a/b" by child names; null when a step is absent.
        public Transform FindChild(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children)
                    if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;   // part of a tree loaded by Resources.Load: never in the scene

        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { roots.Add(this); }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = new Transform();
            Attach(transform);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
        }

        // Deactivating stops the coroutines below; activating wakes behaviours that never had Awake.
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            // Activating calls only Awake, once per behaviour, and deactivating only stops
            // coroutines; Unity also calls OnEnable and OnDisable.
            if (value) { Wake(this); return; }
            foreach (GameObject g in Tree(this, false))
                foreach (Component c in g.components)
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t && !c.destroyed) return t;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(Transform)) return transform;
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            // Only Awake runs here; Unity also calls OnEnable on a new behaviour of an active
            // object.
            if (c is MonoBehaviour m && !asset && activeInHierarchy) AwakeOnce(m);
            return c;
        }

        // Calls the parameterless method of that name on every component that has one.
        public void SendMessage(string methodName)
        {
            foreach (Component c in components.ToArray()) PlayerLoop.Call(c, methodName);
        }

        // "Root/Child/..." from a root's name; only objects active in hierarchy.
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/', 2);
            foreach (GameObject r in roots.ToArray())
            {
                if (r.name != parts[0] || !r.active) continue;
                Transform t = parts.Length == 1 ? r.transform : r.transform.FindChild(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static IEnumerable<GameObject> Tree(GameObject g, bool activeOnly)
        {
            if (activeOnly && !g.active) yield break;
            yield return g;
            foreach (Transform c in g.transform.children.ToArray())
                foreach (GameObject d in Tree(c.gameObject, activeOnly)) yield return d;
        }

        internal static List<MonoBehaviour> Behaviours(GameObject g)
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject d in Tree(g, true))
                foreach (Component c in d.components)
                    if (c is MonoBehaviour m) list.Add(m);
            return list;
        }

        internal static void Wake(GameObject g)
        {
            if (g.asset || !g.activeInHierarchy) return;
            foreach (MonoBehaviour m in Behaviours(g)) AwakeOnce(m);
        }

        internal static void AwakeOnce(MonoBehaviour m)
        {
            if (m.awoken || m.destroyed) return;
            m.awoken = true;
            PlayerLoop.Call(m, "Awake");
        }
    }
}

namespace UnityEngine.UI
{
    // Only imported by the game; a type keeps the namespace in the compiled library.
    internal static class Placeholder { }
}
