// Stand-in for the Unity engine (not Unity's code): the object model, components, behaviours and
// their messages, written from the calls the game's scripts make.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;
        /// <summary>
        /// Only the one-type constructor exists here; Unity's RequireComponent also takes two or
        /// three types, kept in m_Type1 and m_Type2.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName = "";
        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            // An original that is neither a GameObject nor a Component fails this cast, whereas
            // Unity's Instantiate also copies other objects such as materials.
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            GameObject copy = Engine.CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            copy.transform.AttachTo(parent);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) Engine.CopyFields(c, (Component)pair.Value, map);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }
        public static void Destroy(Object obj) { Engine.destroyQueue.Add(obj); }
        /// <summary>The stand-in never unloads a scene, so every object already lives on.</summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public Transform transform { get; private set; }
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag is set that is not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var type in components)
                if (type != typeof(RectTransform)) AddComponent(type);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Activate(this);
            else if (was && !activeInHierarchy) Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(need.m_Type0) == null) AddComponent(need.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && c is Behaviour b) Engine.Wake(b);
            return c;
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
        }

        internal Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }
        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            found.AddRange(components.Where(c => !c.destroyed).OfType<T>());
            foreach (var child in transform.children) child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>Calls the named method on every behaviour of this object, at any access level.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no behaviour handles is dropped silently here, while Unity's
            // SendMessage by default logs an error when nothing receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
                if (value == null) Engine.Send(b, methodName); else Engine.Send(b, methodName, value);
        }

        /// <summary>An active object by name, or by a path "root/child/...".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Split(new[] { '/' }, 2);
            // A bare name matches only root objects here; Unity's GameObject.Find searches active
            // objects at any depth of the hierarchy.
            var root = Engine.objects.FirstOrDefault(o => o && o.transform.parent == null && o.name == parts[0] && o.activeInHierarchy);
            if (root == null || parts.Length == 1) return root;
            var t = root.transform.Find(parts[1]);
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }
    }

    public class Behaviour : Component
    {
        [NonSerialized] internal bool awoken, started;
        /// <summary>
        /// A plain field, so setting it sends neither OnEnable nor OnDisable at once, unlike
        /// Unity's enabled property; the flag only gates the later wake-ups, broadcasts and
        /// disables that read it.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    /// <summary>The engine's own bookkeeping: live objects, messages, cloning, the destroy queue.</summary>
    static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<string> errors = new List<string>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        static Engine() { EngineHost.ReadSettings(); }

        static MethodInfo Find(Type type, string name, int argCount)
        {
            if (methods.TryGetValue((type, name, argCount), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            return methods[(type, name, argCount)] = found;
        }

        internal static bool Send(Behaviour b, string message, params object[] args)
        {
            var m = Find(b.GetType(), message, args.Length) ?? (args.Length > 0 ? Find(b.GetType(), message, 0) : null);
            if (m == null) return false;
            Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : args));
            return true;
        }

        /// <summary>As the engine does, an exception in a script is logged and the frame goes on.</summary>
        internal static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e)
            {
                while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                errors.Add(e.ToString());
                Console.WriteLine("Exception: " + e);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Send(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
                if (go.activeInHierarchy) Wake(b);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf && go.activeInHierarchy) Activate(child.gameObject);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var b in go.components.OfType<Behaviour>().ToArray())
                if (b.awoken && b.enabled) Send(b, "OnDisable");
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.awoken && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
                {
                    StartUp(b);
                    if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
                }
        }

        internal static void StartUp(Behaviour b)
        {
            if (b.started) return;
            b.started = true;
            Send(b, "OnApplicationPause", false);
            Send(b, "OnApplicationFocus", true);
            Send(b, "Start");
        }

        internal static void FlushDestroys()
        {
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var obj in queue)
            {
                if (!obj) continue;
                var go = obj as GameObject;
                if (go == null)
                {
                    // Unity refuses to destroy a Transform and logs an error; here a queued
                    // Transform is removed from its object like any other component.
                    var c = (Component)obj;
                    if (c is Behaviour b && b.awoken) { if (c.gameObject.activeInHierarchy && b.enabled) Send(b, "OnDisable"); Send(b, "OnDestroy"); }
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    continue;
                }
                if (go.activeInHierarchy) Deactivate(go);
                foreach (var b in go.GetComponentsInChildren<Behaviour>(true)) if (b.awoken) Send(b, "OnDestroy");
                go.transform.AttachTo(null);
                MarkDestroyed(go);
            }
            objects.RemoveAll(o => o.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            go.tag = source.tag;
            if (!source.activeSelf) go.SetActive(false);
            go.transform.CopyFrom(source.transform);
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1))
            {
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(copy);
                map[c] = copy;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, map).transform.AttachTo(go.transform);
            return go;
        }

        /// <summary>
        /// Copies what the engine would serialize: a script's public and [SerializeField] fields, every
        /// field of the engine's own components; references into the copied tree point into the copy.
        /// </summary>
        internal static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (t.Assembly != typeof(Engine).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    // A value that is neither an engine object nor an array of them is assigned as
                    // the same instance, so a list or class held by the original is shared with
                    // the clone, and readonly or dictionary fields are copied too, whereas Unity's
                    // serialization gives the clone its own copy and skips readonly fields and
                    // dictionaries.
                    f.SetValue(copy, Remap(f.GetValue(source), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }
}
