// Stands in for the Unity engine: the player loop (messages, coroutines, invokes, deferred destroys, scene loads),
// Instantiate, and the host's part (EngineHost) that runs frames and feeds input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The host's part: what Unity's player does around the scripts. Reset() empties the engine; Run() plays frames;
    /// RegisterResource/RegisterScene give Resources.Load and SceneManager their assets and scene builders; NewPrefab
    /// makes an asset GameObject; SetPointer/SetKey feed input for the next frame. Reachability: either
    /// SetReachability(r) or set Application.internetReachability directly (same thing).
    /// </summary>
    public static class EngineHost
    {
        public static void Reset()
        {
            foreach (GameObject go in Engine.objects)
            {
                go.destroyed = true;
                foreach (Component c in go.comps) c.destroyed = true;
            }
            Engine.objects.Clear();
            Engine.coroutines.Clear();
            Engine.invokes.Clear();
            Engine.pendingDestroys.Clear();
            Engine.resources.Clear();
            Engine.scenes.Clear();
            Engine.sceneLoads.Clear();
            Engine.activeScene = "";
            DG.Tweening.DOTween.Clear();
            Input.Clear();
            Time.time = 0f; Time.deltaTime = 0f; Time.smoothDeltaTime = 0f; Time.frameCount = 0;
            PlayerPrefs.Reload();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.openedURLs.Clear();
            Screen.width = 1080; Screen.height = 1920;
        }

        public static void Run(int frames, float deltaTime = 1f / 30f)
        {
            for (int i = 0; i < frames; i++) Engine.Frame(deltaTime);
        }

        public static void RegisterResource(string path, Object asset) => Engine.resources[path] = asset;
        public static void RegisterScene(string name, Action build) => Engine.scenes[name] = build;

        public static GameObject NewPrefab(string name) => new GameObject(name) { assetRoot = true };

        public static void SetPointer(Vector3 screenPosition, bool pressed) => Input.pending = (screenPosition, pressed);
        public static void SetKey(KeyCode key, bool pressed) => Input.pendingKeys[key] = pressed;
        public static void SetReachability(NetworkReachability r) => Application.internetReachability = r;
    }

    internal static class Engine
    {
        internal class Invocation { internal MonoBehaviour mb; internal string name; internal float at, rate; internal int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<(AsyncOperation op, string name, LoadSceneMode mode, int frame)> sceneLoads = new List<(AsyncOperation, string, LoadSceneMode, int)>();
        internal static string activeScene = "";
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
        const float Eps = 1e-4f;

        internal static GameObject GameObjectOf(Object o) => o as GameObject ?? (o as Component)?.gameObject;

        // ---- messages ----
        static MethodInfo[] Methods(Type t, string name)
        {
            if (methodCache.TryGetValue((t, name), out MethodInfo[] r)) return r;
            r = Array.Empty<MethodInfo>();
            for (Type k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
            {
                List<MethodInfo> l = new List<MethodInfo>();
                foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) l.Add(m);
                if (l.Count > 0) { r = l.ToArray(); break; }
            }
            return methodCache[(t, name)] = r;
        }

        internal static void Call(MonoBehaviour mb, string name) => CallMessage(mb, name, null, false);
        internal static void CallMessage(MonoBehaviour mb, string name, object value, bool withArg = true)
        {
            MethodInfo zero = null, one = null;
            foreach (MethodInfo m in Methods(mb.GetType(), name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) zero = zero ?? m;
                else if (ps.Length == 1 && withArg && (value == null || ps[0].ParameterType.IsInstanceOfType(value))) one = one ?? m;
            }
            MethodInfo pick = value != null ? one ?? zero : zero ?? one;
            if (pick == null) return;
            try
            {
                object r = pick.Invoke(mb, pick.GetParameters().Length == 1 ? new[] { value } : null);
                if (r is IEnumerator e && !mb.destroyed && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (!mb.destroyed && mb.enabled && !mb.enableCalled && mb.gameObject.activeInHierarchy) Enable(mb);
        }
        internal static void Enable(MonoBehaviour mb) { mb.enableCalled = true; Call(mb, "OnEnable"); }
        internal static void Disable(MonoBehaviour mb)
        {
            if (!mb.enableCalled) return;
            mb.enableCalled = false;
            Call(mb, "OnDisable");
        }

        static List<GameObject> Subtree(GameObject go, List<GameObject> into = null)
        {
            into = into ?? new List<GameObject>();
            into.Add(go);
            foreach (Transform c in go.transform.children.ToArray()) Subtree(c.gameObject, into);
            return into;
        }

        // Called when go's activeInHierarchy flipped: Awake/OnEnable or OnDisable (and coroutines stop) down its subtree.
        internal static void ActivityChanged(GameObject go, bool nowActive)
        {
            foreach (GameObject g in Subtree(go))
            {
                if (g.destroyed) continue;
                foreach (Component c in g.comps.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                    if (nowActive) { if (g.activeInHierarchy) Wake(mb); }
                    else { Disable(mb); StopAll(mb); }
                }
            }
        }
        static void StopAll(MonoBehaviour mb) { foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true; }

        // ---- coroutines ----
        internal static void Step(Coroutine c)
        {
            while (!c.done)
            {
                bool more;
                try { more = c.routine.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; }
                if (!more) { Finish(c); return; }
                object y = c.routine.Current;
                c.wait = y;
                c.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                else if (y is IEnumerator e && !(y is CustomYieldInstruction))
                {
                    Coroutine k = c.owner.StartCoroutine(e);
                    if (k == null) { c.wait = null; return; }
                    k.parent = c;
                    c.wait = k;
                    if (k.done) continue;
                }
                else if (y is Coroutine k2)
                {
                    if (k2.done) continue;
                    k2.parent = c;
                }
                return;
            }
        }
        static void Finish(Coroutine c)
        {
            c.done = true;
            Coroutine p = c.parent;
            if (p != null && !p.done && p.wait == c) Step(p);
        }
        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object y = c.wait;
            if (y is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || Time.frameCount <= c.waitFrame) return false;
            switch (y)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= c.resumeAt - Eps;
                case Coroutine k: return k.done;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                case AsyncOperation op: return op.isDone;
                default: return true;
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed) { c.done = true; continue; }
                if (Ready(c, endOfFrame)) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.mb.destroyed) { invokes.Remove(i); continue; }
                if (Time.frameCount <= i.frame || Time.time < i.at - Eps) continue;
                if (i.rate > 0f) { i.at += i.rate; i.frame = Time.frameCount; }
                else invokes.Remove(i);
                CallMessage(i.mb, i.name, null, false);
            }
        }

        // ---- destroy ----
        internal static void DestroyNow(Object o)
        {
            if (Object.IsNull(o)) return;
            if (o is GameObject g)
            {
                bool live = g.live;
                if (live && g.activeInHierarchy) ActivityChanged(g, false);
                List<GameObject> all = Subtree(g);
                if (live)
                    foreach (GameObject x in all)
                        foreach (Component c in x.comps.ToArray())
                            if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                g.transform.parentValue?.children.Remove(g.transform);
                g.transform.parentValue = null;
                foreach (GameObject x in all)
                {
                    x.destroyed = true;
                    foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour mb) Forget(mb); }
                    objects.Remove(x);
                }
            }
            else if (o is Component c)
            {
                // Destroying a Transform is silently skipped here; Unity also refuses it, but logs
                // an error saying to destroy the GameObject instead.
                if (c is Transform) return;
                if (c is MonoBehaviour mb)
                {
                    Disable(mb);
                    if (mb.awoken && c.gameObject.live) Call(mb, "OnDestroy");
                    Forget(mb);
                }
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }
        static void Forget(MonoBehaviour mb)
        {
            StopAll(mb);
            invokes.RemoveAll(i => i.mb == mb);
        }

        // ---- instantiate ----
        internal static Object Instantiate(Object original, Transform parent, bool keepLocal)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = GameObjectOf(original);
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            foreach (KeyValuePair<object, object> p in map)
                if (p.Key is Component from && !(p.Key is Transform)) CopyFields(from, p.Value, map, typeof(Component), 0);
            foreach (KeyValuePair<object, object> p in map)
                if (p.Key is Transform from) CopyFields(from, p.Value, map, typeof(Component), 0);
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t.parentValue = parent;
                parent.children.Add(t);
            }
            if (parent == null || !keepLocal)
            {
                t.position = src.transform.position;
                t.rotation = src.transform.rotation;
            }
            if (root.live && root.activeInHierarchy) ActivityChanged(root, true);
            return map[original] as Object;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name, src.transform.GetType());
            g.activeSelfValue = src.activeSelfValue;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps)
            {
                if (c is Transform) continue;
                Component k = (Component)Activator.CreateInstance(c.GetType(), true);
                SerializerDefaults(k);
                k.go = g;
                g.comps.Add(k);
                map[c] = k;
            }
            foreach (Transform ch in src.transform.children)
            {
                GameObject k = CloneTree(ch.gameObject, map);
                k.transform.parentValue = g.transform;
                g.transform.children.Add(k.transform);
            }
            return g;
        }

        static readonly Assembly stubs = typeof(Object).Assembly;

        // Unity copies serialized fields: public or [SerializeField], of a serializable type; the stand-ins' own state is copied whole.
        static bool Serialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsNotSerialized || f.IsLiteral) return false;
            if (typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(f.FieldType) && f.DeclaringType.Assembly == stubs) return false;
            if (f.DeclaringType.Assembly == stubs) return true;
            if (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return false;
            return SerializableType(f.FieldType);
        }
        // As Unity's serializer does for a new component: serialized arrays, lists, strings, UnityEvents and
        // [Serializable] classes (theirs too, a few levels deep) are made, not left null.
        internal static void SerializerDefaults(object c, int depth = 0)
        {
            for (Type t = c.GetType(); t != null && t != typeof(object) && t.Assembly != stubs; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    Type ft = f.FieldType;
                    bool unityEvent = typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(ft) && !ft.IsAbstract && (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
                    // The fill stops after seven levels of nesting here, while Unity's serializer
                    // goes down ten levels before it stops with a depth-limit warning.
                    if (depth > 6 || f.GetValue(c) != null || !(unityEvent || Serialized(f) && !ft.IsValueType && !typeof(Object).IsAssignableFrom(ft))) continue;
                    object v = ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : ft == typeof(string) ? "" : NewObject(ft);
                    f.SetValue(c, v);
                    if (!unityEvent) SerializerDefaults(v, depth + 1);
                }
        }
        static object NewObject(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
        static bool SerializableType(Type t)
        {
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return SerializableType(t.GetGenericArguments()[0]);
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsValueType) return !t.IsGenericType;
            return t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t);
        }
        static void CopyFields(object from, object to, Dictionary<object, object> map, Type stop, int depth)
        {
            for (Type t = from.GetType(); t != null && t != stop && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(to, CloneValue(f.GetValue(from), map, depth));
        }
        static object CloneValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object r) ? r : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map, depth), i);
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) n.Add(CloneValue(e, map, depth));
                return n;
            }
            if (depth < 7 && SerializableType(t) && t.Assembly != stubs)
            {
                object n = NewObject(t);
                CopyFields(v, n, map, typeof(object), depth + 1);
                return n;
            }
            return v;
        }

        // ---- scenes ----
        static void RunSceneLoads()
        {
            foreach (var l in sceneLoads.ToArray())
            {
                if (l.frame >= Time.frameCount) continue;
                sceneLoads.Remove(l);
                if (l.mode == LoadSceneMode.Single)
                    foreach (GameObject g in objects.ToArray())
                        if (g.live && g.transform.parentValue == null && !g.dontDestroy) DestroyNow(g);
                activeScene = l.name;
                if (scenes.TryGetValue(l.name, out Action build)) build();
                l.op.isDone = true;
            }
        }

        // ---- the frame ----
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                if (g.live && g.activeInHierarchy)
                    foreach (Component c in g.comps) if (c is MonoBehaviour mb) r.Add(mb);
            return r;
        }
        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.awoken && mb.isActiveAndEnabled && mb.gameObject.live;
        static void StartIfNeeded(MonoBehaviour mb)
        {
            if (mb.started) return;
            mb.started = true;
            Call(mb, "Start");
        }

        internal static void Frame(float dt)
        {
            Time.frameCount++;
            Time.deltaTime = dt;
            // smoothDeltaTime equals deltaTime every frame in this stub, whereas Unity averages it
            // over recent frames; code moving by smoothDeltaTime therefore moves by exactly dt
            // here.
            Time.smoothDeltaTime = dt;
            Time.time += dt;
            Input.BeginFrame();
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb)) StartIfNeeded(mb);
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb)) { StartIfNeeded(mb); if (Running(mb)) Call(mb, "Update"); }
            RunCoroutines(false);
            RunInvokes();
            DG.Tweening.DOTween.Step(dt);
            // Physics steps once per frame with the frame's dt, after Update, coroutines and
            // tweens. Unity steps it on a fixed timestep before Update, zero or more times per
            // frame, and sends FixedUpdate, which this loop does not send.
            Physics2D.Step(dt);
            foreach (MonoBehaviour mb in Behaviours()) if (Running(mb) && mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            foreach (var d in pendingDestroys.ToArray())
                if (d.at <= Time.time + Eps) { pendingDestroys.Remove(d); DestroyNow(d.obj); }
            RunSceneLoads();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float smoothDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }
}
