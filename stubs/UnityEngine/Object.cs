// Plain stand-in for Unity's engine (UnityEngine): objects, game objects, components and the
// message calls Unity makes on them. Renders nothing; Host.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj) => Destroy(obj, 0f);
        public static void Destroy(Object obj, float t) { if (obj != null) Host.ScheduleDestroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) Host.kept.Add(g.transform.root.gameObject);
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        /// <summary>
        /// A Component passed here throws InvalidCastException, where Unity copies the component's
        /// game object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => Host.Clone((GameObject)original);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool _active = true;
        /// <summary>
        /// Any string is accepted here, where Unity throws when the tag is not defined.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value || destroyed) return;
            var before = Host.Subtree(this).Where(g => g.activeInHierarchy).ToHashSet();
            _active = value;
            foreach (GameObject g in Host.Subtree(this))
                if (before.Contains(g) != g.activeInHierarchy) Host.ActiveChanged(g, g.activeInHierarchy);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Host.Added(c);
            return c;
        }

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        /// <summary>Calls the method on every MonoBehaviour of this object that has it.</summary>
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool found = false;
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
                found |= m.Call(methodName, value);
            if (!found && options == SendMessageOptions.RequireReceiver)
                Host.Log("SendMessage " + methodName + " has no receiver on " + name);
        }

        /// <summary>
        /// The whole name is compared, so a path such as "Parent/Child" finds nothing here, where
        /// Unity follows it through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (gameObject.activeInHierarchy && !destroyed) { if (value) OnBecameEnabled(); else OnBecameDisabled(); }
            }
        }
        public bool isActiveAndEnabled => _enabled && gameObject.activeInHierarchy;
        internal virtual void OnBecameEnabled() { }
        internal virtual void OnBecameDisabled() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal MethodInfo Method(string methodName)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(x => x.Name == methodName).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls a message by name; a method with no parameter gets none.</summary>
        internal bool Call(string methodName, params object[] args)
        {
            MethodInfo m = Method(methodName);
            if (m == null) return false;
            int n = m.GetParameters().Length;
            object[] pass = n == 0 ? null : args.Take(n).ToArray();
            if (pass != null && pass.Length < n) pass = pass.Concat(new object[n - pass.Length]).ToArray();
            try { m.Invoke(this, pass); }
            catch (TargetInvocationException e) { Host.Error(e.InnerException); }
            return true;
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time });
        public void CancelInvoke() => Host.invokes.RemoveAll(p => p.owner == (object)this);
        public bool IsInvoking(string methodName) => Host.invokes.Any(p => p.owner == (object)this && p.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            Host.Resume(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal float until;
        internal int frame;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
