// Stand-in for Unity's engine core (objects, components, transforms, messages, coroutines and a frame
// loop of its own): a plain replacement so that the project's scripts run outside Unity. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = string.Empty;
        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool noA = !a, noB = !b;
            return noA || noB ? noA && noB : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !this; }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name; }

        public static T Instantiate<T>(T original) where T : Object { return StandIn.Clone(original, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return StandIn.Clone(original, go => { go.transform.position = position; go.transform.rotation = rotation; });
        }
        public static void Destroy(Object obj, float t = 0) { StandIn.Destroy(obj, t); }
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var go in StandIn.objects)
                if (go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is T) return (T)(Object)c;
            return null;
        }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object here gets a RectTransform, so GetComponent<RectTransform> always finds
            // one, unlike Unity, where an object outside the UI has a plain Transform and that
            // call gives null.
            transform = new RectTransform();
            Attach(transform);
            StandIn.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (value == active) return;
            bool was = activeInHierarchy;
            active = value;
            StandIn.Changed(this, was);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null) StandIn.behaviours.Add(mb);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            var mb = c as MonoBehaviour;
            if (mb != null && !StandIn.loading && activeInHierarchy) StandIn.Wake(mb);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)components.FirstOrDefault(c => c is T && !c.destroyed); }
        public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

        /// <summary>
        /// A name is matched only as a whole name here, unlike Unity, which reads a name containing
        /// "/" as a hierarchy path.
        /// </summary>
        public static GameObject Find(string name) { return StandIn.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws an exception for
        /// an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return StandIn.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

        /// <summary>Calls the named method on every MonoBehaviour of an active object, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // A method that no component has passes silently here, unlike Unity, whose default
            // SendMessageOptions.RequireReceiver logs an error.
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
            {
                var m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m != null) StandIn.Call(mb, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal bool awoken, started;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (value == _enabled) return;
                _enabled = value;
                var mb = this as MonoBehaviour;
                if (mb != null && awoken && gameObject.activeInHierarchy) StandIn.Send(mb, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this };
            co.stack.Push(routine);
            StandIn.Step(co);
            if (!co.done) StandIn.coroutines.Add(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = StandIn.Method(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopAllCoroutines() { StandIn.StopCoroutines(this); }

        public void Invoke(string methodName, float time) { StandIn.invokes.Add(new StandIn.Pending { owner = this, method = methodName, at = StandIn.time + time }); }
        public void CancelInvoke() { StandIn.invokes.RemoveAll(i => i.owner == (object)this); }
        public void CancelInvoke(string methodName) { StandIn.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName); }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal double until;
        internal int frame;
        internal Coroutine waitFor;
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position, rotation and scale; the world position is the parents' positions plus the local one (parents' rotation and scale are not applied).</summary>
    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        /// <summary>
        /// Here rotation is this object's own and parents' rotations are never combined into it,
        /// unlike Unity, where rotation is the world rotation.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return _parent; }
            set
            {
                var world = position;
                bool was = gameObject.activeInHierarchy;
                if (_parent != null) _parent.children.Remove(this);
                _parent = value;
                if (value != null) value.children.Add(this);
                position = world;
                StandIn.Changed(gameObject, was);
            }
        }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException here, unlike Unity, which
        /// throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public void Translate(Vector3 translation) { localPosition += translation; }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            // Here this is simply localPosition's x and y, with no anchors or pivot, unlike Unity,
            // where anchoredPosition is measured from the anchor reference point.
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }

    /// <summary>
    /// The stand-in's own frame loop: scenes, message dispatch, coroutines, Invoke, Destroy and the
    /// messages queued for the next frame (the SDK's replies). Time is simulated, so a run repeats.
    /// </summary>
    public static class StandIn
    {
        internal class Pending { public MonoBehaviour owner; public string method; public double at; }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
        static List<Action> posted = new List<Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static double time, realTime;
        internal static float delta, unscaledDelta, timeScale = 1;
        internal static int frame;
        internal static bool loading, inFrame;
        internal static KeyCode key;
        internal static string pendingScene;
        /// <summary>Set by Application.Quit; the program's loop ends on it.</summary>
        public static bool quitRequested;

        /// <summary>Queues an action for the start of the next frame, as a message from Java arrives.</summary>
        public static void Post(Action a) { posted.Add(a); }

        /// <summary>Runs one frame of the given length, with a key pressed during it or not.</summary>
        public static void Frame(float seconds = 1 / 60f, KeyCode pressed = KeyCode.None)
        {
            inFrame = true;
            frame++;
            key = pressed;
            unscaledDelta = seconds;
            delta = seconds * timeScale;
            realTime += seconds;
            time += delta;
            var now = posted;
            posted = new List<Action>();
            foreach (var a in now) Guard(a);
            foreach (var mb in behaviours.ToList())
                if (Live(mb) && !mb.started) { mb.started = true; Send(mb, "Start"); }
            // FixedUpdate runs exactly once per frame here, before Update, unlike Unity, which
            // runs it zero or more times per frame on a fixed timestep.
            foreach (var message in new[] { "FixedUpdate", "Update" })
                foreach (var mb in behaviours.ToList()) if (Live(mb) && mb.started) Send(mb, message);
            foreach (var p in invokes.Where(i => i.at <= time + 1e-6).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Remove(p) || p.owner.destroyed) continue;
                var m = Method(p.owner.GetType(), p.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + p.owner.GetType().Name + "." + p.method + " couldn't be called.");
                else Call(p.owner, m, null);
            }
            foreach (var co in coroutines.ToList())
                if (!co.done && co.frame < frame && co.until <= time + 1e-6 && (co.waitFor == null || co.waitFor.done)) Step(co);
            coroutines.RemoveAll(c => c.done);
            key = KeyCode.None;
            inFrame = false;
            foreach (var d in doomed.Where(d => d.Value <= time + 1e-6).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
            if (pendingScene != null) { var s = pendingScene; pendingScene = null; SceneManagement.SceneManager.Load(s); }
        }

        /// <summary>Runs frames of 1/60 s for the given simulated time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n && !quitRequested; i++) Frame();
        }

        /// <summary>Quits: every object gets OnApplicationQuit and PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            foreach (var mb in behaviours.ToList()) if (Live(mb)) Send(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>Starts afresh: no objects, queues or time, time scale 1.</summary>
        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.components) c.destroyed = true; }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); doomed.Clear(); posted.Clear();
            time = realTime = 0; frame = 0; timeScale = 1; quitRequested = false; pendingScene = null;
            SceneManagement.SceneManager.active = string.Empty;
        }

        static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

        internal static MethodInfo Method(Type type, string name)
        {
            string k = type.FullName + "." + name;
            MethodInfo m;
            if (methods.TryGetValue(k, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[k] = m;
        }

        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = Method(mb.GetType(), message);
            // A message method that returns IEnumerator is only called, so its body never runs,
            // unlike Unity, which runs such a Start as a coroutine.
            if (m != null) Call(mb, m, null);
        }

        internal static void Call(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogError(e); }
        }

        internal static void Step(Coroutine co)
        {
            while (true)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogError(e); co.done = true; return; }
                if (!moved)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                co.frame = frame;
                co.waitFor = y as Coroutine;
                co.until = y is WaitForSeconds ? time + ((WaitForSeconds)y).seconds : time;
                return;
            }
        }

        /// <summary>The object and those below it that are active in it.</summary>
        static IEnumerable<GameObject> Lit(GameObject go)
        {
            yield return go;
            foreach (var c in go.transform.children.Where(c => c.gameObject.activeSelf).ToList())
                foreach (var g in Lit(c.gameObject)) yield return g;
        }

        /// <summary>Sends Awake and OnEnable, or OnDisable, where an object's activeInHierarchy changed.</summary>
        internal static void Changed(GameObject go, bool was)
        {
            if (loading || was == go.activeInHierarchy) return;
            if (!was) Activate(go);
            else Disable(go);
        }

        static void Disable(GameObject go)
        {
            foreach (var g in Lit(go).ToList())
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                    StopCoroutines(mb);
                }
        }

        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy || go.destroyed) return;
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToList()) Wake(mb);
            foreach (var c in go.transform.children.ToList()) Activate(c.gameObject);
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable");
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!obj) return;
            if (t > 0 || inFrame) doomed.Add(new KeyValuePair<Object, double>(obj, time + t));
            else DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            var go = obj as GameObject;
            if (go == null)
            {
                var c = (Component)obj;
                var mb = c as MonoBehaviour;
                if (mb != null && mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                Forget(c);
                c.gameObject.components.Remove(c);
                return;
            }
            // No OnDestroy is sent here, unlike Unity, which sends it to each destroyed
            // MonoBehaviour that had been active.
            if (go.activeInHierarchy) Disable(go);
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (var g in All(go).ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components) Forget(c);
            }
        }

        static IEnumerable<GameObject> All(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => All(c.gameObject)));
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Remove(mb);
            invokes.RemoveAll(i => i.owner == (object)mb);
            StopCoroutines(mb);
        }

        internal static void StopCoroutines(MonoBehaviour mb)
        {
            foreach (var co in coroutines) if (co.owner == (object)mb) co.done = true;
        }

        /// <summary>Builds a scene through its builder; Awake and OnEnable come once all of it stands.</summary>
        internal static void Build(Action builder)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.kept).ToList()) DestroyNow(go);
            int first = objects.Count;
            loading = true;
            try { builder(); }
            finally { loading = false; }
            foreach (var go in objects.Skip(first).Where(g => g.transform.parent == null).ToList()) Activate(go);
        }

        /// <summary>Copies an object with its children and the field values of its components; references inside the copy point into it.</summary>
        internal static T Clone<T>(T original, Action<GameObject> place) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            var copy = CloneTree(src, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            if (place != null) place(copy);
            if (!loading && copy.activeInHierarchy) Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map, bool root = true)
        {
            bool was = loading;
            loading = true;
            var go = new GameObject(root ? src.name + "(Clone)" : src.name) { tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            var t = (RectTransform)go.transform;
            var s = (RectTransform)src.transform;
            map[s] = t;
            t.localPosition = s.localPosition; t.rotation = s.rotation; t.localScale = s.localScale; t.sizeDelta = s.sizeDelta;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType());
                go.Attach(n);
                if (c is Behaviour) ((Behaviour)n).enabled = ((Behaviour)c).enabled;
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cg = CloneTree(child.gameObject, map, false);
                cg.transform.parent = t;
                cg.transform.localPosition = child.localPosition;
            }
            loading = was;
            return go;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            for (var type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized)
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            object m;
            if (v != null && map.TryGetValue(v, out m)) return m;
            var array = v as Array;
            if (array != null)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            var list = v as IList;
            if (list != null && v.GetType().IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in list) l.Add(Remap(e, map));
                return l;
            }
            // Any other object, such as an instance of a serializable class, a dictionary or a
            // delegate, is shared with the original here, unlike Unity, which gives the clone its
            // own copy of a serializable class and carries no dictionary or delegate over.
            return v;
        }
    }
}
