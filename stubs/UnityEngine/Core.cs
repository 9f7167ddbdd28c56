// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform and RectTransform, with Unity's life cycle (Awake, OnEnable, Start,
// Update, LateUpdate, OnDisable, OnDestroy), Invoke and coroutines, Instantiate and Destroy.
// No renderer: the Engine class at the bottom is the frame loop that the host drives.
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
        internal string objectName = "";
        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object compares equal to null, as in Unity.
        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent);
        public static void Destroy(Object obj) => Engine.Destroy(obj, false);
        public static void DestroyImmediate(Object obj) => Engine.Destroy(obj, true);
        public static void DontDestroyOnLoad(Object obj) => Engine.GameObjectOf(obj).transform.root.gameObject.persistent = true;
        public static T FindObjectOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, persistent, pendingDestroy;
        public Transform transform { get; private set; }
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            objectName = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in types.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(req.type) == null) AddComponent(req.type);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb && !Engine.building && activeInHierarchy) Engine.Activate(mb);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            Engine.Hierarchy(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();

        /// <summary>
        /// The name is matched whole, so a name that holds '/' finds only an object named exactly
        /// that. Unity's GameObject.Find also reads '/' as a path through children.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>
        /// The receiver is found only when its parameter count equals the number of arguments. So
        /// passing a value skips a parameterless method, which Unity would still call. When there
        /// is no receiver at all, nothing happens here, whereas Unity's default option logs an
        /// error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var mb in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(mb, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(Type type) => gameObject.GetComponent(type);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started, onEnabled;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && awoken && !Engine.building && gameObject.activeInHierarchy)
                {
                    if (value) Engine.Activate(mb); else Engine.Deactivate(mb, false);
                }
            }
        }
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 });
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => i.owner == (object)this);
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == (object)this && i.method == methodName);
        public bool IsInvoking(string methodName) => Engine.invokes.Any(i => i.owner == (object)this && i.method == methodName);

        /// <summary>
        /// The coroutine starts and takes its first step even when the GameObject is inactive.
        /// Unity refuses to start a coroutine on an inactive GameObject and logs an error instead.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine, frame = Time.frameCount };
            if (Engine.Advance(c)) Engine.coroutines.Add(c);
            return c;
        }
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);
        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get => parentTransform; set => SetParent(value, true); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            // Only world position and rotation are kept; the local scale stays as it was. Unity's
            // SetParent with worldPositionStays also changes the local scale to keep the world
            // scale.
            if (worldPositionStays) { position = pos; rotation = rot; }
            if (was != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !was);
        }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? q : parentTransform.TransformPoint(q);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = (parentTransform == null ? p : parentTransform.InverseTransformPoint(p)) - localPosition;
            q = Quaternion.Inverse(localRotation) * q;
            return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
        }

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition);
            set => localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// Here this is just the x and y of the local position, with no anchors or pivot. In Unity
        /// it is measured from the anchor reference point, so the two agree only for some anchor
        /// and pivot settings.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    // Beyond Unity's own members: what the host needs to run the game.
    public static class Engine
    {
        internal sealed class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<Object> toDestroy = new List<Object>();
        internal static bool building;
        internal static string pendingScene;
        internal static Vector3? touch;

        /// <summary>Name of the scene now loaded.</summary>
        public static string sceneName { get; private set; }
        /// <summary>Every line Debug.Log printed, in order.</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>Each exception a script threw; the frame goes on, as in Unity.</summary>
        public static readonly List<Exception> errors = new List<Exception>();
        public static bool echo = true;
        /// <summary>Set when the application asked to quit.</summary>
        public static bool quitRequested { get; internal set; }

        public static void RegisterScene(string name, Action builder) => builders[name] = builder;

        /// <summary>Starts afresh: no objects, time zero, the given save folder and seed.</summary>
        public static void Reset(string dataPath, int seed)
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
            objects.Clear(); invokes.Clear(); coroutines.Clear(); toDestroy.Clear(); log.Clear(); errors.Clear();
            Physics.overlaps.Clear();
            pendingScene = null; sceneName = null; touch = null; quitRequested = false;
            Time.time = 0; Time.deltaTime = 0; Time.timeScale = 1; Time.frameCount = 0;
            Application.persistentDataPath = dataPath;
            PlayerPrefs.Load();
            Random.InitState(seed);
            AndroidJavaClass.granted.Clear();
            AudioListener.volume = 1;
            Social.Active = new Social.NoPlatform();
            Soomla.Store.SoomlaStore.Reset();
            GooglePlayGames.PlayGamesPlatform.Reset();
        }

        /// <summary>Touches the screen at a pixel point in the next frame.</summary>
        public static void Touch(Vector3 screenPoint) => touch = screenPoint;

        /// <summary>Pointer down, up and click on a GameObject, as a press on the screen gives.</summary>
        public static void Click(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            var data = new EventSystems.PointerEventData { pointerPress = go };
            foreach (var h in Handlers<EventSystems.IPointerDownHandler>(go)) h.OnPointerDown(data);
            foreach (var h in Handlers<EventSystems.IPointerUpHandler>(go)) h.OnPointerUp(data);
            var button = go.GetComponent<UI.Button>();
            if (button != null && button.enabled && go.activeInHierarchy) button.onClick.Invoke();
        }

        /// <summary>A swipe of dx pixels that starts on a GameObject; it goes to the nearest handler above.</summary>
        public static void Drag(GameObject go, float dx)
        {
            var t = go.transform;
            while (t != null && !Handlers<EventSystems.IDragHandler>(t.gameObject).Any()) t = t.parent;
            if (t == null) return;
            var data = new EventSystems.PointerEventData { pointerPress = go, delta = new Vector2(dx, 0) };
            foreach (var h in Handlers<EventSystems.IBeginDragHandler>(t.gameObject)) h.OnBeginDrag(data);
            foreach (var h in Handlers<EventSystems.IDragHandler>(t.gameObject)) h.OnDrag(data);
            foreach (var h in Handlers<EventSystems.IEndDragHandler>(t.gameObject)) h.OnEndDrag(data);
        }

        static IEnumerable<T> Handlers<T>(GameObject go) =>
            go.components.OfType<Behaviour>().Where(b => b.enabled).OfType<T>().ToList();

        /// <summary>Every live GameObject, in the order it was made.</summary>
        public static IEnumerable<GameObject> All => objects.Where(g => !g.destroyed).ToList();

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void Step(float seconds)
        {
            if (pendingScene != null) LoadPending();
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = touch.HasValue;
            if (touch.HasValue) Input.mousePosition = touch.Value;
            touch = null;

            var live = Behaviours();
            foreach (var mb in live) if (Live(mb) && !mb.started) { mb.started = true; Call(mb, "Start"); }
            foreach (var mb in live) if (Live(mb) && mb.started) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            // Physics steps here after Update, invokes and coroutines. Unity's frame runs its
            // physics step before Update.
            Physics.Step();
            foreach (var mb in Behaviours()) if (Live(mb) && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
            Input.down = false;
        }

        static List<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Live(MonoBehaviour mb) =>
            !mb.destroyed && mb.awoken && mb.enabled && !mb.gameObject.pendingDestroy && mb.gameObject.activeInHierarchy;

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (inv.due > Time.time || !invokes.Contains(inv)) continue;
                if (inv.rate < 0) invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 1e-4f);
                if (!inv.owner.destroyed && inv.owner.gameObject.activeInHierarchy) Call(inv.owner, inv.method);
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c) || (c.routine.Current is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && c.frame == Time.frameCount) continue;
                c.frame = Time.frameCount;
                if (!Advance(c)) coroutines.Remove(c);
            }
        }

        internal static bool Advance(Coroutine c)
        {
            try { return c.routine.MoveNext(); }
            catch (Exception e) { Report(e); return false; }
        }

        internal static object Call(MonoBehaviour mb, string name, params object[] args)
        {
            var key = (mb.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out var m))
            {
                for (var t = mb.GetType(); t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                var result = m.Invoke(mb, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
                return result;
            }
            catch (TargetInvocationException e) { Report(e.InnerException); return null; }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine("error: " + e);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy) { mb.onEnabled = true; Call(mb, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour mb, bool objectGoes)
        {
            if (objectGoes) coroutines.RemoveAll(c => c.owner == mb);
            if (mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable"); }
        }

        internal static List<GameObject> Hierarchy(GameObject root)
        {
            var list = new List<GameObject> { root };
            foreach (var c in root.transform.children.ToList()) list.AddRange(Hierarchy(c.gameObject));
            return list;
        }

        internal static void ActiveChanged(GameObject root, bool nowActive)
        {
            if (building) return;
            var affected = new List<GameObject>();
            void Walk(GameObject g) { affected.Add(g); foreach (var c in g.transform.children.ToList()) if (c.gameObject.active) Walk(c.gameObject); }
            Walk(root);
            foreach (var g in affected)
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                    if (nowActive) Activate(mb); else Deactivate(mb, true);
        }

        internal static GameObject GameObjectOf(Object o) => o is GameObject g ? g : ((Component)o).gameObject;

        internal static void Destroy(Object o, bool now)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (now) { DestroyNow(o); return; }
            if (o is GameObject g) foreach (var x in Hierarchy(g)) x.pendingDestroy = true;
            toDestroy.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour mb) { Deactivate(mb, true); if (mb.awoken) Call(mb, "OnDestroy"); invokes.RemoveAll(i => i.owner == mb); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(o is GameObject g)) { o.destroyed = true; return; } // an asset: a texture, a mesh
            var all = Hierarchy(g);
            foreach (var x in all)
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToList()) Deactivate(mb, true);
            foreach (var x in all)
            {
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToList()) if (mb.awoken) Call(mb, "OnDestroy");
                foreach (var comp in x.components) comp.destroyed = true;
                invokes.RemoveAll(i => i.owner.gameObject == x);
                x.destroyed = true;
                objects.Remove(x);
            }
            g.transform.parentTransform?.children.Remove(g.transform);
            g.transform.parentTransform = null;
        }

        static void LoadPending()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (var g in objects.Where(g => g.transform.parent == null && !g.persistent).ToList()) DestroyNow(g);
            sceneName = name;
            Build(builders[name]);
        }

        /// <summary>Builds objects with no life cycle calls, then wakes the active ones in the order they were made.</summary>
        public static void Build(Action builder)
        {
            int first = objects.Count;
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var g in objects.Skip(first).ToList())
                if (g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
        }

        internal static T Clone<T>(T original, Transform parent) where T : Object
        {
            var map = new Dictionary<object, object>();
            var src = GameObjectOf(original);
            bool wasBuilding = building;
            building = true;
            GameObject copy;
            try
            {
                copy = CloneStructure(src, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
                copy.name = src.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
            }
            finally { building = wasBuilding; }
            if (!building && copy.activeInHierarchy)
                foreach (var g in Hierarchy(copy))
                    if (g.activeInHierarchy) foreach (var mb in g.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
            return (T)map[original];
        }

        static GameObject CloneStructure(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            dst.layer = src.layer;
            dst.active = src.active;
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            if (src.transform is RectTransform r) ((RectTransform)dst.transform).sizeDelta = r.sizeDelta;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = dst;
                if (c is Behaviour b) ((Behaviour)n).isEnabled = b.isEnabled;
                dst.components.Add(n);
                map[c] = n;
            }
            foreach (var child in src.transform.children)
            {
                var cc = CloneStructure(child.gameObject, map);
                cc.transform.parentTransform = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        // Public and [SerializeField] fields are copied; references inside the copied hierarchy
        // point at their copies.
        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType)) continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static bool Serializable(Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsValueType && t.Namespace == typeof(Vector3).Namespace);
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (v is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (var x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return v;
        }
    }
}
