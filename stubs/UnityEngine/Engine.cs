// Stand-in for the Unity player loop, the part of the engine that no registry serves: it keeps the
// scene's objects, runs Awake / Start / Update, Invoke, coroutines and delayed Destroy each frame of
// 1/60 s, delivers SendMessage, copies objects for Instantiate, loads scenes (the host builds them in
// SceneManager.sceneLoaded) and logs a script's exception as Unity's console does. The members
// marked "host" are how the host program drives it in place of Unity's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        class Pending { public MonoBehaviour owner; public string method; public float due; }
        class PendingDestroy { public Object target; public float due; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
        static readonly List<string> log = new List<string>();
        static readonly List<Action> later = new List<Action>();
        static readonly Dictionary<FieldInfo, object> staticStart = new Dictionary<FieldInfo, object>();
        static bool building;
        static string sceneToLoad;
        internal static float time;
        internal static string activeScene = "";
        internal static Touch[] touches = new Touch[0];

        // ---- host ----

        /// <summary>Host: a new start of the game, as a new process; scripts' static fields get their first values again.</summary>
        public static void Reset(params Assembly[] scripts)
        {
            foreach (var type in scripts.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    if (staticStart.TryGetValue(f, out var first)) f.SetValue(null, first);
                    else staticStart[f] = f.GetValue(null);
                }
            }
            foreach (var g in objects) MarkDestroyed(g);
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            later.Clear();
            log.Clear();
            time = 0;
            sceneToLoad = null;
            activeScene = "";
            touches = new Touch[0];
            PlayerPrefs.Unload();
        }

        /// <summary>Host: the Debug lines logged since the last call.</summary>
        public static List<string> TakeLog()
        {
            var lines = new List<string>(log);
            log.Clear();
            return lines;
        }

        /// <summary>Host: one touch that the next frame sees.</summary>
        public static void Touch(TouchPhase phase, Vector2 position) =>
            touches = touches.Append(new Touch { phase = phase, position = position }).ToArray();

        /// <summary>Host: marks an object tree built for a scene as a prefab, kept out of the scene.</summary>
        public static GameObject Prefab(GameObject root)
        {
            foreach (var g in Tree(root)) g.inScene = false;
            return root;
        }

        /// <summary>Host: the first object of that name in the scene, active or not.</summary>
        public static GameObject FindAny(string name) => objects.FirstOrDefault(g => g.inScene && !g.destroyed && g.name == name);

        /// <summary>Host: every active object of that name in the scene, in creation order.</summary>
        public static GameObject[] FindActive(string name) => SceneObjects().Where(g => g.name == name).ToArray();

        /// <summary>Host: calls the named collision or trigger message on both objects' scripts.</summary>
        public static void Contact(GameObject a, GameObject b, string message)
        {
            bool trigger = message.StartsWith("OnTrigger");
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                object arg = trigger ? other.GetComponent<Collider2D>() : new Collision2D(other, ContactPoint(self, other));
                // Disabled scripts are skipped here, while Unity also sends collision and trigger
                // messages to disabled MonoBehaviours.
                foreach (var s in self.components.OfType<MonoBehaviour>().Where(m => m.enabled).ToList())
                    Call(s, message, arg);
            }
        }

        /// <summary>Host: runs an action as the engine runs a script's callback: an exception is logged.</summary>
        public static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { LogException(e); }
        }

        /// <summary>Host: Start for each script that has not started, as Unity does before it hands a frame any input.</summary>
        public static void StartPending()
        {
            foreach (var s in Behaviours().Where(b => b.awoken && !b.started).ToList())
            {
                if (s.destroyed || !s.enabled || !s.gameObject.activeInHierarchy) continue;
                s.started = true;
                Call(s, "Start", null);
            }
        }

        /// <summary>Host: one frame.</summary>
        public static void Frame()
        {
            StartPending();
            foreach (var s in Behaviours().Where(b => b.started).ToList())
                if (!s.destroyed && s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update", null);
            foreach (var p in invokes.Where(p => p.due <= time + 1e-4f).ToList())
            {
                invokes.Remove(p);
                if (!p.owner.destroyed) Call(p.owner, p.method, null);
            }
            foreach (var action in later.ToList())
            {
                later.Remove(action);
                Run(action);
            }
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); continue; }
                Step(c);
            }
            foreach (var d in destroys.Where(d => d.due <= time + 1e-4f).ToList())
            {
                destroys.Remove(d);
                if (d.target is GameObject g)
                {
                    foreach (var o in Tree(g)) { MarkDestroyed(o); objects.Remove(o); }
                    g.transform.parent?.children.Remove(g.transform);
                }
                else if (d.target is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            touches = new Touch[0];
            time += Time.deltaTime;
            if (sceneToLoad != null) LoadNow();
        }

        // ---- objects ----

        internal static IEnumerable<GameObject> SceneObjects() =>
            objects.Where(g => g.inScene && !g.destroyed && g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(g => g.inScene && !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>());

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.SelectMany(c => Tree(c.gameObject)));

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
        }

        internal static void Register(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour m && !building && c.gameObject.inScene && c.gameObject.activeInHierarchy) Awake(m);
        }

        internal static void Activated(GameObject g)
        {
            if (!building && g.inScene) AwakeAll(Tree(g));
        }

        static void Awake(MonoBehaviour m)
        {
            m.awoken = true;
            Call(m, "Awake", null);
        }

        /// <summary>Awake for each script not yet awoken on these objects, in order, while its object is active.</summary>
        static void AwakeAll(IEnumerable<GameObject> gameObjects)
        {
            foreach (var g in gameObjects.ToList())
                if (g.inScene && !g.destroyed && g.activeInHierarchy)
                    foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                        if (!m.awoken) Awake(m);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is null) return;
            destroys.Add(new PendingDestroy { target = obj, due = time + t });
        }

        internal static void KeepOnLoad(Object target)
        {
            var g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.keep = true;
        }

        internal static T Instantiate<T>(T original, Vector3? position, Quaternion? rotation, Transform parent) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copies = new List<GameObject>();
            var root = CopyTree(source, map, copies);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.parent = parent;
            root.transform.position = position ?? source.transform.localPosition;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var g in copies) Register(g);
            if (!building) AwakeAll(copies);
            return original is GameObject ? (T)(Object)root : (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map, List<GameObject> copies)
        {
            var copy = new GameObject { name = source.name, layer = source.layer, tag = source.tag, activeSelfFlag = source.activeSelfFlag };
            map[source] = copy;
            copies.Add(copy);
            foreach (var c in source.components)
            {
                var cc = c.CloneComponent();
                cc.gameObject = copy;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (var child in source.transform.children)
            {
                var childCopy = CopyTree(child.gameObject, map, copies);
                childCopy.transform.parent = copy.transform;
                childCopy.transform.localPosition = child.localPosition;
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            bool script = from is MonoBehaviour;
            for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (type == typeof(Transform) || type == typeof(Object)) continue;
                    // Private script fields keep their defaults even when marked SerializeField,
                    // which Unity's Instantiate copies.
                    if (script && !f.IsPublic) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is UnityEventBase e) return e.Copy(d => d.Target != null && map.TryGetValue(d.Target, out var t) ? Delegate.CreateDelegate(d.GetType(), t, d.Method) : d);
            return value != null && map.TryGetValue(value, out var copy) ? copy : value;
        }

        // ---- messages ----

        static MethodInfo Method(Type type, string name)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                if (m != null) return m;
            }
            return null;
        }

        static bool Call(MonoBehaviour target, string name, object arg)
        {
            var m = Method(target.GetType(), name);
            if (m == null) return false;
            try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            return true;
        }

        internal static void SendMessage(GameObject g, string name, object value)
        {
            bool received = false;
            foreach (var s in g.components.OfType<MonoBehaviour>().ToList())
                received |= Call(s, name, value);
            if (!received) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        /// <summary>A service's answer, delivered in the next frame as an asynchronous callback would be.</summary>
        internal static void Later(Action action) => later.Add(action);

        internal static void AddInvoke(MonoBehaviour owner, string method, float t) =>
            invokes.Add(new Pending { owner = owner, method = method, due = time + t });

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(p => p.owner == owner && p.method == method);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            // The routine starts even when the owner's object is inactive, where Unity refuses and
            // logs an error; Frame then drops it on the next frame.
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine c) => coroutines.Remove(c);

        static void Step(Coroutine c)
        {
            try
            {
                // The yielded value is never read, so WaitForSeconds or any other yield
                // instruction resumes on the next frame instead of waiting as in Unity.
                if (!c.routine.MoveNext()) coroutines.Remove(c);
            }
            catch (Exception e)
            {
                coroutines.Remove(c);
                LogException(e);
            }
        }

        // ---- scenes and log ----

        internal static void RequestLoad(string name) => sceneToLoad = name;

        static void LoadNow()
        {
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (var g in objects.Where(g => !Root(g).keep).ToList())
            {
                MarkDestroyed(g);
                objects.Remove(g);
            }
            invokes.RemoveAll(p => p.owner.destroyed);
            coroutines.RemoveAll(c => c.owner.destroyed);
            destroys.RemoveAll(d => d.target.destroyed);
            activeScene = name;
            building = true;
            try { SceneManager.RaiseLoaded(name); }
            finally { building = false; }
            AwakeAll(objects);
        }

        static GameObject Root(GameObject g) => g.transform.parent is null ? g : Root(g.transform.parent.gameObject);

        internal static void Write(string line) => log.Add(line);

        /// <summary>
        /// Only the exception's type name and message are logged, without the stack trace that
        /// Unity's console shows.
        /// </summary>
        static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);

        static Vector2 ContactPoint(GameObject self, GameObject other)
        {
            var box = other.GetComponent<BoxCollider2D>();
            return box == null ? (Vector2)other.transform.position : box.ClosestPoint(self.transform.position);
        }
    }
}
