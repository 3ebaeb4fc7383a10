// Stand-in for Unity's player loop. Not Unity: a plain engine that builds the scenes the host
// registers, fills a scene's unset references the way a saved scene holds them, and runs frames at
// a fixed rate: Awake/OnEnable, Start before the first Update, FixedUpdate and 2D physics, Update,
// coroutines, tweens, animator clip events, LateUpdate, then the objects destroyed in the frame
// and the scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every Step advances time by exactly this 1/60 s, unlike Unity's varying frame length;
        /// Run(0.5f) rounds 0.5 / (1/60) to 30 Steps, and a request shorter than half a frame still
        /// runs one.
        /// </summary>
        public const float FrameTime = 1f / 60f;
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Component> bodies = new List<Component>();
        private static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        private static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int holdAwake, counter;
        internal static int frame;
        internal static double time;

        /// <summary>Errors and exceptions logged by the game's scripts since the last Reset.</summary>
        public static readonly List<string> Errors = new List<string>();
        public static int LoadedScene { get; private set; } = -1;

        /// <summary>Live scene objects (prefab assets left out), in creation order.</summary>
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed && !o.isAsset).ToList();

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Marks an object and its children as a prefab asset: cloned, never run.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.Subtree()) t.gameObject.isAsset = true;
            return go;
        }

        /// <summary>
        /// Unlike Unity's GameObject.Find, which returns only active objects, this prefers an
        /// active object with that exact name but falls back to an inactive one; the first match in
        /// creation order wins.
        /// </summary>
        public static GameObject Find(string name)
            => Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy) ?? Objects.FirstOrDefault(o => o.name == name);

        /// <summary>Destroys everything, kept objects too, and starts time again (for tests).</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); bodies.Clear(); coroutines.Clear(); doomed.Clear(); loads.Clear(); Errors.Clear();
            DG.Tweening.DOTween.KillAll();
            frame = 0; time = 0; holdAwake = 0; LoadedScene = -1;
            Input.SetMouse(Vector3.zero, false);
        }

        /// <summary>Loads a registered scene now: everything not kept goes, the scene is built,
        /// its unset references are filled, and its objects wake in creation order.</summary>
        public static void LoadScene(int index)
        {
            if (!scenes.TryGetValue(index, out var build)) throw new ArgumentException("no scene registered for index " + index);
            foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
            int first = counter;
            holdAwake++;
            try { build(); }
            finally { holdAwake--; }
            foreach (var go in objects.Where(o => o.order >= first).ToList())
                foreach (var c in go.components.ToList()) Fill(c, 0);
            LoadedScene = index;
            AwakenPending();
        }

        public static void Step()
        {
            frame++;
            time += FrameTime;
            foreach (var mb in behaviours.ToList())
                if (!mb.started && mb.awoken && mb.isActiveAndEnabled && !mb.gameObject.isAsset)
                {
                    mb.started = true;
                    Send(mb, "Start");
                }
            // FixedUpdate and the 2D physics step run exactly once per Step, unlike Unity, which
            // runs them as often as fixedDeltaTime fits into the elapsed time, so zero or several
            // times in one frame.
            Call("FixedUpdate");
            Physics2D.Simulate(FrameTime);
            Call("Update");
            foreach (var co in coroutines.ToList()) Tick(co);
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Tick(FrameTime);
            bodies.RemoveAll(c => c.destroyed);
            foreach (var animator in bodies.OfType<Animator>().ToList())
                if (animator.enabled && !animator.gameObject.isAsset && animator.gameObject.activeInHierarchy) animator.Tick(FrameTime);
            Call("LateUpdate");
            foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList())
            {
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            foreach (var op in loads.ToList())
            {
                // Load progress moves in fixed steps, unlike Unity's real loading progress: a
                // value below 0.5 goes to 0.5, then to 0.9 on the next frame. The scene is built
                // on the first later frame with allowSceneActivation set, so a load starting at 0
                // is built in the third Step at the earliest.
                if (op.progress < 0.9f) op.progress = op.progress < 0.5f ? 0.5f : 0.9f;
                else if (op.allowSceneActivation)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1f;
                    op.isDone = true;
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
            for (int i = 0; i < frames; i++) Step();
        }

        internal static void Load(AsyncOperation op) => loads.Add(op);

        private static void Call(string message)
        {
            foreach (var mb in behaviours.ToList())
                if (mb.started && mb.isActiveAndEnabled && !mb.gameObject.isAsset) Send(mb, message);
        }

        internal static void Register(GameObject go)
        {
            go.order = counter++;
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            if (c is Rigidbody2D || c is Collider2D || c is Animator) bodies.Add(c);
            if (c is MonoBehaviour mb)
            {
                behaviours.Add(mb);
                if (holdAwake == 0 && !c.gameObject.isAsset && c.gameObject.activeInHierarchy) Awaken(mb);
            }
        }

        private static void Awaken(MonoBehaviour mb)
        {
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Send(mb, "OnEnable");
        }

        private static void AwakenPending()
        {
            foreach (var mb in behaviours.ToList())
                if (!mb.awoken && !mb.destroyed && !mb.gameObject.isAsset && mb.gameObject.activeInHierarchy) Awaken(mb);
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (holdAwake > 0 || go.isAsset) return;
            foreach (var t in go.transform.Subtree().ToList())
            {
                var g = t.gameObject;
                bool changed = nowActive ? g.activeInHierarchy : ActiveUpTo(t, go);
                if (!changed) continue;
                if (nowActive) foreach (var animator in g.components.OfType<Animator>()) animator.Rewind();
                foreach (var mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.destroyed) continue;
                    if (nowActive)
                    {
                        if (!mb.awoken) Awaken(mb);
                        else if (mb.enabled) Send(mb, "OnEnable");
                    }
                    else
                    {
                        if (mb.awoken && mb.enabled) Send(mb, "OnDisable");
                        StopCoroutines(mb, null);
                    }
                }
            }
        }

        private static bool ActiveUpTo(Transform t, GameObject top)
        {
            for (; t != null && t.gameObject != top; t = t.parentField)
                if (!t.gameObject.activeSelfField) return false;
            return true;
        }

        /// <summary>Calls a message method (Awake, Update, OnTriggerEnter2D ...) if the script has
        /// one; an exception is logged and the frame goes on, as in Unity.</summary>
        public static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            var type = mb.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                var result = method.Invoke(mb, args);
                if (result is IEnumerator routine) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            Errors.Add(e.ToString());
            Console.Error.WriteLine(e);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            Advance(co);
            if (!co.done) coroutines.Add(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner && (routine == null || co.stack.Contains(routine))) co.done = true;
        }

        private static void Tick(Coroutine co)
        {
            if (co.done) return;
            if (co.owner.destroyed) { co.done = true; return; }
            switch (co.waitFor)
            {
                case Coroutine other when !other.done: return;
                case AsyncOperation op when !op.isDone: return;
                case WWW www when !www.isDone: return;
            }
            if (frame < co.readyFrame || time + 1e-6 < co.resumeAt) return;
            Advance(co);
        }

        private static void Advance(Coroutine co)
        {
            co.waitFor = null;
            co.resumeAt = 0;
            co.readyFrame = frame + 1;
            while (co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); co.done = true; return; }
                if (!moved) { co.stack.Pop(); continue; }
                switch (top.Current)
                {
                    case WaitForSeconds w: co.resumeAt = time + w.seconds; return;
                    case IEnumerator inner: co.stack.Push(inner); continue;
                    case null: return;
                    default: co.waitFor = top.Current; return;
                }
            }
            co.done = true;
        }

        internal static void Destroy(Object obj, float delay)
        {
            if (obj is null || obj.destroyed) return;
            doomed.Add((obj, time + delay));
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var t in go.transform.Subtree().ToList())
                {
                    foreach (var mb in t.gameObject.components.OfType<MonoBehaviour>().ToList())
                    {
                        if (mb.awoken && mb.enabled && t.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                        if (mb.awoken) Send(mb, "OnDestroy");
                        StopCoroutines(mb, null);
                    }
                }
                go.transform.parentField?.children.Remove(go.transform);
                go.transform.parentField = null;
                foreach (var t in go.transform.Subtree().ToList())
                {
                    t.gameObject.destroyed = true;
                    foreach (var c in t.gameObject.components) c.destroyed = true;
                    objects.Remove(t.gameObject);
                    behaviours.RemoveAll(b => b.gameObject == (object)t.gameObject);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb)
                {
                    if (mb.awoken && mb.enabled && c.gameObject.activeInHierarchy) Send(mb, "OnDisable");
                    if (mb.awoken) Send(mb, "OnDestroy");
                    StopCoroutines(mb, null);
                    behaviours.Remove(mb);
                }
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        // ---- Instantiate: clones a hierarchy and points references inside it at the clone ----

        internal static T Clone<T>(T original, Transform parent, bool worldPose, (Vector3 pos, Quaternion rot)? pose) where T : Object
        {
            if (original is ScriptableObject so) return (T)CloneValue(so, new Dictionary<object, object>(), true);
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy;
            holdAwake++;
            try
            {
                copy = CloneTree(source.transform, map);
                copy.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map);
                if (parent != null) copy.transform.SetParent(parent, false);
                if (pose.HasValue)
                {
                    copy.transform.position = pose.Value.pos;
                    copy.transform.rotation = pose.Value.rot;
                }
            }
            finally { holdAwake--; }
            if (holdAwake == 0) AwakenPending();
            return (T)map[original];
        }

        private static GameObject CloneTree(Transform src, Dictionary<object, object> map)
        {
            var go = new GameObject(src.gameObject.name) { tag = src.gameObject.tag };
            go.activeSelfField = src.gameObject.activeSelfField;
            map[src.gameObject] = go;
            map[src] = go.transform;
            go.transform.localPosition = src.localPosition;
            go.transform.localRotation = src.localRotation;
            go.transform.localScale = src.localScale;
            var rect = (RectTransform)go.transform;
            rect.offsetMin = ((RectTransform)src).offsetMin;
            rect.offsetMax = ((RectTransform)src).offsetMax;
            rect.sizeDelta = ((RectTransform)src).sizeDelta;
            foreach (var c in src.gameObject.components)
                if (!(c is Transform) && !c.destroyed)
                {
                    var copy = go.AddComponent(c.GetType());
                    if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
                    map[c] = copy;
                }
            foreach (var child in src.children)
                CloneTree(child, map).transform.SetParent(go.transform, false);
            return go;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
                        yield return f;
        }

        private static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CloneValue(f.GetValue(src), map, false));
        }

        private static object CloneValue(object v, Dictionary<object, object> map, bool deep)
        {
            switch (v)
            {
                case null: return null;
                case string _: return v;
                case Object o when !deep: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(CloneValue(a.GetValue(i), map, false), i);
                    return arr;
                case IList list when v.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var item in list) copy.Add(CloneValue(item, map, false));
                    return copy;
            }
            var type = v.GetType();
            // A field whose class is not marked Serializable is copied as the same instance,
            // shared with the original. Unity does not serialize such a field, so it does not
            // carry it into the clone.
            if (type.IsValueType || !(deep || type.IsSerializable)) return v;
            var clone = Activator.CreateInstance(type, true);
            CopyFields(v, clone, map);
            return clone;
        }

        // ---- A scene's references: what a saved scene would hold in an unset field ----

        /// <summary>A script of the game's own: a saved scene leaves such a field empty unless the
        /// scene sets it.</summary>
        private static bool IsGameScript(Type type) => typeof(MonoBehaviour).IsAssignableFrom(type) && type.Assembly != typeof(Engine).Assembly;

        /// <summary>
        /// A Unity scene leaves an unassigned GameObject or component field null. Here such a field
        /// of an engine type gets a new child object named after the field, with that component
        /// added and filled in turn, down to three levels. Fields typed as the game's own scripts,
        /// abstract types and HideInInspector fields stay null.
        /// </summary>
        private static void Fill(object target, int depth)
        {
            var owner = target as Component;
            foreach (var f in SerializedFields(target.GetType()))
            {
                if (f.GetValue(target) != null || f.IsDefined(typeof(HideInInspector))) continue;
                var type = f.FieldType;
                if (type == typeof(string)) f.SetValue(target, "");
                else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
                else if (type.IsGenericType && typeof(IList).IsAssignableFrom(type)) f.SetValue(target, Activator.CreateInstance(type));
                else if (owner != null && depth < 3 && (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && !type.IsAbstract && !IsGameScript(type))
                {
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(owner.transform, false);
                    if (type == typeof(GameObject)) { f.SetValue(target, child); continue; }
                    var c = child.AddComponent(type);
                    f.SetValue(target, c);
                    Fill(c, depth + 1);
                }
                else if (type.IsClass && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type)
                         && type.GetConstructor(Type.EmptyTypes) != null)
                {
                    var value = Activator.CreateInstance(type);
                    f.SetValue(target, value);
                    Fill(value, depth + 1);
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal object waitFor;
        internal double resumeAt;
        internal int readyFrame;
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 1/60 s for every frame, where Unity measures the real length of the last frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float smoothDeltaTime => Engine.FrameTime;
        /// <summary>
        /// Equal to the frame time here, not Unity's default fixed step of 0.02 s.
        /// </summary>
        public static float fixedDeltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
    }
}
