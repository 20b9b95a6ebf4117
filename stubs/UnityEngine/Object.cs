// Stand-in for Unity (not the engine): Object, GameObject, Component, Transform, MonoBehaviour, ScriptableObject.
// A GameObject always has a Transform; AddComponent<RectTransform>() (or new GameObject(name, typeof(RectTransform)))
// replaces it by a RectTransform. Positions: a child's world position is its parent's plus its localPosition (parent
// rotation and scale are not applied to positions); world rotation is parent rotation * localRotation.
// The frame loop, lifecycle and Destroy bookkeeping live in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        private string _name;
        internal bool destroyed;
        internal int id = ++nextId;

        internal Object CloneRaw()
        {
            Object copy = (Object)MemberwiseClone();
            copy.id = ++nextId;
            return copy;
        }

        public virtual string name { get => _name; set => _name = value; }

        public override string ToString() => name + " (" + GetType().FullName + ")";

        // Unity's fake null: a destroyed object equals null.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Engine.Instantiate(original, position, rotation);

        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.scene = SceneManagement.SceneManager.DontDestroyOnLoadIndex;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
            => Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool isPrefab;
        internal int scene;
        public int layer;
        public string tag = "Untagged";

        public Transform transform { get; internal set; }

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            transform = new Transform();
            Engine.Attach(this, transform);
            scene = Engine.SceneForNewRoot();
            Engine.all.Add(this);
            foreach (Type t in components) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        internal bool IsAsset => transform.root.gameObject.isPrefab;

        public void SetActive(bool value)
        {
            active = value;
            if (value) Engine.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                // Replaces the plain Transform, keeping its place in the hierarchy.
                Transform old = transform;
                RectTransform rt = new RectTransform();
                rt.localPosition = old.localPosition;
                rt.localRotation = old.localRotation;
                rt.localScale = old.localScale;
                rt.children = old.children;
                foreach (Transform child in rt.children) child._parent = rt;
                rt._parent = old._parent;
                if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
                rt.gameObject = this;
                components[components.IndexOf(old)] = rt;
                transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            if (c is MonoBehaviour b) Engine.AwakeList(new List<MonoBehaviour> { b });
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        // Depth first, the object itself first; inactive children are skipped.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            // The object's own components are added even when the object is inactive. Only
            // children are checked, through activeSelf, as the walk goes down. Unity's
            // GetComponentsInChildren and GetComponentInChildren, without includeInactive, leave
            // out components on an inactive object, including the object they are called on.
            found.AddRange(go.components.OfType<T>());
            foreach (Transform c in go.transform.children)
                if (c.gameObject.activeSelf) Collect(c.gameObject, found);
        }

        // Active objects only; "A/B" finds child B of an active object A.
        public static GameObject Find(string name)
        {
            string[] parts = name.Split('/', 2);
            foreach (GameObject g in Engine.Live())
            {
                if (g.name != parts[0] || !g.activeInHierarchy) continue;
                if (parts.Length == 1) return g;
                Transform t = g.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Transform parent { get => _parent; set => SetParent(value); }
        public Transform root => _parent == null ? this : _parent.root;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (_parent != null)
            {
                gameObject.scene = root.gameObject.scene;
                _parent.children.Remove(this);
            }
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        // A path "a/b" of child names; inactive children are found too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        /// <summary>
        /// This only subtracts this transform's world position. Unity's InverseTransformPoint also
        /// undoes the transform's world rotation and scale. The result matches Unity only while the
        /// world rotation is identity and the scale is one all the way up.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 point) => point - position;
    }

    // A UI rectangle of sizeDelta centred on its position (pivot in the middle).
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopCoroutine(Coroutine routine) => routine.stopped = true;
        public void StopAllCoroutines() => Engine.StopCoroutines(this);
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// A class name with no match makes First throw InvalidOperationException, where Unity logs
        /// an error and returns null. Only the assembly that holds ScriptableObject is searched,
        /// and the first type whose short name matches is taken.
        /// </summary>
        public static ScriptableObject CreateInstance(string className)
            => (ScriptableObject)Activator.CreateInstance(typeof(ScriptableObject).Assembly.GetTypes().First(t => t.Name == className));
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool stopped;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
