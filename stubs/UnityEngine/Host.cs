// Host API of the plain Unity stand-in. It has no Unity counterpart: it does the part of Unity's
// player that runs the game (scenes by name, prefabs, user layers, the frame loop with its
// messages, Invoke, coroutines, Destroy and trigger physics), for the example and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Pending { public object owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        static bool building;
        static string pendingScene;

        /// <summary>Where the console lines go (sound lines, missing methods, the quit line).</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Seconds of game time one frame lasts.</summary>
        public static float FrameTime = 1f / 30f;
        public static bool QuitCalled { get; internal set; }
        public static string Scene { get; private set; }
        /// <summary>The text of the last GUI.Label drawn in the last frame.</summary>
        public static string Label { get; internal set; }

        /// <summary>How many exceptions the scripts threw; each is logged and the frame goes on, as in Unity.</summary>
        public static int Errors { get; private set; }

        public static void Log(string line) => Output.WriteLine(line);

        internal static void Error(Exception e)
        {
            Errors++;
            Log($"{Time.time:F2} {e.GetType().Name}: {e.Message}\n{e.StackTrace}");
        }

        public static void RegisterScene(string name, Action builder) => scenes[name] = builder;
        public static void RegisterLayer(string name) { if (!layers.ContainsKey(name)) layers[name] = 8 + layers.Count; }

        /// <summary>Builds a prefab: its objects are kept out of the scene until instantiated.</summary>
        public static GameObject RegisterPrefab(string path, Func<GameObject> builder)
        {
            int first = objects.Count;
            bool outer = building;
            building = true;
            GameObject p = builder();
            building = outer;
            objects.RemoveRange(first, objects.Count - first);
            return prefabs[path] = p;
        }

        /// <summary>Loads a scene now (the host's own start); scripts use SceneManager.LoadScene.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && !kept.Contains(g)).ToList())
                Kill(root);
            if (!scenes.TryGetValue(name, out Action builder)) throw new ArgumentException("no scene " + name);
            Scene = name;
            Log($"{Time.time:F2} scene {name} loaded");
            int first = objects.Count;
            building = true;
            try { builder(); } finally { building = false; }
            List<GameObject> added = objects.Skip(first).ToList();
            foreach (GameObject g in added.Where(g => g.activeInHierarchy).ToList())
                foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
                    Awake(m);
            EndOfFrame(true);
            foreach (GameObject g in added.Where(g => !g.destroyed && g.activeInHierarchy))
                foreach (Behaviour b in g.components.OfType<Behaviour>().Where(b => b.enabled).ToList())
                    b.OnBecameEnabled();
        }

        internal static void RequestScene(string name) => pendingScene = name;

        /// <summary>Destroys every object and clears every timer and registration, and sets the clock to zero.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.Concat(prefabs.Values).ToList()) Kill(g);
            objects.Clear(); kept.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            scenes.Clear(); prefabs.Clear(); layers.Clear();
            pendingScene = null; Scene = null; Label = null; QuitCalled = false; Errors = 0;
            Physics.Reset();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
        }

        static IEnumerable<MonoBehaviour> Live() =>
            objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList());

        static void Each(string message, params object[] args)
        {
            foreach (MonoBehaviour m in Live())
                if (!m.destroyed && m.started && m.enabled && m.gameObject.activeInHierarchy) m.Call(message, args);
        }

        /// <summary>Runs one frame of game time.</summary>
        public static void Step()
        {
            if (QuitCalled) return;
            // Every frame lasts exactly FrameTime and FixedUpdate runs once per frame, whereas
            // Unity runs FixedUpdate zero or more times per frame on its own fixed timestep.
            Time.deltaTime = Time.smoothDeltaTime = FrameTime;
            Time.time += FrameTime;
            Time.frameCount++;
            foreach (MonoBehaviour m in Live())
                if (!m.destroyed && m.awoken && !m.started && m.enabled && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Call("Start");
                }
            Each("FixedUpdate");
            Physics.Step();
            Each("Update");
            foreach (Pending p in invokes.Where(p => p.at <= Time.time).OrderBy(p => p.at).ToList())
            {
                if (!invokes.Remove(p)) continue;
                var m = (MonoBehaviour)p.owner;
                if (!m.Call(p.method))
                    Log($"Trying to Invoke method: {m.GetType().Name}.{p.method} couldn't be called.");
            }
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && Ready(c)) { coroutines.Remove(c); Resume(c); }
            foreach (Animator a in objects.ToList().SelectMany(g => g.components.OfType<Animator>()).ToList())
                if (!a.destroyed && a.enabled && a.gameObject.activeInHierarchy)
                    try { a.Step(FrameTime); } catch (Exception e) { Error(e); }
            Each("LateUpdate");
            // OnGUI runs once per frame here, while Unity calls it several times per frame, once
            // for each GUI event such as layout and repaint.
            Label = null;
            Each("OnGUI");
            EndOfFrame(false);
        }

        /// <summary>Runs frames for the given seconds of game time, or until Application.Quit.</summary>
        public static void RunFor(float seconds) => RunUntil(() => false, seconds);

        /// <summary>Runs frames until the condition holds; false when the time ran out first.</summary>
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            float end = Time.time + maxSeconds;
            while (!condition())
            {
                if (Time.time >= end || QuitCalled) return condition();
                Step();
            }
            return true;
        }

        static void EndOfFrame(bool awakeOnly)
        {
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                Kill(d.obj);
            }
            if (!awakeOnly && pendingScene != null)
            {
                string s = pendingScene;
                pendingScene = null;
                LoadScene(s);
            }
        }

        /// <summary>
        /// Any other yielded value, null included, resumes on the next frame; Unity treats some
        /// instructions otherwise, for example a yielded coroutine waits until that coroutine has
        /// finished.
        /// </summary>
        static bool Ready(Coroutine c) => c.wait switch
        {
            WaitForSeconds _ => Time.time >= c.until,
            AsyncOperation op => op.isDone,
            _ => Time.frameCount > c.frame,
        };

        internal static void Resume(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) return;
            try { if (!c.routine.MoveNext()) return; } catch (Exception e) { Error(e); return; }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            coroutines.Add(c);
        }

        internal static void Awake(MonoBehaviour m)
        {
            if (m.awoken || building) return;
            m.awoken = true;
            m.Call("Awake");
        }

        internal static void Added(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
                if (f.FieldType.IsArray && f.GetValue(c) == null) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
            }
            if (building || !c.gameObject.activeInHierarchy) return;
            if (c is MonoBehaviour m) Awake(m);
            if (c is Behaviour b && b.enabled) b.OnBecameEnabled();
        }

        internal static void ActiveChanged(GameObject g, bool active)
        {
            foreach (Behaviour b in g.components.OfType<Behaviour>().ToList())
            {
                if (active && b is MonoBehaviour m) Awake(m);
                if (b.enabled && !building) { if (active) b.OnBecameEnabled(); else b.OnBecameDisabled(); }
            }
            if (!active) coroutines.RemoveAll(c => c.owner.gameObject == g);
        }

        internal static List<GameObject> Subtree(GameObject g)
        {
            var list = new List<GameObject> { g };
            for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.children.Select(t => t.gameObject));
            return list;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!obj.destroyed && !destroys.Any(d => ReferenceEquals(d.obj, obj))) destroys.Add((obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is Component c)
            {
                // Destroying a Transform destroys its whole GameObject here; Unity refuses to
                // destroy a Transform and logs an error instead.
                if (c is Transform) { Kill(c.gameObject); return; }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                invokes.RemoveAll(p => p.owner == (object)c);
                coroutines.RemoveAll(x => x.owner == c);
                return;
            }
            if (!(obj is GameObject g)) { obj.destroyed = true; return; }
            g.transform.parent?.children.Remove(g.transform);
            foreach (GameObject x in Subtree(g))
            {
                x.destroyed = true;
                foreach (Component k in x.components) k.destroyed = true;
                objects.Remove(x);
                kept.Remove(x);
            }
            invokes.RemoveAll(p => ((Component)p.owner).destroyed);
            coroutines.RemoveAll(x => x.owner.destroyed);
        }

        /// <summary>Instantiate: copies the hierarchy and re-points references inside it at the copies.</summary>
        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component from, Component to)>();
            var inactive = new List<GameObject>();
            GameObject Copy(GameObject src, Transform parent)
            {
                var g = new GameObject(src.name) { tag = src.tag };
                map[src] = g;
                map[src.transform] = g.transform;
                if (!src.activeSelf) inactive.Add(g);
                g.transform.localPosition = src.transform.localPosition;
                g.transform.localRotation = src.transform.localRotation;
                g.transform.localScale = src.transform.localScale;
                if (parent != null) { g.transform.parent = parent; g.transform.localPosition = src.transform.localPosition; g.transform.localRotation = src.transform.localRotation; }
                foreach (Component k in src.components.Skip(1))
                {
                    var n = (Component)Activator.CreateInstance(k.GetType());
                    n.gameObject = g;
                    g.components.Add(n);
                    map[k] = n;
                    pairs.Add((k, n));
                }
                foreach (Transform t in src.transform.children) Copy(t.gameObject, g.transform);
                return g;
            }
            building = true;
            GameObject root = Copy(original, null);
            root.name = original.name + "(Clone)";
            foreach (var (from, to) in pairs)
                for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(to, Remap(f.GetValue(from), map));
            foreach (MonoBehaviour m in pairs.Select(p => p.to).OfType<MonoBehaviour>()) m.awoken = m.started = false;
            var copies = Subtree(root);
            foreach (GameObject g in inactive) g.SetActive(false);
            building = false;
            foreach (GameObject g in copies.Where(g => g.activeInHierarchy))
                foreach (Component k in g.components.ToList()) { if (k is MonoBehaviour m) Awake(m); if (k is Behaviour b && b.enabled) b.OnBecameEnabled(); }
            return root;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value == null) return null;
            if (map.TryGetValue(value, out object to)) return to;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
                return n;
            }
            if (value is IList l && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var n = (IList)Activator.CreateInstance(value.GetType());
                foreach (object o in l) n.Add(Remap(o, map));
                return n;
            }
            // Any value that is not a mapped object or an array or generic list of engine objects
            // comes back as the same reference, so the copy shares it with the original; Unity
            // gives the clone its own copies of serialized classes and collections.
            return value;
        }
    }
}
