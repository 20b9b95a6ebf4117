// Stand-in for Unity (not the engine): the player loop, object lifecycle, Instantiate, Destroy and coroutines.
// Host-facing members (not Unity API):
//   Engine.Frame()                 one frame of 0.02 s: scene loads/unloads asked for before it, pending Starts,
//                                  FixedUpdate, physics step (collision and trigger messages), Update, coroutines,
//                                  LateUpdate, Destroy timers, end-of-frame destroys (OnDestroy to the scripts of an
//                                  object that woke); then Time.time += 0.02 and keys clear. Destroy(obj) called
//                                  between frames (host clicks) is done at the end of the next Frame(), like one
//                                  called inside a frame.
//   Engine.Build(Action build)     runs build with Awake deferred: components created inside get Awake, in creation
//                                  order, after build returns (if active in the hierarchy and not a prefab asset).
//   Engine.NewPrefab(string name)  a root GameObject that is a prefab asset: it and all parented under it get no
//                                  messages, aren't found by Find/FindObjectsOfType, survive scene loads.
//   Engine.Objects                 all live GameObjects (not assets), in creation order.
//   Engine.Exceptions              count of exceptions thrown by scripts' messages and coroutines (logged to stderr).
//   Engine.Reset()                 destroys everything, clears scenes, resources, pending work, Time, Input, prefs cache.
// Instantiate clones a hierarchy as Unity does: a script component is a new instance (field initializers run) that
// gets the serialized fields (public or [SerializeField]) of the original, lists and arrays copied; engine components
// are copied whole; references to objects inside the cloned hierarchy are remapped to their clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> all = new List<GameObject>();
        static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> awakeQueue = new List<MonoBehaviour>();
        static List<Object> destroyQueue = new List<Object>();
        static List<(Object obj, float at)> timers = new List<(Object, float)>();
        static List<Coroutine> coroutines = new List<Coroutine>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int? buildScene;
        internal static int frameCount;

        public static int Exceptions { get; internal set; }

        public static IReadOnlyList<GameObject> Objects => Live().ToList();

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.IsAsset);

        internal static int SceneForNewRoot() => buildScene ?? SceneManager.activeIndex;

        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            go.isPrefab = true;
            return go;
        }

        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building > 0) return;
            List<MonoBehaviour> queued = awakeQueue.ToList();
            awakeQueue.Clear();
            AwakeList(queued);
        }

        internal static void BuildScene(int index, Action build)
        {
            int? outer = buildScene;
            buildScene = index;
            try { Build(build); }
            finally { buildScene = outer; }
        }

        public static void Frame()
        {
            // Scene loads and unloads asked for during the last frame (or between frames) happen as this one begins.
            while (SceneManager.pending.Count > 0)
            {
                SceneManager.RunNext();
                Flush();
            }
            StartPending();
            // FixedUpdate runs exactly once per 0.02 s frame here. Unity runs it zero or more
            // times per frame, as fixed steps fall due.
            Broadcast("FixedUpdate");
            StartPending();
            Physics2D.Step();
            StartPending();
            Broadcast("Update");
            RunCoroutines();
            Broadcast("LateUpdate");
            foreach (var t in timers.Where(t => Time.time + 1e-4f >= t.at).ToList())
            {
                timers.Remove(t);
                destroyQueue.Add(t.obj);
            }
            Flush();
            frameCount++;
            Input.down.Clear();
        }

        public static void Reset()
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            all.Clear();
            behaviours.Clear();
            awakeQueue.Clear();
            destroyQueue.Clear();
            timers.Clear();
            coroutines.Clear();
            building = 0;
            buildScene = null;
            frameCount = 0;
            Exceptions = 0;
            SceneManager.Reset();
            Resources.assets.Clear();
            Input.down.Clear();
            Input.mousePosition = Vector3.zero;
            Physics2D.Reset();
            PlayerPrefs.prefs = null;
            Application.quitRequested = false;
        }

        internal static void Attach(GameObject go, Component c)
        {
            c.gameObject = go;
            go.components.Add(c);
            if (c is MonoBehaviour b) behaviours.Add(b);
        }

        // Awake now, or at the end of the running Build; objects inactive (or assets) wait for SetActive/Instantiate.
        internal static void AwakeList(List<MonoBehaviour> list)
        {
            if (building > 0)
            {
                awakeQueue.AddRange(list);
                return;
            }
            foreach (MonoBehaviour b in list)
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy || b.gameObject.IsAsset) continue;
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static void AwakeTree(GameObject go)
        {
            AwakeList(go.GetComponentsInChildren<MonoBehaviour>().Where(b => !b.awoken).ToList());
        }

        static void StartPending()
        {
            while (true)
            {
                List<MonoBehaviour> pending = behaviours.Where(b => b.awoken && !b.started && Runs(b)).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour b in pending)
                {
                    if (b.started || !Runs(b)) continue;
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static bool Runs(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset;

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToList())
                if (b.started && Method(b.GetType(), message) != null && Runs(b)) Send(b, message);
        }

        // Collision and trigger messages go to every script of the object, enabled or not.
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed && go.activeInHierarchy) Send(b, message, arg);
        }

        static MethodInfo Method(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= 1);
            return messages[(type, message)] = m;
        }

        static void Send(MonoBehaviour b, string message, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null) return;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        // --- Instantiate ---

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            clone.transform.position = position ?? src.transform.position;
            clone.transform.rotation = rotation ?? src.transform.rotation;
            foreach (Object copy in map.Values)
                if (copy is MonoBehaviour) Remap(copy, map);
            AwakeTree(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name);
            go.components.Clear();
            go.layer = src.layer;
            go.tag = src.tag;
            go.active = src.active;
            map[src] = go;
            foreach (Component c in src.components)
            {
                Component copy = c is MonoBehaviour ? CopyScript((MonoBehaviour)c) : (Component)c.CloneRaw();
                if (copy is Transform t)
                {
                    t._parent = null;
                    t.children = new List<Transform>();
                    go.transform = t;
                }
                Attach(go, copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                Transform ct = CloneTree(child.gameObject, map).transform;
                ct._parent = go.transform;
                go.transform.children.Add(ct);
            }
            return go;
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !typeof(IDictionary).IsAssignableFrom(f.FieldType) // Unity doesn't serialize dictionaries
                        && (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static MonoBehaviour CopyScript(MonoBehaviour src)
        {
            MonoBehaviour copy = (MonoBehaviour)Activator.CreateInstance(src.GetType(), true);
            copy.enabled = src.enabled;
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object value = f.GetValue(src);
                if (value is Array a) value = a.Clone();
                else if (value is IList && f.FieldType.IsGenericType) value = Activator.CreateInstance(f.FieldType, value);
                // Only lists and arrays get a shallow copy here; other reference values are
                // shared. Unity copies nested serializable classes field by field, so a plain
                // class instance is shared between original and clone here.
                f.SetValue(copy, value);
            }
            return copy;
        }

        static void Remap(Object copy, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(copy.GetType()))
            {
                object value = f.GetValue(copy);
                if (value is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(copy, mapped);
                else if (value is IList list)
                    for (int i = 0; i < list.Count; i++)
                        if (list[i] is Object e && map.TryGetValue(e, out Object m)) list[i] = m;
            }
        }

        // --- Destroy ---

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            if (t > 0) timers.Add((obj, Time.time + t));
            else destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            // Here a Transform passed alone is left as it is. Unity refuses to destroy a Transform
            // and logs an error.
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>()) if (b.awoken) Send(b, "OnDestroy");
                foreach (Component c in go.components) c.destroyed = true;
                go.transform._parent?.children.Remove(go.transform);
            }
            else if (obj is Transform) return;
            else if (obj is Component c) c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        // End of frame: queued destroys, then pending scene operations, until nothing is left.
        static void Flush()
        {
            while (destroyQueue.Count > 0)
            {
                List<Object> queued = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (Object o in queued) DestroyNow(o);
            }
            all.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        // --- Coroutines: the first step runs at once; null waits a frame, WaitForSeconds its time ---

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            Step(co);
            if (!co.stopped) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines.Where(c => c.owner == (Object)owner)) co.stopped = true;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext())
                {
                    co.stopped = true;
                    return;
                }
            }
            catch (Exception e)
            {
                co.stopped = true;
                Debug.LogException(e);
                return;
            }
            co.yieldFrame = frameCount;
            // Any yield other than WaitForSeconds waits one frame here. Yielding a nested
            // coroutine or WaitForEndOfFrame does not wait as it would in Unity.
            co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.stopped = true;
                if (!co.stopped && frameCount > co.yieldFrame && Time.time + 1e-4f >= co.resumeAt) Step(co);
            }
            coroutines.RemoveAll(c => c.stopped);
        }
    }
}
