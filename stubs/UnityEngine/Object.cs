// Stand-in for Unity's engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
// Not Unity; only the members this project calls, doing the engine's work plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => EngineLoop.toDestroy.Add(obj);
        /// <summary>
        /// This marks the root of whatever hierarchy the object is in. Unity applies
        /// DontDestroyOnLoad only to root objects and their components.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj) => ((obj as Component)?.gameObject ?? (GameObject)obj).Root().ddol = true;

        public static T Instantiate<T>(T original) where T : Object
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = GameObject.CloneTree(src, map);
            copy.transform.localPosition = src.transform.position;
            copy.name = src.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, c.GetType(), map);
            EngineLoop.Wake(copy);
            return (T)map[original];
        }

        // 复制体内所有指向原件层级的引用都改指复制体（字段、数组、[Serializable] 类）
        static void Remap(object target, Type type, Dictionary<object, object> map)
        {
            for (; type != null && type != typeof(Component) && type != typeof(object); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.FieldType.IsValueType) f.SetValue(target, Copy(f.GetValue(target), map));
        }
        static object Copy(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out var done)) return done;
            if (value is Object) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                map[value] = copy;
                if (!array.GetType().GetElementType().IsValueType)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(Copy(array.GetValue(i), map), i);
                return copy;
            }
            Type t = value.GetType();
            if (!t.IsClass || !t.IsDefined(typeof(SerializableAttribute), false) || t.Assembly == typeof(object).Assembly) return value;
            object clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(value, null);
            map[value] = clone;
            Remap(clone, t, map);
            return clone;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, ddol;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform here. Unity gives a plain Transform to objects
            // that aren't UI.
            transform = AddComponent<RectTransform>();
            EngineLoop.all.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => activeSelf_;
        public bool activeInHierarchy => activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            activeSelf_ = value;
            if (value) EngineLoop.Wake(this);
        }
        internal GameObject Root() => transform.parent == null ? this : transform.parent.gameObject.Root();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            // While a scene is being laid out, added components aren't woken, and LoadNow wakes
            // them all afterwards. Unity sends Awake from AddComponent at once on an active
            // object.
            if (!EngineLoop.laying && transform != null) EngineLoop.Wake(this);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (var child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();
        }

        // 按名字（或 a/b 路径）找场景中激活的物体
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (var go in EngineLoop.all.ToList())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != path[0]) continue;
                Transform t = go.transform.Find(string.Join("/", path.Skip(1)));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        internal static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var go = (GameObject)src.MemberwiseClone();
            go.components = new List<Component>();
            go.ddol = false;
            map[src] = go;
            foreach (var c in src.components)
            {
                var cc = (Component)c.MemberwiseCloneComponent();
                cc.gameObject = go;
                cc.awoken = cc.started = false;
                go.components.Add(cc);
                map[c] = cc;
            }
            go.transform = (Transform)map[src.transform];
            go.transform.parent = null;
            go.transform.children = new List<Transform>();
            EngineLoop.all.Add(go);
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, map);
                cg.transform.parent = go.transform;
                go.transform.children.Add(cg.transform);
            }
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal bool awoken, started;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
        internal object MemberwiseCloneComponent() => MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCoroutine(this, routine);
        public void StopAllCoroutines() => EngineLoop.StopCoroutines(this);
        public void Invoke(string methodName, float time) => EngineLoop.Invoke(this, methodName, time);
    }

    public class Coroutine { }

    public class Transform : Component
    {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // World position is only the sum of the parents' localPositions. Their localScale is
            // ignored, and there is no rotation, both of which Unity applies.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            position = world;
        }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                t = t.children.FirstOrDefault(c => !c.gameObject.destroyed && c.gameObject.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = value;
        }
    }
}
