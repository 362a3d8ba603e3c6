// Stand-in for Unity's player loop: the host that keeps the objects, calls the MonoBehaviour callbacks by name,
// runs coroutines and invokes, steps the frames and time, destroys at the end of a frame and loads scenes through
// the builder that the start program registers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour Owner;
        internal IEnumerator Root;
        internal string MethodName;
        internal readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
        internal object Waiting;
        internal float WaitUntilTime;
        internal bool Done;
    }

    public static class Host
    {
        /// <summary>The environment variable that names the data folder (Application.persistentDataPath).</summary>
        public const string DataFolderVariable = "GAME_DATA_DIR";

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float repeat)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> pendingDestroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static int building;
        static int? pendingScene;

        /// <summary>What Debug.Log and its kin wrote; Errors holds the errors and the exceptions of callbacks.</summary>
        public static readonly List<string> Log = new List<string>();
        public static readonly List<string> Errors = new List<string>();
        /// <summary>Builds the objects of a scene, given its build index; set by the start program.</summary>
        public static Action<int> SceneBuilder;
        /// <summary>Scene names by build index.</summary>
        public static string[] SceneNames = new string[0];
        public static int ActiveScene;
        /// <summary>The fixed length of one frame, in seconds.</summary>
        public static float FrameLength = 0.02f;

        /// <summary>Forgets every object and all time, and points the data folder at the given path.</summary>
        public static void Reset(string dataFolder)
        {
            // What the last run left behind counts as destroyed, as at a new start of the player.
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); Log.Clear(); Errors.Clear();
            pendingScene = null; building = 0; ActiveScene = 0;
            Time.Reset();
            Random.Reset();
            Application.dataFolder = dataFolder;
            PlayerPrefs.Reload();
            Resources.Registered.Clear();
        }

        internal static void Register(GameObject g) { objects.Add(g); }
        public static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }
        public static IEnumerable<GameObject> RootObjects() { return AllObjects().Where(g => g.transform.parent == null); }
        internal static int RootIndex(Transform t) { return RootObjects().ToList().IndexOf(t.gameObject); }

        internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
        {
            foreach (var g in AllObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsAssignableFrom(typeof(GameObject))) yield return g;
                foreach (var c in g.components.ToList())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = path.Substring(0, slash);
                foreach (var r in RootObjects().Where(g => g.name == rootName && g.activeInHierarchy))
                {
                    Transform t = r.transform.Find(path.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        // ---------- building and activation ----------

        /// <summary>While building, no Awake or OnEnable runs; EndBuild runs them, as a scene load does.</summary>
        public static void BeginBuild() { building++; }
        public static void EndBuild()
        {
            if (--building > 0) return;
            foreach (var g in AllObjects().ToList())
                if (g.activeInHierarchy) foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Wake(b);
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || b.go == null || !b.go.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake", null);
            }
            if (b.enabledFlag && !b.destroyed && b.go.activeInHierarchy && !b.onEnableDone)
            {
                b.onEnableDone = true;
                Call(b, "OnEnable", null);
            }
        }

        /// <summary>OnDisable; a deactivated object's coroutines end, a disabled behaviour's go on, as in Unity.</summary>
        static void Sleep(MonoBehaviour b, bool objectDeactivated = true)
        {
            if (!b.onEnableDone) return;
            b.onEnableDone = false;
            if (objectDeactivated) StopCoroutines(b, c => true);
            Call(b, "OnDisable", null);
        }

        internal static List<(GameObject g, bool active)> ActiveStates(GameObject g)
        {
            return g.transform.SelfAndDescendants(true).Select(t => (t.gameObject, t.gameObject.activeInHierarchy)).ToList();
        }

        internal static void ActivationChanged(List<(GameObject g, bool active)> before)
        {
            if (building > 0) return;
            foreach (var (g, was) in before)
            {
                bool now = g.activeInHierarchy;
                if (now == was) continue;
                foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) Wake(b); else Sleep(b);
                }
            }
        }

        internal static void ComponentAdded(Component c)
        {
            if (building > 0 || !(c is MonoBehaviour b)) return;
            Wake(b);
        }

        internal static void EnabledChanged(Behaviour c)
        {
            if (building > 0 || !(c is MonoBehaviour b) || !b.go.activeInHierarchy) return;
            if (b.enabledFlag) Wake(b); else Sleep(b, false);
        }

        // ---------- calling by name ----------

        static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name + "/" + args);
            if (methodCache.TryGetValue(key, out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && (x.GetParameters().Length == args || (args == 1 && x.GetParameters().Length == 0)));
            methodCache[key] = m;
            return m;
        }

        /// <summary>Calls a method by name, private ones too, with an argument where it takes one. An exception is logged,
        /// as Unity logs it, and the frame goes on; rethrow is for StartCoroutine by name.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg, bool forCoroutine = false)
        {
            MethodInfo m = FindMethod(b.GetType(), name, arg == null ? 0 : 1) ?? FindMethod(b.GetType(), name, 1);
            if (m == null)
            {
                if (forCoroutine) Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg };
            try
            {
                object result = m.Invoke(b, args);
                if (!forCoroutine && result is IEnumerator e && (name == "Start" || name == "OnTriggerEnter" || name == "OnCollisionEnter")) StartCoroutine(b, e, null);
                return result;
            }
            catch (TargetInvocationException ex)
            {
                Debug.Write("exception: ", ex.InnerException ?? ex);
                return null;
            }
        }

        // ---------- coroutines and invokes ----------

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { Owner = owner, Root = routine, MethodName = methodName };
            if (routine == null) { c.Done = true; return c; }
            if (!owner.isActiveAndEnabled && owner.go != null && !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                c.Done = true;
                return c;
            }
            c.Stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Where(c => c.Owner == (object)owner && !c.Done && which(c)).ToList())
            {
                c.Done = true;
                coroutines.Remove(c);
            }
        }

        static void Advance(Coroutine c)
        {
            c.Waiting = null;
            while (!c.Done)
            {
                if (c.Owner.destroyed || c.Owner.go == null || !c.Owner.go.activeInHierarchy) { Finish(c); return; }
                IEnumerator top = c.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.Write("exception: ", ex); Finish(c); return; }
                if (c.Done) return;
                if (!more)
                {
                    c.Stack.Pop();
                    if (c.Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested && !(y is WaitForSecondsRealtime)) { c.Stack.Push(nested); continue; }
                if (y is Coroutine other && other.Done) continue;
                c.Waiting = y;
                if (y is WaitForSeconds w) c.WaitUntilTime = Time.time + w.seconds;
                else if (y is WaitForSecondsRealtime wr) c.WaitUntilTime = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }

        static void Finish(Coroutine c) { c.Done = true; coroutines.Remove(c); }

        static bool Ready(Coroutine c, string phase)
        {
            object w = c.Waiting;
            switch (w)
            {
                case WaitForEndOfFrame _: return phase == "end";
                case WaitForFixedUpdate _: return phase == "fixed";
                case WaitForSeconds _: return phase == "update" && Time.time >= c.WaitUntilTime;
                case WaitForSecondsRealtime _: return phase == "update" && Time.realtimeSinceStartup >= c.WaitUntilTime;
                case CustomYieldInstruction cy: return phase == "update" && !cy.keepWaiting;
                case Coroutine other: return phase == "update" && other.Done;
                case AsyncOperation op: return phase == "update" && op.isDone;
                default: return phase == "update";
            }
        }

        static void RunCoroutines(string phase)
        {
            foreach (var c in coroutines.ToList())
                if (!c.Done && Ready(c, phase)) Advance(c);
        }

        internal static void AddInvoke(MonoBehaviour b, string method, float time, float repeat) { invokes.Add((b, method, Time.time + time, repeat)); }
        internal static void CancelInvoke(MonoBehaviour b, string method) { invokes.RemoveAll(i => i.owner == (object)b && (method == null || i.method == method)); }
        internal static bool IsInvoking(MonoBehaviour b, string method) { return invokes.Any(i => i.owner == (object)b && (method == null || i.method == method)); }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToList())
            {
                if (!invokes.Contains(inv) || Time.time < inv.at) continue;
                invokes.Remove(inv);
                if (inv.owner.destroyed) continue;
                if (inv.repeat > 0f) invokes.Add((inv.owner, inv.method, inv.at + inv.repeat, inv.repeat));
                if (inv.owner.go.activeInHierarchy || inv.repeat <= 0f) Call(inv.owner, inv.method, null);
            }
        }

        // ---------- the frame ----------

        static List<MonoBehaviour> Live() { return FindAll(typeof(MonoBehaviour), false).Cast<MonoBehaviour>().Where(b => b.enabledFlag).ToList(); }

        static void Each(string callback)
        {
            foreach (var b in Live())
                if (!b.destroyed && b.isActiveAndEnabled && b.started) Call(b, callback, null);
        }

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, invokes, LateUpdate, end of frame, destroys, scene load.</summary>
        public static void Frame()
        {
            // Every frame advances time by the same FrameLength. In Unity deltaTime varies from
            // frame to frame.
            Time.Advance(FrameLength);
            foreach (var b in Live())
                if (!b.started && b.awoken && b.isActiveAndEnabled) { b.started = true; Call(b, "Start", null); }
            // FixedUpdate runs exactly once per frame whenever timeScale is above zero. Unity runs
            // it zero or more times per frame, depending on how much fixed time has built up.
            if (Time.timeScale > 0f) { Each("FixedUpdate"); WheelCollider.DriveBodies(Time.fixedDeltaTime); RunCoroutines("fixed"); }
            Each("Update");
            RunCoroutines("update");
            RunInvokes();
            Each("LateUpdate");
            RunCoroutines("end");
            // Objects are destroyed here, after the end-of-frame coroutines, so those coroutines
            // still see objects destroyed this frame. Unity finishes destruction before rendering,
            // which is before WaitForEndOfFrame resumes.
            ProcessDestroys();
            if (pendingScene.HasValue) LoadNow();
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Ends the game as the player does: OnApplicationQuit on every live behaviour, then every object goes,
        /// kept ones too, each behaviour with its OnDisable and OnDestroy.</summary>
        public static void Quit()
        {
            foreach (var b in Live()) Call(b, "OnApplicationQuit", null);
            foreach (var g in RootObjects().ToList()) DestroyNow(g);
        }

        // ---------- destroy ----------

        internal static void Destroy(Object obj, float t) { pendingDestroys.Add((obj, Time.time + t)); }

        static void ProcessDestroys()
        {
            foreach (var d in pendingDestroys.ToList())
            {
                if (Time.time < d.at) continue;
                pendingDestroys.Remove(d);
                DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (var c in g.components.ToList()) DestroyComponent(c);
                g.transform.parentT?.children.Remove(g.transform);
                g.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Transform tr) DestroyNow(tr.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.go.activeInHierarchy) Sleep(b);
                if (b.awoken) Call(b, "OnDestroy", null);
                StopCoroutines(b, x => true);
                CancelInvoke(b, null);
            }
            c.destroyed = true;
        }

        // ---------- instantiate ----------

        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Tuple<Vector3, Quaternion> at)
        {
            if (!(original is GameObject) && !(original is Component))
            {
                Object copy = original.CloneShallow();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject srcRoot = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>();
            building++;
            GameObject clone = CloneTree(srcRoot, map);
            clone.name = srcRoot.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Value is Component comp && !(comp is Transform)) Remap(comp, map);
            if (parent != null) clone.transform.SetParent(parent, worldStays && at == null);
            if (at != null) { clone.transform.position = at.Item1; clone.transform.rotation = at.Item2; }
            building--;
            if (building == 0 && clone.activeInHierarchy)
                foreach (var t in clone.transform.SelfAndDescendants(false).ToList())
                    foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Wake(b);
            return original is GameObject ? (Object)clone : (Object)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            g.activeSelfFlag = src.activeSelfFlag;
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (var c in src.components.Skip(1))
            {
                var copy = (Component)c.CloneShallow();
                copy.go = g;
                if (copy is MonoBehaviour mb) { mb.awoken = false; mb.started = false; mb.onEnableDone = false; }
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, map);
                cc.transform.parentT = g.transform;
                g.transform.children.Add(cc.transform);
            }
            return g;
        }

        static void Remap(object target, Dictionary<object, object> map)
        {
            for (Type t = target.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(target);
                    if (v == null) continue;
                    if (v is Object o && map.TryGetValue(o, out object n)) f.SetValue(target, n);
                    else if (v is Array arr && !(v is byte[]))
                    {
                        var copy = (Array)arr.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object e && map.TryGetValue(e, out object ne)) copy.SetValue(ne, i);
                            else if (IsSerializedByValue(copy.GetValue(i))) copy.SetValue(CopyByValue(copy.GetValue(i), map), i);
                        f.SetValue(target, copy);
                    }
                    else if (IsSerializedByValue(v)) f.SetValue(target, CopyByValue(v, map));
                    else if (v is IList list && v.GetType().IsGenericType && !(v is Array))
                    {
                        var copy = (IList)Activator.CreateInstance(v.GetType());
                        // List elements of serializable game classes are shared with the original
                        // here. Unity's Instantiate gives the clone its own copies of them, as it
                        // does for arrays.
                        foreach (object e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out object ne) ? ne : e);
                        f.SetValue(target, copy);
                    }
                }
        }

        /// <summary>An object of one of the game's serializable classes, which a clone holds a copy of, as Unity's serializer gives it.</summary>
        static bool IsSerializedByValue(object v)
        {
            return v != null && !(v is Object) && v.GetType().IsClass && v.GetType().Assembly != typeof(object).Assembly && v.GetType().IsDefined(typeof(SerializableAttribute), false);
        }

        static object CopyByValue(object v, Dictionary<object, object> map)
        {
            object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
            Remap(copy, map);
            return copy;
        }

        // ---------- scenes ----------

        static AsyncOperation pendingLoad;
        /// <summary>Loads a scene at once, as the player does with the first scene.</summary>
        public static void LoadScene(int index) { pendingScene = index; pendingLoad = null; LoadNow(); }

        internal static void RequestScene(int index, AsyncOperation op = null) { pendingScene = index; pendingLoad = op; }

        /// <summary>Destroys what is not kept across scenes, then builds the new scene through SceneBuilder.</summary>
        internal static void LoadNow()
        {
            int index = pendingScene ?? ActiveScene;
            pendingScene = null;
            foreach (var g in RootObjects().ToList())
                if (!g.keptAcrossScenes) DestroyNow(g);
            ActiveScene = index;
            BeginBuild();
            SceneBuilder?.Invoke(index);
            EndBuild();
            AsyncOperation op = pendingLoad;
            pendingLoad = null;
            op?.Complete();
        }

        // ---------- triggers ----------

        /// <summary>Delivers a trigger contact between two colliders to the scripts on both objects and their rigidbody parents.</summary>
        public static void Trigger(Collider a, Collider b, string phase)
        {
            Deliver(a, b, "OnTrigger" + phase);
            Deliver(b, a, "OnTrigger" + phase);
        }

        /// <summary>To the scripts on the collider's object and, where it differs, on its rigidbody's object.</summary>
        static void Deliver(Collider self, Collider other, string callback)
        {
            var targets = new List<GameObject> { self.gameObject };
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            // Only active and enabled scripts get the message here, and no Rigidbody is required.
            // Unity also sends trigger messages to disabled scripts, but only when one of the two
            // colliders has a Rigidbody.
            foreach (var target in targets)
                foreach (var m in target.components.OfType<MonoBehaviour>().ToList())
                    if (m.isActiveAndEnabled) Call(m, callback, other);
        }
    }

}
