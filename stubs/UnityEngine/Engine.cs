// Stand-in for the Unity engine's player loop: not Unity's code. It registers scenes built in code,
// runs the object lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy),
// clones objects for Instantiate, runs coroutines and prints what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Where log lines, scene loads, sounds and text changes go.</summary>
        public static Action<string> Print = Console.WriteLine;
        /// <summary>When set, an exception in a script stops the frame instead of being logged.</summary>
        public static bool Rethrow;
        public static int FrameCount { get; private set; }
        public static string SceneName { get; private set; }
        public static bool QuitRequested { get; internal set; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Component> Components = new List<Component>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static List<Component> building;
        internal static bool Building => building != null;
        static string pendingScene;
        static float fixedSteps;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>Destroys every object, kept ones too, and forgets the scenes.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToList()) DestroyNow(go);
            scenes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            SceneName = null;
            FrameCount = 0;
            fixedSteps = 0;
            QuitRequested = false;
            Time.timeScale = 1;
            Input.Sample(new KeyCode[0]);
            EventSystem.current.selected = null;
            Steamworks.SteamStandIn.Reset();
        }

        public static void LoadScene(string name)
        {
            if (!scenes.TryGetValue(name, out var build))
            {
                Print($"scene \"{name}\" is not there yet");
                return;
            }
            foreach (var go in Objects.Where(o => o.transform.parent == null && !o.persistent).ToList()) DestroyNow(go);
            SceneName = name;
            Print($"scene \"{name}\" loaded");
            Build(build);
        }

        internal static void RequestScene(string name)
        {
            Print($"scene \"{name}\" requested");
            pendingScene = name;
        }

        /// <summary>Runs build as a scene load does: objects made inside wake only when it returns, so
        /// fields set after AddComponent are in place before Awake. A Build inside a Build wakes its
        /// own objects when it returns.</summary>
        public static void Build(Action build)
        {
            var outer = building;
            building = new List<Component>();
            try { build(); }
            finally
            {
                var made = building;
                building = null;
                Awaken(made);
                building = outer;
            }
        }

        /// <summary>Turns an object made in Build into a prefab: kept out of the scene and never run.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var node in Tree(go))
            {
                node.isPrefab = true;
                Objects.Remove(node);
                foreach (var c in node.components)
                {
                    Components.Remove(c);
                    building?.Remove(c);
                }
            }
            return go;
        }

        public static void RunFrame(IEnumerable<KeyCode> held)
        {
            FrameCount++;
            Input.Sample(held);
            EventSystem.current.Navigate();
            // FixedUpdate runs once per frame for each whole unit of timeScale gathered in
            // fixedSteps: timeScale 0.5 gives one step every second frame, and 2 gives two a
            // frame. Unity instead runs FixedUpdate by elapsed time against the fixed timestep, so
            // the count per frame need not match.
            for (fixedSteps += Time.timeScale; fixedSteps >= 1; fixedSteps--)
            {
                StartPending();
                Send("FixedUpdate");
            }
            StartPending();
            Send("Update");
            RunCoroutines();
            Send("LateUpdate");
            foreach (var source in Live<AudioSource>()) source.Advance();
            foreach (var obj in destroyQueue.ToList())
                if (obj is GameObject go) DestroyNow(go); else if (obj is Component c) RemoveComponent(c);
            destroyQueue.Clear();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
        }

        internal static IEnumerable<T> Live<T>() => Components.OfType<T>().ToList();

        internal static List<T> FindAll<T>() where T : Object
        {
            return Components.OfType<T>().Where(c => ((Component)(object)c).gameObject.activeInHierarchy).ToList();
        }

        // ---- lifecycle ----

        internal static Component Attach(GameObject go, Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            go.components.Add(c);
            if (!go.isPrefab) Components.Add(c);
            return c;
        }

        internal static void Awaken(List<Component> made)
        {
            if (building != null)
            {
                building.AddRange(made);
                return;
            }
            foreach (var c in made)
                if (c is MonoBehaviour mb && !mb.awoken && !mb.destroyed && !c.gameObject.isPrefab && c.gameObject.activeInHierarchy)
                {
                    mb.awoken = true;
                    Invoke(mb, "Awake");
                    if (mb.enabled && !mb.destroyed) Invoke(mb, "OnEnable");
                }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (go.isPrefab || building != null) return;
            var list = Tree(go).Where(o => o.activeInHierarchy == nowActive).SelectMany(o => o.components).ToList();
            if (nowActive)
                foreach (var c in list)
                {
                    if (c is MonoBehaviour mb && mb.awoken && mb.enabled) Invoke(mb, "OnEnable");
                    else Awaken(new List<Component> { c });
                }
            else
                foreach (var mb in list.OfType<MonoBehaviour>())
                    if (mb.awoken && mb.enabled) Invoke(mb, "OnDisable");
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.awoken && building == null && b.gameObject.activeInHierarchy)
                Invoke(mb, b.enabled ? "OnEnable" : "OnDisable");
        }

        static void StartPending()
        {
            foreach (var mb in Live<MonoBehaviour>())
                if (!mb.started && mb.awoken && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    if (Invoke(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
                }
        }

        static void Send(string message)
        {
            foreach (var mb in Live<MonoBehaviour>())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Invoke(mb, message);
        }

        static object Invoke(MonoBehaviour mb, string message)
        {
            var type = mb.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(type, message)] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(mb, null); }
            catch (TargetInvocationException e) when (!Rethrow)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject || obj is Component) destroyQueue.Add(obj);
            else obj.destroyed = true;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            var tree = Tree(go).ToList();
            foreach (var node in tree)
                foreach (var c in node.components.ToList())
                    if (!(c is Transform)) RemoveComponent(c);
            foreach (var node in tree)
            {
                node.destroyed = node.transform.destroyed = true;
                Objects.Remove(node);
            }
            go.transform.SetParent(null, false);
        }

        static void RemoveComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb && mb.awoken)
            {
                if (mb.isActiveAndEnabled) Invoke(mb, "OnDisable");
                Invoke(mb, "OnDestroy");
            }
            c.destroyed = true;
            Components.Remove(c);
            if (EventSystem.current.selected == c.gameObject) EventSystem.current.selected = null;
        }

        /// <summary>
        /// For a child, this keeps its whole root tree; Unity's DontDestroyOnLoad works only on
        /// root objects or their components and only warns for a child.
        /// </summary>
        internal static void KeepOnLoad(Object target)
        {
            var go = target is Component c ? c.gameObject : (GameObject)target;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.persistent = true;
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToList())
                foreach (var node in Tree(child.gameObject)) yield return node;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Step(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) co.done = true;
                if (!co.done && (co.waitFor == null || co.waitFor.done)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        // Runs the routine to its next yield; a yielded IEnumerator runs inside it, a yielded
        // Coroutine is waited for, anything else waits one frame.
        static void Step(Coroutine co)
        {
            co.waitFor = null;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) when (!Rethrow)
                {
                    Debug.LogException(e);
                    more = false;
                    co.stack.Clear();
                    break;
                }
                if (!more) { co.stack.Pop(); continue; }
                if (top.Current is IEnumerator inner) { co.stack.Push(inner); continue; }
                co.waitFor = top.Current as Coroutine;
                return;
            }
            co.done = true;
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                var copy = original.ShallowCopy();
                copy.objectName = original.objectName + "(Clone)";
                return copy;
            }
            var root = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<Component>();
            var clone = CloneNode(root, map, made);
            clone.objectName = root.objectName + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            if (parent != null) clone.transform.SetParent(parent, false);
            Awaken(made);
            return (Object)map[original];
        }

        static GameObject CloneNode(GameObject from, Dictionary<object, object> map, List<Component> made)
        {
            // Only the tag, the active flag, local position, scale and Euler angles, and a
            // RectTransform's sizeDelta are carried over. Unity's Instantiate copies every
            // serialized Transform and RectTransform value.
            var to = new GameObject(from.objectName, from.transform is RectTransform) { tag = from.tag };
            to.SetActive(from.activeSelf);
            map[from] = to;
            map[from.transform] = to.transform;
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localScale = from.transform.localScale;
            to.transform.localEulerAngles = from.transform.localEulerAngles;
            if (from.transform is RectTransform rt) ((RectTransform)to.transform).sizeDelta = rt.sizeDelta;
            foreach (var c in from.components)
                if (!(c is Transform))
                {
                    var copy = Attach(to, c.GetType());
                    map[c] = copy;
                    made.Add(copy);
                }
            foreach (var child in from.transform.children)
                CloneNode(child.gameObject, map, made).transform.SetParent(to.transform, false);
            return to;
        }

        // Copies what Unity would serialize: the engine's own state, and a script's public or
        // [SerializeField] fields. References into the cloned tree are pointed at the clones.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Engine).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized) continue;
                    if (!engine && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        internal static object Remap(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case IRemappable r: return r.Remap(map);
                case Array array:
                    var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    var newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) newList.Add(Remap(item, map));
                    return newList;
                // Any other value is shared by the original and the clone, so a plain class object
                // in a field is one instance for both; lists and arrays are rebuilt, but their
                // plain items are still shared. Unity copies a field holding a [Serializable]
                // class by value, so each clone gets its own.
                default: return value;
            }
        }
    }

    /// <summary>A value holding references that a clone must point at the cloned objects.</summary>
    internal interface IRemappable
    {
        object Remap(Dictionary<object, object> map);
    }
}
