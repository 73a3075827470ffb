// Stand-in for the Unity engine (UnityEngine): the host API, frame loop, life cycle, messages, invokes, coroutines and Time, written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get { return EngineHost.FrameTime * timeScale; } }
        public static float time { get; internal set; }
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class EngineHost
    {
        public const float FrameTime = 0.02f;
        public static TextWriter Out = Console.Out;
        internal static List<GameObject> objects = new List<GameObject>();
        static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
        internal static Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        internal static Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);
        static int buildDepth;
        static List<MonoBehaviour> pending = new List<MonoBehaviour>();
        static List<Object> destroyQueue = new List<Object>();
        internal class Inv { public MonoBehaviour b; public string m; public float t; }
        internal static List<Inv> invokes = new List<Inv>();
        internal class Co { public MonoBehaviour b; public IEnumerator e; public int frame; }
        internal static List<Co> coroutines = new List<Co>();
        static float fixedAccum;
        internal static bool inFrame;
        internal static string nextScene;

        internal static void Print(string line) { Out.WriteLine(line); }
        internal static void Error(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string st = (e.StackTrace ?? "").Trim(), first = st.Split('\n')[0].Trim();
            Print("[error] " + e.GetType().FullName + ": " + e.Message + (first.Length > 0 ? " " + first : ""));
        }

        public static void Reset()
        {
            foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
            objects.Clear(); scenes.Clear(); prefabs.Clear(); assets.Clear(); placeholders.Clear();
            pending.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear(); buildDepth = 0; fixedAccum = 0;
            Physics.contacts.Clear();
            try { LeanTween.reset(); } catch (Exception e) { Error(e); }
            Input.Clear(); Input.mousePosition = Vector3.zero; Input.gyro = new Gyroscope();
            GUI.HostLabels.Clear(); GUI.clicks.Clear(); GUIUtility.hotControl = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Time.time = Time.timeSinceLevelLoad = 0; Time.frameCount = 0;
            AudioListener.volume = 1;
            PlayerPrefs.data = null;
        }
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }
        public static void RegisterPrefab(string path, Func<GameObject> build) { prefabs[path] = build; placeholders.Remove(path); }
        public static void RegisterAsset(string path, Object asset) { assets[path] = asset; }

        public static void Build(Action build)
        {
            buildDepth++;
            try { build(); }
            finally
            {
                if (--buildDepth == 0)
                {
                    var list = pending.ToArray(); pending.Clear();
                    foreach (var b in list) b.pending = false;
                    foreach (var b in list) if (!b.destroyed && b.gameObject.activeInHierarchy) Wake(b);
                }
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
        }

        internal static void Activation(GameObject go, bool on)
        {
            foreach (var c in go.comps.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || b.destroyed || b.pending) continue;
                if (on) { if (!b.awoken) Wake(b); else if (b.enabled) Call(b, "OnEnable"); }
                else if (b.awoken && b.enabled) Call(b, "OnDisable");
            }
            foreach (var t in go.transform.children.ToArray()) if (t.gameObject.activeSelf) Activation(t.gameObject, on);
        }

        internal static Component Add(GameObject go, Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (go.GetComponent(r.m_Type0) == null) Add(go, r.m_Type0);
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = go;
            if (c is MonoBehaviour)
                for (var t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        if (f.GetValue(c) != null || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
                        var ft = f.FieldType;
                        if (ft == typeof(string)) f.SetValue(c, "");
                        else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                        else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    }
            go.comps.Add(c);
            if (c is MonoBehaviour b && go.prefab == null)
            {
                if (buildDepth > 0) { b.pending = true; pending.Add(b); }
                else if (go.activeInHierarchy) Wake(b);
            }
            return c;
        }

        internal static Object Clone(Object original)
        {
            var go = original as GameObject;
            if (go == null || go.prefab == null)
            {
                if (original is Material m) return new Material(m);
                throw new NotSupportedException("Instantiate supports only prefabs from Resources.Load");
            }
            GameObject r = null;
            Build(() => { r = go.prefab(); });
            r.name = go.name + "(Clone)";
            return r;
        }

        internal static GameObject Placeholder(string path)
        {
            GameObject p;
            if (!placeholders.TryGetValue(path, out p))
            {
                foreach (var k in prefabs.Keys) if (string.Equals(k, path, StringComparison.OrdinalIgnoreCase)) path = k;
                p = new GameObject(path.Substring(path.LastIndexOf('/') + 1), false) { prefab = prefabs[path] };
                placeholders[path] = p;
            }
            return p;
        }

        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }

        internal static void DestroyNow(Object o, bool callOnDestroy)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject, callOnDestroy);
                foreach (var c in go.comps.ToArray()) if (!(c is Transform)) DestroyNow(c, callOnDestroy);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                objects.Remove(go);
                go.destroyed = go.transform.destroyed = true;
            }
            else if (o is Component c && !(c is Transform))
            {
                if (callOnDestroy && c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
                    Call(b, "OnDestroy");
                }
                c.gameObject.comps.Remove(c);
                c.destroyed = true;
            }
            else o.destroyed = true;
        }

        internal static void LoadScene(string name, bool additive)
        {
            if (!additive)
            {
                foreach (var go in objects.ToArray())
                    if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go, true);
                Time.timeSinceLevelLoad = 0;
            }
            Print("[scene] " + name);
            Action build;
            if (scenes.TryGetValue(name, out build)) Build(build);
            else Print("[error] Scene '" + name + "' is not registered");
        }

        static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();
        static MethodInfo Find(Type type, string name)
        {
            var key = new KeyValuePair<Type, string>(type, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
            return methods[key] = m;
        }

        internal static bool Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            try
            {
                object[] args = null;
                if (ps.Length == 1) args = new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
                var r = m.Invoke(b, args);
                if (r is IEnumerator e) StartCo(b, e);
            }
            catch (Exception e) { Error(e); }
            return true;
        }

        internal static void Send(GameObject go, string name, object arg, bool hasArg, SendMessageOptions o, int mode)
        {
            bool got = false;
            var targets = new List<GameObject>();
            if (mode == 1) for (var t = go.transform; t != null; t = t.parent) targets.Add(t.gameObject);
            else if (mode == 2) Collect(go, targets);
            else targets.Add(go);
            foreach (var t in targets)
                foreach (var c in t.comps.ToArray())
                    if (c is MonoBehaviour b && !b.destroyed && Call(b, name, arg)) got = true;
            if (!got && o == SendMessageOptions.RequireReceiver) Print("[error] SendMessage " + name + " has no receiver!");
        }
        static void Collect(GameObject go, List<GameObject> l)
        {
            if (!go.activeInHierarchy) return;
            l.Add(go);
            foreach (var t in go.transform.children.ToArray()) Collect(t.gameObject, l);
        }

        internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e)
        {
            var co = new Co { b = b, e = e };
            if (Step(co)) coroutines.Add(co);
            return new Coroutine();
        }

        // runs a coroutine to its next yield; false when it has ended
        static bool Step(Co co)
        {
            co.frame = Time.frameCount;
            try { return co.e.MoveNext(); }
            catch (Exception ex) { Error(ex); return false; }
        }

        // "yield return null" resumes next frame, WaitForEndOfFrame after this frame's OnGUI
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.b.destroyed || !co.b.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
                bool eof = co.e.Current is WaitForEndOfFrame;
                if (eof == endOfFrame && (eof || co.frame < Time.frameCount) && !Step(co)) coroutines.Remove(co);
            }
        }

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i)) continue;
                if (i.b.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.t - 1e-5f) continue;
                invokes.Remove(i);
                if (!Call(i.b, i.m)) Print("[error] Trying to Invoke method: " + i.b.GetType().Name + "." + i.m + " couldn't be called.");
            }
        }

        static IEnumerable<MonoBehaviour> Live(bool needStarted)
        {
            var list = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var c in go.comps)
                    if (c is MonoBehaviour b) list.Add(b);
            foreach (var b in list)
                if (!b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy && (!needStarted || b.started)) yield return b;
        }

        static void Each(string name) { foreach (var b in Live(true)) Call(b, name); }

        public static void RunFrame()
        {
            inFrame = true;
            Time.frameCount++;
            Time.time += Time.deltaTime; Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (var a in Object.FindObjectsOfType<AudioSource>()) a.Advance(FrameTime);
            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var b in Live(false)) if (!b.started) { b.started = any = true; Call(b, "Start"); }
                if (!any) break;
            }
            if (Time.timeScale > 0)
            {
                fixedAccum += Time.deltaTime;
                while (fixedAccum >= Time.fixedDeltaTime - 1e-5f)
                {
                    fixedAccum -= Time.fixedDeltaTime;
                    Each("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
            }
            Each("Update");
            RunInvokes();
            RunCoroutines(false);
            try { LeanTween.step(); } catch (Exception e) { Error(e); }
            Each("LateUpdate");
            GUI.HostLabels.Clear();
            Each("OnGUI");
            GUI.clicks.Clear();
            RunCoroutines(true);
            while (destroyQueue.Count > 0)
            {
                var o = destroyQueue[0]; destroyQueue.RemoveAt(0);
                DestroyNow(o, true);
            }
            var scene = nextScene; nextScene = null;
            if (scene != null) LoadScene(scene, false);
            inFrame = false;
            Input.Clear();
        }
    }
}
